using System;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class EnemyIndicatorTests : WorldTest
    {
        // The player turns with the mouse (120 degrees per unit and frame).
        private static void Turn(float degrees)
        {
            // The turn is split over 5 frames. For -90 degrees that is -0.15 units per frame.
            Input.SetAxis("Mouse X", degrees / 5f / 120f);
            Step(5, 0.02f);
            // The axis is cleared so the view stops turning after the 5 frames.
            Input.SetAxis("Mouse X", 0f);
        }

        [Fact]
        public void Arrow_points_at_the_off_screen_enemy_and_hides_when_it_comes_on_screen_or_dies()
        {
            // level 0: a Burned at spawn point 1, 30 m in front of the player
            CGameController game = StartLevel(0, 2, BuildEnemyPrefab(EEnemyType.Burned, typeof(CEnemy)));
            CEnemyIndicatorManager manager = game.hud.enemyIndicatorManager;
            manager.cam = game.fpsCamera; // the HUD's indicators watch the player's camera
            // With cameraForward parented to the camera, it turns with the mouse look.
            game.playerController.cameraForward.SetParent(game.fpsCamera.transform, false);
            var floor = new GameObject("Floor");
            floor.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
            floor.transform.position = new Vector3(0, -1.5f, 0);
            // the HUD holds a left and a right indicator
            CEnemyIndicator left = Get<CEnemyIndicator>(manager, "leftIndicator");
            // The right indicator is a copy of the left one under the same parent, with its side
            // set below.
            CEnemyIndicator right = UnityEngine.Object.Instantiate(left.gameObject, left.transform.parent).GetComponent<CEnemyIndicator>();
            Set(manager, "rightIndicator", right);
            // The side enum is not reachable by name, so its type is read from the private field
            // and its values parsed from strings.
            Type side = typeof(CEnemyIndicator).GetField("side", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).FieldType;
            Set(left, "side", Enum.Parse(side, "Left"));
            Set(right, "side", Enum.Parse(side, "Right"));
            CEnemyBase first = game.enemyManager.enemies[0];
            Image arrow = Get<Image>(right, "arrow"), icon = Get<Image>(right, "indicator");
            Step(5);
            Assert.Null(right.trackedEnemy); // on screen: no arrow
            Assert.Null(left.trackedEnemy);

            Turn(-90f); // now it is on the right, behind
            Step(6);
            Assert.Same(first, right.trackedEnemy);
            Assert.Null(left.trackedEnemy);
            Assert.True(icon.gameObject.activeSelf);
            // 100 damage matches the Burned's 100 lives.
            first.damageHandler.RecieveDamage(EBodyPart.Body, 100); // killed: its arrow goes
            Step(3);
            Assert.Null(right.trackedEnemy);
            Assert.False(icon.gameObject.activeSelf);

            // the second Burned comes at 3 s from spawn point 2, also on the right; the arrow shows more as it comes closer
            for (int i = 0; i < 400 && (game.enemyManager.enemies.Count == 0 || game.enemyManager.enemies[0].movementController.GetDistanceToPlayer() > 5f); i++) Step(1);
            CEnemyBase second = game.enemyManager.enemies[0];
            Step(6);
            Assert.Same(second, right.trackedEnemy);
            Assert.True(icon.gameObject.activeSelf);
            Assert.True(arrow.color.a > 0.3f);
            // A z angle between 90 and 270 degrees puts the arrow on the right half.
            Assert.InRange(Get<RectTransform>(right, "arrowAnchor").eulerAngles.z, 90f, 270f); // pointing to the right

            Turn(90f); // it comes on screen: the arrow fades out
            Step(10);
            Assert.Null(right.trackedEnemy);
            Assert.Equal(0f, arrow.color.a);
            Assert.False(icon.gameObject.activeSelf);
            AssertNoExceptions();
        }
    }
}
