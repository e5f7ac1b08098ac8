/*
 * Swipe mini-game asset that adds a required swipe count, 5 for new assets, and its increment to
 * the shared mini-game fields.
 */
using UnityEngine;

namespace ZombieKiller
{
	[CreateAssetMenu(menuName = "Configs/Swipe Mini Game")]
	public class CConfigSwipeMiniGame : CConfigMiniGameBase
	{
		[Space(10)]
		[Header("<<<SWIPE REGION>>>")]
		[Space(10)]
		[Tooltip("Počet swipů na dokončení minihry.")]
		public int swipesNeeded = 5;
		[Tooltip("Přírůstek počtu swipů na dokončení minihry.")]
		public int swipesNeededIncrement;

	}
}
