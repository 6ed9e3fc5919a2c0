/*
 * Runs a stepped slider bound to a Settings key: the drag handle reports a local x, which is
 * divided by width, clamped to 0..1 and snapped to steps. Each value moves the handle and scales
 * the fill, and is saved through Settings.setValue only when it differs from the last.
 */
using UnityEngine;

public class PB3D : MonoBehaviour
{
	private void moveHandle(float x)
	{
		this.moveHandleNormalized(x / this.width);
	}

	private void moveHandleNormalized(float v)
	{
		if (v < 0f)
		{
			v = 0f;
		}
		if (v > 1f)
		{
			v = 1f;
		}
		// With 10 steps, 0.437 rounds to 4 / 10 = 0.4.
		this.value = Mathf.Round((float)this.steps * v) / (float)this.steps;
		this.moveHandleToValue();
		if (this.prevValue != this.value)
		{
			Settings.setValue(this.propertyName, this.value, false);
		}
		this.prevValue = this.value;
	}

	public void inc()
	{
		this.moveHandleNormalized(this.value + 1f / (float)this.steps);
	}

	public void dec()
	{
		this.moveHandleNormalized(this.value - 1f / (float)this.steps);
	}

	private void moveHandleToValue()
	{
		this.handler.localPosition = new Vector3(this.value * this.width, this.handler.localPosition.y, this.handler.localPosition.z);
		this.fill.localScale = new Vector3(198f * this.value, this.fill.localScale.y, this.fill.localScale.z);
	}

	public void updateValue()
	{
		this.value = Settings.getValue(this.propertyName);
		// Syncing prevValue keeps a loaded value from being written straight back.
		this.prevValue = this.value;
		this.moveHandleToValue();
	}

	private void Start()
	{
		this.handlerScript.handleDelegate = new PB3DHandle.SimpleDelegate(this.moveHandle);
		this.moveHandleToValue();
	}

	public string propertyName;

	public Transform handler;

	public Transform fill;

	public PB3DHandle handlerScript;

	public float value = 0.8f;

	public float width = 143f;

	private float prevValue;

	public int steps = 10;
}
