/*
 * Asset config holding a table of day reward rows, each pairing a level with a long reward and an
 * int bonus; it can be created from the editor's asset menu.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ZombieKiller
{
    [CreateAssetMenu(fileName = "CDayRewardsConfig", menuName = "Configs/SpreadSheetConfigs/CDayRewardsConfig")]
    public class CDayRewards : SolvoTix.CSheetTable<CDayRewards.Row>
    {
        [Header("DayRewardsTable")]
        public Row[] rows;
        /// <summary>
        /// Serializable so Unity saves the rows inside the asset and shows them in the inspector.
        /// </summary>
        [System.Serializable]
        public struct Row
        {
            public int __Level;
            public long __Reward;
            public int __Bonus;

            public Row(int level, long reward, int bonus)
            {
                __Level = level;
                __Reward = reward;
                __Bonus = bonus;
            }
        }

        public static string AssetPath
        {
            // Fixed path string, the same on every call.
            get { return "Config/SpreadSheetConfigs/CDayRewardsConfig"; }
        }
    }

      
}
