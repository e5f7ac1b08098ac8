/*
 * Indexes the sound assets and runs shared playback. `Init` builds the lookup tables from the
 * serialized arrays and the curve components on child objects, and adds a looping music source to
 * the owner. `PlayMusic` and `GetClip` call `Init` with the manager itself as owner if it has not
 * run yet. Clip assets call `GetCurve` while setting up their source. `PauseAllSounds` and
 * `ResumeAllSounds` act together on every source registered through `AddSource`, which includes
 * the music source and the ones that observers register. The volume helpers convert between linear
 * 0..1 and mixer decibels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace SolvoTix.Audio
{
    // Owns the mixer, the clip assets (by category and id), the music clips (by music id) and the custom rolloff curves (by curve id).
    public abstract class CSoundManagerBase : MonoBehaviour
    {
        [SerializeField]
        protected AudioMixer audioMixer;

        [SerializeField]
        protected CAudioClipBase[] audioClips = new CAudioClipBase[0];

        [SerializeField]
        protected CAudioMusicClipBase[] musicClips = new CAudioMusicClipBase[0];

        /// <summary>
        /// This stays null until `Init` runs, and the lazy-init checks rely on that.
        /// </summary>
        private Dictionary<(int, int), CAudioClipBase> clips;
        private readonly Dictionary<int, CAudioMusicClipBase> music = new Dictionary<int, CAudioMusicClipBase>();
        private readonly Dictionary<int, AnimationCurve> curves = new Dictionary<int, AnimationCurve>();
        private readonly List<AudioSource> sources = new List<AudioSource>();
        private readonly List<AudioSource> paused = new List<AudioSource>();
        private AudioSource musicSource;

        // pOwner holds the music source.
        public void Init(MonoBehaviour pOwner)
        {
            this.clips = new Dictionary<(int, int), CAudioClipBase>();
            foreach (CAudioClipBase clip in this.audioClips)
            {
                if (clip != null)
                {
                    // If two assets share a (category, id) pair, the later one in the array
                    // replaces the earlier; the music and curve tables work the same way.
                    this.clips[(clip.GetCategory(), clip.GetId())] = clip;
                }
            }

            foreach (CAudioMusicClipBase clip in this.musicClips)
            {
                if (clip != null)
                {
                    this.music[clip.GetMusicId()] = clip;
                }
            }

            // The `true` argument also finds curve components on inactive children.
            foreach (CCustomAudioCurveIdBase curve in this.GetComponentsInChildren<CCustomAudioCurveIdBase>(true))
            {
                this.curves[curve.GetCurveId()] = curve.curve;
            }

            // A repeated `Init` rebuilds the clip table but keeps the existing music source.
            if (this.musicSource == null)
            {
                this.musicSource = pOwner.gameObject.AddComponent<AudioSource>();
                this.musicSource.playOnAwake = false;
                this.musicSource.loop = true;
                this.AddSource(this.musicSource);
            }
        }

        public bool GetVolume(string pParameter, out float pDecibels)
        {
            // The value stays 0 and the method returns false when there is no mixer or the
            // parameter is not exposed.
            pDecibels = 0f;
            return this.audioMixer != null && this.audioMixer.GetFloat(pParameter, out pDecibels);
        }

        public void SetVolume(string pParameter, float pLinear)
        {
            if (this.audioMixer != null)
            {
                // For example, 0.5 becomes about -6.02 dB and 1 becomes 0 dB. Values at or below
                // 0.0001 go to -80 because log10(0) is minus infinity.
                this.audioMixer.SetFloat(pParameter, pLinear > 0.0001f ? 20f * Mathf.Log10(pLinear) : -80f);
            }
        }

        public float DecibelsToLinear(float pDecibels)
        {
            // This is the inverse of `SetVolume`: -6.02 dB gives about 0.5, and the -80 floor maps
            // back to 0.
            return pDecibels <= -80f ? 0f : Mathf.Pow(10f, pDecibels / 20f);
        }

        public void PlayMusic(int pMusicId)
        {
            if (this.clips == null)
            {
                // With `this` as owner, the music source is placed on the manager's own object.
                this.Init(this);
            }

            if (!this.music.TryGetValue(pMusicId, out CAudioMusicClipBase clip))
            {
                Debug.LogWarning("No music clip " + pMusicId);
                return;
            }

            clip.Setup(this.musicSource);
            this.musicSource.Play();
        }

        public void StopMusic()
        {
            if (this.musicSource != null)
            {
                this.musicSource.Stop();
            }
        }

        public void PauseAllSounds()
        {
            // Destroyed sources are dropped first so the loop does not touch them.
            this.sources.RemoveAll(s => s == null);
            foreach (AudioSource source in this.sources)
            {
                // Only sources that are playing are paused and remembered, so a later resume does
                // not start stopped sounds. The `Contains` check keeps repeated pauses from adding
                // a source twice.
                if (source.isPlaying && !this.paused.Contains(source))
                {
                    source.Pause();
                    this.paused.Add(source);
                }
            }
        }

        public void ResumeAllSounds()
        {
            foreach (AudioSource source in this.paused)
            {
                if (source != null)
                {
                    source.UnPause();
                }
            }

            // Clearing the list makes a second resume do nothing.
            this.paused.Clear();
        }

        internal CAudioClipBase GetClip(int pCategory, int pId)
        {
            if (this.clips == null)
            {
                this.Init(this);
            }

            this.clips.TryGetValue((pCategory, pId), out CAudioClipBase clip);
            return clip;
        }

        internal AnimationCurve GetCurve(int pCurveId)
        {
            // This returns null for an unknown id, and clip setup then falls back to logarithmic
            // rolloff.
            this.curves.TryGetValue(pCurveId, out AnimationCurve curve);
            return curve;
        }

        internal void AddSource(AudioSource pSource)
        {
            // Duplicates are ignored because observers and `Init` may register the same source
            // more than once.
            if (!this.sources.Contains(pSource))
            {
                this.sources.Add(pSource);
            }
        }
    }
}
