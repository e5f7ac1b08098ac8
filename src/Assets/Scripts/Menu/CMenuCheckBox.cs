/*
 * Two-state menu toggle that swaps its on and off images and mutes or restores game audio. Awake
 * shows the state set in the inspector and hooks the click of the Button on the same object to
 * ChangeState, which flips isOn and applies it.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CMenuCheckBox : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Povinne.Obrazek pro stav buttonu v off mode")]
        private GameObject imageForOff;

        [Tooltip("Povinne.Obrazek pro stav buttonu v on mode")]
        [SerializeField]
        private GameObject imageForOn;

        [Tooltip("Nepovinne.Obrazek pozadi pro stav buttonu v off mode.")]
        [SerializeField]
        private GameObject imageBackgroundForOff;

        [SerializeField]
        [Tooltip("Stav checkboxu")]
        public bool isOn = true;

        #region standard methods
        private void Awake()
        {
            CAssert.IsAssigned(imageForOff);
            CAssert.IsAssigned(imageForOn);

            RefreshState();

            Button button = GetComponent<Button>();
            button.onClick.AddListener(ButtonOnClick);
        }
        #endregion

        public void RefreshState()
        {
            imageForOn.SetActive(isOn);
            imageForOff.SetActive(!isOn);

            if (imageBackgroundForOff != null)
            {
                // The background is optional and, when set, follows the off image.
                imageBackgroundForOff.SetActive(!isOn);
            }
        }

        #region private methods
        protected void ButtonOnClick()
        {
            ChangeState();
        }

        private void ChangeState()
        {
            isOn = !isOn;
            RefreshState();

            if (isOn)
            {
                // Turning on copies the saved master volume into the sound manager, and turning
                // off sets it to 0, leaving the saved settings value untouched.
                CSingleton<CZombieKiller>.Instance.soundManager.MasterVolume = CSingleton<CZombieKiller>.Instance.settings.MasterVolume;
            }
            else
            {
                CSingleton<CZombieKiller>.Instance.soundManager.MasterVolume = 0;
            }
        }
        #endregion
    }
}
