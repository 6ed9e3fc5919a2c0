/*
 * Lays out colour swatches in a grid of nx columns and moves a keyboard selection across them.
 * Each swatch is spawned from a prefab and handed its colour and grid index. Selection state lives
 * in PaintSwatchItem's static fields, which init sets up and the methods below read.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaintPalette : MonoBehaviour {
	
	public GameObject swatchPrefab;
	public Color[] colors;
	public Transform selectFrame;
	
	List<PaintSwatchItem> psiList = new List<PaintSwatchItem>();
		
	public float gap = 0.4f;
	public int nx = 5;
	int ny;
	
	void Start() {
		// Runs the layout only once, because select() may already have built the grid before
		// Start.
		if(psiList.Count==0) init();
	}
	
	void init() {
		PaintSwatchItem.selectFrame = selectFrame;
		
		// Rows round up: 12 colours with nx=5 give ny=3, the last row holding the 2 left over.
		ny = (int)Mathf.Ceil((float)colors.Length/nx);
		for(int j=0; j<ny; j++) {
			for(int k=0; k<nx && j*nx+k<colors.Length; k++) {
				GameObject go = (GameObject)Instantiate(swatchPrefab);
				go.transform.SetParent(transform);
				// Columns are centred on z. With nx=5 and gap=0.4, z = 0.4k - 0.8, giving -0.8 to
				// 0.8. Rows step down by gap.
				go.transform.localPosition = new Vector3(0.0f, -j*gap, gap*k - 0.5f*nx*gap + 0.5f*gap);
				go.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				
				PaintSwatchItem psi = go.GetComponent<PaintSwatchItem>();
				int index = j*nx+k;
				psi.assignColor( colors[index], index);
			
				psiList.Add(psi);
			}
		}
		// The first swatch becomes the current item without the frame being shown.
		PaintSwatchItem.selItem = psiList[0];
	}
	
	internal void updateUnlocks() {
		foreach(PaintSwatchItem psit in psiList) psit.updateLock();
	}
	
	/// <summary>
	/// dir 0 moves right, 1 moves up a row, 2 moves left, 3 moves down a row. The return value is
	/// true when a right or down move falls off the grid or lands on a locked swatch. A locked
	/// target shows an unlock hint instead of being selected.
	/// </summary>
	internal bool navigate(int dir) {

		int targ = 0;
		if(PaintSwatchItem.selItem!=null) targ = PaintSwatchItem.selItem.index;
		if(dir==0) targ++;
		if(dir==1) targ-=nx;
		if(dir==2) targ--;
		if(dir==3) targ+=nx;
		
		if(targ>=0 && targ<nx*ny) {
			if(psiList[targ].locked) Globals.game.gui.showUnlockHint(0);
			else psiList[targ].select();
		} 
		if(targ<0 || targ>=nx*ny || psiList[targ].locked) {
			if(dir==3 || dir==0) return true;
		}
		return false;
	}
	
	/// <summary>
	/// ind -1 re-selects the current item, which puts the frame back on it.
	/// </summary>
	internal void select(int ind = -1) {
		if(psiList.Count==0) init();
		if(ind!=-1) psiList[ind].select();
		else if(PaintSwatchItem.selItem!=null) PaintSwatchItem.selItem.select();
	}
	
	internal void deselect() {
		if(PaintSwatchItem.selItem!=null) PaintSwatchItem.selItem.deselect();
	}
		
}
