/*
 * Runs a fire effect that keeps going until it is explicitly stopped, with its sound looping
 * through a helper: created on awake, played on start, updated every frame, and stopped before the
 * base stop runs.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public class FireConstantBaseScript : FireBaseScript
    {
        [HideInInspector]
        public LoopingAudioSource LoopingAudioSource;

        protected override void Awake()
        {
            base.Awake();
            LoopingAudioSource = new LoopingAudioSource(this, AudioSource, StartTime, StopTime);

            // set the duration to constant so we don't stop playing prematurely
            this.Duration = 1000000000.0f;
        }

        protected override void Update()
        {
            base.Update();
            LoopingAudioSource.Update();
        }

        protected override void Start()
        {
            base.Start();
            LoopingAudioSource.Play();
        }

        public override void Stop()
        {
            LoopingAudioSource.Stop();
            base.Stop();
        }
    }
}
