/*
 * Turns mouse drags on the slider handle into local x positions for its delegate. OnMouseDown
 * records the handle's screen depth and the cursor's offset from it, so the drag keeps that grab
 * point.
 */
using UnityEngine;

public class PB3DHandle : MonoBehaviour
{
	private void OnMouseDown()
	{
		if (this.cam == null)
		{
			this.cam = Camera.main;
		}
		Vector3 position = base.transform.position;
		this.screenPoint = this.cam.WorldToScreenPoint(position);
		this.offset = position - this.cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z));
		this.changed = false;
	}

	private void OnMouseUp()
	{
	}

	private void OnMouseDrag()
	{
		float x = Input.mousePosition.x;
		// Only a change in screen x reports a new position.
		if (this.prevx != x)
		{
			this.changed = true;
			Vector3 v = this.cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z)) + this.offset;
			// Parent space matches the x range PB3D divides by width.
			v = base.transform.parent.InverseTransformPoint(v);
			this.handleDelegate(v.x);
		}
		this.prevx = x;
	}

	public PB3DHandle.SimpleDelegate handleDelegate;

	public Camera cam;

	private Vector3 screenPoint;

	private Vector3 offset;

	private bool changed;

	private float prevx;

	public delegate void SimpleDelegate(float x);
}
