/*
 * Connects the SolvoTix audio observer base to the game's sound manager, held by the CZombieKiller
 * singleton.
 */
using SolvoTix;
using SolvoTix.Audio;

namespace ZombieKiller
{
	public class CAudioObserver: CAudioObserverBase
	{
		#region OVERRIDES
		protected override CSoundManagerBase GetManager ()
		{
			return CSingleton<CZombieKiller>.Instance.soundManager;
		}
		#endregion
	}
}
