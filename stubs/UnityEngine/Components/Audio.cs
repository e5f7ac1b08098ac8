// Stand-in for UnityEngine audio (Unity engine): AudioSource keeps its values and plays for the clip's length (in steps), AudioClip
// (placeholders last 1 s), and UnityEngine.Audio (AudioMixer values kept per exposed name). Nothing is heard.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioSourceCurveType { CustomRolloff = 0, Spread = 3 }

    public class AudioClip : Object
    {
        public float length => 1f;
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing, m_Paused;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float time { get; set; }
        public int timeSamples => (int)(time * 44100); // the stand-in's clips play at 44.1 kHz
        public bool isPlaying => m_Playing && !m_Paused;

        /// <summary>
        /// The curve is dropped, so a custom rolloff set by a clip's Setup has no effect in this
        /// stub; Unity keeps it on the source.
        /// </summary>
        public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { }
        void OnEnable() { if (playOnAwake && clip != null && !m_Playing) Play(); }
        void OnDisable() { m_Playing = m_Paused = false; }
        public void Play() { if (!m_Paused) time = 0; m_Playing = true; m_Paused = false; }
        public void Stop() { m_Playing = m_Paused = false; time = 0; }
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void UnPause() => m_Paused = false;
        void Update()
        {
            float dt = Time.unscaledDeltaTime;
            if (!m_Playing || m_Paused) return;
            float len = clip != null ? clip.length : 0;
            // A negative pitch also moves time forward in this stub, where Unity plays the clip
            // backwards.
            time += dt * Math.Abs(pitch);
            if (time < len) return;
            if (loop && len > 0) time %= len; else Stop();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { m_Values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => m_Values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object { }
}
