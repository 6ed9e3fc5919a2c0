/*
 * Shows one palette colour on a 3D swatch, or a dimmed colour when locked, and keeps the selected
 * swatch and the shared selection frame in static fields. Selection follows the mouse unless touch
 * mode is on.
 */
using UnityEngine;

public class PaintSwatchItem : MonoBehaviour {

	internal static PaintSwatchItem selItem;
	internal static Transform selectFrame;
	bool isSelected = false;
	
	MeshRenderer mr;
	Material mat;
	internal Color color;
	
	internal int index;
	internal bool locked;
	static Color lockedColor = new Color(0.3f, 0.5f, 0.5f, 0.25f);
	static Color naColor = new Color(0.2f, 0.2f, 0.2f, 0.2f);
	
	internal void assignColor(Color c, int ind) {
		if(mat==null) init();
		index = ind;
		// Alpha is forced to 1 so the shown colour is opaque whatever alpha the palette entry has.
		color = c; color.a = 1.0f;
	}
	
	internal void updateLock() {
		// A swatch unlocks once index is no greater than Globals.collected / Globals.paintEvery.
		// For example, a quotient of 2 unlocks indices 0 to 2.
		locked = index>Globals.collected / Globals.paintEvery;
		if(locked) mat.SetColor("_Color", lockedColor);
		else mat.SetColor("_Color", color);
		
		// When Globals.dv is set, indices above 10 show naColor whatever their lock state.
		if(Globals.dv && index>10) mat.SetColor("_Color", naColor);
	}
	
	void init () {
		mr = GetComponentInChildren<MeshRenderer>();
		mat = mr.material;
	}
	
	public void select() {
		if(locked) return;
		// Passing true keeps the frame visible, because it is moved to this swatch next.
		if(selItem!=null) selItem.deselect(true);
		selItem = this;
		isSelected = true;
		selectFrame.gameObject.SetActive(true);
		selectFrame.position = transform.position;
		
		Garage.currentBlock = 0;
	}
	
	public void deselect(bool fromSelect=false) {
		if(locked) return;
		// Locked or unselected swatches ignore deselect, so the frame is hidden only by the swatch
		// that owns it.
		if(!isSelected) return;
		isSelected = false;
		if(!fromSelect) selectFrame.gameObject.SetActive(false);
	}
	
	void OnMouseEnter() {
		if(Gui3D.touchMode) return;
		select();
	}
	
	void OnMouseExit() {
		if(Gui3D.touchMode) return;
		deselect();
	}
}
