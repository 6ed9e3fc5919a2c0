/*
 * Routes left and right input to whichever control sits under this settings row, and shows or
 * hides the row based on how many input devices are connected. updateValues must run before inc or
 * dec, since it finds the child controls.
 */
using UnityEngine;

public class SettingsItem : MonoBehaviour {

	public int devsToShow;
	
	PB3D bar;
	Checkboxy checkbox;
	SimpleMenuItem simpleItem;
	StrSelector selector;
	
	public int side=0; // -1 - left; 0 - both; 1 - right;
	
	/// <summary>
	/// Only the first control found is driven, checked in the order bar, checkbox, simple item,
	/// selector. A row with none of these flips the settings page.
	/// </summary>
	public void inc() {
		if(bar!=null) bar.inc();
		else if(checkbox!=null) checkbox.toggle();
		else if(simpleItem!=null) simpleItem.trigger();
		else if(selector!=null) selector.next();
		else Globals.game.gui.flipSettings();
	}

	public void dec() {
		if(bar!=null) bar.dec();
		else if(checkbox!=null) checkbox.toggle();
		else if(simpleItem!=null) simpleItem.trigger();
		else if(selector!=null) selector.prev();
		else Globals.game.gui.flipSettings();
	}
	
	public void updateValues() {
		bar = transform.GetComponentInChildren<PB3D>();
		checkbox = transform.GetComponentInChildren<Checkboxy>();
		simpleItem = transform.GetComponentInChildren<SimpleMenuItem>();
		selector = transform.GetComponentInChildren<StrSelector>();
		
		// A row stays hidden until at least devsToShow input devices are connected.
		if(GPInput.devicesCount>=devsToShow) gameObject.SetActive(true);
		else gameObject.SetActive(false);
		
		if(bar!=null) bar.updateValue();
		if(checkbox!=null) checkbox.updateValue();
		if(selector!=null) selector.updateValue();
	}
	
	void Start () {
	}
}
