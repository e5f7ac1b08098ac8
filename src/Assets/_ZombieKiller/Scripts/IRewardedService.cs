/*
 * Interface for rewarded video ads; each show request takes a RewardedVideoSource and returns a
 * bool.
 */
namespace ZombieKiller
{
    public enum RewardedVideoSource
    {
        None, GunSelectCoinsForVideo, DoubleCoinsVideo
    }

    public interface IRewardedService
    {
        void PrepareRewardedAd();
        bool IsRewardedVideoAvailable();
        bool ShowRewardedVideo(RewardedVideoSource source);
    }
}
