/*
 * While the left mouse button is held, adds mouse movement to running totals and sets an absolute
 * rotation of three degrees per unit, e.g. mx 10 gives yaw 30.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;

public class MouseControl : MonoBehaviour
{
    private float mx;
    private float my;

    void Start()
    {
    }

    void Update()
    {
      if (Input.GetMouseButton(0))
      {
        mx += Input.GetAxis("Mouse X");
        my += Input.GetAxis("Mouse Y");

        Quaternion target = transform.rotation;
        target.eulerAngles = new Vector3(-3*my, 3*mx, 0);
        transform.rotation = target;
      }
    }
}
