/*
 * Shows the main menu shop button only from the configured day onward and, while it is visible,
 * turns on the gift alert once the gift tile's countdown has run out. It finds the gift tile
 * through the shop menu's GetItemIndex with EShopItemID.None and the gift flag.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CShopMenuButton : CExtendedMonoBehaviour
    {
        [Tooltip("Upozornění na free gift.")]
        [SerializeField]
        private GameObject giftAlert;

        public void RefreshButton()
        {
            this.button.gameObject.SetActive(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay() >= CScriptableSingleton<CConfigGame>.Instance.GetDaySinceShopButtonVisible());
            // A hidden button returns before the gift lookup, so on earlier days the shop list is
            // never touched.
            if (!this.button.gameObject.activeSelf)
            {
                return;
            }

            CShopMenu shopMenu = CSingleton<CMainMenuController>.Instance.shopMenuController;
            CShopItem giftShopItem = shopMenu.GetShopItemFromList(shopMenu.GetItemIndex(EShopItemID.None, true));
            CGiftItemButton giftButton = giftShopItem.giftButton;
            // A remaining time of zero or less means the gift can be claimed.
            giftAlert.SetActive(giftButton.GetRemainingTime <= 0);
        }
    }
}
