/*
 * Snapshot of one level-select point, computed in the constructor. It holds the point's map
 * position, its type and boss from the level controller, whether the player has passed it, and
 * whether the player marker belongs on it.
 */
using SolvoTix;

namespace ZombieKiller {
	public class CLevel : CScrollLevel {
		public int Number { get; private set; }

		public ELevelType LevelType { get; private set; }

		public EEnemyType BossType { get; private set; }

		public bool LevelFinished { get; private set; }

		public bool IsPlayer { get; private set; }

		public CLevel(int number) : base(CSingleton<CMainMenuController>.Instance.levelSelectMapConfig.GetPositionOfPointInContent(number)) {
			Number = number;
			LevelType = CSingleton<CMainMenuController>.Instance.gunSelectController.levelController.GetLevelInfo(number).levelType;
			BossType = CSingleton<CMainMenuController>.Instance.gunSelectController.levelController.GetLevelInfo(number).bossType;
			LevelFinished = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel() > number;
			// Also true for the last level whatever the player's level, for example number 9 when
			// GetLevelsCount returns 10.
			IsPlayer = (CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel() == number) || (number == CSingleton<CMainMenuController>.Instance.gunSelectController.levelController.GetLevelsCount() - 1);
		}
	}
}
