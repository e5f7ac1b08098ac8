/*
 * Debug controls for testing enemies and movement. The static helpers can spawn an enemy of a
 * given type inside a newly added one-unit wave, or push every managed enemy away from the player.
 * The button handlers toggle idle enemies, spawn the configured enemy type, and step the player or
 * the locally listed enemies along the z axis.
 */
using UnityEngine;
using System.Collections.Generic;
using SolvoTix;


namespace ZombieKiller
{
    public class CButtonDebug : CExtendedMonoBehaviour
    {
        // ---------------------------------------------------------------------
        // REFERENCES
        // ---------------------------------------------------------------------

        [SerializeField]
        private GameObject player;

        [SerializeField]
        private Transform enemyContainer;

        /// <summary>
        /// Local list used by the remove and move buttons. It is separate from the enemy manager's
        /// own list.
        /// </summary>
        List<GameObject> enemies = new List<GameObject>();

#region UNITY_CALLS



		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
        {
        }

        #endregion


      public void button_ToggleIdleEnemy()
        {
            // Flips the idle-enemy flag on the debug config instance.
            CConfigDebug.Instance.idleEnemy = !CConfigDebug.Instance.idleEnemy;
        }

        public void button_SpawnEnemy()
        {
            DebugSpawnEnemy(CConfigDebug.Instance.enemyToSpawn);
		}

        public static void DebugSpawnEnemy(EEnemyType pEnemyType = EEnemyType.Prisoner)
        {
            // Creates a new wave carrying a single unit of the requested type with health 5. The
            // wave is registered with the wave controller before the enemy is spawned.
            CWaveData waveData = new CWaveData(0f, EWaveType.None);
            var health = 5;
            waveData.AddUnit(new CUnitData(pEnemyType, 1f, health, 1));
            CSingleton<CGameController>.Instance.enemyWaveController.waves.Add(waveData);
            CSingleton<CGameController>.Instance.enemyWaveController.waveCount++;
            // The wave index is waveCount after the increment minus one. For example, 3 becomes 4,
            // and the enemy is spawned with index 3.
            CSingleton<CGameController>.Instance.enemyManager.SpawnEnemy(pEnemyType, CSingleton<CGameController>.Instance.enemyWaveController.waveCount - 1, health, 1);
            CSingleton<CGameController>.Instance.enemyManager.totalEnemyCount++;
        }

        public static void PushEnemies()
        {
            foreach (var enemy in CSingleton<CGameController>.Instance.enemyManager.enemies)
            {
                // The direction points from the player to the enemy, so scaling it by 1000 pushes
                // each body away from the player.
                Vector3 dir = (enemy.gameObject.transform.position - enemy.movementController.playerTransform.position).normalized;
                enemy.damageHandler.PushBody(dir * 1000, false);
            }
        }

        public void button_RemoveEnemy()
        {
            // Destroys the oldest entry and then drops it from the list. The list must hold at
            // least one enemy.
            Destroy(enemies[0]);
            enemies.RemoveAt(0);

        }

        public void button_MoveEnemyForward()
        {
            foreach (var enemy in enemies)
            {
                // Moving an enemy "forward" means stepping it 1 unit toward negative z, the
                // opposite of the player's forward step.
                enemy.transform.position -= new Vector3(0, 0, 1);
            }
        }

        public void button_MoveEnemyBack()
        {
            foreach (var enemy in enemies)
            {
                enemy.transform.position += new Vector3(0, 0, 1);
            }
        }

        public void button_MovePlayerForward()
        {
            player.transform.position += new Vector3(0, 0, 1);
        }

        public void button_MovePlayerBack()
        {
            player.transform.position -= new Vector3(0, 0, 1);
        }
    }
}
