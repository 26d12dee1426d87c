/*
 * Fades a looping AudioSource at a fixed rate per second. Play starts it silent with a rising rate
 * of targetVolume / startTime, and Stop switches to a falling rate of targetVolume / stopTime.
 * Update, which the owner must call each frame, applies the rate and clamps the volume between 0
 * and the volume the source had at construction. The script argument is not stored.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Loops an audio source, fading its volume in over the start time and out over the stop time.
    /// </summary>
    public class LoopingAudioSource
    {
        public AudioSource AudioSource { get; private set; }

        private readonly float startTime;
        private readonly float stopTime;
        private readonly float targetVolume;
        private float change;
        private bool stopping;

        public LoopingAudioSource(MonoBehaviour script, AudioSource audioSource, float startTime, float stopTime)
        {
            AudioSource = audioSource;
            this.startTime = startTime;
            this.stopTime = stopTime;
            targetVolume = audioSource == null ? 0.0f : audioSource.volume;
        }

        public void Play()
        {
            if (AudioSource == null) {
                return;
            }
            AudioSource.loop = true;
            AudioSource.volume = 0.0f;
            AudioSource.Play();
            // A volume of 0.8 with a startTime of 2 gives 0.4 per second and full volume after 2
            // s. With a positive volume, a startTime of 0 gives an infinite rate, which the clamp
            // turns into full volume at once.
            change = targetVolume / startTime;
            stopping = false;
        }

        public void Stop()
        {
            change = -targetVolume / stopTime;
            stopping = true;
        }

        public void Update()
        {
            if (AudioSource == null) {
                return;
            }
            AudioSource.volume = Mathf.Clamp(AudioSource.volume + change * Time.deltaTime, 0.0f, targetVolume);
            // Playback ends only after Stop, and only once the fade reaches 0.
            if (stopping && AudioSource.volume <= 0.0f) {
                AudioSource.Stop();
            }
        }
    }
}
