/*
 * When a collider first enters the trigger after a reset, it launches the bird. This always
 * happens on the very first entry and after that with a 30% chance. reset rearms the trigger and
 * hides the bird.
 */
using UnityEngine;

public class BirdTrigger : MonoBehaviour {

    public BirdCont bc;
    bool played;
    bool first = true;
    void OnTriggerEnter(Collider obj) {
        if (!played) {
            if (first || Random.value<0.3f)
                bc.startFlight();
            first = false;
            played = true;
        }
    }

    public void reset() {
        played = false;
        bc.reset();
        bc.gameObject.SetActive(false);
    }


}
