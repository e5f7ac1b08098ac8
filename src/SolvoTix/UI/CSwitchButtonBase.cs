/*
 * Lets the previous and next buttons move currentComponentIndex through the option texts, wrapping
 * at both ends. Each step first updates the shown text, then calls the subclass's
 * RefreshComponent, which can read the new index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix
{
    // Option switcher: the previous/next buttons step currentComponentIndex through the option texts, show the text
    // and let the subclass apply the option (RefreshComponent).
    public abstract class CSwitchButtonBase : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Text showing the current option.")]
        private Text componentText;

        [SerializeField]
        [Tooltip("Texts of the options, in index order.")]
        private string[] componentTexts = new string[0];

        protected int currentComponentIndex;

        public void button_Next() => Switch(1);

        public void button_Previous() => Switch(-1);

        protected void RefreshComponentText()
        {
            if (componentText != null && currentComponentIndex >= 0 && currentComponentIndex < componentTexts.Length) componentText.text = componentTexts[currentComponentIndex];
        }

        protected abstract void RefreshComponent();

        private void Switch(int pStep)
        {
            if (componentTexts.Length == 0) return;
            // Adding the length before the modulo keeps the index non-negative: with 3 options,
            // index 0 stepped by -1 gives (0 - 1 + 3) % 3 = 2.
            currentComponentIndex = (currentComponentIndex + pStep + componentTexts.Length) % componentTexts.Length;
            RefreshComponentText();
            RefreshComponent();
        }
    }
}
