/*
 * Simulates a drivable four-wheel car and runs one player's race with it. Each Move call picks one
 * mode in order: demo idle animation, floating in water while disabled, a post-reset hold, waiting
 * for the first throttle, or racing. While racing, Move records ghost points, advances the tick
 * counter raceTime, moves the 3D timer between time places and saves restore points; it then
 * steers, drives, brakes and shifts gears. Start must have run before reset, demoOn or Move use
 * the cached Rigidbody, and finishRace turns raceTime plus the last step's z distance into a
 * fractional finish time.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	public class CarController : MonoBehaviour
    {
		public delegate void CarCollideDelegate(Collider coll);
		public delegate void CarDelegate();

		[SerializeField]
		CarDriveType m_CarDriveType;              
		[SerializeField]
		WheelCollider[] m_WheelColliders = new WheelCollider[4]; 
		[SerializeField]
		GameObject[] m_WheelMeshes = new GameObject[4]; 
		[SerializeField]
		Vector3 m_CentreOfMassOffset;
		[SerializeField]
		TireEffects[] tireEffects = new TireEffects[4];
		[SerializeField]
		float m_MaximumSteerAngle = 45;

		public bool Skidding { get; private set; }
		public float BrakeInput { get; private set; }
		public float CurrentSteerAngle{ get { return m_SteerAngle; }}
		/// <summary>
		/// Rigidbody velocity is in metres per second, so multiplying by 3.6 gives km/h; the 30 m/s
		/// cap in CapSpeed reads as 108 here.
		/// </summary>
		public float CurrentSpeed{ get { return m_Rigidbody.velocity.magnitude*3.6f; }}
		public float MaxSpeed{get{return m_Topspeed;}}
		public float Revs { get; private set; }
		public float AccelInput { get; private set; }

		[SerializeField]
		private float m_FullTorqueOverAllWheels = 800;   
		private float m_ReverseTorque = 120;              
		private float m_MaxHandbrakeTorque = float.MaxValue;                       
		private float m_Topspeed = 30;
		private int NoOfGears = 6;                    
		private float m_RevRangeBoundary = 0.8f;      
		private float m_BrakeTorque = 250;     

		[HideInInspector]
		public bool off = true;

		private Quaternion[] m_WheelMeshLocalRotations;
		private Vector3 m_Prevpos;
		private Vector3 m_Pos;
		private float m_SteerAngle;
		private int m_GearNum;
		private float m_GearFactor;
		private float m_OldRotation;
		private float m_CurrentTorque;
		private Rigidbody m_Rigidbody;
		private float speedForSound = 0;
		private float onGroundSpeed = 0;

		const float k_ReversingThreshold = 0.01f; 

		private WheelFrictionCurve hbrakeFrict = new WheelFrictionCurve();
		public Transform wheel;
		public Animator driverAnim;
		public Transform body;

		public bool viewGhost = true;
		public InGameUI inGameUI;
		[HideInInspector]
		public CarAudio carAudio;

		private Vector3 wheelRot = new Vector3();
		private Transform start;
		private int resetTime = 0;
		private WheelFrictionCurve normalFrict;
		private int raceTime = 0;
		public bool enable3DTime = true;
		[HideInInspector]
		public bool inPit = false;
		public const bool enableGhost = true;

		public Ghost ghost;
		public Ghost ghostLoaded;
		private List<GhostPoint> ghostData = new List<GhostPoint>();
		private Vector3 restorePosition = new Vector3();

		public CarDelegate carStartDelegate;
		public CarDelegate fallInWaterDelegate;
		public CarCollideDelegate triggerDelegate;

		public ParticleSystem collideParticles;
		public TireAudio tireAudio;

		public Chars3D ch3D;
		public BodyMods bodyMods;


		private List<Transform> timePlaces;
		/// <summary>
		/// Holds each time place's x or z coordinate, truncated to int, as the threshold checkTpz
		/// compares against; notz selects x instead of z.
		/// </summary>
		private int[] tpz;
		private bool notz = false;

		/// <summary>
		/// ctp is the index of the time place the timer currently moves to, and ntp is the next
		/// one; setTimePlace keeps ntp equal to ctp + 1.
		/// </summary>
		private int ntp = 1;
		private int ctp;
		private Transform chTr;
		private Vector3 pos;

		private Vector3 finishPos;

		private float lastz;

		private Quaternion demoQuat;
		private int framesToJit;
		private bool jitterUp;

		internal bool started = false;
		internal bool finished = false;
		private int timeFromBump = 0;

		private bool flying = false;

		private bool demoMode = true;
		/// <summary>
		/// Ghost points are recorded only for this many ticks; at 60 fps that is 10800 points.
		/// </summary>
		private int maxRecordRaceTime = 180 * Globals.fps;
		/// <summary>
		/// Restore points are saved only after raceTime passes this tick count.
		/// </summary>
		private int timeToEnableRestores = 60 * Globals.fps;

		[HideInInspector]
		public float mdx = 0;
		[HideInInspector]
		public float mdy = 0;

		private float lastVel;

		private float springAngleX;
		private float springAngleVelX;
		private float springAngleAccX;
		private float springAngleY;
		private float springAngleVelY;
		private float springAngleAccY;

		private const float waterLevel = -2.9f;
		private const float floatHeight = 2f;
		private const float bounceDamp = 0.05f;
		private float forceFactor;
		private Vector3 actionPoint;
		private Vector3 uplift;
		private Vector3 buoyancyCentreOffset = new Vector3(0f, -0.3f, 0f);
		private bool cancelShiftSound = false;
		private bool playShiftSound = false;


		/// <summary>
		/// Returns early once m_Rigidbody is cached, so calling it again from reset or demoOn
		/// before Unity runs it does no harm; it expects four wheel meshes and four colliders.
		/// </summary>
		private void Start()
		{
			if (m_Rigidbody != null) return;

			carAudio = gameObject.GetComponent<CarAudio>();
			m_Rigidbody = GetComponent<Rigidbody>();
			m_WheelMeshLocalRotations = new Quaternion[4];

			for (int i = 0; i < 4; i++)
			{
				m_WheelMeshLocalRotations[i] = m_WheelMeshes[i].transform.localRotation;
			}

			m_WheelColliders[0].attachedRigidbody.centerOfMass = m_CentreOfMassOffset;
			m_MaxHandbrakeTorque = float.MaxValue;

			m_CurrentTorque = m_FullTorqueOverAllWheels;
			// WheelFrictionCurve is a struct, so both fields get independent copies, and only the
			// handbrake copy gets the stiffer 1.2 stiffness.
			normalFrict = m_WheelColliders[0].sidewaysFriction;
			hbrakeFrict = m_WheelColliders[0].sidewaysFriction;
			hbrakeFrict.stiffness = 1.2f;

			wheelRot = wheel.localEulerAngles;

			chTr = ch3D.gameObject.transform;
			ch3D.gameObject.SetActive(enable3DTime);
			inGameUI.time.gameObject.SetActive(!enable3DTime);

			driverAnim.SetTime(0);
			ghostLoaded.zoff = 0.01f;
		}

		public void setStart(Transform newStart)
		{
			start = newStart;
		}

		/// <summary>
		/// Needs Start to have run, because chTr is set there; the timer is parented to the first
		/// place before the animation starts.
		/// </summary>
		public void setTimePlaces(List<Transform> tps)
		{
			timePlaces = tps;
			tpz = new int[tps.Count];
			int i = 0;
			foreach (Transform t in timePlaces)
			{
				if (notz)
					tpz[i] = (int)t.position.x;
				else
					tpz[i] = (int)t.position.z;
				i++;
			}

			if (tpz.Length > 0)
				chTr.SetParent(timePlaces[0]);

			setTimePlace(0);
		}

		/// <summary>
		/// Sinks the timer by 3 units over 0.5 s of unscaled time; onCompleteTween then reparents
		/// it to place ctp and raises it back with an elastic ease, so the timer disappears at the
		/// old place and appears at the new one.
		/// </summary>
		private void setTimePlace(int ind)
		{
			if (tpz.Length == 0)
				return;

			ctp = ind;
			ntp = ind + 1;

			// Keeps x and z at zero so that onUpdateTween only changes the local height.
			pos = new Vector3();
			iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", -3,
				"onupdate", "onUpdateTween",
				"oncomplete", "onCompleteTween",
				"time", 0.5f,
				"ignoretimescale", true
			));
		}

		private void onUpdateTween(float v)
		{
			pos.y = v;
			chTr.localPosition = pos;
		}

		private void onCompleteTween()
		{
			chTr.SetParent(timePlaces[ctp]);

			chTr.localPosition = new Vector3(0, -3, 0);
			chTr.rotation = new Quaternion();

			iTween.ValueTo(gameObject, iTween.Hash("from", -3, "to", 0,
				"onupdate", "onUpdateTween",
				"oncomplete", "onCompleteTween2",
				"easeType", "easeOutElastic",
				"time", 1f,
				"ignoretimescale", true
			));
		}

		private void onCompleteTween2()
		{
		}

		/// <summary>
		/// Advances once the car passes the current place's coordinate. For example, with tpz {10,
		/// 50, 90} it moves to place 1 when z exceeds 10, then to place 2 when z exceeds 50, and
		/// stops because ntp reaches 3.
		/// </summary>
		private void checkTpz()
		{
			if (ntp < tpz.Length)
			{
				if (notz)
				{
					if (m_Rigidbody.position.x > tpz[ctp])
						setTimePlace(ntp);
				}
				else if (m_Rigidbody.position.z > tpz[ctp])
					setTimePlace(ntp);
			}
		}

		/// <summary>
		/// Remembers where the object named Finish is so finishRace can measure distance to it;
		/// other triggers are forwarded only while the car is enabled.
		/// </summary>
		private void OnTriggerEnter(Collider coll)
		{
			if (coll.gameObject.name == "Finish")
				finishPos = coll.transform.position;

			if (!off)
				triggerDelegate(coll);
		}

		/// <summary>
		/// Refines the integer tick count to a fraction of the last step. For example, at a
		/// distance of 1.5, t = 0.286, and a step of 0.5 gives st = 0.572, so the time is raceTime
		/// minus 0.572. A clamped st of 2 gets a random reduction of up to 0.02, and the result is
		/// rounded to four decimals.
		/// </summary>
		public void finishRace()
		{
			if (finished || !started)
				return;

			float fz = 1.786f; // from Finish

			float finishDist = Mathf.Abs(transform.position.z - finishPos.z);
			float stepDist = Mathf.Abs(transform.position.z - lastz);

			float t = Mathf.Clamp(fz - finishDist, 0, fz);
			float st = Mathf.Clamp(t / stepDist, 0, 2.0f);

			if (st == 2.0f)
				st -= 0.02f * UnityEngine.Random.value;

			st = (Mathf.Round(st * 10000)) / 10000;

			float tm = raceTime - st;
			Revs = 0;

			finished = true;
			carAudio.off();
			inGameUI.setTime(tm);
			ch3D.setTime(tm);

			Globals.checkLevelResult(tm, inPit, ghostData);
			Globals.game.onFinish();
		}

		/// <summary>
		/// Emits particles above 1.2 relative speed. Above 15 it plays the big crash sound; between
		/// 2 and 15 it plays the small crash at a volume of 0.066 times the speed, for example 0.66
		/// at 10.
		/// </summary>
		private void OnCollisionEnter(Collision coll)
		{
			if (finished || off)
				return;

			if (coll.gameObject.CompareTag("Silent"))
				return;

			if (coll.relativeVelocity.magnitude > 1.2)
			{
				ContactPoint cont = coll.contacts[0];

				collideParticles.transform.position = cont.point;
				collideParticles.Emit(30);
			}

			if (coll.relativeVelocity.magnitude > 15)
				carAudio.bigCrash(1);
			else if (coll.relativeVelocity.magnitude > 2)
				carAudio.smallCrash(0.066f * coll.relativeVelocity.magnitude);
		}

		/// <summary>
		/// Swaps only the rear wheels to the stiffer sideways friction; hbrakeOff restores it
		/// whatever the state of off or started.
		/// </summary>
		public void hbrakeOn()
		{
			if (off || !started)
				return;

			carAudio.handBrake();
			m_WheelColliders[2].sidewaysFriction = hbrakeFrict;
			m_WheelColliders[3].sidewaysFriction = hbrakeFrict;
		}

		public void hbrakeOff()
		{
			m_WheelColliders[2].sidewaysFriction = normalFrict;
			m_WheelColliders[3].sidewaysFriction = normalFrict;
		}

		/// <summary>
		/// Locks every wheel with maximum brake and sets resetTime, so Move holds the car still for
		/// 10 calls. It also clears timing, ghost data and the restore point; a zero
		/// restorePosition makes falling into water call fallInWaterDelegate.
		/// </summary>
		public void reset()
		{
			if (off || start == null)
				return;

			if (!Globals.freeCams)
				Globals.game.scene.bindCamera();

			gameObject.GetComponent<CarUserControl>().resetValues();
			for (var i = 0; i < 4; i++)
			{
				m_WheelColliders[i].motorTorque = 0;
				m_WheelColliders[i].brakeTorque = float.MaxValue;
			}

			if (m_Rigidbody == null)
				Start();

			bodyReset();

			resetTime = 10;
			started = false;
			finished = false;
			raceTime = 0;
			ghostLoaded.reset();
			ghost.setData(Globals.getLevelGhost());
			ghost.reset();
			ghostData.Clear();

			inGameUI.setTime(raceTime);
			ch3D.setTime(raceTime);
			restorePosition.Scale(Vector3.zero);

			setTimePlace(0);
			syncDriver();
		}

		/// <summary>
		/// Maps the steer angle onto the animation's normalized time: -45 gives 1, 0 gives 0.5 and
		/// +45 gives 0.
		/// </summary>
		private void syncDriver()
		{
			driverAnim.Play("Take 001", 0, 1.0f - 0.5f * (1 + m_SteerAngle / 45));
		}

		/// <summary>
		/// soft uses MovePosition, which takes effect on the physics step, while the hard path sets
		/// the transform at once; the yaw comes from the start transform's local z angle.
		/// </summary>
		public void resetBodyTo(Vector3 pos, bool soft = true)
		{
			if (soft)
				m_Rigidbody.MovePosition(pos);
			else
				m_Rigidbody.transform.position = pos;

			Vector3 rot = new Vector3();
			if (start != null)
				rot.y = start.transform.localEulerAngles.z;

			m_Rigidbody.transform.eulerAngles = rot;
			m_Rigidbody.velocity = Vector3.zero;
			m_Rigidbody.angularVelocity = Vector3.zero;
		}

		public void bodyReset()
		{
			resetBodyTo(start.position, true);
		}

		/// <summary>
		/// pause only unmutes the audio, while a full enable switches it on.
		/// </summary>
		public void enable(bool pause)
		{
			off = false;

			if (carAudio == null)
				carAudio = gameObject.GetComponent<CarAudio>();

			if (pause)
				carAudio.unmute();
			else
				carAudio.on();
		}

		public void disable(bool pause)
		{
			off = true;

			if (carAudio == null)
				return;

			if (pause)
				carAudio.mute();
			else
				carAudio.off();

			tireAudio.skidding = false;
			tireAudio.sanding = false;
			tireAudio.stop();

			ghost.gameObject.SetActive(false);
			ghostLoaded.gameObject.SetActive(false);

			for (int i = 0; i < 4; i++)
				tireEffects[i].playing = false;
		}

		/// <summary>
		/// Freezes rotation and horizontal position, so in demo mode the body can only move
		/// vertically.
		/// </summary>
		public void demoOn(Vector3 pos, Vector3 rot)
		{
			demoMode = true;

			if (m_Rigidbody == null)
				Start();

			resetBodyTo(pos, false);
			m_Rigidbody.transform.Rotate(rot);

			RigidbodyConstraints rc = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			m_Rigidbody.constraints = rc;

			m_WheelColliders[0].steerAngle = 0;
			m_WheelColliders[1].steerAngle = 0;
		}

		public void demoOff()
		{
			demoMode = false;

			RigidbodyConstraints rc = RigidbodyConstraints.None;
			m_Rigidbody.constraints = rc;
		}

		public void setGhostDisplay(bool v)
		{
			viewGhost = v;
			ghost.gameObject.SetActive(v);
		}

		/// <summary>
		/// The mode checks run in a fixed order: demo, then off, then the reset hold, then start
		/// detection. Each earlier mode returns before any drive forces are applied.
		/// </summary>
		public void Move(float steering, float accel, float footbrake, float handbrake, bool analog)
		{
			if (demoMode)
			{
				for (int i = 0; i < 4; i++)
				{
					Quaternion quat;
					Vector3 position;
					m_WheelColliders[i].GetWorldPose(out position, out quat);
					m_WheelMeshes[i].transform.position = position;
					// Spins each wheel mesh 4 degrees per call so the wheels look like they are
					// rolling while the car is held in place.
					m_WheelMeshes[i].transform.Rotate(4, 0, 0);
				}

				// framesToJit counts down from 4, so the body nudge alternates up and down on
				// every fourth call.
				if (framesToJit <= 0)
				{
					if (jitterUp)
						body.Translate(0, 0.005f, 0);
					else
						body.Translate(0, -0.005f, 0);

					jitterUp = !jitterUp;
					framesToJit = 4;
				}
				framesToJit--;

				applyBodySpring(true);
				return;
			}

			if (off)
			{
				floating();
				return;
			}

			// After finishing, throttle is dropped, but steering and the brakes still work.
			if (finished)
				accel = 0;

			if (resetTime > 0)
			{

				for (var i = 0; i < 4; i++)
				{
					m_WheelColliders[i].brakeTorque = float.MaxValue;
				}
				m_Rigidbody.velocity = Vector3.zero;
				m_Rigidbody.angularVelocity = Vector3.zero;
				resetTime--;
				return;
			}

			// The race starts on the first throttle magnitude above 0.1, which releases the reset
			// brake lock; carStartDelegate must be assigned.
			if (!started)
			{
				if (resetTime <= 0)
				{
					if (Mathf.Abs(accel) > 0.1)
					{
						started = true;

						for (var i = 0; i < 4; i++)
						{
							m_WheelColliders[i].brakeTorque = 0;
						}

						carStartDelegate();
					}
				}
			}
			else if (!finished)
			{
				if (raceTime < maxRecordRaceTime)
				{
					ghostData.Add(new GhostPoint(transform));

					if (viewGhost)
						ghost.setStep(raceTime, transform.position);

					if (ghostLoaded.filled)
						ghostLoaded.setStep(raceTime, transform.position);
				}
				raceTime++;

				// The timer display updates every 4 ticks, and only the 3D timer moves between
				// time places.
				if (raceTime % 4 == 0)
				{
					if (enable3DTime)
					{
						ch3D.setTime(raceTime);
						checkTpz();
					}
					else
						inGameUI.setTime(raceTime);
				}

				// finishRace uses this to get the distance covered in the last tick.
				lastz = transform.position.z;
			}

			// Assumed airborne until the loop finds any grounded wheel.
			flying = true;

			bool grounded = true;
			bool skid = false;
			bool onSand = false;
			bool onPlatform = false;
			bool bump = false;

			for (int i = 0; i < 4; i++)
			{
				Quaternion quat;
				Vector3 position;
				m_WheelColliders[i].GetWorldPose(out position, out quat);
				m_WheelMeshes[i].transform.position = position;

				if (bodyMods.isCaster)
				{
					m_WheelMeshes[i].transform.localRotation = quat;
					Vector3 r = m_WheelMeshes[i].transform.parent.localEulerAngles;
					r.y = -m_Rigidbody.rotation.eulerAngles.y;
					m_WheelMeshes[i].transform.parent.localEulerAngles = r;
				}
				else
					m_WheelMeshes[i].transform.rotation = quat;

				if (m_WheelColliders[i].isGrounded)
				{
					flying = false;
					WheelHit hit;
					m_WheelColliders[i].GetGroundHit(out hit);

					if (hit.collider.gameObject.CompareTag("Ground"))
						onSand = true;

					if (hit.collider.gameObject.CompareTag("Platform"))
						onPlatform = true;

					// A wheel counts as skidding only when the car moves faster than 1 m/s, it is
					// not on a platform, and forward slip is at least 0.75 or sideways slip at
					// least 0.3.
					if (m_Rigidbody.velocity.magnitude > 1 && !onPlatform && (Mathf.Abs(hit.forwardSlip) >= 0.75 || Mathf.Abs(hit.sidewaysSlip) >= 0.3))
					{
						skid = true;
						tireEffects[i].playing = true;
					}
					else
						tireEffects[i].playing = false;

					// A Check-tagged surface counts as a bump only if more than 5 ticks have
					// passed since the last bump sound.
					if (timeFromBump > 5 && !bump && hit.collider.gameObject.CompareTag("Check"))
						bump = true;
				}
				else
				{
					grounded = false;
					tireEffects[i].playing = false;
				}
			}
			tireAudio.skidding = skid;
			tireAudio.sanding = onSand && speedForSound > 1;

			if (bump && speedForSound > 5)
			{
				carAudio.tireBump();
				timeFromBump = 0;
			}
			timeFromBump++;

			// A restore point is saved every 120 ticks, and only when all four wheels are
			// grounded.
			if (grounded && raceTime > timeToEnableRestores && raceTime % 120 == 0)
				restorePosition = m_Rigidbody.transform.position;

			steering = Mathf.Clamp(steering, -1, 1);
			AccelInput = accel = Mathf.Clamp(accel, 0, 1);
			// Only negative brake input counts: -0.6 becomes a brake of 0.6, and positive input
			// becomes 0.
			BrakeInput = footbrake = -1*Mathf.Clamp(footbrake, -1, 0);
			handbrake = Mathf.Clamp(handbrake, 0, 1);

			// The speed factor limits the angle, for example 1 at rest, 0.275 at 10 m/s and 0.2
			// from about 11 m/s up. Analog input closes 42% of the gap to the target each call,
			// while digital input jumps straight to the target.
			if (analog)
				m_SteerAngle += (steering*m_MaximumSteerAngle - m_SteerAngle)*0.42f*Mathf.Clamp(1-0.0725f*m_Rigidbody.velocity.magnitude, 0.2f, 1);
			else
				m_SteerAngle = steering*m_MaximumSteerAngle*Mathf.Clamp(1-0.0725f*m_Rigidbody.velocity.magnitude, 0.2f, 1);

			wheelRot.z = 3 * m_SteerAngle;
			syncDriver();
			wheel.localEulerAngles = wheelRot;

			m_WheelColliders[0].steerAngle = m_SteerAngle;
			m_WheelColliders[1].steerAngle = m_SteerAngle;

			ApplyDrive(accel, footbrake);
			CapSpeed();

			// It runs after ApplyDrive, so a pulled handbrake overrides the rear brake torque.
			if (handbrake > 0f)
			{
				var hbTorque = handbrake * m_MaxHandbrakeTorque;
				m_WheelColliders[2].brakeTorque = hbTorque;
				m_WheelColliders[3].brakeTorque = hbTorque;
			}

			CalculateRevs();
			GearChanging();

			// In the air, the speed values decay by 4% per call; on the ground, sound speed comes
			// from the slower rear wheel's rpm times 0.02.
			if (flying)
			{
				speedForSound *= 0.96f;
				onGroundSpeed *= 0.96f;
			}
			else
			{
				speedForSound = 2f/100f*Mathf.Min(m_WheelColliders[2].rpm, m_WheelColliders[3].rpm);
				onGroundSpeed = m_Rigidbody.velocity.magnitude;
			}

			if (framesToJit <= 0)
			{
				if (jitterUp)
					body.Translate(0, 0.002f, 0);
				else
					body.Translate(0, -0.002f, 0);

				jitterUp = !jitterUp;
				framesToJit = 4;
			}
			framesToJit--;

			if (!flying)
				applyBodySpring();

			// Below -4.3 the car returns to the last restore point, or calls fallInWaterDelegate
			// if none is saved.
			if (m_Rigidbody.position.y < -4.3)
			{
				if (restorePosition.magnitude != 0)
					restoreFromWater();
				else
					fallInWaterDelegate();
			}
		}

		/// <summary>
		/// Tilts the visual body like a damped spring. The pitch target comes from the change in
		/// forward speed, scaled by -23 and clamped to ±2, and the roll target from the yaw rate.
		/// Each axis accelerates by wdt times (2·target − angle) and then decays by 5%. Demo mode
		/// uses mdx and mdy with a stiffer wdt.
		/// </summary>
		private void applyBodySpring(bool forced = false)
		{
			float vz = transform.InverseTransformDirection(m_Rigidbody.velocity).z;
			float az = -23*(vz - lastVel);
			az = Mathf.Clamp(az, -2, 2);
			lastVel = vz;

			float ay = m_Rigidbody.angularVelocity[1];

			float wdt = 0.01f;
			if (forced)
			{
				az = mdx;
				ay = mdy;
				wdt = 0.03f;
			}

			springAngleAccX = wdt * (2 * az - springAngleX);
			springAngleVelX += springAngleAccX;
			springAngleX += springAngleVelX;
			springAngleX *= 0.95f;

			springAngleAccY = wdt * (2 * ay - springAngleY);
			springAngleVelY += springAngleAccY;
			springAngleY += springAngleVelY;
			springAngleY *= 0.95f;

			Quaternion rot = new Quaternion();
			rot.eulerAngles = new Vector3(springAngleX, 0, springAngleY);
			body.localRotation = rot;
		}

		private void restoreFromWater()
		{
			m_Rigidbody.MovePosition(restorePosition);
			m_Rigidbody.MoveRotation(Quaternion.identity);

			for (var i = 0; i < 4; i++)
			{
				m_WheelColliders[i].motorTorque = 0;
				m_WheelColliders[i].brakeTorque = float.MaxValue;
			}

			m_Rigidbody.velocity = Vector3.zero;
			m_Rigidbody.angularVelocity = Vector3.zero;
			// Zeroes the restore point so a second fall before a new save calls
			// fallInWaterDelegate.
			restorePosition.Scale(Vector3.zero);
			resetTime = 10;
		}

		/// <summary>
		/// Lift rises as the action point sinks: at y = -3.9, forceFactor = 1 - (-1/2) = 1.5, and
		/// at -0.9 it reaches 0 with no force. Upward velocity reduces the lift through bounceDamp.
		/// </summary>
		private void floating()
		{
			actionPoint = transform.position + transform.TransformDirection(buoyancyCentreOffset);
			forceFactor = 1.0f - ((actionPoint.y - waterLevel) / floatHeight);

			if (forceFactor > 0.0f)
			{
				uplift = -Physics.gravity * (m_Rigidbody.mass) * (forceFactor - m_Rigidbody.velocity.y * bounceDamp);
				m_Rigidbody.AddForceAtPosition(uplift, actionPoint);
			}
		}

		/// <summary>
		/// Gear n covers speed fractions n/6 to (n+1)/6 of MaxSpeed, and each call moves at most
		/// one gear up or down. The shift sound and body kick then stay blocked for 0.5 s until
		/// enableShiftSound clears cancelShiftSound.
		/// </summary>
		private void GearChanging()
		{
			float f = Mathf.Abs(onGroundSpeed/MaxSpeed);
			float upgearlimit = (1/(float) NoOfGears)*(m_GearNum + 1);
			float downgearlimit = (1/(float) NoOfGears)*m_GearNum;

			playShiftSound = false;

			if (m_GearNum > 0 && f < downgearlimit)
			{
				m_GearNum--;
				playShiftSound = true;
			}

			if (f > upgearlimit && (m_GearNum < (NoOfGears - 1)))
			{
				m_GearNum++;
				playShiftSound = true;
			}

			if (playShiftSound && !cancelShiftSound && !flying)
			{
				carAudio.gearShift();
				cancelShiftSound = true;
				springAngleVelX += 0.1f;
				LeanTween.cancel(gameObject);
				LeanTween.delayedCall(gameObject, 0.5f, enableShiftSound);
			}
		}

		void enableShiftSound()
		{
			cancelShiftSound = false;
		}

		/// <summary>
		/// Eases out: 0.5 becomes 0.75.
		/// </summary>
		static float CurveFactor(float factor)
		{
			return 1 - (1 - factor)*(1 - factor);
		}

		static float Lerp(float from, float to, float value)
		{
			return Mathf.Lerp(from, to, value);
		}


		private void CalculateGearFactor()
		{
			float f = (1/(float) NoOfGears);
			var targetGearFactor = Mathf.InverseLerp(f*m_GearNum, f*(m_GearNum + 1), Mathf.Abs(onGroundSpeed/MaxSpeed));
			// Moves toward the target by deltaTime·10 per call, so revs change gradually rather
			// than jumping when the gear changes.
			m_GearFactor = Mathf.Lerp(m_GearFactor, targetGearFactor, Time.deltaTime*10.0f);
		}


		/// <summary>
		/// For example, in gear 3 of 6 the range is 0.6 to 0.9, so a gear factor of 0.5 gives revs
		/// of 0.75.
		/// </summary>
		private void CalculateRevs()
		{
			CalculateGearFactor();
			var gearNumFactor = m_GearNum/(float) NoOfGears;
			var revsRangeMin = Lerp(0f, m_RevRangeBoundary, CurveFactor(gearNumFactor));
			var revsRangeMax = Lerp(m_RevRangeBoundary, 1f, gearNumFactor);
			Revs = Lerp(revsRangeMin, revsRangeMax, m_GearFactor);
		}

		private void CapSpeed()
		{
			float speed = m_Rigidbody.velocity.magnitude;
			if (speed > m_Topspeed)
				m_Rigidbody.velocity = m_Topspeed*m_Rigidbody.velocity.normalized;
		}

		/// <summary>
		/// Splits the torque across driven wheels: 800/4 = 200 each for four-wheel drive, otherwise
		/// 800/2 = 400. When rear-wheel speed is under 1 and the brake is held, brake torque is
		/// replaced by reverse torque, for example -60 at a brake of 0.5.
		/// </summary>
		private void ApplyDrive(float accel, float footbrake)
		{
			float thrustTorque;
			if (m_CarDriveType == CarDriveType.FourWheelDrive)
			{
				thrustTorque = accel * (m_CurrentTorque / 4f);
			}
			else 
			{
				thrustTorque = accel *(m_CurrentTorque / 2f);
			}

			float brakeTorque = m_BrakeTorque * footbrake;

			if (speedForSound < 1 && footbrake > 0)
			{
				brakeTorque = 0;
				thrustTorque = -m_ReverseTorque * footbrake;
			}

			carAudio.temprpm = m_WheelColliders[0].rpm;

			for (int i = 0; i < 4; i++)
			{
				if (m_CarDriveType == CarDriveType.FrontWheelDrive)
				{
					if (i == 0 || i == 1)
					{
						m_WheelColliders[i].motorTorque = thrustTorque;
					}
				}

				if (m_CarDriveType == CarDriveType.FourWheelDrive)
					m_WheelColliders[i].motorTorque = thrustTorque;
				if (m_CarDriveType == CarDriveType.RearWheelDrive)
				if (i == 2 || i == 3)
				{
					m_WheelColliders[i].motorTorque = thrustTorque;
				}
				// Brake torque is set on all four wheels every call, which also clears the maximum
				// brake left by a reset or restore.
				m_WheelColliders[i].brakeTorque = brakeTorque;
			}
		}
	}
}
