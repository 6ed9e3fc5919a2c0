/*
 * Turns a touch on the left half of the screen into a steering wheel. While pressed, each
 * FixedUpdate adds the change in the touch's angle around the wheel centre to totalAngle, clamps
 * it to ±360 degrees and rotates the image to match. When released, the wheel returns toward zero
 * by half the car's current speed per step. Each step writes -totalAngle/360 to the control as
 * wheelAngle, giving a value from -1 to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class WheelButton : MonoBehaviour
{
	public CarController car;

	public CarUserControl control;

	public Text debugout;

	private Image img;

	private Color ocol;

	private Color ncol;

	private Vector3 opos;

	private Vector3 npos;

	private bool pressed;

	private float prevAngle;

	private float angle;

	private float todeg = 57.295776f;

	private float totalAngle;

	private float maxAngle = 360f;

	private float backSpeed = 5f;

	private Touch wtouch;

	public WheelButton()
	{
	}

	public void onPress()
	{
		base.transform.localPosition = this.npos;
		this.img.color = this.ncol;
		this.initTouch();
		// The start angle is taken on press, so the first step adds only movement made after that.
		this.prevAngle = Mathf.Atan2(this.wtouch.position.y - base.transform.position.y, this.wtouch.position.x - base.transform.position.x);
		this.pressed = true;
	}

	public void onRelease()
	{
		base.transform.localPosition = this.opos;
		this.img.color = this.ocol;
		this.pressed = false;
	}

	public void reset()
	{
		this.totalAngle = 0f;
		this.setTotalAngle(this.totalAngle);
	}

	private void Start()
	{
		this.img = base.GetComponent<Image>();
		this.ocol = this.img.color;
		this.ncol = this.img.color;
		this.ncol.a = 0.55f;
		this.opos = base.transform.localPosition;
		this.npos = base.transform.localPosition;
		this.npos.y = this.npos.y - 4f;
	}

	private void initTouch()
	{
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			Touch touch = touches[i];
			// Only the first touch in the left half is used; if there is none, wtouch keeps its
			// last value.
			if (touch.position.x < 0.5f * (float)Screen.width)
			{
				this.wtouch = touch;
				break;
			}
		}
	}

	private void FixedUpdate()
	{
		if (this.pressed)
		{
			this.initTouch();
			this.angle = Mathf.Atan2(this.wtouch.position.y - base.transform.position.y, this.wtouch.position.x - base.transform.position.x);
			float delta = this.angle - this.prevAngle;
			// Atan2 jumps between about π and -π when the touch crosses the left side of the
			// centre, and these branches measure the short way across. For example, prevAngle 3.0
			// to angle -3.0 gives 2π - 6.0 ≈ 0.28 instead of -6.0.
			if (this.angle < -2f && this.prevAngle > 0f && this.angle < 0f)
			{
				delta = Mathf.PI - this.prevAngle + (Mathf.PI - Mathf.Abs(this.angle));
			}
			if (this.angle > 2f && this.prevAngle < 0f && this.angle > 0f)
			{
				delta = -(Mathf.PI - Mathf.Abs(this.prevAngle) + (Mathf.PI - this.angle));
			}
			this.totalAngle += this.todeg * delta;
			if (this.totalAngle > this.maxAngle)
			{
				this.totalAngle = this.maxAngle;
			}
			if (this.totalAngle < -this.maxAngle)
			{
				this.totalAngle = -this.maxAngle;
			}
			this.setTotalAngle(this.totalAngle);
			this.prevAngle = this.angle;
		}
		else
		{
			// The return rate scales with car speed: at speed 20 the wheel moves 10 degrees per
			// step and snaps to 0 once it is within that amount. A stopped car leaves the wheel
			// where it is.
			this.backSpeed = this.car.CurrentSpeed / 2f;
			if (this.totalAngle > 0f)
			{
				this.totalAngle -= this.backSpeed;
			}
			if (this.totalAngle < 0f)
			{
				this.totalAngle += this.backSpeed;
			}
			if (Mathf.Abs(this.totalAngle) <= this.backSpeed)
			{
				this.totalAngle = 0f;
			}
			this.setTotalAngle(this.totalAngle);
		}
		// The value is negated and normalised, so a full +360 degree turn gives -1.
		this.control.wheelAngle = -this.totalAngle / this.maxAngle;
	}

	private void setTotalAngle(float v)
	{
		Quaternion quaternion = new Quaternion()
		{
			eulerAngles = new Vector3(0f, 0f, v)
		};
		base.transform.rotation = quaternion;
	}
}
