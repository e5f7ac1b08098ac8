/*
 * Drives three bosses through their throwing animation events and checks the objects they take
 * from the interactive-objects pool: a mutant's stone, a double doctor's needle and a bigfoot's
 * car. Each test builds a pooled prefab and a boss with a throw bone, starts a fight and spawns
 * the boss. It then calls the animation events by name instead of waiting for the clips. A thrown
 * object cannot be hit while held, becomes hittable on release and hurts the player within range;
 * once destroyed it returns to its pool inactive and reset, so the next throw reuses the same
 * instance.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class ThrownObjectTests : WorldTest
    {
        // A thrown object's prefab in the interactive-objects pool: id, Animator ("Destroyed"), Rigidbody, collider and one bone.
        private static GameObject ThrownPrefab<T>(EInteractiveObject id, string bonesField) where T : CHittableObject
        {
            // The pool id component tags the prefab with id, the Animator carries the Destroyed
            // flag checked after a hit, and the Rigidbody lets tests freeze the object in place.
            GameObject go = BossTestsKit.PoolPrefab<CInteractiveObjectPoolId>(id, typeof(Animator), typeof(Rigidbody), typeof(BoxCollider));
            var bone = new GameObject("Bone");
            bone.transform.SetParent(go.transform, false);
            // The bone list goes into the field each thrown class names, so one builder serves the
            // stone, the needle and the car.
            Set(go.AddComponent<T>(), bonesField, new List<Transform> { bone.transform });
            return go;
        }

        // A throwing boss's prefab: its throw bone, the force curve named by the boss.
        private static GameObject Thrower(EEnemyType type, System.Type cls, string curveField)
        {
            // The boss prefab gets a throw bone under its root. When a curve field is given, it
            // also gets a force curve rising from 300 at 0 to 900 at 40.
            GameObject prefab = BuildEnemyPrefab(type, cls, 1);
            var bone = new GameObject("ThrowBone", true);
            bone.transform.SetParent(prefab.transform, false);
            Set(prefab.GetComponent(cls), "throwBone", bone.transform);
            if (curveField != null) Set(prefab.GetComponent(cls), curveField, new AnimationCurve(new Keyframe(0, 300), new Keyframe(40, 900)));
            return prefab;
        }

        [Fact]
        public void Mutant_shields_then_throws_a_stone_that_hits_the_player_in_range_and_returns_to_its_pool()
        {
            // The pool holds one stone, so each later throw must reuse it once it has returned.
            BossTestsKit.PoolGroup("interactiveObjects", ThrownPrefab<CMutantStone>(EInteractiveObject.MutantStone, "stoneBones"));
            CGameController game = BossTestsKit.Fight(30, Thrower(EEnemyType.BossMutant, typeof(CEnemyBossMutant), "stoneForceCurve"));
            game.playerController.transform.position = new Vector3(10f, 0f, 22f); // 8 m before the spawn point
            CEnemyBase mutant = BossTestsKit.Spawn(game, EEnemyType.BossMutant);
            int health = game.playerController.health;
            // Waits up to 300 frames for the mutant to raise its shield, which it does while the
            // player is far away.
            for (int i = 0; i < 300 && !Get<bool>(mutant, "isShieldOn"); i++) Step(1);
            Assert.True(Get<bool>(mutant, "isShieldOn")); // far from the player: shield up, stone picked up
            Step(6);
            Assert.Equal(1f, mutant._animator.GetFloat("Attack_special"));
            Step(20);
            Assert.False(Get<bool>(mutant, "isShieldOn"));
            CMutantStone stone = Get<CMutantStone>(mutant, "activeStone");
            Assert.NotNull(stone);
            // While the mutant holds it, the stone cannot be shot and has not hurt the player.
            Assert.False(stone.hittable);
            Assert.Equal(health, (int)game.playerController.health);

            Call(mutant, "animation_ReleaseStone"); // the throw clip lets go of the stone
            Assert.True(stone.hittable);
            Assert.Equal(40, stone.damage);
            // The test moves the stone by hand, so its body is made kinematic to keep physics from
            // carrying it on.
            Rigidbody body = stone.GetComponent<Rigidbody>();
            body.isKinematic = true;               // held 4.6 m before the player: out of range
            stone.transform.position = game.playerController.transform.position + new Vector3(0f, 0f, 4.6f);
            Step(1);
            Assert.Equal(health, (int)game.playerController.health);
            // At 4.6 m nothing happens, and 0.2 m closer, at 4.4 m, it deals 40, so the stone's
            // reach lies between those two distances.
            stone.transform.position += new Vector3(0f, 0f, -0.2f);
            Step(1);
            Assert.Equal(health - 40, (int)game.playerController.health);
            Assert.True(stone.destroyed);
            Assert.True(stone.GetComponent<Animator>().GetBool("Destroyed"));
            // Fifteen frames let the destroyed animation finish and the stone go back to its pool.
            Step(15);
            Assert.False(stone.gameObject.activeSelf); // back in its pool, reset
            Assert.False(stone.destroyed);
            Assert.Equal(health - 40, (int)game.playerController.health);

            // the next stone is shot down in flight: it hurts no more
            game.playerController.transform.position = new Vector3(10f, 0f, 10f);
            // The player now stands 20 m from the mutant's spawn point, which starts another
            // throw; the loop waits until the pooled stone is active again.
            for (int i = 0; i < 300 && !stone.gameObject.activeSelf; i++) Step(1);
            Assert.Same(stone, Get<CMutantStone>(mutant, "activeStone"));
            Call(mutant, "animation_ReleaseStone");
            // A hit after release destroys the stone in flight. Placed on the player afterwards,
            // it deals no damage.
            stone.RecieveHit(1);
            Assert.True(stone.destroyed);
            stone.transform.position = game.playerController.transform.position;
            Step(15);
            Assert.Equal(health - 40, (int)game.playerController.health);
            Assert.False(stone.gameObject.activeSelf);
            AssertNoExceptions();
        }
            [Fact]
        public void DoubleDoctor_throws_a_needle_that_can_be_shot_down_or_hits_the_player_in_range()
        {
            BossTestsKit.PoolGroup("interactiveObjects", ThrownPrefab<CDoctorNeedle>(EInteractiveObject.DoctorNeedle, "needleBones"));
            GameObject prefab = Thrower(EEnemyType.BossDoubleDoctor, typeof(CEnemyBossDoubleDoctor), null);
            // The needle shown in the boss's hand is a separate object that the pickup and throw
            // events switch on and off.
            var animNeedle = new GameObject("NeedleInHand", true);
            animNeedle.SetActive(false);
            animNeedle.transform.SetParent(prefab.transform, false);
            Set(prefab.GetComponent<CEnemyBossDoubleDoctor>(), "needleAnimObject", animNeedle);
            Set(prefab.GetComponent<CEnemyBossDoubleDoctor>(), "heightIncrese", 0.3f);
            CGameController game = BossTestsKit.Fight(50, prefab);
            game.playerController.transform.position = new Vector3(10f, 0f, 25f);
            CEnemyBase doctor = BossTestsKit.Spawn(game, EEnemyType.BossDoubleDoctor);
            // The doctor stands 5 m behind the player along z, so a throw toward the player flies
            // in the negative z direction.
            doctor.transform.position = new Vector3(10f, 0f, 30f);
            int health = game.playerController.health;

            // the first needle is shot down in flight: no damage, back to its pool
            Call(doctor, "animation_PickupNeedle");
            Assert.True(doctor.transform.Find("NeedleInHand").gameObject.activeSelf);
            Call(doctor, "animation_ThrowNeedle");
            CDoctorNeedle needle = Get<CDoctorNeedle>(doctor, "activeNeedle");
            Assert.False(doctor.transform.Find("NeedleInHand").gameObject.activeSelf);
            Assert.Same(Get<Transform>(doctor, "throwBone"), needle.transform.parent);
            needle.RecieveHit(10); // no effect while in the boss's hand
            Assert.False(needle.destroyed);
            Call(doctor, "animation_ReleaseNeedle");
            Assert.True(needle.GetComponent<Rigidbody>().velocity.z < 0f); // flies toward the player
            needle.RecieveHit(10);
            Assert.True(needle.destroyed);
            // After 15 frames the destroyed needle is back in its pool, inactive and reset, and
            // the player is unhurt.
            Step(15);
            Assert.Equal(health, (int)game.playerController.health);
            Assert.False(needle.gameObject.activeSelf);
            Assert.False(needle.destroyed);

            // the next needle reaches the player
            Call(doctor, "animation_PickupNeedle");
            Call(doctor, "animation_ThrowNeedle");
            Assert.Same(needle, Get<CDoctorNeedle>(doctor, "activeNeedle")); // taken from the pool again
            Call(doctor, "animation_ReleaseNeedle");
            Assert.Equal(25, needle.damage);
            // This time physics carries the needle: up to 30 frames until it hits, after which the
            // player has lost 25 and the needle lies within 3 m.
            for (int i = 0; i < 30 && !needle.destroyed; i++) Step(1);
            Assert.Equal(health - 25, (int)game.playerController.health);
            Assert.True(Vector3.Distance(needle.transform.position, game.playerController.transform.position) < 3f);
            AssertNoExceptions();
        }
            [Fact]
        public void BigFoot_shakes_the_ground_and_its_thrown_car_hurts_in_range_only_while_younger_than_5_s()
        {
            // Registers the step clip, so shaking the ground has BigFootStep to play.
            BossTestsKit.Sounds((typeof(CGameEnemyAdditionalClip), "additionalEnemySoundType", EGameEnemyAdditionalSounds.BigFootStep));
            // The car prefab reuses the MutantStone pool id and the stone bone field; the pool is
            // kept to check where the car returns.
            CPoolController pool = BossTestsKit.PoolGroup("interactiveObjects", ThrownPrefab<CBigFootCar>(EInteractiveObject.MutantStone, "stoneBones"));
            CGameController game = BossTestsKit.Fight(60, Thrower(EEnemyType.BossBigFoot, typeof(CEnemyBossBigFoot), "forceCurve"));
            game.playerController.transform.position = new Vector3(10f, 0f, 22f);
            CEnemyBase bigFoot = BossTestsKit.Spawn(game, EEnemyType.BossBigFoot);
            Transform camera = game.playerController.cameraShaker.transform;
            Vector3 rest = camera.localPosition;
            Call(bigFoot, "animation_ShakeGround"); // a step of the walk clip
            Step(1);
            // One frame after the event the camera shaker has moved the camera off its rest
            // position, and five more frames put it back.
            Assert.NotEqual(rest, camera.localPosition);
            Assert.Equal("BigFootStep", BossTestsKit.Playing2D());
            Step(5);
            Assert.Equal(rest, camera.localPosition);

            // Waits up to 300 frames for the boss to set its Attack flag.
            for (int i = 0; i < 300 && !bigFoot._animator.GetBool("Attack"); i++) Step(1);
            Assert.Equal(bigFoot.closeAttackRange, bigFoot.attackRange); // far: the car throw
            Call(bigFoot, "animation_ThrowCar");
            var car = (CBigFootCar)Get<CMutantStone>(bigFoot, "activeCar");
            Assert.False(car.hittable);
            int health = game.playerController.health;
            Call(bigFoot, "animation_ReleaseCar");
            Assert.True(car.hittable);
            car.GetComponent<Rigidbody>().isKinematic = true; // the car lands 4 m before the player
            car.transform.position = game.playerController.transform.position + new Vector3(0f, 0f, 4f);
            Step(1);
            Assert.True(car.damage > 0 && car.destroyed);
            // health is lowered by the car's damage inside the assertion, so the later check
            // compares against the health after this hit.
            Assert.Equal(health -= car.damage, (int)game.playerController.health);
            Step(15);
            Assert.False(car.gameObject.activeSelf);

            Call(bigFoot, "animation_ThrowCar"); // the next throw takes it from the pool again
            Assert.Same(car, Get<CMutantStone>(bigFoot, "activeCar"));
            Call(bigFoot, "animation_ReleaseCar");
            car.GetComponent<Rigidbody>().isKinematic = true; // the car lands out of reach
            car.transform.position = new Vector3(30f, 0f, 60f);
            // The car lies out of reach for 51 frames, more than its 5 s of danger at 0.1 s a
            // frame; moved onto the player afterwards, it neither hurts nor breaks.
            Step(51);
            car.transform.position = game.playerController.transform.position; // after 5 s it is only a wreck
            Step(2);
            Assert.Equal(health, (int)game.playerController.health);
            Assert.False(car.destroyed);

            car.RecieveHit(5); // shot down
            Assert.True(car.destroyed);
            Step(15);
            Assert.False(car.gameObject.activeSelf);
            // The car returns under the holder for the MutantStone id, the id its prefab was
            // given.
            Assert.Same(car.transform.parent, pool.GetPoolHolder((int)EInteractiveObject.MutantStone));
            AssertNoExceptions();
        }
    }
}
