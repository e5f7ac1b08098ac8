/*
 * Rate-us dialog handler. It logs the store visit to analytics, passing this GameObject's name,
 * and then opens the store page URL.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace ZombieKiller
{
    public class CUIRateUsMenu : CExtendedMonoBehaviour
    {
#region PUBLIC_METHODS

        /// <summary>
        /// Button rate
        /// </summary>
        public void button_Rate()
        {
            CSingleton<CGoogleAnalyticsZK>.Instance.LogRateUsDialogGoStore(name);
            Application.OpenURL(CSolvoTix.GetGooglePlayURL());
        }

#endregion

    }
}
