/*
 * Plays a chosen menu sound through the game's sound manager each time the Button on the same
 * GameObject is clicked.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CPlaySound : CExtendedMonoBehaviour
    {
        Button buttonComp;
        [SerializeField]
        EMenuSound audioClipType;

        void Awake()
        {
            buttonComp = GetComponent<Button>();
            CAssert.IsAssigned(buttonComp);
            buttonComp.onClick.AddListener(PlayAudioClip);
        }

        public void PlayAudioClip()
        {
            // A None type plays nothing, because PlayMenuSound2D returns null for it.
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(audioClipType);
        }
    }
}
