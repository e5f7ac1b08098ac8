/*
 * Linear remap: value 5 in 0..10 onto 100..200 gives 100 + 5 * 100 / 10 = 150; values outside the
 * old range extrapolate.
 */
namespace ZombieKiller
{
    public static class CUtilsZK
    {
        public static float ScaleValueToNewRange(float pOldMin, float pOldMax, float pNewMin, float pNewMax, float pValue)
        {
            return pNewMin + (pValue - pOldMin) * (pNewMax - pNewMin) / (pOldMax - pOldMin);
        }
    }
}
