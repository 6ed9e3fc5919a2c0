/*
 * Copies forwardStiff and sidewaysStiff into every WheelCollider on this object and its children.
 */
using UnityEngine;

public class WheelConfig : MonoBehaviour {

    [HideInInspector]
    public float forwardStiff = 2f;
    [HideInInspector]
    public float sidewaysStiff = 2f;

    public WheelConfig()
    {
    }

    public void updateConfig()
    {
        WheelCollider[] wcs = gameObject.GetComponentsInChildren<WheelCollider>();
		foreach (WheelCollider wcol in wcs) {
			WheelFrictionCurve forw = wcol.forwardFriction;
			WheelFrictionCurve side = wcol.sidewaysFriction;
			forw.stiffness = forwardStiff;
			side.stiffness = sidewaysStiff;
			// WheelFrictionCurve is a struct, so each edited copy has to be assigned back, or the
			// collider would not change.
			wcol.forwardFriction = forw;
			wcol.sidewaysFriction = side;
		}
    }
}
