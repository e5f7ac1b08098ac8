/*
 * Player behaviour tests on a game started through WeaponTests.StartGame. They cover damage with
 * the pain HUD, a single death and no damage in the tutorial, turning toward a target, HUD parts
 * per level type, and walking on the floor. Private state is read through the Get helper, and time
 * passes with Step.
 */
using System.Collections;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace ZombieKiller.Tests
{
    public class PlayerTests : WorldTest
    {
        /// <summary>
        /// Shorthand for the game singleton, whose settings, player data and last result the tests
        /// read and change.
        /// </summary>
        private static CZombieKiller ZK => CSingleton<CZombieKiller>.Instance;

        [Fact]
        public void Player_loses_health_per_hit_with_pain_flash_and_arrow_and_dies_once()
        {
            var s = WeaponTests.StartGame();
            var zombie = new GameObject("Zombie");
            zombie.transform.position = new Vector3(5, 0, 0);
            // A 30-point hit from a zombie at x 5 takes health from 100 to 70 and sets the health
            // bar to 70.
            s.player.RecieveHit(30, zombie.transform);
            Step(1);
            Assert.Equal(70, (int)s.player.health);
            Assert.Equal(70f, Get<CProgressBar>(s.hud, "healthBar").percentage);
            Assert.True(s.painImage.color.a > 0f);                               // red flash
            Assert.Equal(1, Get<IList>(s.painHud, "inflictors").Count);           // arrow toward the zombie
            var arrow = Get<RectTransform>(s.painHud, "arrowHolder").GetComponentsInChildren<UnityEngine.UI.Image>(false)[0];
            // Expected angle -135, which is -90 for a zombie on the right plus the arrow art's
            // 45-degree tilt. DeltaAngle wraps the difference into -180..180, so 225 and -135
            // compare equal, and the check rounds to one decimal.
            Assert.Equal(0f, Mathf.DeltaAngle(arrow.rectTransform.eulerAngles.z, -90f - 45f), 1); // zombie on the right: -90 deg, art tilted 45
            Step(30);
            Assert.Equal(0, Get<IList>(s.painHud, "inflictors").Count);           // the arrow fades after 1.5 s

            // The analytics hits are cleared, so the Contains check below sees only events from
            // this death.
            GoogleAnalyticsV4.hits.Clear();
            // 80 more takes health from 70 to -10, which kills the player and ends the game as a
            // loss.
            s.player.RecieveHit(80, zombie.transform);
            Assert.False(s.player.IsAlive());
            Assert.True(s.game.GameEnded);
            Assert.False(ZK.LastGameResult);                                        // a lost game
            Assert.Contains("event:GB_DayEvalution/lose/1/0", GoogleAnalyticsV4.hits);
            Assert.False(s.weapons.enabled);
            Assert.False(s.touch.enabled);
            // Eleven blood objects are expected: one stream plus ten drops, all taken from the
            // blood pool.
            Assert.Equal(11, Object.FindObjectsOfType<CBloodPoolId>().Length);     // stream + 10 drops of blood from the pool
            s.player.RecieveHit(10, zombie.transform);                              // dead: the death runs once only
            // Health still drops, from -10 to -20, but the death steps do not run again.
            Assert.Equal(-20, (int)s.player.health);
            AssertNoExceptions();
            Clear();

            // The game mode is set before the second StartGame, so the new game is a tutorial.
            // There, a hit with a null attacker leaves health at 100.
            ZK.gameModeType = EGameModeType.FirstChurchTutorial;                    // no damage in the tutorial
            s = WeaponTests.StartGame();
            s.player.RecieveHit(30, null);
            Assert.Equal(100, (int)s.player.health);
            AssertNoExceptions();
        }

        [Fact]
        public void LookAt_turns_a_player_away_from_x_0_toward_a_target_on_its_left_or_right()
        {
            var s = WeaponTests.StartGame();
            s.touch.enabled = false;                                              // as the mini-games start
            s.player.transform.position = new Vector3(20, 0, 0);
            // From (20,0,0), the target (10,0,10) lies along (-10,0,10), a yaw of -45 degrees. The
            // later target (30,0,10) lies along (10,0,10), a yaw of +45 degrees.
            s.player.LookAt(new Vector3(10, 0, 10), 0.5f);
            Step(10);
            Assert.Equal(-45f, Mathf.DeltaAngle(0f, s.player.transform.eulerAngles.y), 1);
            s.player.LookAt(new Vector3(30, 0, 10), 0.5f);
            Step(10);
            Assert.Equal(45f, Mathf.DeltaAngle(0f, s.player.transform.eulerAngles.y), 1);
            AssertNoExceptions();
        }

        [Fact]
        public void Hud_shows_per_level_type()
        {
            var s = WeaponTests.StartGame(items: 1);
            Step(1);
            s.hud.SetHudComponentsVisible(true, 0f);                              // normal level: quick bar shown
            Step(2);
            Assert.True(s.hud.gameQuickBar.quickBarEnabled);
            Assert.True(Get<RectTransform>(s.hud, "rectAmmoBlock").gameObject.activeSelf);
            var levels = s.game.levelController;
            // Picks the first level index whose type is Bonus. First throws if the level list has
            // none.
            ZK.GetPlayerData().level = System.Linq.Enumerable.First(System.Linq.Enumerable.Range(0, levels.GetLevelsCount()), l => levels.GetLevelInfo(l).levelType == ELevelType.Bonus);
            s.hud.SetHudComponentsVisible(true, 0f);                              // bonus level: no ammo block, no quick bar
            Assert.False(Get<RectTransform>(s.hud, "rectAmmoBlock").gameObject.activeSelf);
            Assert.False(s.hud.gameQuickBar.gameObject.activeSelf);
            AssertNoExceptions();
        }

        [Fact]
        public void TouchController_walks_the_player_forward_on_the_ground()
        {
            var s = WeaponTests.StartGame();
            // Holding the vertical axis at 1 for ten steps moves the player forward; the expected
            // z of 4 to 6 allows for frame timing.
            Input.SetAxis("Vertical", 1f);
            Step(10);
            Input.SetAxis("Vertical", 0f);
            var at = s.touch.transform.position;
            Assert.InRange(at.z, 4f, 6f);                                         // walk speed 5 for 1 s
            Assert.InRange(at.y, -0.5f, 0.5f);                                    // stays on the ground
            AssertNoExceptions();
        }
    }
}
