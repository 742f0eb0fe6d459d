// Stand-in for the Unity engine's audio: AudioClip, AudioSource and AudioListener. Nothing is
// heard: a source keeps its settings and counts as playing for as long as its clip would last.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds the clip lasts, set by the host; a blank placeholder lasts 0.</summary>
		public float length { get; set; }
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		bool playing;
		float endTime;

		[field: SerializeField] public AudioClip clip { get; set; }
		[field: SerializeField] public bool loop { get; set; }
		// The engine plays the source when its object wakes; off unless the host ticks it.
		[field: SerializeField] public bool playOnAwake { get; set; }
		[field: SerializeField] public float volume { get; set; } = 1;
		[field: SerializeField] public float pitch { get; set; } = 1;

		// Sound runs in unscaled time, as Unity's does.
		public bool isPlaying { get { return playing && clip != null && (loop || Time.realtimeSinceStartup < endTime); } }

		public void Play()
		{
			playing = clip != null;
			endTime = Time.realtimeSinceStartup + (clip != null ? clip.length : 0);
		}

		/// <summary>How many one-shots the source has played, for the host to read.</summary>
		public int oneShotsPlayed { get; private set; }

		// A one-shot leaves the source's own clip and isPlaying alone.
		public void PlayOneShot(AudioClip clip, float volumeScale) { oneShotsPlayed++; }

		public void Stop() { playing = false; }

		public void Pause() { playing = false; }

		// As Unity does: a temporary "One shot audio" object that lasts as long as the clip.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip.length);
		}
	}
}
