/*
 * Linear per-level growth where level 1 returns the base, for example GetValue(10, 2, 4) = 10 +
 * 2*3 = 16.
 */
namespace ZombieKiller
{
	public static class CConfigWeaponFormula
	{
		public static float GetValue (float pActual, float pActualAdd, float pActualLevel)
		{
			return pActual + pActualAdd * (pActualLevel - 1);
		}

		/// <summary>
		/// Argument order differs from GetValue: the level comes second and the increment third, so
		/// GetValuePrice(100, 3, 50) = 200.
		/// </summary>
		public static int GetValuePrice (int pBasePrice, int pActualLevel, int pPriceForLevel)
		{
			return pBasePrice + pPriceForLevel * (pActualLevel - 1);
		}
	}
}
