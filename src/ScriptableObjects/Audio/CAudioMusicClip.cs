/*
 * Music clip asset that reports the EMusicClip chosen in the Inspector as its integer music id.
 */
using UnityEngine;
using SolvoTix.Audio;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Audio/MusicClip")]
    public class CAudioMusicClip : CAudioMusicClipBase
    {
        [SerializeField]
        EMusicClip musicId;

        public override int GetMusicId()
        {
            return (int)musicId;
        }
    }
}
