using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Base of the fire effects: a fire burns for Duration seconds after it starts and then stops;
    /// a stopped fire turns off its particles and removes its object StopTime seconds later.
    /// </summary>
    public class FireBaseScript : MonoBehaviour
    {
        // The fire's sound; the object's own AudioSource when none is set.
        public AudioSource AudioSource;

        // Seconds the fire takes to come up and to die down.
        public float StartTime = 1.0f;
        public float StopTime = 2.0f;

        // Seconds the fire burns before it stops on its own.
        public float Duration = 2.0f;

        private float startedAt;
        private bool stopping;

        protected virtual void Awake()
        {
            if (AudioSource == null)
            {
                AudioSource = GetComponent<AudioSource>();
            }
        }

        protected virtual void Start()
        {
            startedAt = Time.time;
        }

        protected virtual void Update()
        {
            if (!stopping && Time.time - startedAt >= Duration)
            {
                Stop();
            }
        }

        public virtual void Stop()
        {
            if (stopping)
            {
                return;
            }
            stopping = true;
            foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>())
            {
                particles.enableEmission = false;
            }
            // Left to die down before the object goes.
            Destroy(gameObject, StopTime);
        }
    }
}
