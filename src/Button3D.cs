using UnityEngine;

/// <summary>
/// Has no behaviour of its own; every handler is empty.
/// </summary>
public class Button3D : MonoBehaviour {

    public Button3D()
    {
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown () {

	}
}
