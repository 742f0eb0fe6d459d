using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Loops a sound that fades in over startTime seconds on Play and out over stopTime seconds on
    /// Stop, up to the volume the source was set to; the source stops once it is silent. The owning
    /// script calls Update every frame.
    /// </summary>
    public class LoopingAudioSource
    {
        private readonly AudioSource audioSource;
        private readonly float startTime;
        private readonly float stopTime;
        private readonly float fullVolume;
        private float targetVolume;

        public LoopingAudioSource(MonoBehaviour script, AudioSource audioSource, float startTime, float stopTime)
        {
            this.audioSource = audioSource;
            this.startTime = startTime;
            this.stopTime = stopTime;
            fullVolume = audioSource.volume;
            audioSource.volume = 0.0f;
            audioSource.loop = true;
        }

        public void Play()
        {
            targetVolume = fullVolume;
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }

        public void Stop()
        {
            targetVolume = 0.0f;
        }

        public void Update()
        {
            if (!audioSource.isPlaying)
            {
                return;
            }
            // A fade of no time jumps straight to its volume.
            float time = targetVolume > audioSource.volume ? startTime : stopTime;
            audioSource.volume = time <= 0.0f ? targetVolume : Mathf.MoveTowards(audioSource.volume, targetVolume, fullVolume * Time.deltaTime / time);
            if (targetVolume == 0.0f && audioSource.volume == 0.0f)
            {
                audioSource.Stop();
            }
        }
    }
}
