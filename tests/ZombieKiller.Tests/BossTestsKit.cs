// Shared builders for the bosses/special-round/mini-game/tutorial tests: objects as a scene or prefab would hold them.
using SolvoTix;
using UnityEngine;

namespace ZombieKiller.Tests
{
    public static class BossTestsKit
    {
        // Registers clip assets (enum id field + placeholder AudioClip) on the CZombieKiller prefab's CSoundManager.
        public static CSoundManager Sounds(params (System.Type type, string idField, object id)[] clips)
        {
            // Each clip's id doubles as its Resources path under "Audio/", so a missing asset
            // leaves that clip null.
            CZombieKiller zk = CSingleton<CZombieKiller>.Instance;
            var list = new SolvoTix.Audio.CAudioClipBase[clips.Length];
            for (int i = 0; i < clips.Length; i++)
            {
                var asset = (SolvoTix.Audio.CAudioClipBase)ScriptableObject.CreateInstance(clips[i].type);
                LevelBuilders.Set(asset, clips[i].idField, clips[i].id);
                LevelBuilders.Set(asset, "clip", Resources.Load<AudioClip>("Audio/" + clips[i].id));
                list[i] = asset;
            }
            LevelBuilders.Set(zk.soundManager, "audioClips", list);
            // Init runs only after the clip list is replaced, so the manager registers these clips
            // and not the prefab's own.
            zk.soundManager.Init(zk);
            return zk.soundManager;
        }

        // The clip names of the 2D sounds playing on the sound manager's holder.
        public static string Playing2D()
        {
            var names = new System.Collections.Generic.List<string>();
            foreach (AudioSource s in CSingleton<CZombieKiller>.Instance.GetComponentsInChildren<AudioSource>())
                if (s.isPlaying && s.clip != null) names.Add(s.clip.name.Replace("Audio/", ""));
            return string.Join(",", names);
        }

        // The game-scene CGameController object: controller, level catalogue, enemy manager and wave controller.
        public static CGameController GameController()
        {
            var go = new GameObject("CGameController");
            // Kept inactive while the components are added, so their Awake and OnEnable run only
            // once the wave texts are set.
            go.SetActive(false);
            CGameController gc = go.AddComponent<CGameController>();
            go.AddComponent<CLevelController>();
            go.AddComponent<CEnemyManager>();
            CEnemyWaveController waves = go.AddComponent<CEnemyWaveController>();
            LevelBuilders.Set(waves, "textWave", new GameObject("wave").AddComponent<UnityEngine.UI.Text>());
            LevelBuilders.Set(waves, "textEnemyCount", new GameObject("count").AddComponent<UnityEngine.UI.Text>());
            go.SetActive(true);
            return gc;
        }

        // An inactive prefab for a pool: its pool-id component with the id, plus the components it holds.
        public static GameObject PoolPrefab<TId>(object id, params System.Type[] components) where TId : CPoolIdBase
        {
            var go = new GameObject(typeof(TId).Name + id);
            // Inactive so nothing on it runs before poolId is set. The name is the id type plus
            // the id, e.g. "CBloodPoolIdBody".
            go.SetActive(false);
            LevelBuilders.Set(go.AddComponent<TId>(), "poolId", id);
            foreach (System.Type t in components) go.AddComponent(t);
            return go;
        }

        // Fills the pool controllers' prefab lists (by field name of CPoolManager) and runs the game's pool setup.
        public static CPoolManager Pools(params (string controller, GameObject[] prefabs)[] pools)
        {
            CPoolManager pm = CSingleton<CZombieKiller>.Instance.poolManager;
            foreach (var p in pools) PoolGroup(p.controller, p.prefabs);
            // Init runs once, after every group has its prefabs.
            pm.Init();
            return pm;
        }

        // Hands a pool group (field name of CPoolManager) its prefabs under its own holder; the game's pool setup (InitGame) pools them.
        public static CPoolController PoolGroup(string controller, params GameObject[] prefabs)
        {
            CPoolManager pm = CSingleton<CZombieKiller>.Instance.poolManager;
            // Only non-public instance fields are found. A wrong or public field name gives null
            // here and throws on GetValue.
            var group = (CPoolController)pm.GetType().GetField(controller, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(pm);
            LevelBuilders.Set(group, "prefabs", prefabs);
            var holder = new GameObject(controller).transform; // each pool group under its own holder
            holder.SetParent(pm.transform, false);
            LevelBuilders.Set(group, "poolHolder", holder);
            return group;
        }

        // The blood pool group with one prefab per blood id the enemies and bosses take (hits, boss hits, boss death patch).
        public static CPoolController BloodPools()
        {
            var prefabs = new System.Collections.Generic.List<GameObject>();
            // The five blood ids, one prefab each.
            foreach (EBlood id in new[] { EBlood.Body, EBlood.Headshot, EBlood.BodyBoss, EBlood.HeadshotBoss, EBlood.DeathBoss })
                prefabs.Add(PoolPrefab<CBloodPoolId>(id));
            return PoolGroup("blood", prefabs.ToArray());
        }

        // The active (taken) objects of a pool group with the given pool id.
        public static int Taken(CPoolController group, int id)
        {
            int n = 0;
            foreach (CPoolIdBase p in Object.FindObjectsOfType<CPoolIdBase>())
                if (p.GetId() == id && p.GetPoolController() == (CPoolControllerBase)group && p.gameObject.activeInHierarchy) n++;
            return n;
        }

        // The game scene of a level with a 3-point map and the given enemy prefabs pooled; no level waves run.
        public static CGameController Fight(int level, params GameObject[] enemyPrefabs)
        {
            // The enemy prefabs must be set before InitGame, which pools them.
            LevelBuilders.SetPoolPrefabs(CSingleton<CZombieKiller>.Instance.poolManager.Enemies, enemyPrefabs);
            CGameController game = LevelBuilders.BuildGameScene(level);
            game.InitGame();
            var types = new System.Collections.Generic.List<int>();
            foreach (GameObject p in enemyPrefabs) types.Add(p.GetComponent<CEnemiesPoolId>().GetId());
            CSingleton<CZombieKiller>.Instance.poolManager.Enemies.InitComponents(types, false);
            game.SetMapController(LevelBuilders.BuildMap(3));
            // An empty wave list, so the enemy manager starts with nothing to spawn.
            game.enemyWaveController.waves = new System.Collections.Generic.List<CWaveData>();
            game.enemyManager.StartGeneratingEnemies(game.enemyWaveController.waves);
            return game;
        }

        // One enemy of the type spawned by the enemy manager at spawn point 1 (x 10, z 30).
        public static CEnemyBase Spawn(CGameController game, EEnemyType type)
        {
            // SpawnEnemy takes a wave index, so a one-unit wave is added first. Count - 1 is that
            // new wave, and the last enemy in the list is the one just spawned.
            var wave = new CWaveData(0, EWaveType.None);
            wave.AddUnit(new CUnitData(type, 0, 1));
            game.enemyWaveController.waves.Add(wave);
            game.enemyManager.SpawnEnemy(type, game.enemyWaveController.waves.Count - 1, 1);
            return game.enemyManager.enemies[game.enemyManager.enemies.Count - 1];
        }
    }
}
