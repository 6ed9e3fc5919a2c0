using UnityEngine;

public class DemoRoad : MonoBehaviour {

    /// <summary>
    /// Holds a bump reference; the class has no logic.
    /// </summary>
    public Transform bump;

    public DemoRoad()
    {
    }

    // Use this for initialization
    void Start () {
	}
	
    // Update is called once per frame
    void Update () {
	
	}
}
