using UnityEngine;
using UnityEngine.Audio;

namespace SolvoTix.Audio
{
    // A sound asset: its clip, volume, pitch and mixer group, found by the manager under (GetCategory, GetId).
    public abstract class CAudioClipBase : ScriptableObject
    {
        [SerializeField]
        protected AudioClip clip;

        [SerializeField]
        protected float volume = 1f;

        [SerializeField]
        protected float pitch = 1f;

        [SerializeField]
        protected AudioMixerGroup mixerGroup;

        public abstract int GetId();

        public abstract int GetCategory();

        protected abstract CSoundManagerBase GetManager();

        protected abstract int GetCustomCurveId();

        internal void Setup(AudioSource pSource, float? pOverridePitch)
        {
            pSource.clip = this.clip;
            pSource.volume = this.volume;
            pSource.pitch = pOverridePitch ?? this.pitch;
            pSource.outputAudioMixerGroup = this.mixerGroup;
            AnimationCurve curve = this.GetManager().GetCurve(this.GetCustomCurveId());
            if (curve != null)
            {
                pSource.rolloffMode = AudioRolloffMode.Custom;
                pSource.SetCustomCurve(AudioSourceCurveType.CustomRolloff, curve);
            }
            else
            {
                pSource.rolloffMode = AudioRolloffMode.Logarithmic;
            }
        }
    }

    // A music track asset, found by the manager under GetMusicId.
    public abstract class CAudioMusicClipBase : ScriptableObject
    {
        [SerializeField]
        protected AudioClip clip;

        [SerializeField]
        protected float volume = 1f;

        [SerializeField]
        protected AudioMixerGroup mixerGroup;

        public abstract int GetMusicId();

        internal void Setup(AudioSource pSource)
        {
            pSource.clip = this.clip;
            pSource.volume = this.volume;
            pSource.outputAudioMixerGroup = this.mixerGroup;
            pSource.loop = true;
            pSource.spatialBlend = 0f;
        }
    }

    // A rolloff curve on the sound manager's object, used by the clips whose custom curve id is GetCurveId.
    public abstract class CCustomAudioCurveIdBase : MonoBehaviour
    {
        [SerializeField]
        internal AnimationCurve curve;

        public abstract int GetCurveId();
    }

    // Put on an object with its own AudioSources so that the manager pauses and resumes them with the others.
    public abstract class CAudioObserverBase : MonoBehaviour
    {
        protected abstract CSoundManagerBase GetManager();

        protected virtual void Start()
        {
            foreach (AudioSource source in this.GetComponentsInChildren<AudioSource>(true))
            {
                this.GetManager().AddSource(source);
            }
        }
    }
}
