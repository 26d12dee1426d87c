/*
 * Adds elapsed frame time in Update and calls Stop once the total reaches StartTime + Duration.
 * Stop marks the effect as stopping and schedules destruction of its object StopTime seconds
 * later. Awake caches the object's AudioSource, and subclasses override the virtual Awake, Start,
 * Update and Stop.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// A fire effect that lives StartTime + Duration seconds, then stops and is destroyed StopTime later.
    /// </summary>
    public class FireBaseScript : MonoBehaviour
    {
        public AudioSource AudioSource;

        [SingleLine("How long the effect takes to start up")]
        public float StartTime = 1.0f;

        [SingleLine("How long the effect takes to die down after it stops")]
        public float StopTime = 3.0f;

        [SingleLine("How long the effect runs between starting up and stopping")]
        public float Duration = 2.0f;

        [HideInInspector]
        public bool IsProjectile;

        private float elapsed;
        private bool stopping;

        protected virtual void Awake()
        {
            AudioSource = GetComponent<AudioSource>();
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
            elapsed += Time.deltaTime;
            if (elapsed >= StartTime + Duration) {
                Stop();
            }
        }

        public virtual void Stop()
        {
            // Update keeps calling Stop on every frame past the limit, so this flag keeps Destroy
            // from being scheduled again. With the defaults, Stop first runs at about 3 s and the
            // object goes at about 6 s.
            if (stopping) {
                return;
            }
            stopping = true;
            Destroy(gameObject, StopTime);
        }
    }
}
