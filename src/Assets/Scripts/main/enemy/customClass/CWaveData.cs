/*
 * Describes one enemy wave: its start time, wave type, reward per killed enemy and an ordered list
 * of unit entries. The copy constructor builds new CUnitData objects, so counts reduced on a copy
 * leave the source wave's units untouched. Enumeration walks the units list directly. Together
 * with Add(List<CUnitData>), this lets the type accept collection initializers whose elements are
 * unit lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using SolvoTix;

namespace ZombieKiller
{
    public class CWaveData : IEnumerable<CUnitData>
    {
        public List<CUnitData> units = new List<CUnitData>();
        public CWaveData(float pStartTime, EWaveType pwaveType = EWaveType.None)
        {
            startTime = pStartTime;
            waveType = pwaveType;
        }

        public CWaveData (CWaveData pWave)
        {
            startTime = pWave.startTime;
            units = pWave.units.ConvertAll(u => new CUnitData(u.enemyType, u.timeToSpawn, u.spawnPointIndex, u.count));
            rewardOneZombie = pWave.rewardOneZombie;
            waveType = pWave.waveType;
        }

        public float startTime { get; private set; }

        public int rewardOneZombie { get; private set; }

        public EWaveType waveType { get; private set; }

        public void AddUnit(CUnitData pUnit)
        {
            units.Add(pUnit);
        }

        public void SetRewardPerZombie(int pReward)
        {
            rewardOneZombie = pReward;
        }

        public IEnumerator<CUnitData> GetEnumerator()
        {
            return units.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(List<CUnitData> pUnitDatas)
        {
            units.AddRange(pUnitDatas);
        }

        public override string ToString()
        {
            // Repeats each type name as many times as its count, each followed by a comma, so
            // entries A×2 and B×1 give "A,A,B,".
            string holder = string.Empty;
            foreach (CUnitData unit in units)
            {
                for (int i = 0; i < unit.count; i++)
                {
                    holder = holder + unit.enemyType + ",";
                }
            }
            return holder;
        }
    }
}
