// Stand-in for UnityEngine.PostProcessing (Post Processing Stack v1): the behaviour and its profile, rendering nothing (src only imports the namespace).
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : ScriptableObject { }
    public class PostProcessingBehaviour : MonoBehaviour { public PostProcessingProfile profile; }
}
