/*
 * A clickable menu entry that exits the game when its action is "exit" and otherwise closes the
 * confirm dialog.
 */
using UnityEngine;

public class SimpleMenuItem : MonoBehaviour {

	public string action;
	
	void OnMouseDown() {
		trigger();
	}
	
	public void trigger() {
		if(action=="exit") Globals.game.getOutOfHere();
		else Globals.game.gui.hideConfirm();
	}
	
	void OnMouseEnter() {
		if(Gui3D.touchMode) return;
		// Expects a SettingsPage on the grandparent, and moves its highlight onto this item's
		// parent row.
		transform.parent.parent.gameObject.GetComponent<SettingsPage>().selectionToObject(transform.parent.gameObject);
	}
	
	void OnMouseExit() {
	}
}
