/*
 * Claim handler for the bonus button on the same GameObject.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CUIHourBonusButton : CExtendedMonoBehaviour
    {
        private CHourBonusButtonZK hourBonusButton;

        private void Awake()
        {
            hourBonusButton = GetComponent<CHourBonusButtonZK>();
            CAssert.IsAssigned(hourBonusButton);
        }

        /// <summary>
        /// The first claim resets the timer, saves the flag, and switches to the 10800-second
        /// interval. Every claim then schedules a notification 180 minutes ahead (the same as 10800
        /// seconds) and resets the click state. It also pays currentReward as
        /// ETypeOfAddCoins.ThreeHourBonus and plays the effect.
        /// </summary>
        public void button_GetBonus()
        {
            if (hourBonusButton.finishedFirstBonusCountdown == false)
            {
                hourBonusButton.ResetEventTime();
                CPlayerPrefsX.SetBool(CHourBonusButtonZK.FirstCountdownKey, true);
                hourBonusButton.finishedFirstBonusCountdown = true;
                hourBonusButton.SetTimeBetweenEvent(CScriptableSingleton<CConfigDebug>.Instance.likeABoss ? 5 : CHourBonusButtonZK.StandartCountdown);
                hourBonusButton.UpdateText();
            }

            CNotificationsUT.SetNotificationInMinutes(180, 777, CSingleton<CTranslation>.Instance.GetText("Notifications.HourBonusHeader"), CSingleton<CTranslation>.Instance.GetText("Notifications.HourBonusDesc"), "custom_notification2");
            hourBonusButton.ResetClickAction();
            CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(hourBonusButton.currentReward, ETypeOfAddCoins.ThreeHourBonus);
            CSingleton<CMainMenuController>.Instance.effectsManager.HourBonusEffect();
        }
    }
}
