/*
 * Coin-shop panel for three coin packs and ad removal. Reward amounts come from the game config
 * once, in Start. The localized store prices are read from the in-app billing object on every
 * OnEnable, so a reopened menu shows the billing object's current prices. Each button hands the
 * purchase straight to the billing object; this class grants nothing itself.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CUIBuyMenu : CMenuBaseZK
    {
        [Tooltip("Povinne. Small pack reward in zombie dollars.")]
        [SerializeField]
        private Text purchaseRewardSmallPack;
        [Tooltip("Povinne. Normal pack reward in zombie dollars.")]
        [SerializeField]
        private Text purchaseRewardNormalPack;
        [Tooltip("Povinne. Monster pack reward in zombie dollars.")]
        [SerializeField]
        private Text purchaseRewardMonsterPack;

        [Tooltip("Povinne. Price of small package.")]
        [SerializeField]
        private Text priceSmall;
        [Tooltip("Povinne. Price of normal package.")]
        [SerializeField]
        private Text priceNormal;
        [Tooltip("Povinne. Price of monster package.")]
        [SerializeField]
        private Text priceMonster;

        /// <summary>
        /// Shows the normal pack's full price from GetNormalPackageFullLocalizedPrice, next to the
        /// actual price in priceNormal.
        /// </summary>
        [Tooltip("Povinne. Fake normal price.")]
        [SerializeField]
        private Text priceFakeNormal;



        /// <summary>
        /// All seven labels are used later without null checks, so each one is asserted here.
        /// </summary>
        private void Awake()
        {
            CAssert.IsAssigned(purchaseRewardSmallPack);
            CAssert.IsAssigned(purchaseRewardNormalPack);
            CAssert.IsAssigned(purchaseRewardMonsterPack);
            CAssert.IsAssigned(priceSmall);
            CAssert.IsAssigned(priceNormal);
            CAssert.IsAssigned(priceMonster);
            CAssert.IsAssigned(priceFakeNormal);
        }

        private void Start()
        {
            SetInitialPurchaseRewards();
        }

        private void OnEnable()
        {
            priceSmall.text = CSingleton<CZombieKiller>.Instance.inAppBilling.GetSmallPackageLocalizedPrice();
            priceNormal.text = CSingleton<CZombieKiller>.Instance.inAppBilling.GetNormalPackageLocalizedPrice();
            priceMonster.text = CSingleton<CZombieKiller>.Instance.inAppBilling.GetMonsterPackageLocalizedPrice();
            priceFakeNormal.text = CSingleton<CZombieKiller>.Instance.inAppBilling.GetNormalPackageFullLocalizedPrice();
        }

        public void ButtonRemoveAds()
        {
            CSingleton<CZombieKiller>.Instance.inAppBilling.BuyNoAds();

        }

        public void ButtonSmallCoinPackage()
        {
            CSingleton<CZombieKiller>.Instance.inAppBilling.BuySmallPack();
        }

        public void ButtonNormalCoinPackage()
        {
            CSingleton<CZombieKiller>.Instance.inAppBilling.BuyNormalPack();
        }

        public void ButtonMonsterCoinPackage()
        {
            CSingleton<CZombieKiller>.Instance.inAppBilling.BuyMonsterPack();
        }

        /// <summary>
        /// Sets only the three real prices and leaves priceFakeNormal as it is. These values stay
        /// until the next OnEnable, which overwrites them with the billing object's prices.
        /// </summary>
        public void SetPricesOfPackages(string small, string normal, string monster)
        {
            priceSmall.text = small;
            priceNormal.text = normal;
            priceMonster.text = monster;
        }

        /// <summary>
        /// Each amount is passed with the pattern {0:#,0}, the .NET format that groups thousands
        /// and drops decimals. For example, 25000 appears as 25,000 under an English culture.
        /// </summary>
        private void SetInitialPurchaseRewards()
        {
            purchaseRewardSmallPack.text = CMenuEffect.GetNumber(CScriptableSingleton<CConfigGame>.Instance.GetSmallPackRewards(), "{0:#,0}");
            purchaseRewardNormalPack.text = CMenuEffect.GetNumber(CScriptableSingleton<CConfigGame>.Instance.GetNormalPackRewards(), "{0:#,0}");
            purchaseRewardMonsterPack.text = CMenuEffect.GetNumber(CScriptableSingleton<CConfigGame>.Instance.GetMonsterPackRewards(), "{0:#,0}");
        }

    }
}
