/*
 * Base for map wave setups. An overriding InitMapEnemyWaves fills waves on the first call to
 * GetEnemyWaves or GetEnemyWaveTypes while the list is empty. The reward helpers split the current
 * level's day reward from CZombieKiller across those waves.
 */
using System.Collections.Generic;
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CConfigEnemyWave
	{
		protected List<CWaveData> waves = new List<CWaveData>();

		protected int[] numberOfEnemyForBonus =
				new int[] { 1, 2, 3, 4, 4, 5, 5, 7, 8, 9, 11 };

		public List<CWaveData> GetEnemyWaves()
		{
			if (waves.Count == 0)
				InitMapEnemyWaves();

			return waves;
		}

		public List<int> GetEnemyWaveTypes()
		{
			if (waves.Count == 0)
				InitMapEnemyWaves();

			List<int> enemyTypes = new List<int>();

			foreach (CWaveData wave in waves)
			{
				foreach (CUnitData unit in wave.units)
				{
					if (!enemyTypes.Contains((int)unit.enemyType))
					{
						enemyTypes.Add((int)unit.enemyType);
					}
				}
			}

			return enemyTypes;
		}

		public int GetRewardDay()
		{
			return CZombieKiller.Instance.GetRewardForCurrentLevel();
		}

		public void CalculateRewardsPerZombie()
		{
			// Reads waves without triggering the lazy fill, so GetEnemyWaves must run first.
			// Example: a day reward of 100 gives 50, and across 12 units that is 50/12 = 4 each,
			// with the remainder of 2 dropped. Max(...,1) keeps an empty list from dividing by
			// zero.
			int rewardsForZombies = GetRewardDay() / 2;

			// Num of zombies
			int numZombies = 0;
			foreach (CWaveData wave in waves)
			{
				numZombies += wave.units.Count;
			}

			// Reward per zombie
			int rewardPerZombie = rewardsForZombies / Mathf.Max(numZombies, 1);

			foreach (CWaveData wave in waves)
			{
				wave.SetRewardPerZombie(rewardPerZombie);
			}
		}

		public int GetRewardOneZombieInBonus()
		{
			// Integer division, so a day reward of 100 gives 16.
			return GetRewardDay() / 6;
		}

		protected virtual void InitMapEnemyWaves()
		{
		}

		protected void GenerateBonusRoundEnemy(EEnemyType pEnemy)
		{ 
			// Appends one wave per entry of numberOfEnemyForBonus, 11 waves and 59 units in all,
			// after any existing waves. The unit at wave i, position j gets i*5+j as its second
			// argument, so wave 2 gets 10, 11 and 12.
			for (int i = 0; i < numberOfEnemyForBonus.Length; i++)
			{
				CWaveData wave;
				float delay = 0.0f;

				wave = new CWaveData(delay, EWaveType.None);

				for (int j = 0; j < numberOfEnemyForBonus [i]; j++)
				{
					wave.AddUnit(new CUnitData(pEnemy, i * 5.0f + j, 0, 1));
				}

				waves.Add(wave);
			}
		}
	}
}
