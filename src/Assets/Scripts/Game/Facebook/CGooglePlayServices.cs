/*
 * Handles Google Play Games sign-in and achievements. Awake activates PlayGamesPlatform, which
 * makes it the active Social platform, and Start calls SignIn. The authentication callback, on
 * success, sets popups to the top, initializes Firebase analytics with the Play user id and sets
 * the login flag. On failure it initializes Firebase messaging instead. The public achievement
 * methods do nothing until the login flag is set.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using SolvoTix;

namespace ZombieKiller
{
    public class CGooglePlayServices : CExtendedMonoBehaviour
    {
        #region PRIVATE FIELDS
        /// <summary>
        /// Set only in the successful sign-in callback and never cleared in this class.
        /// </summary>
        private bool _playerLoginSuccessful;
        #endregion

        #region PUBLIC PROPERTIES
        public bool playerLoginSuccessful
        {
            get
            {
                return _playerLoginSuccessful;
            }
        }
        #endregion

        #region MONOBEHAVIOR METHODS
        private void Awake()
        {
            // Activation happens in Awake so that Social.localUser already refers to Play Games
            // when Start signs in.
            PlayGamesPlatform.Activate();
        }

        private void Start()
        {
            SignIn();
        }
        #endregion

        #region PUBLIC METHODS
        public void InitializeGooglePlayServices()
        {
        }

        public void SignIn()
        {
            // Authenticate reports its result asynchronously, so playerLoginSuccessful stays false
            // until this callback runs.
            Social.localUser.Authenticate((bool success) => 
            {
                if (success) // We have pklayer successfuly logged in. Now we can call other Google services
                {
                    ((PlayGamesPlatform)Social.Active).SetGravityForPopups(Gravity.TOP);

                    // Firebase analytics is initialized only after a successful Play sign-in,
                    // because it needs the Play user id.
                    CSingleton<CZombieKiller>.Instance.firebaseAnalytics.Initialize(PlayGamesPlatform.Instance.GetUserId());

                    _playerLoginSuccessful = true;
                }
                else // We failed to log player in. Player must fix the error and then try to log in again
                {
                    // After we are checked google play, try to login to firebase!
                    CSingleton<CZombieKiller>.Instance.firebaseMessaging.InitializeFirebaseMessaging();
                }
            });
        }

        public void UnlockAchievement(string pAchievmentId)
        {
            if (!playerLoginSuccessful)
            {
                return;
            }

            // A progress of 100 marks the achievement as fully unlocked; the result of the report
            // is ignored.
            Social.ReportProgress(pAchievmentId, 100.000000, (bool success) =>
            {
            });
        }

        public void IncrementAchievement(string pAchievmentId, int pIncrementByNumberOfSteps)
        {
            if (!playerLoginSuccessful)
            {
                return;
            }

            // Adds steps to an incremental achievement; the success flag is ignored.
            PlayGamesPlatform.Instance.IncrementAchievement(pAchievmentId, pIncrementByNumberOfSteps, (bool success) =>
            {
            });
        }
        #endregion

        #region PRIVATE METHODS
        private void BasicPlayGamesClientConfiguration()
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .RequestIdToken()
                .RequestServerAuthCode(false)
                .Build();

            // The configuration must be set with InitializeInstance before Activate for it to take
            // effect.
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
        }

        private void CustomPlayGamesClientConfiguration()
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .RequestIdToken()
                .Build();
    
            PlayGamesPlatform.InitializeInstance(config);

            PlayGamesPlatform.Activate(); // PlayGamesPlatform.Instance is usable after this call
        }

        private void ReactToPlayerStatistics()
        {
            ((PlayGamesLocalUser)Social.localUser).GetStats((CommonStatusCodes rc, PlayerStats stats) =>
            {
                // The comparison also accepts status codes below Success, such as the
                // cached-success code.
                if (rc <= CommonStatusCodes.Success)
                {
                    if (stats.HasDaysSinceLastPlayed())
                    {
                        Debug.Log("It has been " + stats.DaysSinceLastPlayed + " days");
                    }
                }
            });
        }

        private void RevealHiddenAchievement()
        {
            // Reporting 0 progress reveals a hidden achievement without advancing it.
            Social.ReportProgress("Cfjewijawiu_QA", 0.0f, (bool success) =>
            {
            });   
        }

        private void ShowAllAchievementUI()
        {
            Social.ShowAchievementsUI();
        }

        private void PostScoreToLeaderboard()
        {
            Social.ReportScore(12345, "Cfji293fjsie_QA", (bool success) =>
            {
            });   
        }

        private void ShowAllLeaderboardUI()
        {
            Social.ShowLeaderboardUI();
        }

        private void ShowSpecificLeaderboardUI()
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("Cfji293fjsie_QA");
        }

        private void AccessLeaderboardData()
        {
        }

        private void GetNextPage(LeaderboardScoreData data)
        {
        }
        #endregion
    }
}
