/*
 * Holds one spawn entry of a wave: an enemy type, its spawn time and spawn point index, and how
 * many of it remain.
 */
using UnityEngine;
namespace ZombieKiller
{
    public class CUnitData
    {
        public CUnitData(EEnemyType enemyType, float timeToSpawn, int spawnPointIndex = 0, int count = 1)
        {
            this.enemyType = enemyType;
            this.timeToSpawn = timeToSpawn;
            this.count = count;
            this.spawnPointIndex = spawnPointIndex;
        }

        public EEnemyType enemyType { get; private set; }
        public float timeToSpawn { get; private set; }
        public int count { get; private set; }
        public int spawnPointIndex { get; private set; }

        public void ReduceUnitCount(int pValue = 1)
        {
            // Underflow is only logged and the subtraction still happens, so count 1 reduced by 2
            // becomes -1.
            if(count<pValue)
            {
                Debug.Log("invalid unit number " + count);
            }
            count -= pValue;
        }

    }
}
