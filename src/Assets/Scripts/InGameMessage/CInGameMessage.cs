/*
 * Shows or hides an in-game message panel by toggling its whole GameObject, and replaces the text
 * of the serialized Text component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CInGameMessage : MonoBehaviour
    {
        [SerializeField]
        private Image background;

        [SerializeField]
        private Text text;

        public void SetActive(bool pActive)
        {
            // Enable / disable menu
            this.gameObject.SetActive(pActive);
        }

        public void SetText(string pText)
        {
            this.text.text = pText;
        }
    }
}
