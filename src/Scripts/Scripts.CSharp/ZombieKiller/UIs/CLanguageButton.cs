/*
 * Switch button for the language setting: stored language indices start at 1 and option indices at
 * 0, so stored index 2 shows as option 1, and each change stores the index and calls
 * RefreshLanguage to apply it.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    public class CLanguageButton : CSwitchButtonBase
    {
        // Use this for initialization
        void Start()
        {
            currentComponentIndex = CSingleton<CZombieKiller>.Instance.settings.SupportedLanguageIndex - 1;
            RefreshComponentText();
        }

        protected override void RefreshComponent()
        {
            CSingleton<CZombieKiller>.Instance.settings.SupportedLanguageIndex = currentComponentIndex + 1;
            CSingleton<CZombieKiller>.Instance.settings.RefreshLanguage();
        }
    }
}
