// Stand-in for the Unity engine (UnityEngine), not Unity itself: animation, audio and the camera,
// plain components that keep what the scripts set and play nothing.

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public bool applyRootMotion;
		public void SetTrigger(string name)
		{
		}
		public void SetBool(string name, bool value)
		{
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool mute, isPlaying;
		public void Play() => isPlaying = true;
		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class Camera : Behaviour
	{
	}
}
