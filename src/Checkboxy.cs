/*
 * Ties a click-to-toggle check mark, the first child object, to a named value in Settings. 1 means
 * checked and 0 means unchecked.
 */
using UnityEngine;

public class Checkboxy : MonoBehaviour {

	public string propertyName;
    private GameObject check;

    public Checkboxy()
    {
    }

    void OnMouseDown () {
        toggle();
    }

	public void toggle () {
		check.SetActive (!check.activeSelf);
        Settings.setValue(propertyName, check.activeSelf ? 1 : 0, false);
	}

	public void updateValue () {
        if (check == null)
        {
            // The check object is looked up here once and reused by toggle afterward.
            check = transform.GetChild(0).gameObject;
        }
        check.SetActive(Settings.getValue(propertyName) == 1f);
    }
}
