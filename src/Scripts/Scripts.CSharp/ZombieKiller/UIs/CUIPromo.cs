/*
 * Promo popup view that hands its image and header widgets to the promo manager in Awake, so that
 * LoadPromoInfoValues fills this popup. It also sets the reward message with the formatted install
 * reward coins, refreshes it on language change, and forwards the install button to
 * StartInstalation.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CUIPromo : CExtendedMonoBehaviour
    {
        [SerializeField] private Image imageApp;
        [SerializeField] private Text messageText;
        [SerializeField] private Text headerText;

        private void Awake()
        {
            // These references are handed over in Awake, so the popup must have woken before promo
            // values are loaded into it.
            CSingleton<CMainMenuController>.Instance.promoManager.imageApp = imageApp;
            CSingleton<CMainMenuController>.Instance.promoManager.headerText = headerText;

            AssignRewardText(CSingleton<CTranslation>.Instance);
            CSingleton<CTranslation>.Instance.OnLanguageChanged += AssignRewardText;
        }

        private void OnDestroy()
        {
            if(!CSingleton<CTranslation>.IsNull)
            {
                CSingleton<CTranslation>.Instance.OnLanguageChanged -= AssignRewardText;
            }
        }

        // BUTTON

        public void button_Install()
        {
            CSingleton<CMainMenuController>.Instance.promoManager.StartInstalation();
        }

        private void AssignRewardText(CTranslation pTranslationText)
        {
            messageText.text = CSingleton<CTranslation>.Instance.GetText("MainMenu.Promo.Message", CMenuEffect.GetNumber(CScriptableSingleton<CConfigGame>.Instance.GetInstallRewardCoin()));
        
        }
        
    }
}
