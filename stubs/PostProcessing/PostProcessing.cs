// Stand-in for UnityEngine.PostProcessing (Post Processing Stack v1): the behaviour, rendering nothing (src only imports the namespace).
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour { }
}
