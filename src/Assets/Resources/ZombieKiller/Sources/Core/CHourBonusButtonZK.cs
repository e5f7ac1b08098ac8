/*
 * Drives a bonus button whose countdown depends on a flag kept in player prefs. Until the first
 * bonus is claimed the interval is 240 seconds, and after that it is 10800 seconds; with the
 * likeABoss debug flag set it is 5 seconds either way. OnEnable reads the flag, picks the
 * interval, and schedules a 4-minute notification for the first countdown once per component
 * instance. It then runs the base setup and loads the reward shown on the button.
 * CUIHourBonusButton switches the flag and the interval when the bonus is claimed, through
 * SetTimeBetweenEvent and ResetEventTime.
 */
using SolvoTix;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CHourBonusButtonZK : CHourBonusButton
    {
        [SerializeField]
        private Text textReward;

        [NonSerialized]
        public ObscuredInt currentReward;

        public bool finishedFirstBonusCountdown;

        /// <summary>
        /// Time in seconds for first countdown was given to player. [4 minutes]
        /// </summary>
        private const int FirstCountdown = 240;
        /// <summary>
        /// Time in seconds for next gift. For every new one the countdown is restarted. [3 hours]
        /// </summary>
        public const int StandartCountdown = 10800;
        /// <summary>
        /// Key for Player Prefs System.
        /// </summary>
        public const string FirstCountdownKey = "finishedFirstBonusCountdown";

        /// <summary>
        /// Not saved to player prefs, so it starts false for each new instance of the component.
        /// </summary>
        private bool sentFirstNotification;

        private void OnEnable()
        {
            finishedFirstBonusCountdown = CPlayerPrefsX.GetBool(FirstCountdownKey, false);

            if (finishedFirstBonusCountdown == false)
            {
                // The interval is chosen before base.OnEnable is called.
                base.timeBetweenEvent = CScriptableSingleton<CConfigDebug>.Instance.likeABoss ? 5 : FirstCountdown;

                if (sentFirstNotification == false)
                {
                    CNotificationsUT.SetNotificationInMinutes(4, 777, CSingleton<CTranslation>.Instance.GetText("Notifications.HourBonusHeader"), CSingleton<CTranslation>.Instance.GetText("Notifications.HourBonusDesc"), "custom_notification2");
                    sentFirstNotification = true;
                }

            }
            else
            {
                base.timeBetweenEvent = CScriptableSingleton<CConfigDebug>.Instance.likeABoss ? 5 : StandartCountdown;
            }

            base.OnEnable();

            currentReward = CScriptableSingleton<CConfigGame>.Instance.GetHourReward();
            AssignRewardText();
        }
        public void SetTimeBetweenEvent(long pTimeBetweenEvent)
        {
            timeBetweenEvent = pTimeBetweenEvent;
        }
        public void ResetEventTime()
        {
            base.ResetEventTime(false);
        }

        private void AssignRewardText()
        {
            textReward.text = CMenuEffect.GetNumber(currentReward, "{0:#,0}");
        }
    }
}
