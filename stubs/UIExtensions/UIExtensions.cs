// Stand-in for UnityEngine.UI.Extensions (Unity UI Extensions): UIParticleSystem, drawing nothing (src only imports the namespace).
namespace UnityEngine.UI.Extensions
{
    public class UIParticleSystem : MaskableGraphic { }
}
