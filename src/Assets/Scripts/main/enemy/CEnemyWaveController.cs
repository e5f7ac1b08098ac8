/*
 * Tracks the enemy waves of a level and keeps the HUD's wave and kill counters in step with them.
 * OnStartGame loads the wave list from the level's configuration, or from a debug test
 * configuration, and hands it to the sibling CEnemyManager, either at once or later through
 * DelayedStartGame. The enemy side then reports back. OnEnemySpawned advances the shown wave
 * number. OnEnemyKilled drains the unit entries of the killed enemy's wave, adds its reward and,
 * once a Trigger wave is empty, wakes sleeping enemies. The wave label is rebuilt whenever the
 * translation language changes.
 */
using SolvoTix;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

namespace ZombieKiller
{
	public class CEnemyWaveController : CExtendedMonoBehaviour
	{
		private CEnemyManager enemyManager;
        /// <summary>
        /// Translation key whose text comes before the "n/total" wave counter.
        /// </summary>
        const string STRING_KEY_WAVE = "MainGame.Wave";

		[Tooltip("Zobrazení pořadí aktuální vlny.")]
		[SerializeField] Text textWave;
        [NonSerialized]
        public int waveCount;
        [Tooltip(".")]
        [SerializeField] Text textEnemyCount;
        [NonSerialized]
        public int enemyKilled;

        /// <summary>
        /// When true, OnStartGame only prepares the waves, and DelayedStartGame must be called
        /// later to start spawning.
        /// </summary>
        public bool startGameDelayed;

        /// <summary>
        /// Replaced in OnStartGame. OnEnemyKilled changes the unit lists of these entries as
        /// enemies die.
        /// </summary>
        public List<CWaveData> waves = new List<CWaveData>();

        [NonSerialized]
        public int currentWaveIndex = -1;

		private void Awake()
		{
			CAssert.IsAssigned(textWave);
			
			// CEnemyManager must sit on the same GameObject, because OnStartGame, DelayedStartGame
			// and UpdateEnemyCountText use it without a check.
			enemyManager = GetComponent<CEnemyManager>();
            CSingleton<CTranslation>.Instance.OnLanguageChanged += OnLanguageChanged;
		}

        private void OnDestroy()
        {
            // The translation singleton is checked first, so the handler is only removed while
            // that instance still exists.
            if (CSingleton<CTranslation>.IsNull == false)
            {
                CSingleton<CTranslation>.Instance.OnLanguageChanged -= OnLanguageChanged;
            }
            
        }

        void OnLanguageChanged(CTranslation pTranslationText)
        {
            // Before any spawn currentWaveIndex is -1, so the label then shows 0 of the total.
            UpdateWaveText(currentWaveIndex);
        }

        public void OnStartGame()
        {

            CConfigEnemyWave map = GetMapConfigForActualLevel();

            waves = map.GetEnemyWaves();
            waveCount = waves.Count;
            if (startGameDelayed == false)
            {
                enemyManager.StartGeneratingEnemies(waves, false);
            }
            UpdateWaveText(0);
            UpdateEnemyCountText();
            // This is integer division, so a reward day of 301 is passed on as 150.
            CSingleton<CGameController>.Instance.hud.evaluationController.InitRewardDay(map.GetRewardDay() / 2);
        }

        ///Pokud je v ConfigDebug nastavena testEnemyConfig, načte se zadaná testovací config a tempo vln z ní
        public CConfigEnemyWave GetMapConfigForActualLevel()
        {
            if (CScriptableSingleton<CConfigDebug>.Instance.testEnemyConfig != ETestConfigEnemyWave.None)
            {
                switch (CScriptableSingleton<CConfigDebug>.Instance.testEnemyConfig)
                {
                    case ETestConfigEnemyWave.Default:
                        return new CConfigEnemyTest();
                    case ETestConfigEnemyWave.Ales:
                        return new CConfigEnemyTestAles();
                    case ETestConfigEnemyWave.Jan:
                        return new CConfigEnemyTestJan();
                    case ETestConfigEnemyWave.Adam:
                        return new CConfigEnemyTestAdam();
                    default:
                        return new CConfigEnemyTest();
                }
            }

            int level = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel();
            CLevelInfo levelInfo = CSingleton<CGameController>.Instance.levelController.GetLevelInfo(level);

			return (levelInfo.configLevel);
        }

        public void DelayedStartGame()
        {
            enemyManager.StartGeneratingEnemies(waves, false);
        }

		public void UpdateWaveText(int pWaveIndex)
		{
			// The index is zero-based and the label is one-based, so index 2 with 5 waves shows
			// the translated text followed by " 3/5".
			textWave.text = CSingleton<CTranslation>.Instance.GetText(STRING_KEY_WAVE) + " " +(pWaveIndex + 1) + "/"+ waveCount;
        }

        public void UpdateEnemyCountText()
        {
            textEnemyCount.text = enemyKilled + "/" + enemyManager.totalEnemyCount;
        }

        public void OnEnemyKilled(CEnemyBase pEnemy)
        {
            // pEnemy.waveIndex must be a valid index into the waves list set by OnStartGame.
            CWaveData wave = waves[pEnemy.waveIndex];
            if(wave.units.Count == 0)
            {
                Debug.Log("no enemy to kill. [DEBUG?]");
                return;
            }
            // Only the wave's first unit entry is decremented, whatever type the killed enemy was.
            // An entry whose count is 1 is removed instead, so the list empties once every unit
            // has been counted off.
            if(wave.units[0].count == 1)
            {
                wave.units.RemoveAt(0);
            }
            else
            {
                wave.units[0].ReduceUnitCount();
            }
            
            enemyKilled++;
            UpdateEnemyCountText();
            CSingleton<CGameController>.Instance.hud.evaluationController.AddZombieRewardStat(wave.rewardOneZombie);
            // An empty unit list means every enemy of this wave has been killed.
            if (wave.units.Count == 0)
            {
                if (CScriptableSingleton<CConfigDebug>.Instance.debug)
                {
                    Debug.Log("Last enemy from " + pEnemy.waveIndex + ".wave killed");
                    Debug.Log("You get reward: " + wave.rewardOneZombie);
                }

                if (wave.waveType == EWaveType.Trigger)
                {
                    // Two seconds after the last kill of a Trigger wave, the manager is told to
                    // release its sleeping enemies.
                    CTimerExtensionsForMonoBehaviour.Timer(this, () =>
                    {
                        enemyManager.TriggerGeneratingSleepingEnemies();
                    }, 2f, true);
                }
            }
        }
        
		public void OnEnemySpawned(int pWaveIndex)
		{
			// Only a later wave index changes the state, so a late spawn from an earlier wave
			// never rolls the counter back.
			if(currentWaveIndex != pWaveIndex && pWaveIndex > currentWaveIndex)
			{
                currentWaveIndex = pWaveIndex;
				CSingleton<CGameController>.Instance.enemyWaveController.UpdateWaveText(pWaveIndex);
                if (CScriptableSingleton<CConfigDebug>.Instance.debug)
                {
                    Debug.Log("WAVE " + currentWaveIndex + " STARTED!");
                }
            }
        }
	}
}
