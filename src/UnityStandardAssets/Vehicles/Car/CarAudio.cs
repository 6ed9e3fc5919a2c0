#pragma warning disable 649
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarAudio : MonoBehaviour
    {
        // This script controls the car engine audio, gear shift sounds
        // and various other sound effects.

        // This script should be added to a vehicle that has a CarController,
        // and the various audio settings can be adjusted in the inspector.

        // Public fields (visible in the inspector)
		public AudioClip engineLoop; // The clip of the engine running in a loop
        public AudioClip engineStart; //The clip of the engine starting
        public AudioClip engineOff; //The clip of the engine stopping
		public AudioClip crashSmall; //The clip of the crashes
        public AudioClip crashBig; //The clip of the big crashes
        public AudioClip hbrake; //The clip of the handbrake
        public AudioClip gshift; //The clip of the gearshift

		public AudioClip splash;
		public AudioClip bump;
		
		public AudioSource engineSource;
		public AudioSource effectsSource; // All effects besides rear and engine
        public AudioSource rearSource; // The sound played while reversing
        public AudioSource tireSource; // The sound of the tires


        public float pitchMultiplier = 0.7f; // Used for altering the pitch of audio clips
		public float lowPitchMin = 1f; // The lowest possible pitch for the low sounds
        public float lowPitchMax = 6f; // The highest possile pitch for the low sounds
		public float highPitchMultiplier = 0.25f;
        public float temprpm;
        public float ptemprpm;

        // Private fields
        private CarController m_CarController;                          // Reference to car we are controlling

        private void Start()
        {
            m_CarController = GetComponent<CarController>();
			
            updateVolume();

            engineSource.Play();
        }

        /// <summary>
        /// Call this again after SoundControl.effectsVolume changes, because these levels are not
        /// re-read each frame.
        /// </summary>
        public void updateVolume() {
            engineSource.volume = 0.85f * SoundControl.effectsVolume;
            rearSource.volume = 0.5f * SoundControl.effectsVolume;
        }

        public void mute() {
            engineSource.mute = true;
            CancelInvoke();

            effectsSource.mute = true;
            rearSource.mute = true;
            tireSource.mute = true;
        }

        public void unmute() {
            if(!engineSource.isPlaying) {
                engineSource.Play();
            }
            engineSource.mute = false;

            effectsSource.mute = false;
            rearSource.mute = false;
            tireSource.mute = false;
        }

        public void on() {
            unmute();
            ev(1);

            effectsSource.PlayOneShot(engineStart);

            Invoke("finOn", 1f);
        }

        void finOn() {
            engineSource.mute = false;
        }

        public void off() {
            // Drop a pending finOn from on() so it cannot unmute the engine after it is turned
            // off.
            CancelInvoke();

            engineSource.mute = true;

            // The stop clip plays at 30% of the effects volume.
            ev(0.3f);
            effectsSource.PlayOneShot(engineOff);

            rearSource.Stop();
        }

        public void waterSplash() {
            ev(1f);
            effectsSource.PlayOneShot(splash);
        }

        public void tireBump() {
            ev(0.85f);
            effectsSource.PlayOneShot(bump);
        }

        public void handBrake() {
            ev(1);
            effectsSource.PlayOneShot(hbrake);
        }

        public void gearShift() {
            ev(0.85f);
            effectsSource.PlayOneShot(gshift);
        }

        /// <summary>
        /// v is the loudness relative to the effects volume, so 0.5 plays at half of it.
        /// </summary>
        public void smallCrash(float v) {
            ev(v);
            effectsSource.PlayOneShot(crashSmall);
        }

        public void bigCrash(float v) {
            ev(v);
            effectsSource.PlayOneShot(crashBig);
        }

        /// <summary>
        /// Every effect sets its own level right before playing, because this shared source keeps
        /// the last value.
        /// </summary>
        private void ev(float v) {
            effectsSource.volume = v * SoundControl.effectsVolume;
        }

        private void Update()
        {
            // Use ULerp (defined below) to vary the pitch of the engine sound
            // between a low and high value, as the engine revs range between their min and max.
            float v = ULerp(lowPitchMin, lowPitchMax, m_CarController.Revs);
            // ULerp does not clamp, so this caps only the top. For example, Revs 0.5 gives 3.5 and
            // a pitch of 3.5*0.7*0.25=0.6125.
            v = Mathf.Min(lowPitchMax, v);
            engineSource.pitch = v * pitchMultiplier * highPitchMultiplier;

            // Start or stop the reversing clip only on the frame temprpm crosses -1, so it is not
            // restarted every frame.
            if(temprpm < -1f) {
                if(ptemprpm >= -1) {
                    rearSource.Play();
                }
                rearSource.pitch = 0.3f * v;
            } else {
                if(ptemprpm < -1) {
                    rearSource.Stop();
                }
            }
            // Keep this frame's value so the next frame can spot the crossing.
            ptemprpm = temprpm;
        }



        // unclamped version of Lerp, to allow value to exceed the from-to range
        private static float ULerp(float from, float to, float value)
        {
            // For example, from 1, to 6 and value 1.2 gives 7.
            return (1.0f - value)*from + value*to;
        }
    }

}
