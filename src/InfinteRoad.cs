/*
 * Keeps two road pieces leapfrogging ahead of target along z. Whenever the target crosses into a
 * new step-long band, the pieces swap roles and the rear one is placed one step ahead of the
 * other.
 */
using UnityEngine;

public class InfinteRoad : MonoBehaviour {
    public Transform target;
    public Transform part1;
    public Transform part2;

    private float step;
    private float startedFrom;
    private int prevInd = -1;

    private void Start () {
        reset();
    }
	
	private void Update () {
	    // The step*0.6 offset puts the swap 60% of the way into a piece; e.g. with step 10 and
	    // start 0, ind goes from -1 to 0 at z = 6. At the start ind equals prevInd (-1), so
	    // nothing swaps.
	    int ind = Mathf.FloorToInt((target.position.z - startedFrom - step * 0.6f)/step);
        if (ind != prevInd) {
            swap();
        }
        prevInd = ind;
    }

    private void swap() {
        Transform t = part1;
        part1 = part2;
        part2 = t;
        part2.position = new Vector3(part1.position.x, part1.position.y, part1.position.z + step);
    }

	public void reset () { //for replay level
	    prevInd = -1;
        part1.position = new Vector3(target.position.x, part1.position.y, target.position.z);
        // The piece's z scale is used as its length.
        step = part1.localScale.z;
        startedFrom = target.position.z;
        part2.position = new Vector3(part1.position.x, part1.position.y, part1.position.z + step);
    }
}
