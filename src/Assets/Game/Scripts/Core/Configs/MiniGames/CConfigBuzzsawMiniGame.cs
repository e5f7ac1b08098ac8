/*
 * Buzzsaw mini-game asset, created from the Configs menu. It adds a speed and an accepted angle,
 * each with its increment, to the shared mini-game fields.
 */
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Configs/Buzzsaw Mini Game")]
    public class CConfigBuzzsawMiniGame : CConfigMiniGameBase
    {
		[Space(10)]
        [Header("<<<CLICK REGION>>>")]

		[Space(10)]
		[Tooltip("Rychlost otáčení pily v procentech [0-100]. 0 = nejpomalejší, 100 = nejrychlejší.")]
		public float speed;
		[Tooltip("Přírůstek rychlosti otáčení.")]
		public float speedIncrement;

        [Tooltip("Úhel výřezu akceptovatelné části kruhu.")]
		public float angle;
        [Tooltip("Přírůstek úhlu.")]
        public float angleIncrement;
    }
}
