/*
 * Plays two boss mini-games end to end on a test world. A UI prefab is built by hand, with its
 * private fields set by name, and handed to the fight's mini-game manager. Calling the boss's
 * HitPlayer then starts the mini-game. Each test plays a won first round and checks that time
 * scale and touch look are restored, then plays a lost second round and checks that the mini-game
 * is marked done for the day. Buzzsaw rounds wait until the indicator's angle is inside or outside
 * the green zone and then press; swipe rounds feed fake touches through the circle and count
 * progress on the bar.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class MiniGameTests : WorldTest
    {
        /// <summary>
        /// Makes a UI child with a RectTransform under the given parent, keeping local coordinates
        /// (worldPositionStays false). It returns the added component so callers can take its
        /// rectTransform or gameObject.
        /// </summary>
        private static T Ui<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name, true);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        // The mini-game UI prefab: content, win/lose icons, hint hand and the game's own parts.
        private static T MiniGamePrefab<T>(EMiniGameType type) where T : CMiniGameControllerBase
        {
            // The controller's type is set first, then each shared UI field is filled by its
            // private name with a fresh Image under the prefab root; textsToFade gets an empty
            // list.
            var go = new GameObject(type + "Game", true);
            go.AddComponent<RectTransform>();
            T game = go.AddComponent<T>();
            game.miniGameType = type;
            Set(game, "miniGameContent", Ui<Image>("Content", go.transform).gameObject);
            Set(game, "winIcon", Ui<Image>("Win", go.transform));
            Set(game, "lostIcon", Ui<Image>("Lost", go.transform));
            Set(game, "hintHand", Ui<Image>("Hand", go.transform).rectTransform);
            Set(game, "bound", Ui<Image>("Bound", go.transform).rectTransform);
            Set(game, "imagesToFade", new List<Image> { Ui<Image>("Fade", go.transform) });
            Set(game, "textsToFade", new List<Text>());
            return game;
        }

        /// <summary>
        /// Builds a fight whose only enemy prefab is the given boss type, passing day - 1 to
        /// BossTestsKit.Fight. It then replaces the manager's configs with the three mini-game
        /// configs loaded by resource path, and its prefab list with just the prefab under test.
        /// </summary>
        private static CGameController MiniGameFight(int day, EEnemyType type, System.Type cls, CMiniGameControllerBase prefab)
        {
            CGameController game = BossTestsKit.Fight(day - 1, BuildEnemyPrefab(type, cls, 1));
            CMiniGameManager mgm = game.miniGamesManager;
            Set(mgm, "miniGamesConfigs", new List<CConfigMiniGameBase> { Resources.Load<CConfigMiniGameBase>("Configs/MiniGames/SwipeDay30"),
                Resources.Load<CConfigMiniGameBase>("Configs/MiniGames/BuzzsawDay60"), Resources.Load<CConfigMiniGameBase>("Configs/MiniGames/SwipeDay175") });
            Set(mgm, "miniGamePrefabs", new List<CMiniGameControllerBase> { prefab });
            return game;
        }

        [Fact]
        public void Buzzsaw_of_day_60_won_inside_the_green_zone_pushes_the_rat_back_and_lost_outside()
        {
            // The buzzsaw adds an indicator and a green zone to the shared parts.
            var prefab = MiniGamePrefab<CMiniGameBuzzsawController>(EMiniGameType.Buzzsaw);
            Set(prefab, "indicator", Ui<Image>("Indicator", prefab.transform).rectTransform);
            Set(prefab, "greenZone", Ui<Image>("Green", prefab.transform));
            CGameController game = MiniGameFight(60, EEnemyType.BossBigRat, typeof(CEnemyBossBigRat), prefab);
            CEnemyBase rat = BossTestsKit.Spawn(game, EEnemyType.BossBigRat);
            Step(20);
            // After twenty steps the controller sits under the canvas holder but is inactive, so
            // GetComponentInChildren needs includeInactive true to find it.
            var buzzsaw = game.miniGamesManager.miniGamesCanvasHolder.GetComponentInChildren<CMiniGameBuzzsawController>(true);
            Assert.NotNull(buzzsaw);
            Assert.False(buzzsaw.gameObject.activeSelf);

            Call(rat, "HitPlayer"); // the rat's hit starts the mini-game
            Step(6);
            // While the round runs, game time is frozen and the player's touch look is off; the
            // day-60 round starts with speed 50 and a 60-degree zone.
            Assert.Equal(0f, Time.timeScale);
            Assert.False(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            Assert.Equal(50f, Get<float>(buzzsaw, "speedIndicator"));
            Assert.Equal(60f, Get<float>(buzzsaw, "angleOfGreenZone"));
            // The offset is read as an int and marks the zone's end; the zone spans the 60 degrees
            // below it.
            float zoneEnd = Get<int>(buzzsaw, "greenZoneAngleOffset"), zoneStart = zoneEnd - 60f;
            Transform indicator = Get<RectTransform>(buzzsaw, "indicator");
            // Waits up to 200 short steps until the indicator is at least 5 degrees inside both
            // zone edges, with both bounds wrapped into 0..360. For zoneEnd 100 the window is 45 <
            // z < 95.
            for (int i = 0; i < 200; i++)
            {
                float z = indicator.rotation.eulerAngles.z;
                if (z > (zoneStart + 365f) % 360f && z < (zoneEnd + 355f) % 360f) break;
                Step(1, 0.05f);
            }
            // Distance measured just before the press, to prove the push-back afterwards.
            float ratDistance = Vector3.Distance(rat.transform.position, game.playerController.transform.position);
            buzzsaw.button_Press();
            Assert.True(Get<Image>(buzzsaw, "winIcon").gameObject.activeSelf);
            Step(20);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(buzzsaw.gameObject.activeSelf);
            Assert.True(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            // The push-back counts if the rat is still moving or has already ended up farther from
            // the player than before the press.
            Assert.True(rat.damageHandler.rigidBody.velocity.magnitude > 0 || Vector3.Distance(rat.transform.position, game.playerController.transform.position) > ratDistance);
            // A win does not close the mini-game for the day, so the same boss can start it again.
            Assert.False(game.miniGamesManager.IsActualMinigameDone());

            // Second round: faster, narrower; pressed outside the zone it is lost and done for the day.
            game.miniGamesManager.TryPlayMiniGame(rat);
            Step(6);
            // The second round is faster (60), and the zone offset is read again.
            Assert.Equal(60f, Get<float>(buzzsaw, "speedIndicator"));
            zoneEnd = Get<int>(buzzsaw, "greenZoneAngleOffset");
            // This time it waits for an angle 10 to 60 degrees past the zone's end, outside the
            // zone. For zoneEnd 100 that is 110 < z < 160.
            for (int i = 0; i < 200; i++)
            {
                float z = indicator.rotation.eulerAngles.z;
                if (z > (zoneEnd + 10f) % 360f && z < (zoneEnd + 60f) % 360f) break;
                Step(1, 0.05f);
            }
            buzzsaw.button_Press();
            Assert.True(Get<Image>(buzzsaw, "lostIcon").gameObject.activeSelf);
            Step(20);
            // After a loss the mini-game is done, and a further TryPlayMiniGame leaves the
            // controller inactive.
            Assert.True(game.miniGamesManager.IsActualMinigameDone());
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            game.miniGamesManager.TryPlayMiniGame(rat);
            Assert.False(buzzsaw.gameObject.activeSelf);
            AssertNoExceptions();
        }

        // One finger moving through the circle (centre 0,0, radius 100) from x -90 to +90 (or a shorter way), then lifted.
        private static void Swipe(float to = 90f)
        {
            // x runs -90, -75, … up to the given end. The default gives 13 moved touches at y 10,
            // all inside the radius-100 circle, one per 0.02 step. Clearing the touch array
            // afterwards lifts the finger.
            for (float x = -90f; x <= to; x += 15f)
            {
                Input.touches = new[] { new Touch { position = new Vector2(x, 10f), phase = TouchPhase.Moved } };
                Step(1, 0.02f);
            }
            Input.touches = new Touch[0];
            Step(1, 0.02f);
        }

        [Fact]
        public void Swipe_of_day_30_won_by_enough_long_swipes_through_the_circle_and_lost_on_time()
        {
            var prefab = MiniGamePrefab<CMiniGameSwipeController>(EMiniGameType.Swipe);
            // The swipe controller's five RectTransform parts are created by field name in one
            // loop.
            foreach (string f in new[] { "swipeIndicator", "circle", "swipeStart", "swipeEnd", "track" }) Set(prefab, f, Ui<Image>(f, prefab.transform).rectTransform);
            Get<RectTransform>(prefab, "swipeIndicator").gameObject.AddComponent<Animator>();
            Get<RectTransform>(prefab, "bound").localPosition = new Vector3(100f, 0f, 0f); // circle radius 100
            // A progress bar whose fill is its own child; the test reads its percentage to count
            // the swipes.
            var progress = Ui<Image>("ProgressBar", prefab.transform).gameObject.AddComponent<CProgressBar>();
            Set(progress, "progressBar", Ui<Image>("Fill", progress.transform).gameObject);
            Set(prefab, "progressBar", progress);
            Set(prefab, "time", Ui<Text>("Time", prefab.transform));
            // Registers a pool prefab for EBlood.Swipe in the global blood pool before the fight
            // is built.
            SetPoolPrefabs(CSingleton<CZombieKiller>.Instance.poolManager.Blood, BossTestsKit.PoolPrefab<CBloodPoolId>(EBlood.Swipe));
            CGameController game = MiniGameFight(30, EEnemyType.BossBat, typeof(CEnemyBossBat), prefab);
            CEnemyBase bat = BossTestsKit.Spawn(game, EEnemyType.BossBat);
            Step(20);
            var swipe = game.miniGamesManager.miniGamesCanvasHolder.GetComponentInChildren<CMiniGameSwipeController>(true);
            var touch = Get<CFPSTouchController>(game.playerController, "touchController");

            Call(bat, "HitPlayer"); // the bat's hit starts the mini-game: 5 swipes in 5 s
            Step(6);
            Assert.True(swipe.gameObject.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(touch.enabled);
            CProgressBar bar = Get<CProgressBar>(swipe, "progressBar");
            // This swipe ends at x -30, crossing 60 units instead of 180.
            Swipe(-30f); // too short: not counted
            Assert.Equal(100f, bar.percentage);
            for (int i = 0; i < 4; i++) Swipe();
            // The bar falls from 100 by 20 per counted swipe, so four swipes leave 20 and the
            // fifth wins.
            Assert.Equal(20f, bar.percentage);
            Assert.True(Get<RectTransform>(swipe, "swipeIndicator").gameObject.activeSelf);
            Assert.False(Get<Image>(swipe, "winIcon").gameObject.activeSelf);
            Swipe();
            Assert.True(Get<Image>(swipe, "winIcon").gameObject.activeSelf);
            Step(20);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(swipe.gameObject.activeSelf);
            Assert.True(touch.enabled);
            Assert.False(game.miniGamesManager.IsActualMinigameDone());

            // Second round: 6 swipes in 5 s; one swipe only, then the time runs out: lost and done for the day.
            game.miniGamesManager.TryPlayMiniGame(bat);
            Step(6);
            Swipe();
            // With six swipes needed, each is worth 100 / 6, so one swipe leaves 100 - 16.67 =
            // 83.33, checked to two decimals.
            Assert.Equal(500f / 6f, bar.percentage, 2);
            // Sixty further steps with no touches let the round's time run out.
            Step(60);
            Assert.True(Get<Image>(swipe, "lostIcon").gameObject.activeSelf);
            Step(20);
            Assert.True(game.miniGamesManager.IsActualMinigameDone());
            Assert.Equal(1f, Time.timeScale);
            Assert.True(touch.enabled);
            AssertNoExceptions();
        }
    }
}
