/*
 * Shows the install reward message, with the configured reward coin amount filled into the
 * translated text. The text is set once in Awake and again on every language change, and OnDestroy
 * removes the handler while the translation singleton still exists.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CRewardMenu : MonoBehaviour
    {
        [SerializeField] private Text textMessage;

        private void Awake()
        {
            // Checked before the first assignment to the text below.
            CAssert.IsAssigned(textMessage);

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

        private void AssignRewardText(CTranslation pTranslationText)
        {
            textMessage.text = CSingleton <CTranslation>.Instance.GetText("GunSelect.RewardMenu.Message",CScriptableSingleton<CConfigGame>.Instance.GetInstallRewardCoin());
        }
    }
}
