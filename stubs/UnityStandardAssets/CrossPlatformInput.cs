// Stand-in for UnityStandardAssets.CrossPlatformInput (Unity Standard Assets): CrossPlatformInputManager (src only imports the namespace).
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager { }
}
