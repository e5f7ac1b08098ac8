/*
 * Checks the tutorial's scripted parts in isolation: cut-scene subtitles timed against the clock,
 * the three control hints, and a tutorial character's gun firing into a zombie's head. It also
 * covers the tutorial actors' animation events and the gun lights chosen by quality. Objects are
 * built inactive, their private fields are set by name, and then they are activated so their
 * start-up code sees those fields. Time moves by Step, which the subtitle timings show as 0.1 s
 * per frame unless another delta is passed; pools for casings, projectiles and blood come from
 * BossTestsKit.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class TutorialTests : WorldTest
    {
        /// <summary>
        /// A talk panel with a Text for the line and an Image for the speaker's avatar, wired into
        /// its private fields.
        /// </summary>
        private static CCutSceneTalkPanel Panel(string name)
        {
            var go = new GameObject(name);
            var panel = go.AddComponent<CCutSceneTalkPanel>();
            Set(panel, "textDialog", new GameObject("text").AddComponent<Text>());
            Set(panel, "avatarImage", new GameObject("avatar").AddComponent<Image>());
            return panel;
        }

        [Fact]
        public void Cut_scene_subtitles_show_each_translated_line_with_avatar_and_voice()
        {
            // English is set first, so the lines compare against the English texts until the
            // switch to cs.
            CSingleton<CTranslation>.Instance.SetLanguage("en");
            BossTestsKit.Sounds((typeof(CGamePlayerClip), "soundType", EGamePlayerSounds.TutSergejQuestion),
                (typeof(CGamePlayerClip), "soundType", EGamePlayerSounds.TutBorisSurprised));
            CCutSceneTalkPanel left = Panel("left"), right = Panel("right");
            // The holder stays inactive until both panels and both avatars are set, so the manager
            // starts with its fields in place.
            var holder = new GameObject("talk"); holder.SetActive(false);
            var manager = holder.AddComponent<CCutSceneTalkManager>();
            // Two separate empty sprites, so Assert.Same can tell which avatar a panel shows.
            Sprite boris = Sprite.Create(null, new Rect(), Vector2.zero), sergej = Sprite.Create(null, new Rect(), Vector2.zero);
            Set(manager, "talkPanelLeft", left); Set(manager, "talkPanelRight", right);
            Set(manager, "avatarBoris", boris); Set(manager, "avatarSergej", sergej);
            holder.SetActive(true);
            // Nothing shows at the start; the first line is due between 44.9 s and 45.1 s.
            Assert.False(left.gameObject.activeSelf);

            Step(449); // 44.9 s
            Assert.False(left.gameObject.activeSelf);
            Step(2);   // 45.1 s: Sergej's first line on the left panel
            Assert.True(left.gameObject.activeSelf);
            Assert.Equal("Boris, did you hear that?", Get<Text>(left, "textDialog").text);
            Assert.Same(sergej, Get<Image>(left, "avatarImage").sprite);
            Assert.Equal("TutSergejQuestion", BossTestsKit.Playing2D());

            Step(33); // 48.4 s: Boris answers on the right, Sergej's panel hides
            Assert.False(left.gameObject.activeSelf);
            Assert.Equal("Hear what?", Get<Text>(right, "textDialog").text);
            Assert.Same(boris, Get<Image>(right, "avatarImage").sprite);
            Assert.Contains("TutBorisSurprised", BossTestsKit.Playing2D());

            CSingleton<CTranslation>.Instance.ChangeLanguage("cs");
            // Switching the language retexts the line already on the panel without stepping a
            // frame.
            Assert.Equal("Co jako?", Get<Text>(right, "textDialog").text);

            Step(80); // 56.4 s: EndDialog at 55.7 s hides both
            Assert.False(left.gameObject.activeSelf);
            Assert.False(right.gameObject.activeSelf);
            AssertNoExceptions();
        }

        [Fact]
        public void Tutorial_hints_show_in_the_tutorial_level_and_hide_on_the_first_action()
        {
            CGameController gc = BossTestsKit.GameController();
            // The tutorial mode makes Init show the hints; the playedInitialTutorial check below
            // turns them off.
            CSingleton<CZombieKiller>.Instance.gameModeType = EGameModeType.FirstChurchTutorial;
            var tutorial = new GameObject("tutorial").AddComponent<CGameControlTutorial>();
            var hints = new RectTransform[3];
            string[] fields = { "tutorialShot", "tutorialReload", "tutorialAim" };
            for (int i = 0; i < 3; i++)
            {
                hints[i] = new GameObject(fields[i]).AddComponent<RectTransform>();
                hints[i].gameObject.SetActive(false);
                Set(tutorial, fields[i], hints[i]);
            }
            gc.gameControlTutorial = tutorial;

            tutorial.Init();
            // Init shows all three hints, and each player action below hides only its own hint.
            Assert.True(hints[0].gameObject.activeSelf && hints[1].gameObject.activeSelf && hints[2].gameObject.activeSelf);
            gc.gameControlTutorial.PlayerShot();
            Assert.False(hints[0].gameObject.activeSelf);
            Assert.True(hints[1].gameObject.activeSelf);
            gc.gameControlTutorial.PlayerReloadedGun();
            Assert.False(hints[1].gameObject.activeSelf);
            gc.gameControlTutorial.PlayerMovedInAimZone();
            Assert.False(hints[2].gameObject.activeSelf);

            // Tutorial already played: no hints.
            CSingleton<CZombieKiller>.Instance.playedInitialTutorial = true;
            var again = new GameObject("tutorial2").AddComponent<CGameControlTutorial>();
            // The same hints are hidden again and reused for a second tutorial object.
            for (int i = 0; i < 3; i++) { Set(again, fields[i], hints[i]); hints[i].gameObject.SetActive(false); }
            again.Init();
            again.PlayerShot();
            Assert.False(hints[0].gameObject.activeSelf || hints[1].gameObject.activeSelf || hints[2].gameObject.activeSelf);
            AssertNoExceptions();
        }

        [Fact]
        public void Tutorial_npc_fires_with_muzzle_casing_trail_and_blood_on_the_zombie()
        {
            BossTestsKit.GameController();
            // One pooled prefab per kind: a small casing, a bullet with a trail, and a body and a
            // headshot blood effect.
            CPoolManager pm = BossTestsKit.Pools(
                ("casingShells", new[] { BossTestsKit.PoolPrefab<CCasingsShellsId>(ECasingShell.SmallCasing, typeof(Rigidbody), typeof(CCasingShell)) }),
                ("projectiles", new[] { BossTestsKit.PoolPrefab<CProjectilePoolId>(EProjectile.ProjectileBullet, typeof(Rigidbody), typeof(TrailRenderer), typeof(CProjectile)) }),
                ("blood", new[] { BossTestsKit.PoolPrefab<CBloodPoolId>(EBlood.Body), BossTestsKit.PoolPrefab<CBloodPoolId>(EBlood.Headshot) }));

            // The gun stays inactive until its fields are set; its own transform serves as both
            // the bullet and the casing spawn point.
            var gun = new GameObject("boris gun"); gun.SetActive(false);
            var shooting = gun.AddComponent<CTutorialShooting>();
            var muzzles = new SpriteRenderer[3];
            string[] names = { "sideMuzzleRenderer", "topMuzzleRenderer", "frontMuzzleRenderer" };
            for (int i = 0; i < 3; i++) { muzzles[i] = new GameObject(names[i]).AddComponent<SpriteRenderer>(); muzzles[i].enabled = false; Set(shooting, names[i], muzzles[i]); }
            Set(shooting, "muzzleflashSideSprites", new[] { Sprite.Create(null, new Rect(), Vector2.zero) });
            Set(shooting, "sparkParticles", new GameObject("sparks").AddComponent<ParticleSystem>());
            Set(shooting, "smokeParticles", new GameObject("smoke").AddComponent<ParticleSystem>());
            Set(shooting, "bulletSpawnpoint", gun.transform);
            Set(shooting, "casingShellSpawnpoint", gun.transform);
            Set(shooting, "useCasingShell", true);
            Set(shooting, "casingShellType", ECasingShell.SmallCasing);
            gun.SetActive(true);

            // The zombie's head 10 m in front of the gun.
            var head = new GameObject("zombie head");
            head.transform.position = new Vector3(0, 0, 10);
            head.AddComponent<BoxCollider>();
            // Body part 1 makes the hit use the headshot blood, as the checks below show.
            Set(head.AddComponent<CTutorialPartialDamageHandler>(), "tutBodyPart", 1);
            Step();

            shooting.FireOnce(); // animation event FireFromGunOnce
            Assert.True(muzzles[0].enabled && muzzles[1].enabled && muzzles[2].enabled);
            Assert.True(Get<ParticleSystem>(shooting, "sparkParticles").isPlaying);
            Transform casings = pm.CasingShells.GetPoolHolder(ECasingShell.SmallCasing);
            Transform trails = pm.Projectile.GetPoolHolder(EProjectile.ProjectileBullet);
            Transform heads = pm.Blood.GetPoolHolder(EBlood.Headshot);
            Assert.True(casings.GetChild(0).gameObject.activeSelf);
            Assert.True(trails.GetChild(0).gameObject.activeSelf);
            Assert.Equal(0.035f, trails.GetChild(0).GetComponent<TrailRenderer>().time);
            Assert.True(heads.GetChild(0).gameObject.activeSelf);
            // The head's BoxCollider has the default size of one unit, so its near face is at z
            // 9.5, half a unit in front of the centre at 10; the blood appears where the shot
            // strikes that face.
            Assert.Equal(new Vector3(0, 0, 9.5f), heads.GetChild(0).position);
            Assert.False(pm.Blood.GetPoolHolder(EBlood.Body).GetChild(0).gameObject.activeSelf);

            // Within 0.05 s the muzzle flashes are off.
            Step(1, 0.05f);
            Assert.False(muzzles[0].enabled || muzzles[1].enabled || muzzles[2].enabled);
            Step(15, 0.1f); // trail back after 0.3 s, blood after 1.2 s
            Assert.False(trails.GetChild(0).gameObject.activeSelf);
            Assert.False(heads.GetChild(0).gameObject.activeSelf);
            // By now 1.55 s have passed since the shot (0.05 + 15 × 0.1), and the casing is still
            // out.
            Assert.True(casings.GetChild(0).gameObject.activeSelf);
            Step(30, 0.1f); // casing after 4 s
            Assert.False(casings.GetChild(0).gameObject.activeSelf);
            AssertNoExceptions();
        }

        [Fact]
        public void Tutorial_actors_animation_events_move_props_looks_and_blood()
        {
            BossTestsKit.GameController();
            CPoolManager pm = BossTestsKit.Pools(("blood", new[] { BossTestsKit.PoolPrefab<CBloodPoolId>(EBlood.Body), BossTestsKit.PoolPrefab<CBloodPoolId>(EBlood.Headshot) }));
            // Boris and the zombie are built inactive and activated only after their animators and
            // props are set.
            var go = new GameObject("Boris"); go.SetActive(false);
            var boris = go.AddComponent<CBorisAnimationController>();
            var body = go.AddComponent<Animator>();
            GameObject ak = new GameObject("ak47"), revolver = new GameObject("revolver");
            var leg = new GameObject("leg").AddComponent<CTutorialSpawnBlood>();
            Set(boris, "borisAnimator", body); Set(boris, "ak47", ak); Set(boris, "revolver", revolver); Set(boris, "rightLegBloodSplash", leg);
            go.SetActive(true);
            var zombie = new GameObject("zombie"); zombie.SetActive(false);
            var tz = zombie.AddComponent<CTutZombieAnimationController>();
            var za = zombie.AddComponent<Animator>();
            Set(tz, "TutZombieAnimator", za);
            zombie.SetActive(true);
            Step();
            // The zombie starts out lying dead; the get-up and walk events clear Dead and set
            // Speed to 1.
            Assert.True(za.GetBool("Dead"));
            Call(tz, "animation_Getup"); Call(tz, "animation_StartWalking");
            Assert.False(za.GetBool("Dead")); Assert.Equal(1f, za.GetFloat("Speed"));

            Call(boris, "HideBorisAK47"); Call(boris, "ShowBorisRevolver"); Call(boris, "animation_StartAiming");
            Assert.False(ak.activeSelf); Assert.True(revolver.activeSelf);
            // Showing the revolver and starting to aim set weapon type 1.
            Assert.Equal(1, body.GetInteger("WeaponType_int"));

            // Looks: the head turns left over 1 s, then a nod tweens the vertical look from where it is (0).
            Call(boris, "HM_H_01");
            Step(10);
            // Ten frames, 1 s, complete the head turn to −0.3.
            Assert.Equal(-0.3f, body.GetFloat("Head_Horizontal_f"), 2);
            Call(boris, "animation_nod_01");
            Step(1);
            // One frame into the nod, the vertical look has moved from 0 to between −0.4 and −0.3.
            Assert.InRange(body.GetFloat("Head_Vertical_f"), -0.4f, -0.3f);
            Call(boris, "animation_Aim1");
            Step(10);
            Call(boris, "animation_BodyMoveVerticalTween", 0.5f, 1f);
            Step(1);
            // One frame into the tween, the body value lies between 0.04 and 0.06, about a tenth
            // of the 0.5 passed in.
            Assert.InRange(body.GetFloat("Body_Vertical_f"), 0.04f, 0.06f);

            Call(boris, "RightLegBloodSplash");
            Assert.True(pm.Blood.GetPoolHolder(EBlood.Headshot).GetChild(0).gameObject.activeSelf);
            // The leg splash takes the headshot blood from the pool and places it at the leg's
            // position.
            Assert.Equal(leg.transform.position, pm.Blood.GetPoolHolder(EBlood.Headshot).GetChild(0).position);
            Call(boris, "RemoveBoris");
            // RemoveBoris deactivates Boris's whole object.
            Assert.False(go.activeSelf);
            Step(60); // blood back in its pool after 5 s (0.2 s ticks)
            Assert.False(pm.Blood.GetPoolHolder(EBlood.Headshot).GetChild(0).gameObject.activeSelf);
            AssertNoExceptions();
        }

        [Fact]
        public void Tutorial_npc_gun_lights_are_off_at_low_quality_and_on_above()
        {
            var lights = new Light[2];
            for (int i = 0; i < 2; i++)
            {
                // Quality is 0 on the first pass and 2 on the second; each pass builds a new gun
                // with its own light as a child.
                CSingleton<CZombieKiller>.Instance.settings.Quality = i * 2; // low, then high
                var gun = new GameObject("sergej gun"); gun.SetActive(false);
                gun.AddComponent<CTutorialShooting>();
                lights[i] = new GameObject("flash").AddComponent<Light>();
                lights[i].transform.SetParent(gun.transform, false);
                gun.SetActive(true);
                Step(); // Start checks the quality setting
            }
            // The light is off at quality 0 and on at quality 2.
            Assert.False(lights[0].enabled);
            Assert.True(lights[1].enabled);
            AssertNoExceptions();
        }
    }
}
