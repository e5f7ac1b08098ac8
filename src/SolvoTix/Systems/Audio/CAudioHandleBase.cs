/*
 * PlaySound looks the clip up in the manager by batch and sound id, reuses the first idle
 * AudioSource on the GameObject or adds one, registers it with the manager, lets the clip
 * configure it, then sets looping and the 2D or 3D blend and plays it.
 */
using UnityEngine;

namespace SolvoTix.Audio
{
    // Plays the manager's clips on the AudioSources of one GameObject (a free one, else a new one).
    public abstract class CAudioHandleBase
    {
        private readonly GameObject gameObject;

        protected CAudioHandleBase(GameObject pObject)
        {
            this.gameObject = pObject;
        }

        protected abstract CSoundManagerBase GetManager();

        protected AudioSource PlaySound(int pBatchId, int pSoundId, bool pLoop, bool pIs2D, float? pOverridePitch = null)
        {
            // A destroyed GameObject also compares equal to null here, so nothing plays and null
            // is returned.
            if (this.gameObject == null)
            {
                return null;
            }

            CSoundManagerBase manager = this.GetManager();
            CAudioClipBase clip = manager.GetClip(pBatchId, pSoundId);
            if (clip == null)
            {
                Debug.LogWarning("No audio clip " + pSoundId + " in batch " + pBatchId);
                return null;
            }

            AudioSource source = null;
            foreach (AudioSource candidate in this.gameObject.GetComponents<AudioSource>())
            {
                // A paused source is not playing but its timeSamples is past zero, so it is not
                // taken over.
                if (!candidate.isPlaying && candidate.timeSamples == 0)
                {
                    source = candidate;
                    break;
                }
            }

            if (source == null)
            {
                source = this.gameObject.AddComponent<AudioSource>();
                source.playOnAwake = false;
            }

            manager.AddSource(source);
            clip.Setup(source, pOverridePitch);
            source.loop = pLoop;
            source.spatialBlend = pIs2D ? 0f : 1f;
            source.Play();
            return source;
        }
    }
}
