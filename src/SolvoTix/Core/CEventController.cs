using System;
using UnityEngine;

namespace SolvoTix
{
    // A countdown that survives restarts: its start time is kept in PlayerPrefs under eventTimeData and it ends
    // timeBetweenEvent seconds later (wall clock); the callback given to StartEventTimer is called once when it ends.
    public class CEventController : MonoBehaviour
    {
        [Tooltip("Seconds between two events.")]
        public long timeBetweenEvent;

        [Tooltip("PlayerPrefs key of the countdown's start time.")]
        [SerializeField]
        protected string eventTimeData = "";

        private Action onFinished;
        private bool runWhenInactive;
        private int updateEventId = -1;

        public bool IsRunning => onFinished != null;

        // Seconds left (negative once the countdown has ended); a countdown not started yet has all its time left.
        public long GetRemainingTime => PlayerPrefs.HasKey(eventTimeData)
            ? long.Parse(PlayerPrefs.GetString(eventTimeData)) + timeBetweenEvent - Now()
            : timeBetweenEvent;

        // pResetTime restarts the countdown from now; pRunWhenInactive calls back even while this object is inactive.
        public void StartEventTimer(Action pOnFinished, bool pSave, bool pResetTime = false, bool pRunWhenInactive = false)
        {
            if (pResetTime || !PlayerPrefs.HasKey(eventTimeData)) ResetEventTime(pSave);
            else if (pSave) PlayerPrefs.Save();
            onFinished = pOnFinished;
            runWhenInactive = pRunWhenInactive;
            if (updateEventId < 0) updateEventId = CTimer.Instance.AddUpdateEvent(CheckCountdown);
        }

        public void ResetEventTime(bool pSave)
        {
            PlayerPrefs.SetString(eventTimeData, Now().ToString());
            if (pSave) PlayerPrefs.Save();
        }

        public void ForceFinishCountdown()
        {
            PlayerPrefs.SetString(eventTimeData, (Now() - timeBetweenEvent - 1).ToString());
            if (IsRunning) Finish();
        }

        protected virtual void OnApplicationPause(bool pPause)
        {
            if (pPause) PlayerPrefs.Save();
        }

        private void CheckCountdown()
        {
            if (this == null) StopChecking();
            else if (IsRunning && (runWhenInactive || isActiveAndEnabled) && GetRemainingTime <= 0) Finish();
        }

        private void Finish()
        {
            Action action = onFinished;
            onFinished = null;
            StopChecking();
            action();
        }

        private void StopChecking()
        {
            if (updateEventId >= 0 && !CTimer.IsNull) CTimer.Instance.RemoveUpdateEvent(updateEventId);
            updateEventId = -1;
        }

        private static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
