/*
 * Flies a bird once startFlight is called, moving it by a fixed step each physics step. Its
 * Animator is told to turn the head once local z rises above -10. startFlight first restores the
 * start position and animation, so every flight begins from the same place.
 */
using UnityEngine;

public class BirdCont : MonoBehaviour {
    Vector3 origPos;
    public Animator turnHead;
    public float speed = 1.0f;
    public float speedy = 0.01f;

    public float turn = -10.0f;
    bool inFlight;
    bool turned;
    // Use this for initialization
    void Start () {
        origPos = transform.localPosition;
    }

    public void reset() {
        // A zero origPos is taken to mean Start has not run yet, so the position is left as it is.
        if (origPos != Vector3.zero) {
            transform.localPosition = new Vector3(origPos.x, origPos.y, origPos.z);
        }
       
        inFlight = false;
        turnHead.SetTrigger("ToStartAnim");
    }
	public void startFlight() {
        reset();
        gameObject.SetActive(true);
        inFlight = true;
        turned = false;
	}
	

    void FixedUpdate()
    {
        if (inFlight)
        {
            // Translate works in local space: each step moves speedy up and speed backward along
            // z.
            transform.Translate(0, speedy, -speed);
            if (transform.localPosition.z > -10 && !turned)
            {
                turnHead.SetTrigger("BackToTurn");
                turnHead.Play("TurnHead", 1, 0.0f);
                turned = true;
            }

        }

    }
}
