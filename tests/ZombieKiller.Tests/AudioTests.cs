/*
 * Tests the game singleton's sound manager by what each play call returns. Clip builds a clip
 * asset from an enum id and the resource clip named after it. Sound puts an array of these, plus
 * music when given, on the manager and then calls Init. Each fact plays sounds by id and checks
 * the returned AudioSource: clip name, whether it sits on the 2D holder or on the caller's object,
 * spatial blend and play state. Later facts read mixer groups in decibels through Db and cover
 * music cross-fades, pausing and map ambience loops. Every fact ends with AssertNoExceptions.
 */
using System.Linq;
using SolvoTix;
using UnityEngine;
using Xunit;

namespace ZombieKiller.Tests
{
    public class AudioTests : WorldTest
    {
        // A clip asset as the CZombieKiller prefab's CSoundManager holds it: its enum id and a placeholder AudioClip.
        private static T Clip<T>(string idField, object id) where T : ScriptableObject
        {
            // Each clip type stores its enum under its own field name, so the caller passes that
            // name. The AudioClip is loaded from Audio/ plus the enum's name, which is why the
            // assertions compare clip names with id names.
            T asset = ScriptableObject.CreateInstance<T>();
            Set(asset, idField, id);
            Set(asset, "clip", Resources.Load<AudioClip>("Audio/" + id));
            return asset;
        }

        /// <summary>
        /// The fields are set before Init runs, so Init sees the new arrays rather than the ones
        /// the prefab held.
        /// </summary>
        private static CSoundManager Sound(SolvoTix.Audio.CAudioClipBase[] clips, SolvoTix.Audio.CAudioMusicClipBase[] music = null)
        {
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            Set(zk.soundManager, "audioClips", clips);
            // With no music array given, the manager keeps whatever music clips it already holds.
            if (music != null) Set(zk.soundManager, "musicClips", music);
            zk.soundManager.Init(zk);
            return zk.soundManager;
        }

        [Fact]
        public void Sound_effects_play_their_clip_2D_on_the_holder_and_3D_at_the_callers_object()
        {
            // Each Play...: (call, its category's clip) plays it 2D on the holder, (call, null) the clip above at the caller.
            // The ids share the value 1: a wrong batch finds another clip.
            CSoundManager sm = null;
            // One caller object and one handle serve every 3D row, so each of those plays is
            // expected on the object named caller.
            var caller = new GameObject("caller");
            var h = new CAudioHandle(caller);
            // The lambdas capture sm while it is still null. It is assigned by the Sound call
            // below, before any entry is invoked.
            var plays = new (System.Func<AudioSource> play, SolvoTix.Audio.CAudioClipBase clip)[]
            {
                (() => sm.PlayEnemyDeathSound2D(EGameEnemyDeathSounds.DeathClown), Clip<CGameEnemyDeathClip>("deathEnemySoundType", EGameEnemyDeathSounds.DeathClown)),
                (() => sm.PlayWeaponReloadSound2D(EGameReloadingSounds.HandgunReload), Clip<CGameReloadingClip>("soundType", EGameReloadingSounds.HandgunReload)),
                (() => sm.PlayWeaponReloadSound3D(EGameReloadingSounds.HandgunReload, h), null),
                (() => sm.PlayWeaponFireSound2D(EGameShootingSounds.BaseShoot), Clip<CGameShootingClip>("soundType", EGameShootingSounds.BaseShoot)),
                (() => sm.PlayWeaponFireSound3D(EGameShootingSounds.BaseShoot, h), null),
                (() => sm.PlayMeleeWeaponAttackSound2D(EGameMeleeAttackSounds.Swish2), Clip<CGameMeleeAttackClip>("soundType", EGameMeleeAttackSounds.Swish2)),
                (() => sm.PlayMeleeWeaponAttackSound3D(EGameMeleeAttackSounds.Swish2, h), null),
                (() => sm.PlayWeaponCasingShellsSound2D(EGameCasingsShellsSounds.Casing), Clip<CGameCasingsShellsClip>("soundType", EGameCasingsShellsSounds.Casing)),
                (() => sm.PlayWeaponCasingShellsSound3D(EGameCasingsShellsSounds.Casing, h), null),
                (() => sm.PlayWeaponEmptyClickSound2D(EGameEmptyWeaponClickSounds.EmptyClick1), Clip<CGameEmptyWeaponClip>("soundType", EGameEmptyWeaponClickSounds.EmptyClick1)),
                (() => sm.PlayWeaponEmptyClickSound3D(EGameEmptyWeaponClickSounds.EmptyClick1, h), null),
                (() => sm.PlayEvaluationSound2D(EGameEvaluationSounds.Win), Clip<CGameEvaluationClip>("soundsType", EGameEvaluationSounds.Win)),
                (() => sm.PlayAmbientSound2D(EGameAmbientSoundLoops.Forest2D, false), Clip<CAmbientLoopSoundClips>("gameAmbientSoundLoopType", EGameAmbientSoundLoops.Forest2D)),
                (() => sm.PlayAmbientSound3D(EGameAmbientSoundLoops.Forest2D, false, h), null),
                (() => sm.PlayPlayerSound2D(EGamePlayerSounds.Death), Clip<CGamePlayerClip>("soundType", EGamePlayerSounds.Death)),
                (() => sm.PlayEnemyAttackSound2D(EGameEnemyAttackSounds.BloodSplash), Clip<CGameEnemyAttackClip>("attackSoundType", EGameEnemyAttackSounds.BloodSplash)),
                (() => sm.PlayEnemyAttackSound3D(EGameEnemyAttackSounds.BloodSplash, h), null),
                (() => sm.PlayEnemyIdleSound2D(EGameEnemyIdleSounds.IdleBossButcher), Clip<CGameEnemyIdleClip>("idleEnemySoundType", EGameEnemyIdleSounds.IdleBossButcher)),
                (() => sm.PlayEnemyIdleSound3D(EGameEnemyIdleSounds.IdleBossButcher, h), null),
                (() => sm.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.BossPriestCutscene, false), Clip<CGameEnemyAdditionalClip>("additionalEnemySoundType", EGameEnemyAdditionalSounds.BossPriestCutscene)),
                (() => sm.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.BossPriestCutscene, h), null),
                (() => sm.PlayEnvironmentSound2D(EGameEnvironmentSounds.EarthquakeLong), Clip<CGameEnvironmentSoundClip>("gameEnvironmentSoundType", EGameEnvironmentSounds.EarthquakeLong)),
                (() => sm.PlayEnvironmentSound3D(EGameEnvironmentSounds.EarthquakeLong, h), null),
            };
            // Only the 2D rows carry an asset; each 3D row relies on the clip of the 2D row above
            // it. A menu button clip is added so the click check below has something to find.
            sm = Sound(plays.Where(p => p.clip != null).Select(p => p.clip).Append(Clip<CMenuSoundClip>("soundType", EMenuSound.StandartButton)).ToArray());
            Step();

            // A 2D play must land on the holder named Holder2DSounds with spatial blend 0, fully
            // non-positional.
            AudioSource click = sm.PlayMenuSound2D(EMenuSound.StandartButton);
            Assert.NotNull(click);
            Assert.True(click.isPlaying);
            Assert.Equal("StandartButton", click.clip.name);
            Assert.Equal("Holder2DSounds", click.gameObject.name);
            Assert.Equal(0f, click.spatialBlend);

            var enemy = new GameObject("enemy");
            enemy.transform.position = new Vector3(5, 0, 7);
            // A 3D play puts its source on the handle's own object, so it sits at that object's
            // position (5, 0, 7) with spatial blend 1.
            AudioSource death = sm.PlayEnemyDeathSound3D(EGameEnemyDeathSounds.DeathClown, new CAudioHandle(enemy));
            Assert.Same(enemy, death.gameObject);
            Assert.Equal(new Vector3(5, 0, 7), death.transform.position);
            Assert.Equal(1f, death.spatialBlend);
            Assert.True(death.isPlaying);

            // None: nothing; an id without a clip: a warning and no source.
            var warnings = new System.Collections.Generic.List<string>();
            // Only warnings are collected, so ordinary logs during the calls don't disturb the
            // list compared below.
            Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Warning) warnings.Add(text); };
            Application.logMessageReceived += onLog;
            // None gives null and logs nothing: only two warnings are expected for these three
            // calls. CoinEffect and DeathRunner were never installed, so each gives null plus one
            // warning.
            Assert.Null(sm.PlayMenuSound2D(EMenuSound.None));
            Assert.Null(sm.PlayMenuSound2D(EMenuSound.CoinEffect));
            Assert.Null(sm.PlayEnemyDeathSound3D(EGameEnemyDeathSounds.DeathRunner, new CAudioHandle(enemy)));
            Application.logMessageReceived -= onLog;
            // The messages carry the numeric enum values, so the expected text is built with int
            // casts, for example the id and batch numbers of CoinEffect in the menu batch.
            Assert.Equal(new[] { $"No audio clip {(int)EMenuSound.CoinEffect} in batch {(int)EBatchIdSounds.MenuBatch}",
                $"No audio clip {(int)EGameEnemyDeathSounds.DeathRunner} in batch {(int)EBatchIdSounds.GameEnemyDeathBatch}" }, warnings);
            // The failed calls started nothing on the 2D holder, which still reports only the
            // earlier button click.
            Assert.Equal("StandartButton", BossTestsKit.Playing2D());
            // The failed 3D call added no source to the enemy: it keeps just the one from the
            // DeathClown play.
            Assert.Single(enemy.GetComponents<AudioSource>());

            string expected = null;
            foreach (var p in plays)
            {
                // expected carries over between rows. A 2D row sets it from its clip, and the
                // following 3D row with a null clip keeps it. For example, the HandgunReload 2D
                // row sets HandgunReload, and the 3D reload row must then play that same name on
                // caller.
                expected = p.clip != null ? Get<AudioClip>(p.clip, "clip").name : expected;
                AudioSource played = p.play();
                // The message argument names the expected clip, so a failure shows which row it
                // was.
                Assert.True(played != null && played.isPlaying, expected);
                Assert.Equal(expected, played.clip.name);
                // Rows with a clip are the 2D calls and must play on the holder; rows without one
                // are 3D and must play on the caller's object.
                Assert.Equal(p.clip == null ? "caller" : "Holder2DSounds", played.gameObject.name);
            }
            AssertNoExceptions();
        }
    
        /// <summary>
        /// Fails with the group name as the message when the group can't be read; otherwise returns
        /// its level in decibels.
        /// </summary>
        private static float Db(CSoundManager sm, string group)
        {
            Assert.True(sm.GetVolume(group, out float db), group);
            return db;
        }

        [Fact]
        public void Button_click_plays_the_menu_sound()
        {
            // Only the menu button clip is installed, so the click can only come from the
            // StandartButton id set on CPlaySound.
            CSoundManager sm = Sound(new SolvoTix.Audio.CAudioClipBase[] { Clip<CMenuSoundClip>("soundType", EMenuSound.StandartButton) });
            var go = new GameObject("button");
            var button = go.AddComponent<UnityEngine.UI.Button>();
            Set(go.AddComponent<CPlaySound>(), "audioClipType", EMenuSound.StandartButton);

            // onClick is invoked directly, with no pointer input. The clip is expected on the
            // first AudioSource of the 2D holder.
            button.onClick.Invoke();
            AudioSource source = Get<GameObject>(sm, "holder2Dsounds").GetComponent<AudioSource>();
            Assert.True(source.isPlaying);
            Assert.Equal("StandartButton", source.clip.name);
            AssertNoExceptions();
        }

        [Fact]
        public void Music_tracks_play_stop_and_cross_fade()
        {
            // No effect clips at all: every check here goes through the single music source.
            CSoundManager sm = Sound(new SolvoTix.Audio.CAudioClipBase[0], new SolvoTix.Audio.CAudioMusicClipBase[]
            {
                Clip<CAudioMusicClip>("musicId", EMusicClip.Menu), Clip<CAudioMusicClip>("musicId", EMusicClip.Game),
                Clip<CAudioMusicClip>("musicId", EMusicClip.Fight), Clip<CAudioMusicClip>("musicId", EMusicClip.GameTutorial),
            });
            Step();
            AudioSource music = Get<AudioSource>(sm, "musicSource");

            // Menu music must loop, and StopMusicSM must stop it without a step in between.
            sm.PlayMainMenuSounds();
            Assert.True(music.isPlaying && music.loop);
            Assert.Equal("Menu", music.clip.name);
            sm.StopMusicSM();
            Assert.False(music.isPlaying);

            sm.PlayGameSounds();
            // The cross-fade is checked against the step count. After 3 steps the Music group is
            // below -3 dB and still plays Game. After 4 more the source has switched to Fight.
            // After 12 more the group is back to 0 dB.
            sm.StartFightMusicWithTween();
            Step(3);
            Assert.True(Db(sm, "Music") < -3f, "fading out");
            Assert.Equal("Game", music.clip.name);
            Step(4);
            Assert.Equal("Fight", music.clip.name);
            Assert.True(music.isPlaying);
            // Assert.Equal with precision 2 accepts any level that rounds to 0.00 dB.
            Step(12);
            Assert.Equal(0f, Db(sm, "Music"), 2);

            // Twenty steps are enough for the fade back to Game and, after that, for the fade to
            // the tutorial track, which again ends at 0 dB.
            sm.StopFightMusicWithTween();
            Step(20);
            Assert.Equal("Game", music.clip.name);
            sm.StartTutorialMusicWithTween();
            Step(20);
            Assert.Equal("GameTutorial", music.clip.name);
            Assert.Equal(0f, Db(sm, "Music"), 2);

            // Music switched off in the debug config: nothing starts or stops.
            CScriptableSingleton<CConfigDebug>.Instance.musicEnabled = false;
            // The flag is restored in finally so a failing assertion can't leave music switched
            // off for later code that reads the same config instance.
            try
            {
                // With music disabled, neither the stop nor the menu play may change the source:
                // it still plays GameTutorial.
                sm.StopMusicSM();
                sm.PlayMainMenuSounds();
                Assert.Equal("GameTutorial", music.clip.name);
                Assert.True(music.isPlaying);
            }
            finally { CScriptableSingleton<CConfigDebug>.Instance.musicEnabled = true; }
            AssertNoExceptions();
        }

        [Fact]
        public void Game_state_mixing_master_volume_and_pause()
        {
            CSoundManager sm = Sound(new SolvoTix.Audio.CAudioClipBase[]
            {
                Clip<CGameEvaluationClip>("soundsType", EGameEvaluationSounds.Win),
                Clip<CGamePlayerClip>("soundType", EGamePlayerSounds.Death),
                Clip<CGameShootingClip>("soundType", EGameShootingSounds.BaseShoot),
                Clip<CAmbientLoopSoundClips>("gameAmbientSoundLoopType", EGameAmbientSoundLoops.Generator3D),
                Clip<CAmbientLoopSoundClips>("gameAmbientSoundLoopType", EGameAmbientSoundLoops.Forest2D),
            });
            Step();
            // Entering the game must leave the enemy group at full level, 0 dB.
            sm.SoundHandleEnterGame();
            Assert.Equal(0f, Db(sm, "GameEnemies"));

            // A win mutes the weapon effects group to -80 dB and plays Win on the first source of
            // the 2D holder.
            sm.SoundHandlePlayerWon(true);
            Assert.Equal(-80f, Db(sm, "GameWeaponEffects"));
            AudioSource win = Get<GameObject>(sm, "holder2Dsounds").GetComponent<AudioSource>();
            Assert.Equal("Win", win.clip.name);
            // The Death clip may land on any of the holder's sources, so Contains searches them
            // all rather than only the first.
            sm.SoundHandlePlayerSurvived(false);
            Assert.Contains(Get<GameObject>(sm, "holder2Dsounds").GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name == "Death");
            // SetDefaultVolume brings the muted weapon group back to 0 dB.
            sm.SetDefaultVolume();
            Assert.Equal(0f, Db(sm, "GameWeaponEffects"));

            // Master volume: set a frame later, read back as linear.
            sm.MasterVolume = 0.5f;
            // Right after the set, either the Master group can't be read yet or MasterVolume
            // doesn't report 0.5 yet. The check only rejects both being true at once.
            Assert.False(sm.GetVolume("Master", out _) && sm.MasterVolume == 0.5f);
            Step();
            // 20·log10(0.5) ≈ -6.0206, so the group reads -6.02 dB to two decimals, and
            // MasterVolume converts it back to 0.5 to three.
            Assert.Equal(-6.02f, Db(sm, "Master"), 2);
            Assert.Equal(0.5f, sm.MasterVolume, 3);

            // Pause holds every playing sound where it is; resume carries on.
            var gun = new GameObject("gun");
            // The returned source is kept so its playback time can be read while paused.
            AudioSource shot = sm.PlayWeaponFireSound3D(EGameShootingSounds.BaseShoot, new CAudioHandle(gun));
            Step(2);
            sm.PauseAllSounds(true);
            Assert.False(shot.isPlaying);
            Assert.False(win.isPlaying);
            Step(3);
            // The two steps before the pause advance playback to 0.2 s. The three steps during the
            // pause must not move it.
            Assert.Equal(0.2f, shot.time, 3);
            sm.PauseAllSounds(false);
            Assert.True(shot.isPlaying && win.isPlaying);

            // Leaving the game mutes the game groups and stops every source.
            var map = MapWithAmbience(out _);
            // PlayMapMusic runs with a game controller whose mapController is this map, as in the
            // ambience fact below.
            new GameObject("game").AddComponent<CGameController>().mapController = map;
            sm.PlayMapMusic();
            // Leaving mutes the game groups to -80 dB but leaves Music at 0 dB. No AudioSource
            // anywhere may still be playing, including the map loops just started.
            sm.SoundHandleLeaveGame();
            Assert.Equal(-80f, Db(sm, "GameEnemies"));
            Assert.Equal(0f, Db(sm, "Music"));
            Assert.DoesNotContain(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying);
            AssertNoExceptions();
        }

        /// <summary>
        /// The object is built inactive and activated last. Under Unity's rules, the components'
        /// Awake and OnEnable therefore run only after the private fields below are filled.
        /// </summary>
        private static CMapController MapWithAmbience(out CPlayAmbient3DSound generator)
        {
            var go = new GameObject("map");
            go.SetActive(false);
            var map = go.AddComponent<CMapController>();
            Set(map, "lights", new GameObject("lights"));
            Set(map, "mapAmpientSoundLoops", new[] { EGameAmbientSoundLoops.Forest2D });
            var gen = new GameObject("generator");
            gen.transform.position = new Vector3(10, 0, 3);
            generator = gen.AddComponent<CPlayAmbient3DSound>();
            Set(generator, "mapAmpient3dLoop", EGameAmbientSoundLoops.Generator3D);
            // The generator is the map's only 3D loop, so its AudioSource is the one checked by
            // the ambience fact.
            Set(map, "mapAmbient3DSoundLoops", new[] { generator });
            go.SetActive(true);
            return map;
        }

        [Fact]
        public void Map_ambience_loops_start_and_stop()
        {
            CSoundManager sm = Sound(new SolvoTix.Audio.CAudioClipBase[]
            {
                Clip<CAmbientLoopSoundClips>("gameAmbientSoundLoopType", EGameAmbientSoundLoops.Forest2D),
                Clip<CAmbientLoopSoundClips>("gameAmbientSoundLoopType", EGameAmbientSoundLoops.Generator3D),
            });
            CMapController map = MapWithAmbience(out CPlayAmbient3DSound generator);
            new GameObject("game").AddComponent<CGameController>().mapController = map;

            // The map's 2D loop plays on the sound manager's holder with blend 0. The 3D generator
            // loop plays on the generator's own object with blend 1. Both loop.
            sm.PlayMapMusic();
            AudioSource forest = Get<GameObject>(sm, "holder2Dsounds").GetComponent<AudioSource>();
            AudioSource gen = generator.GetComponent<AudioSource>();
            Assert.True(forest.isPlaying && forest.loop && forest.spatialBlend == 0f);
            Assert.True(gen.isPlaying && gen.loop && gen.spatialBlend == 1f);
            // Fifteen steps later both are still playing, because looped clips don't end.
            Step(15);
            Assert.True(forest.isPlaying && gen.isPlaying);

            sm.StopMapMusic();
            Assert.False(forest.isPlaying || gen.isPlaying);
            // Playing again restarts the generator on the same source: the single-source check
            // shows no second AudioSource was added.
            sm.PlayMapMusic();
            Assert.True(gen.isPlaying);
            Assert.Single(generator.GetComponents<AudioSource>());
            AssertNoExceptions();
        }
}
}
