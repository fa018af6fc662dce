// Stand-in for Unity's AudioSource and AudioClip. There is no sound: Play and Stop set isPlaying,
// Stop rewinds, setting clip rewinds, and time advances with the frames while playing.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float time;

		public float volume = 1f;

		public float pitch = 1f;

		public bool isPlaying;

		private AudioClip mClip;

		public AudioClip clip
		{
			get { return mClip; }
			set
			{
				mClip = value;
				time = 0f;
			}
		}

		// As in Unity, a one-shot object that plays the clip; with no sound it goes at the end of the frame.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject oneShot = new GameObject("One shot audio");
			oneShot.transform.position = position;
			AudioSource source = oneShot.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Destroy(oneShot);
		}

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
		}

		public virtual void Update()
		{
			// Unlike Unity, playing never ends by itself and ignores pitch.
			if (isPlaying)
			{
				time += Time.deltaTime;
			}
		}
	}
}
