/*
 * Calls prev or next on the parent StrSelector when the arrow object named "Left" or "Right" is
 * clicked.
 */
using UnityEngine;

public class SelectorArrow : MonoBehaviour {

    StrSelector sel;
	
	void Start () {
        sel = GetComponentInParent<StrSelector>();
	}

    void OnMouseDown() {
		if(sel==null) return;
        if(gameObject.name=="Left") sel.prev();
		if(gameObject.name=="Right") sel.next();
    }
	
}
