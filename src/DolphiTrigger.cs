using UnityEngine;

public class DolphiTrigger : MonoBehaviour {

    /// <summary>
    /// Its animation plays when it is shown.
    /// </summary>
    public GameObject dolphin;
    bool played;

    void OnTriggerEnter(Collider obj) {
        // Only the first entry after a reset shows the dolphin.
        if (!played) {
            dolphin.SetActive(true);
            played = true;
        }
    }

    public void reset() {
        played = false;
        dolphin.SetActive(false);
    }
}
