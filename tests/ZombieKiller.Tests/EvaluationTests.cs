/*
 * Drives whole levels through the simulated engine and checks the end-of-level evaluation screens:
 * the rewards shown, the coins banked and the day counter after a win, a loss and a bonus round,
 * plus the double-coins video offer and pause and quit. Each test starts a level with
 * LevelBuilders, advances frames with Step, reads private UI fields with Get, calls private
 * handlers with Call and ends with AssertNoExceptions. Coins are read from the player-prefs key
 * "1" and the day from the game singleton's player data. Saving is triggered by sending
 * OnApplicationPause to that singleton and is checked with a fresh CSaveLoadController.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class EvaluationTests : WorldTest
    {
        /// <summary>
        /// Kills every live enemy with a 1000-point hit on its head part, which the evaluation
        /// counts toward the headshot reward. It loops over a copy of the enemy list, so any change
        /// the kills make to that list cannot disturb the loop.
        /// </summary>
        private static void HeadshotAll(CGameController game)
        {
            foreach (CEnemyBase e in game.enemyManager.enemies.ToArray())
                e.damageHandler.pdh_Head.RecievePartialDamage(1000, Vector3.forward, 100f, true);
        }

        [Fact]
        public void WonLevelPaysZombiesHeadshotsHealthAndDayAndMovesTheDayOn()
        {
            // level 0: two Burned, day reward 100 (+50 bonus): 25 a zombie, 100 % headshots, full health
            CGameController game = StartLevel(0, 2, BuildEnemyPrefab(EEnemyType.Burned, typeof(CEnemy)));
            // Forty frames let both enemies of the wave spawn before they are shot, and the count
            // check relies on that.
            Step(40);
            Assert.Equal(2, game.enemyManager.enemies.Count);
            HeadshotAll(game);
            // Once both are down, the wave counter reads killed over total.
            Assert.Equal("2/2", Get<Text>(game.enemyWaveController, "textEnemyCount").text);
            // One more frame raises the level-completed banner, but the game only ends after
            // further frames, as the next checks show.
            Step(1);
            Assert.True(game.hud.levelCompleted.GetComponent<Animator>().enabled); // level completed banner
            Assert.False(game.GameEnded);
            Step(50);
            Assert.True(game.GameEnded);
            CEvaluationController eval = game.hud.evaluationController;
            Step(20);
            // 200 = 50 for two zombies + 25 for headshots + 100 for the day; the other 25 is the
            // full-health share that the lost-level test shows.
            Assert.Equal("200", Get<Text>(eval, "textTotalReward").text);
            Assert.Equal("50", Get<Text>(eval, "textRewardZombie").text);
            Assert.Equal("25", Get<Text>(eval, "textRewardHeadshots").text);
            Assert.Equal("100", Get<Text>(eval, "textRewardDay").text);
            Assert.True(Get<GameObject>(eval, "buttonContinue").GetComponent<Button>().interactable);
            // The bank is read before Continue, so the check adds only this level's reward to
            // whatever the coin key already held.
            int bank = CPlayerPrefsX.GetInt("1", 0);
            Call(eval.GetComponent<CUIEvalution>(), "button_Continue");
            Assert.Equal(bank + 200, CPlayerPrefsX.GetInt("1", 0));
            // Continue also moves the day on from 0 to 1.
            Assert.Equal(1, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel());
            Step(5);
            CSingleton<CZombieKiller>.Instance.SendMessage("OnApplicationPause", true); // the game saves when the app leaves
            // A fresh loader reads the stored data back, which shows the new day reached storage.
            Assert.Equal(1, new CSaveLoadController().LoadData().GetLevel());
            AssertNoExceptions();
        }
    
        [Fact]
        public void LostLevelPaysWithoutDayRewardAndKeepsTheDay()
        {
            CGameController game = StartLevel(0, 2, BuildEnemyPrefab(EEnemyType.Burned, typeof(CEnemy)));
            Step(40);
            // Only one of the two enemies dies, and by a body hit, so no headshot reward is
            // earned.
            game.enemyManager.enemies[0].damageHandler.pdh_Body.RecievePartialDamage(1000, Vector3.forward, 100f, true);
            // Ending with false is a loss, so the day reward is withheld.
            game.EndGame(false);
            Step(20);
            CEvaluationController eval = game.hud.evaluationController;
            Assert.Equal("50", Get<Text>(eval, "textTotalReward").text); // 25 for the zombie, 25 for full health
            Assert.Equal("0", Get<Text>(eval, "textRewardDay").text);
            Assert.Equal("0", Get<Text>(eval, "textRewardHeadshots").text);
            Call(eval.GetComponent<CUIEvalution>(), "button_Continue");
            // The expected 50 is absolute, so the coin key must hold nothing before Continue in
            // this test.
            Assert.Equal(50, CPlayerPrefsX.GetInt("1", 0));
            // A loss leaves the day at 0.
            Assert.Equal(0, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel());
            AssertNoExceptions();
        }

        [Fact]
        public void BonusLevelPaysZombiesKilledTimesTheBonusReward()
        {
            // level 10: bonus round of PrisonerBaby, day reward 180 -> 30 a zombie; the player's death still counts as a win
            CGameController game = StartLevel(10, 1, BuildEnemyPrefab(EEnemyType.PrisonerBaby, typeof(CEnemyPrisonerBaby), 3));
            // Seventy frames give the bonus wave time to spawn all three enemies.
            Step(70);
            Assert.Equal(3, game.enemyManager.enemies.Count);
            HeadshotAll(game);
            Step(5);
            // Ending as a loss after the bonus wave is cleared still records a win, as the
            // LastGameResult check shows.
            game.EndGame(false);
            Step(20);
            Assert.True(CSingleton<CZombieKiller>.Instance.LastGameResult);
            CEvaluationBonusController eval = game.hud.evaluationBonusController;
            Assert.Equal("3", Get<Text>(eval, "textZombiesKilled").text);
            // 90 = 3 zombies killed × 30 a zombie.
            Assert.Equal("90", Get<Text>(eval, "textTotalReward").text);
            // The bonus controller's Continue is public, so it is called directly instead of
            // through Call.
            eval.button_Continue();
            Assert.Equal(90, CPlayerPrefsX.GetInt("1", 0));
            // The won bonus day moves the player from 10 to 11.
            Assert.Equal(11, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel());
            AssertNoExceptions();
        }

        [Fact]
        public void DoubleCoinsOfferedWhenAVideoIsAvailableAndDoublesOnce()
        {
            // The ad network's static fill flag makes a rewarded video available, and the finally
            // block clears it so later tests start without fill.
            GoogleMobileAds.Api.AdNetwork.hasFill = true;
            try
            {
                CGameController game = StartLevel(0, 2, BuildEnemyPrefab(EEnemyType.Burned, typeof(CEnemy)));
                // With a chance of 100, no roll from 1 to 100 can exceed it, so double coins are
                // always offered.
                CSingleton<CZombieKiller>.Instance.settings.chanceToMultiplyCoins = 100;
                Step(40);
                HeadshotAll(game);
                // Seventy frames carry the game past the banner to the evaluation screen.
                Step(70);
                CEvaluationController eval = game.hud.evaluationController;
                CDoubleCoinsRewardedAdButton button = Get<CDoubleCoinsRewardedAdButton>(eval, "buttonDoubleCoins");
                Assert.True(button.IsActivated() && button.IsInteractable());
                CSingleton<CZombieKiller>.Instance.settings.chanceToMultiplyCoins = 0;   // the roll (1..100) above the chance: no offer
                // Init rolls the offer again with the current chance, so the button follows the
                // setting in force when Init runs.
                button.Init();
                Assert.False(button.IsActivated());
                CSingleton<CZombieKiller>.Instance.settings.chanceToMultiplyCoins = 100;
                button.Init();
                // One click doubles the total, and the button then deactivates, so the reward can
                // be doubled only once.
                button.OnClickDoubleCoins();
                Step(20);
                // 400 is the 200 of the won level, doubled.
                Assert.Equal("400", Get<Text>(eval, "textTotalReward").text);
                Assert.False(button.IsActivated());
                Call(eval.GetComponent<CUIEvalution>(), "button_Continue");
                Assert.Equal(400, CPlayerPrefsX.GetInt("1", 0));
            }
            finally { GoogleMobileAds.Api.AdNetwork.hasFill = false; }
            AssertNoExceptions();
        }

        [Fact]
        public void NoVideoNoDoubleCoins()
        {
            CGameController game = StartLevel(0, 2, BuildEnemyPrefab(EEnemyType.Burned, typeof(CEnemy)));
            CSingleton<CZombieKiller>.Instance.settings.chanceToMultiplyCoins = 100;
            Step(40);
            HeadshotAll(game);
            Step(70);
            // Without ad fill the offer stays off, even at a chance of 100.
            Assert.False(Get<CDoubleCoinsRewardedAdButton>(game.hud.evaluationController, "buttonDoubleCoins").IsActivated());
            AssertNoExceptions();
        }

        [Fact]
        public void PauseResumeAndQuitToTheMainMenu()
        {
            GoogleMobileAds.Api.AdNetwork.hasFill = true;
            try
            {
                CGameController game = StartLevel(10, 1, BuildEnemyPrefab(EEnemyType.PrisonerBaby, typeof(CEnemyPrisonerBaby)));
                // With no minimum gap between ads and with fill available, quitting records an ad
                // time, which the end of the test checks.
                CSingleton<CZombieKiller>.Instance.settings.minimalSecondsBetweenAds = 0;
                Step(10);
                // Pausing the app pauses the game: the time scale drops to 0 and the pause menu
                // opens.
                Call(game, "OnApplicationPause", true);
                Assert.True(game.isGamePaused);
                Assert.Equal(0f, Time.timeScale);
                Assert.True(game.menuManager.IsMenuActive(EMainGameMenuType.PauseMenu));
                CUIPausaMenu pause = game.menuManager.GetComponentInChildren<CUIPausaMenu>(true);
                pause.button_ResumeGame();
                Step(2);
                Assert.False(game.isGamePaused);
                Assert.Equal(1f, Time.timeScale);
                // Sixty running frames after the resume show that the game runs again, because
                // enemies spawn.
                Step(60);
                Assert.NotEmpty(game.enemyManager.enemies);
                // Quitting loads the MainMenu scene, clears the pending interstitial flag, stores
                // the last ad time and marks the menu as entered from a game.
                pause.button_QuitMission();
                Step(5);
                Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.False(CSingleton<CZombieKiller>.Instance.waitForInterestialToShow);
                Assert.NotEqual("0", CPlayerPrefsX.GetString(CPlayerPrefsInfo.C_LAST_AD_TIME, "0"));
                Assert.True(CSingleton<CZombieKiller>.Instance.IsComingFromGame());
            }
            finally { GoogleMobileAds.Api.AdNetwork.hasFill = false; }
            AssertNoExceptions();
        }
    }
}
