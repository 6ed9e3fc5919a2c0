/*
 * Manages the welcome screen's 3D buttons. It hands the shared materials to Welcome3DItem, moves a
 * keyboard selection through the buttons, and starts their staggered entrance.
 */
using UnityEngine;

public class Welcome3D : MonoBehaviour {

    public Welcome3DItem[] btns;
	
	bool showingOff;
	
	public Material normal;
	public Material selected;
	public Material locked;
	
	internal int selInd=0;
	
    void Awake() {
        Welcome3DItem.normal = normal;
        Welcome3DItem.selected = selected;
        Welcome3DItem.locked = locked;
    }
	
	public void keyMode() {
        btns[selInd].select();
	}

	public void mouseMode() {
        for(int j=0; j<btns.Length; j++) btns[j].deselect();
	}
	
	public void showOff() {
		for(int j=0; j<btns.Length; j++) btns[j].showOff(j*0.1f);
	}

	/// <summary>
	/// dir 0 and 3 go to the next button, 2 goes to the previous one, and 1 jumps to the first. A
	/// move past either end stays where it is.
	/// </summary>
	public void navigate(int dir) {
		if(showingOff) return;
		
		int targ = selInd;
		if(dir==0) targ++;
		if(dir==1) targ=0;
		if(dir==2) targ--;
		if(dir==3) targ++;
		
		if(targ<0 || targ>=btns.Length) targ=selInd;
        btns[targ].select(); 
        selInd = targ;
	}
	

}
