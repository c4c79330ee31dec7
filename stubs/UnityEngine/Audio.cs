// Stand-in for the Unity engine's sound parts (AudioSource, AudioClip, AudioMixer): they hold values
// and report what a player would hear through EngineHost.Emit; nothing is played; not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		float m_Length;
		public AudioClip () { }
		public AudioClip (string name, float length) { _name = name; m_Length = length; }
		public float length { get { return m_Length; } }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip (name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		bool m_Playing;
		double m_Started;

		// A clip that does not loop stops by itself once its length has passed.
		public bool isPlaying {
			get { return m_Playing && (loop || (object)clip == null || Time.s_time - m_Started < clip.length); }
		}

		public void Play ()
		{
			if (!isActiveAndEnabled) { Debug.LogWarning ("Can not play a disabled audio source"); return; }
			m_Playing = true;
			m_Started = Time.s_time;
			EngineHost.Emit ("sound " + ((object)clip == null ? "(none)" : clip.name));
		}
		public void Stop () { m_Playing = false; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> m_Values = new Dictionary<string, float> ();
		public bool SetFloat (string name, float value)
		{
			m_Values [name] = value;
			EngineHost.Emit ("mixer " + name + " = " + value.ToString (System.Globalization.CultureInfo.InvariantCulture));
			return true;
		}
		public bool GetFloat (string name, out float value) { return m_Values.TryGetValue (name, out value); }
	}
}
