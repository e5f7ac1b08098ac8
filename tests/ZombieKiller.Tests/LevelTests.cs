/*
 * Tests the level catalogue and the game scene built from it, using the LevelBuilders helpers. One
 * test checks level, map and tutorial lookups in CLevelController. One checks that CGameLoaderMap
 * loads the level's map scene and starts enemy waves. One checks that map lights follow the
 * quality applied when the in-game options close.
 */
using System.Collections.Generic;
using System.Linq;
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class LevelTests : WorldTest
    {
        [Fact]
        public void LevelCatalogueHoldsLevelsMapsAndTheTutorialLevel()
        {
            CLevelController levels = new GameObject("Levels").AddComponent<CLevelController>();
            // Levels are indexed 0 to 174, so index 175 gives null; EMap.None likewise has no map
            // info.
            Assert.Equal(175, levels.GetLevelsCount());
            Assert.Equal(EMap.Church, levels.GetLevelInfo(0).mapName);
            Assert.Equal(ELevelType.Boss, levels.GetLevelInfo(9).levelType);
            Assert.Equal(EEnemyType.Boss4Hands, levels.GetLevelInfo(174).bossType);
            Assert.Equal(EWeaponId.Pitchfork, levels.GetLevelInfo(20).weaponId);
            Assert.IsType<CConfigEnemyWave21>(levels.GetLevelInfo(21).configLevel);
            Assert.Null(levels.GetLevelInfo(175));
            Assert.Equal(1800, levels.GetMapInfo(EMap.PoliceStation).grenadeDamageMultiplier);
            Assert.Equal(1100000, levels.GetMapInfo(EMap.Motel).sniperDamageMultiplier);
            Assert.Null(levels.GetMapInfo(EMap.None));
            SetLevel(11);
            // Level 11 plays on the Hospital map.
            Assert.Equal(EMap.Hospital, levels.GetMapInfoForCurrentMap().mapName);
            // Finds the first level whose waves use CConfigEnemyWave110, then checks that every
            // wave there pays a reward per zombie.
            int ship = Enumerable.Range(0, 175).First(i => levels.GetLevelInfo(i).configLevel is CConfigEnemyWave110);
            SetLevel(ship); // every level pays for its zombies
            Assert.All(levels.GetLevelInfo(ship).configLevel.GetEnemyWaves(), w => Assert.True(w.rewardOneZombie > 0));

            // In the first church tutorial mode, the same index 5 resolves to the tutorial level
            // and its tutorial wave config.
            CSingleton<CZombieKiller>.Instance.gameModeType = EGameModeType.FirstChurchTutorial;
            Assert.Equal(ELevelType.Tutorial, levels.GetLevelInfo(5).levelType);
            Assert.IsType<CConfigEnemyWaveTutorial>(levels.GetLevelInfo(5).configLevel);
            AssertNoExceptions();
        }

        [Fact]
        public void GameSceneStartLoadsTheMapOfTheLevelAndStartsTheWaves()
        {
            // Only the Surgery and Doctor enemy prefabs are pooled for the level 12 scene.
            SetPoolPrefabs(CSingleton<CZombieKiller>.Instance.poolManager.Enemies,
                BuildEnemyPrefab(EEnemyType.Surgery, typeof(CEnemySurgery)), BuildEnemyPrefab(EEnemyType.Doctor, typeof(CEnemyDoctor)));
            CGameController game = BuildGameScene(12);
            var loaded = new List<string>();
            // Builds the map when the "2Hospital" scene finishes loading, which is what gives the
            // game its mapController.
            UnityEngine.Events.UnityAction<Scene, LoadSceneMode> onLoaded = (s, m) => { loaded.Add(s.name); if (s.name == "2Hospital") BuildMap(4); };
            SceneManager.sceneLoaded += onLoaded;
            game.gameObject.AddComponent<CGameLoaderMap>();
            Step(5);
            AssertNoExceptions();
            Assert.Contains("2Hospital", loaded);
            Assert.NotNull(game.mapController);
            Assert.True(CSingleton<CZombieKiller>.Instance.isInGame);
            Assert.True(game.enemyManager.totalEnemyCount > 0);
            Step(100);
            Assert.NotEmpty(game.enemyManager.enemies);
            AssertNoExceptions();
            SceneManager.sceneLoaded -= onLoaded;
        }

        [Fact]
        public void MapLightsAreOnAfterTheInGameOptionsApplyHighQualityAndOffBelow()
        {
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            SetPoolPrefabs(zk.poolManager.Enemies, BuildEnemyPrefab(EEnemyType.PrisonerBaby, typeof(CEnemyPrisonerBaby)));
            CGameController game = BuildGameScene(10);
            // The options screen is appended to the menu manager's own array so that Escape can
            // open and close it during the game.
            var menus = new List<CMenuBase>(Get<CMenuBase[]>(game.menuManager, "menus")) { OptionsTests.BuildOptions(game.menuManager, out _, out _) };
            Set(game.menuManager, "menus", menus.ToArray()); // the in-game options screen
            UnityEngine.Events.UnityAction<Scene, LoadSceneMode> onLoaded = (s, m) => BuildMap(1);
            SceneManager.sceneLoaded += onLoaded;
            game.gameObject.AddComponent<CGameLoaderMap>();
            Step(3);
            SceneManager.sceneLoaded -= onLoaded;
            GameObject lights = Get<GameObject>(game.mapController, "lights");
            Assert.False(lights.activeSelf); // hidden when the map wakes

            game.menuManager.OnSetKeyEscape(); // pause
            Step(2);
            CUIPausaMenu pause = game.menuManager.GetComponentInChildren<CUIPausaMenu>();
            foreach (int quality in new[] { 2, 0 })
            {
                pause.button_Options();
                Step(2);
                zk.settings.Quality = quality;
                game.menuManager.OnSetKeyEscape(); // back closes the options, applying them
                Step(2);
                Assert.Equal(quality == 2, lights.activeSelf);
            }
            zk.settings.Quality = 2;
            // A map built while quality is already 2 starts lit, unlike the map that woke hidden
            // above.
            Assert.True(Get<GameObject>(BuildMap(1), "lights").activeSelf); // a map waking at high quality is lit
            AssertNoExceptions();
        }
    }
}
