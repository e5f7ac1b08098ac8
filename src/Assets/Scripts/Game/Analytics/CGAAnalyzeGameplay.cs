/*
 * Other code increments the public counters during play. StartTracking zeroes them, notes the
 * start time and arms tracking. StopTracking disarms and, when asked, builds one text line and
 * passes it to LogPlayerLoseDay together with the player's current day.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    // Gathers the player's statistics of one game and sends them to analytics when the tracking stops.
    public class CGAAnalyzeGameplay : MonoBehaviour
    {
        public bool UseMultipleBullets { get; set; }
        /// <summary>
        /// This class only resets and reads these fields; the increments come from callers.
        /// </summary>
        public int Shots, SuccesfullShots, Reloads, Hits, SuccesfullHits, EnemiesKilled;
        public float LookAroundLeftRight;

        private bool tracking, playerDied;
        private float startTime;

        public void StartTracking()
        {
            Shots = SuccesfullShots = Reloads = Hits = SuccesfullHits = EnemiesKilled = 0;
            LookAroundLeftRight = 0f;
            playerDied = false;
            startTime = Time.time;
            tracking = true;
        }

        public void PlayerDied()
        {
            playerDied = true;
        }

        public void StopTracking(bool pSendData)
        {
            // A stop without a matching start, or a second stop, returns here and sends nothing.
            if (!tracking)
                return;
            tracking = false;
            if (pSendData)
            {
                // Floats are cut by the int cast, so 95.8 seconds prints as Time 95. Pairs print
                // as Shots/SuccesfullShots and Hits/SuccesfullHits.
                string data = "Time " + (int)(Time.time - startTime) + ", Died " + playerDied + ", Shots " + Shots + "/" + SuccesfullShots + ", Reloads " + Reloads
                    + ", Hits " + Hits + "/" + SuccesfullHits + ", Kills " + EnemiesKilled + ", LookAround " + (int)LookAroundLeftRight;
                CSingleton<CGoogleAnalyticsZK>.Instance.LogPlayerLoseDay(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay(), data);
            }
        }
    }
}
