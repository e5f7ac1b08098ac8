// Stand-in for UnityStandardAssets.ImageEffects (Unity Standard Assets): the image-effect components src switches on and off, rendering nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : MonoBehaviour { }
    public class VignetteAndChromaticAberration : MonoBehaviour { }
    public class BloomOptimized : MonoBehaviour { }
}
