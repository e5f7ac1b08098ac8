/*
 * Interface for interstitial ads; the IEnumerator return value lets a Unity coroutine yield on it.
 */
using System.Collections;

namespace ZombieKiller
{
    public interface IInterstitialService
    {
        void ShowInterestitialAd();
        IEnumerator WaitForInterstitialToClose();
    }
}
