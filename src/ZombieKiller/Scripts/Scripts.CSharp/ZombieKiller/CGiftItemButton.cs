/*
 * Countdown button for the shop's gift tile, built on CHourBonusButton. SetTimeDBKey picks the
 * stored time key, and StartTimer either finishes at once when time has already run out or starts
 * the event timer. A click claims the gift through the owning tile, sets the tile up again with a
 * new random gift and refreshes the shop button's alert; finishing the countdown refreshes the
 * alert as well.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CGiftItemButton : CHourBonusButton
    {
        [SerializeField] private CShopItem item;

        public void SetTimeDBKey(string pKey)
        {
            eventTimeData = pKey;
        }

        public void StartTimer()
        {
            // Only a negative remaining time finishes at once; exactly zero still starts the
            // timer.
            if(GetRemainingTime < 0)
            {
                OnCountdownFinished();
                return;
            }

            StartEventTimer(OnCountdownFinished, false, false, true);
        }

        public void button_OnButtonClick()
        {
            // After the buy, SetItemValues stores the new gift's id in LastGift and starts the
            // timer only if it is not already running.
            ResetClickAction();
            item.button_BuyItem();
            item.SetItemValues(CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetRandomGiftConfig(true), true);
            CSingleton<CMainMenuController>.Instance.shopMenuController.shopMenuButton.RefreshButton();
        }

        protected override void OnCountdownFinished()
        {
            // The shop button's alert is refreshed before the base countdown handling runs.
            CSingleton<CMainMenuController>.Instance.shopMenuController.shopMenuButton.RefreshButton();
            base.OnCountdownFinished();

        }
    }

}
