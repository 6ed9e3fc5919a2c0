/*
 * A welcome-screen 3D button that swaps among normal, selected and locked materials and scrolls
 * the selected material's texture. It rises into place with an elastic tween. Only one item is
 * selected at a time, tracked in a static field.
 */
using UnityEngine;

public class Welcome3DItem : MonoBehaviour {

    public static Material normal;
    public static Material selected;
    public static Material locked;
    
    /// <summary>
    /// Shared by every item, so selecting one deselects the previous one.
    /// </summary>
    static Welcome3DItem selItem;

	MeshRenderer mr;
	float initY;
	
    internal bool isSelected = false;
    internal bool isLocked = false;

	Vector2 boxTexOff = new Vector2();


	void Start () {
		if(mr==null) init();
	}
	
	void init() {
		mr = GetComponentInChildren<MeshRenderer>();
		initY = transform.localPosition.y;
	}
	
	public void select() {
        if(isLocked) return;
        if(selItem!=null) selItem.deselect();
        selItem = this;
        isSelected = true;
        // These materials are static and shared, so _Value and the texture offset change for every
        // renderer that uses them.
        selected.SetFloat("_Value", 0.05f);
        mr.sharedMaterial = selected;
	}
	
	public void deselect() {
        // Locked items keep the locked material.
        if(isSelected==false || isLocked) return;
        isSelected = false;
        selected.SetFloat("_Value", 0);
        mr.sharedMaterial = normal;
	}
	
	internal void lockIt() {
		if(mr==null) init();
        isLocked = true;
		mr.sharedMaterial = locked;
	}
	
	internal void unlockIt() {
		if(mr==null) init();
        isLocked = false;
        mr.sharedMaterial = normal;
	}
	
    public void showOff(float delay) {
        LeanTween.cancel(gameObject);
        // The tween lasts 1.5 s plus the delay, so later buttons settle later.
        LeanTween.value(gameObject, 0, 1, 1.5f+delay).setOnUpdate(onUpdateTween).setEase(LeanTweenType.easeOutElastic).setUseEstimatedTime(true);
    }

    void onUpdateTween(float v) {
        // v runs from 0 to 1, raising the button from initY-0.3 to initY. For example, v=0.5 gives
        // initY-0.15. Elastic easing overshoots past initY before settling.
        transform.localPosition = new Vector3(transform.localPosition.x, initY-0.3f*(1-v), transform.localPosition.z);
    }
	
	void FixedUpdate() {
		if(isSelected) {
			// The offset moves 0.01 per fixed step and keeps adding up while the item stays
			// selected.
			boxTexOff.y -= 0.01f;
			selected.SetTextureOffset("_MainTex", boxTexOff);
		}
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
