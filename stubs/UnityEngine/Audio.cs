// Stand-in for the Unity engine (not rebuilt here): audio clips, sources, reverb zones and mixer
// snapshots. Nothing is heard; a source only keeps time of what it plays.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = lengthSamples / (float)frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;
		public float volume = 1;
		public int priority = 128;
		public bool playOnAwake = true;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		[NonSerialized] bool playing;
		[NonSerialized] double playEnd, oneShotEnd = -1;

		// Playing lasts the clip's length, for ever when looping.
		public bool isPlaying
		{
			get { return (playing && (loop || Engine.now < playEnd)) || Engine.now < oneShotEnd; }
		}
		public void Play()
		{
			if (clip == null) return;
			playing = true;
			playEnd = Engine.now + clip.length;
		}
		public void PlayOneShot(AudioClip c)
		{
			if (c != null) oneShotEnd = Math.Max(oneShotEnd, Engine.now + c.length);
		}
		public void Stop()
		{
			playing = false;
			oneShotEnd = -1;
		}
	}

	public enum AudioReverbPreset { Off, Generic, Cave }

	public class AudioReverbZone : Behaviour
	{
		public AudioReverbPreset reverbPreset;
		public float minDistance = 10;
		public float maxDistance = 15;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }

	public class AudioMixerSnapshot : Object
	{
		public void TransitionTo(float timeToReach) { Engine.Snapshot = this; }
	}
}
