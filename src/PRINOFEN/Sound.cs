/*
 * Wraps one audio clip with its volume and plays it in one of three ways: as a throttled one-shot
 * on a shared AudioSource, at a world position scaled by SoundManager's master volume, or as a
 * loop. The first loop call gives the Sound its own looping AudioSource on the same object, so
 * later loop control leaves the shared source alone.
 */
using UnityEngine;

namespace PRINOFEN
{
    [System.Serializable]
    public class Sound
    {
        // This is the variable that holds the clip
        public AudioClip clip;

        // Instead of manually setting the volume on the AudioSource, use this instead
        public float volume = 1.0f;

        /// <summary>
        /// Seconds that must pass between one-shots; a call made sooner after the last one is
        /// dropped.
        /// </summary>
        [HideInInspector]
        public float minTimeBetweenSounds = 0.1f;

        public enum SoundType
        {
            SoundFX,
            Music
        };
        public SoundType type;


        // This is the variable that holds the AudioSource
        [HideInInspector]
        public AudioSource source;

        /// <summary>
        /// Realtime of the last one-shot; it starts at 0.
        /// </summary>
        private float lastPlayedTime;

        public void Play()
        {
            Play(volume);
        }

        public void Play(float volumeScale)
        {
            // Uses realtime, so timeScale pauses do not affect the throttle. If a sound played at
            // 3.00 s, a call at 3.05 s is dropped and one at 3.10 s plays.
            if (clip && lastPlayedTime + minTimeBetweenSounds <= Time.realtimeSinceStartup)
            {
                source.PlayOneShot(clip, volumeScale);
                lastPlayedTime = Time.realtimeSinceStartup;
            }
        }

        // This plays the clip (for using on cameras etc.)
        public void Play(Vector3 position)
        {
            Play(position, volume);
        }

        private void Play(Vector3 position, float volume)
        {
            if (clip)
            {
                // This path scales by the master volume: a volume of 0.8 with a master of 0.5
                // plays at 0.4.
                AudioSource.PlayClipAtPoint(clip, position, volume * ((type == SoundType.SoundFX) ? SoundManager.soundVolumeMaster : SoundManager.musicVolumeMaster));
            }
        }

        /// <summary>
        /// Adds a new looping AudioSource on the same object and switches this Sound to it; the
        /// shared source is left as it was.
        /// </summary>
        private void InitLoop()
        {
            source = source.gameObject.AddComponent<AudioSource>();
            source.loop = true;
            source.clip = clip;
        }

        public void PlayLoop(float loopVolume)
        {
            // The first loop call on a shared, non-looping source creates this Sound's own source.
            if (!source.loop)
            {
                InitLoop();
            }

            // A loop that is already playing is left alone, including its volume.
            if (!source.isPlaying)
            {
                source.clip = clip;
                source.volume = loopVolume;
                source.Play();
            }
        }

        public void PlayLoop()
        {
            if (!source.loop)
            {
                InitLoop();
            }

            if (!source.isPlaying)
            {
                source.clip = clip;
                source.volume = 1;
                source.Play();
            }
        }
        public void StopLoop()
        {
            // Stop and Pause also create the loop source when it is missing, and then act only if
            // it is playing.
            if (!source.loop)
            {
                InitLoop();
            }
            if (source.loop)
            {
                if (source.isPlaying)
                {
                    source.Stop();
                }
            }
        }

        public void PauseLoop()
        {
            if (!source.loop)
            {
                InitLoop();
            }
            if (source.loop)
            {
                if (source.isPlaying)
                {
                    source.Pause();
                }
            }
        }
    }
}
