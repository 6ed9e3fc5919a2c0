/*
 * Lets the player step through a list of named options shown as "< name >" in a TextMesh, and
 * stores the chosen index under propertyName in Settings. updateValue must run first to load the
 * options and the label.
 */
using UnityEngine;

public class StrSelector : MonoBehaviour {

    public string propertyName;
    string[] opts;
    TextMesh label;
    int current;
	
	public void prev() {
		if(current>0) {
			current--;
			setValue();
		}
	}

	public void next() {
		// Stepping stops at either end rather than wrapping.
		if(current<opts.Length-1) {
			current++;
			setValue();
		}
	}

    void setValue() {
		if(opts.Length==0) return;
		label.text = "< "+opts[current]+" >";
		// The index is stored, not the option name.
		Settings.setValue( propertyName, current, false );
    }

	public void updateValue() {
		if(label==null) label = GetComponentInChildren<TextMesh>();
		
		if(propertyName=="device") opts = GPInput.getDevicesNames();
		else if(propertyName=="gas_axis") opts = GPInput.getGasAxes();
		else opts = new string[]{""};
			
		// A saved index out of range falls back to the first option.
		int save = (int)Settings.getValue(propertyName);
		if(save<0 || save>=opts.Length) save = 0;
		if(opts.Length!=0) {
			current = save;
			label.text = "< "+opts[current]+" >";
		}
	}
}
