/*
 * Interface for showing and hiding banner ads without naming a provider.
 */
namespace ZombieKiller
{
    public interface IBannerService
    {
        void ShowBanner(bool reCreateBanner, bool commingFromGame);
        void HideBanner();
    }
}
