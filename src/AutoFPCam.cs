/*
 * Lets the player look around with a first-person camera by rotating it away from the local
 * rotation recorded in Start, driven by the gamepad's second stick or by dragging with the left
 * mouse button. Offsets are always rebuilt from that rest pose, so they never build up on top of
 * earlier rotations. Each physics step it also shifts the camera's local position against its own
 * vertical movement. Calling resetOffsets while the static watchThis flag is set makes the camera
 * hold a fixed look for 90 frames before input is read again.
 */
using UnityEngine;

public class AutoFPCam : MonoBehaviour {

    Quaternion origRotation;
    Vector3 origPosition;

	bool md =false;
	float pmx;
	float pmy;
    /// <summary>
    /// roffset holds pitch in x and yaw in y, in degrees; poffset is the positional nudge added to
    /// origPosition.
    /// </summary>
    Vector3 roffset = new Vector3();
    Vector3 poffset = new Vector3();

    float prevy;

    static internal bool watchThis = false;
    Vector3 refvel;
    public void setOffsets(float p, float t)
    {   
        
        // The p argument goes into yaw (y) and t into pitch (x). SmoothDamp eases toward the
        // target over about 0.1 seconds, so a released stick lets the camera drift back to rest
        // instead of snapping.
        roffset = Vector3.SmoothDamp(roffset,new Vector3(t, p, 0),ref refvel, 0.1f);
        updOffsets();
    }
    const float vel = 0.2f;

    public void addOffsets(float p, float t) {
        roffset.x += t;
        roffset.y += p;
        updOffsets();
    }

    public void updOffsets() {
        // Pitch is clamped to ±50 and yaw to ±170 degrees before the rotation is rebuilt from
        // origRotation.
        if (roffset.x > 50) { roffset.x = 50; }
        if (roffset.x < -50) { roffset.x = -50; }
        if (roffset.y > 170) { roffset.y = 170; }
        if (roffset.y < -170) { roffset.y = -170; }

        transform.localRotation = origRotation;
        
        transform.Rotate(roffset);
        
        // Euler angles come back in 0..360; folding values above 180 gives a signed yaw, so 350
        // becomes -10 and poffset.x becomes -0.03.
        float ay = transform.localRotation.eulerAngles.y;
        if (ay > 180f) { ay-=360f; }
        poffset.x = 0.003f*ay;

    }

    public void resetOffsets()
    {
        roffset.x = 0;
        roffset.y = 0;
        transform.localRotation = origRotation;
        transform.Rotate(roffset);
        transform.localPosition = origPosition;
        poffset.x = 0;
        if (watchThis && gameObject.activeSelf) {
            watchTime = 90;
            watchThis = false;
        }
    }

    void FixedUpdate() {

        // poffset.y is the opposite of how much the camera's world height changed since the
        // previous physics step.
        float d = transform.position.y - prevy;
        poffset.y = -d;
        transform.localPosition = origPosition + poffset;
        prevy = transform.position.y;
    }

    void Start () {
        origRotation = transform.localRotation;
        origPosition = transform.localPosition;
        prevy = transform.position.y;
    }

    int watchTime=0;
    bool afterMouse = false;
    // Update is called once per frame
    void Update () {

        if (Globals.freeCams && gameObject.activeSelf)
        {
            float step = 0.08f;
            var p = new Vector3();
            if (Input.GetKey(KeyCode.Keypad9)) { p.z = step; }
            if (Input.GetKey(KeyCode.Keypad7)) { p.z = -step; }
            if (Input.GetKey(KeyCode.Keypad4)) { p.x = -step; }
            if (Input.GetKey(KeyCode.Keypad6)) { p.x = step; }
            if (Input.GetKey(KeyCode.Keypad8)) { p.y = step; }
            if (Input.GetKey(KeyCode.Keypad2)) { p.y = -step; }
        }

        // watchTime drops by one each frame; while it is positive the camera eases toward yaw 28
        // and pitch 12, and all other input is ignored.
        watchTime--;
        if (watchTime > 0) {
            setOffsets(28, 12);
            return;
        }

        // While the mouse button was not held last frame, the stick sets the target, with a 0.1
        // dead zone: a full stick gives 50 degrees of yaw and 30 of pitch. Without a gamepad the
        // target is zero, so the camera recenters.
        if (!md)
        {
            if (Inputs.gamepadEnabled) {
                
                float t = Input.GetAxis("Stick2X");
                float p = Input.GetAxis("Stick2Y");
                if (Mathf.Abs(t) < 0.1) { t = 0.0f; }
                if (Mathf.Abs(p) < 0.1) { p = 0.0f; }
                setOffsets(50 * t, 30*p);
            } else {
                setOffsets(0, 0);
            }
        }

        

        if (Input.GetMouseButton(0)&&Time.timeScale!=0) {
            
            // On the first frame of a press the stored position is set to the current one, so the
            // drag starts from zero instead of jumping. Dragging 10 pixels right adds 2 degrees of
            // yaw, and the vertical axis is inverted.
            if (!md) {
                pmx = Input.mousePosition.x;
                pmy = Input.mousePosition.y;
            }
            addOffsets(vel * (Input.mousePosition.x - pmx), -vel* (Input.mousePosition.y - pmy));
            pmx = Input.mousePosition.x;
            pmy = Input.mousePosition.y;
            afterMouse = true;
        }

        // md keeps whether the button was held, which blocks stick control next frame and marks
        // where a new drag begins.
        md = Input.GetMouseButton(0);
	}



}
