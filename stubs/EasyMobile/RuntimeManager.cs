// Stand-in for EasyMobile (SgLib Easy Mobile): RuntimeManager; no ad, purchase or service is ever available (src only imports the namespace).
namespace EasyMobile
{
    /// <summary>
    /// Empty here. The real RuntimeManager provides Init and IsInitialized.
    /// </summary>
    public static class RuntimeManager { }
}
