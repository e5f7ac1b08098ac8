// Stand-in for UnityEngine.Rendering (ShadowCastingMode) and UnityEngine.Assertions.Assert (Unity engine): src only imports the namespaces.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { }
}

namespace UnityEngine.Assertions
{
    public static class Assert { }
}
