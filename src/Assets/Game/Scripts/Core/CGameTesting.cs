/*
 * Assigns one of two test groups and turns it into a default control orientation: GameB gives
 * Right and GameA gives Left. Both getters call Init themselves, so callers need not call it
 * first.
 */
namespace ZombieKiller
{
    // A/B testing: the game dimension is chosen at random once; it decides the default control orientation.
    public class CGameTesting
    {
        private EGameTestingDimension dimension = EGameTestingDimension.None;

        public void Init()
        {
            // Range(0, 2) on ints returns only 0 or 1, so each group has even odds; once set,
            // dimension is never drawn again.
            if (dimension == EGameTestingDimension.None)
                dimension = UnityEngine.Random.Range(0, 2) == 0 ? EGameTestingDimension.GameA : EGameTestingDimension.GameB;
        }

        public EGameTestingDimension GetGameRandomTestingDimension()
        {
            Init();
            return dimension;
        }

        public CGameSettings.EControlOrientation GetDefaultControlOrientation()
        {
            return GetGameRandomTestingDimension() == EGameTestingDimension.GameB ? CGameSettings.EControlOrientation.Right : CGameSettings.EControlOrientation.Left;
        }
    }
}
