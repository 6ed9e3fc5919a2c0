/*
 * Each fixed step, gathers steering and throttle from keyboard axes, on-screen touch buttons and a
 * gamepad, smooths them into turnAxis and accAxis, and passes them to CarController.Move. A held
 * touch button takes priority over the keys. A gamepad stick past its dead zone replaces both.
 * pause stops all of this until resume is called. The Submit axis drives the handbrake, and
 * hbrakeOn and hbrakeOff run only when it changes state.
 */
using System;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof (CarController))]
    public class CarUserControl : MonoBehaviour
    {
		private CarController m_Car; // the car controller we want to use
		public GameObject wheel;
		public GameObject arrow1;
		public GameObject arrow2;
		public Material backLights;
		private bool off;
		private bool touchTurn;
		private bool touchAcc;
		private bool touchRight;
		private bool touchLeft;
		private bool touchGas;
		private bool touchBrake;
		[HideInInspector]
		public float wheelAngle;

		private float turnAxis;
		private float accAxis;
		private float handbrake;
		internal bool analog;
		private bool hb = false;
		private float turnSpeed = 0.1f;
		private float accSpeed = 0.1f;
		private float turnKey;
		private float accKey;

		/// <summary>
		/// Whether a mouse button or touch was down in the previous step. This is used to spot the
		/// release and clear all touch buttons.
		/// </summary>
		private bool prevPress = false;

		public void switchToWheel ()
		{
			Debug.Log ("SWITCH TO WHEEL");
		}

		public void switchToArrows ()
		{
			Debug.Log ("SWITCH TO ARROWS");
		}

        private void Awake()
        {
            // get the vehicle controller
            m_Car = GetComponent<CarController>();
        }

		public void pause() {
			off = true;
		}

		public void resume() {
			off = false;
		}

		private void onRelease () {
			touchRight = false;
			touchLeft = false;
			touchGas = false;
			touchBrake = false;
			touchAcc = false;
			touchTurn = false;
			accKey = 0f;
			turnKey = 0f;
		}

		public void swipeButtonRight (bool v) {
			// Swipe events count only while a pointer is actually down, so sliding onto a button
			// presses it and hovering over one does not.
			if (Input.GetMouseButton (0) || Input.touchCount > 0) {
				touchButtonRight (v);
			}
		}

		public void swipeButtonLeft (bool v) {
			if (Input.GetMouseButton (0) || Input.touchCount > 0) {
				touchButtonLeft (v);
			}
		}

		public void swipeButtonGas (bool v) {
			if (Input.GetMouseButton (0) || Input.touchCount > 0) {
				touchButtonGas (v);
			}
		}

		public void swipeButtonBrake (bool v) {
			if (Input.GetMouseButton (0) || Input.touchCount > 0) {
				touchButtonBrake (v);
			}
		}

		/// <summary>
		/// The right button drives turnKey to 1; the left one below uses -1. Releasing one while the
		/// other is held gives the held one's value.
		/// </summary>
		public void touchButtonRight (bool v) {
			touchRight = v;
			touchTurn = v || touchLeft;
			if (touchTurn) {
				turnKey = v ? 1f : -1f;
			} else {
				turnKey = 0f;
			}
		}

		public void touchButtonLeft (bool v) {
			touchLeft = v;
			touchTurn = v || touchRight;
			if (touchTurn) {
				turnKey = v ? -1f : 1f;
			} else {
				turnKey = 0f;
			}
		}

		/// <summary>
		/// Gas and brake combine in the same way as right and left, with accKey set to 1 and -1.
		/// </summary>
		public void touchButtonGas (bool v) {
			touchGas = v;
			touchAcc = v || touchBrake;
			if (touchAcc) {
				accKey = v ? 1f : -1f;
			} else {
				accKey = 0f;
			}
		}

		public void touchButtonBrake (bool v) {
			touchBrake = v;
			touchAcc = v || touchGas;
			if (touchAcc) {
				accKey = v ? -1f : 1f;
			} else {
				accKey = 0f;
			}
		}

		public void setSensitivity (float v) {
			// Maps 0..1 to a steering rate of 0.02..0.1 per step. For example, 0.5 gives 0.06.
			// Input outside 0..1 is clamped.
			turnSpeed = 0.02f + 0.08f * Mathf.Clamp(v, 0f, 1f);
		}
			
        private void FixedUpdate()
        {
			if (off) {
				return;
			}

			if (prevPress && !Input.GetMouseButton(0) && Input.touchCount == 0) {
				onRelease ();
			}
			prevPress = Input.GetMouseButton (0) || Input.touchCount > 0;

			// A held touch button keeps its value; the keys drive the rest.
			if (!touchTurn) turnKey = Input.GetAxis ("HorizontalKey");
			if (!touchAcc) accKey = Input.GetAxisRaw ("VerticalKey");

			if (turnKey != 0) {
				// Steering builds up step by step. At rate 0.1, full lock from center takes 10
				// steps.
				turnAxis += turnKey * turnSpeed;
				turnAxis = Mathf.Clamp (turnAxis, -1f, 1f);
			} else {
				// With no steering input, the value halves each step, so 1 becomes 0.5, then 0.25,
				// and so on toward center.
				turnAxis *= 0.5f;
			}

			if (accKey != 0) {
				// Throttle adds the whole key value, so it reaches ±1 in a single step.
				accAxis += accKey;
				accAxis = Mathf.Clamp (accAxis, -1f, 1f);
			} else {
				accAxis *= 0.5f;
			}

			float gamepadTurn = GPInput.GetAxis (GameAxes.Turn);
			float gamepadGas = GPInput.GetAxis (GameAxes.Gas);
			float turnDeadZone = 0.2f;
			// In analog mode almost any stick movement steers. Otherwise the stick must pass 0.2.
			if (analog) {
				turnDeadZone = 0.01f;
			}

			if (Inputs.gamepadEnabled) {
				if (Math.Abs (gamepadTurn) > turnDeadZone || Math.Abs (gamepadGas) > 0.1f) {
					if (Math.Abs (gamepadTurn) > turnDeadZone) {
						turnAxis = gamepadTurn;
					}
					if (Math.Abs (gamepadGas) > 0.1f) {
						accAxis = gamepadGas;
						// Stick values beyond ±0.95 are rounded up to full throttle or full brake.
						if (accAxis > 0.95f) {
							accAxis = 1f;
						}
						if (accAxis < -0.95f) {
							accAxis = -1f;
						}
					}
				}
			}

			handbrake = Input.GetAxis("Submit");

			if (handbrake>0 && !hb) {
				m_Car.hbrakeOn ();
			}
			if (handbrake<=0 && hb) {
				m_Car.hbrakeOff ();
			}
			if (handbrake>0) {	
				hb = true;
			} else {
				hb = false;
			}

			// The back-light shader gets a _Power of 0.5 only when throttle is below -0.1.
			if (accAxis>=-0.1f) {
				backLights.SetFloat ("_Power", 0f);
			} else {
				backLights.SetFloat ("_Power", 0.5f);
			}

            // pass the input to the car!
			m_Car.Move(turnAxis, accAxis, accAxis, handbrake, analog);
        }

		/// <summary>
		/// Clears throttle only. Steering keeps its current value.
		/// </summary>
		public void resetValues () {
			accAxis = 0f;
		}

    }
}
