// Stand-in for UnityEngine audio (Unity engine): AudioSource keeps its values and plays for the clip's length (in steps), AudioClip
// (placeholders last 1 s), AudioListener, and UnityEngine.Audio (AudioMixer values kept per exposed name). Nothing is heard.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioSourceCurveType { CustomRolloff = 0, SpatialBlend = 1, ReverbZoneMix = 2, Spread = 3 }
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

    public class AudioClip : Object
    {
        internal int m_Samples = 44100, m_Frequency = 44100, m_Channels = 1;
        public float length => m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0;
        public int samples => m_Samples;
        public int frequency => m_Frequency;
        public int channels => m_Channels;
        public AudioDataLoadState loadState => AudioDataLoadState.Loaded;
        public bool LoadAudioData() => true;
        public bool UnloadAudioData() => true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, m_Samples = lengthSamples, m_Channels = channels, m_Frequency = frequency };
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing, m_Paused;
        float m_Delay, m_OneShot;
        readonly Dictionary<AudioSourceCurveType, AnimationCurve> m_Curves = new Dictionary<AudioSourceCurveType, AnimationCurve>();
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool bypassEffects { get; set; }
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public float time { get; set; }
        public int timeSamples { get => clip != null ? (int)(time * clip.frequency) : 0; set => time = clip != null ? (float)value / clip.frequency : 0; }
        public bool isPlaying => m_Playing && !m_Paused || m_OneShot > 0;

        public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) => m_Curves[type] = curve;
        public AnimationCurve GetCustomCurve(AudioSourceCurveType type) => m_Curves.TryGetValue(type, out var c) ? c : null;
        void OnEnable() { if (playOnAwake && clip != null && !m_Playing) Play(); }
        void OnDisable() { m_Playing = m_Paused = false; m_OneShot = 0; }
        public void Play() { if (!m_Paused) time = 0; m_Playing = true; m_Paused = false; m_Delay = 0; }
        public void Play(ulong delay) => PlayDelayed(delay / 44100f);
        public void PlayDelayed(float delay) { Play(); m_Delay = delay; }
        public void PlayScheduled(double time) => Play();
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) m_OneShot = Math.Max(m_OneShot, clip.length / Math.Max(0.01f, Math.Abs(pitch))); }
        public void Stop() { m_Playing = m_Paused = false; time = 0; m_OneShot = 0; }
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void UnPause() => m_Paused = false;
        void Update()
        {
            if (AudioListener.pause && !ignoreListenerPause) return;
            float dt = Time.unscaledDeltaTime;
            m_OneShot = Math.Max(0, m_OneShot - dt);
            if (!m_Playing || m_Paused) return;
            if (m_Delay > 0) { m_Delay -= dt; return; }
            float len = clip != null ? clip.length : 0;
            time += dt * Math.Abs(pitch);
            if (time < len) return;
            if (loop && len > 0) time %= len; else Stop();
        }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var s = go.AddComponent<AudioSource>();
            s.clip = clip; s.volume = volume; s.spatialBlend = 1f; s.Play();
            Destroy(go, clip != null ? clip.length : 0);
        }
    }
}

namespace UnityEngine.Audio
{
    public enum AudioMixerUpdateMode { Normal = 0, UnscaledTime = 1 }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        internal List<AudioMixerSnapshot> m_Snapshots = new List<AudioMixerSnapshot>();
        internal List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioMixerUpdateMode updateMode { get; set; }
        public bool SetFloat(string name, float value) { m_Values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => m_Values.TryGetValue(name, out value);
        public bool ClearFloat(string name) => m_Values.Remove(name);
        public AudioMixerSnapshot FindSnapshot(string name)
        {
            var s = m_Snapshots.Find(x => x.name == name);
            if (s == null) m_Snapshots.Add(s = new AudioMixerSnapshot { name = name, audioMixer = this });
            return s;
        }
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            var found = m_Groups.FindAll(g => g.name.Contains(subPath ?? ""));
            if (found.Count == 0) { var g = new AudioMixerGroup { name = string.IsNullOrEmpty(subPath) ? "Master" : subPath, audioMixer = this }; m_Groups.Add(g); found.Add(g); }
            return found.ToArray();
        }
        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach) { }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }
        public void TransitionTo(float timeToReach) { }
    }
}
