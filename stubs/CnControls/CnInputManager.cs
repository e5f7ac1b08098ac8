// Stand-in for CnControls (CN Controls touch input): CnInputManager reading the stand-in Input (src only imports the namespace).
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        /// <summary>
        /// Reads Input.GetAxis only. Unlike CnControls, on-screen control axes are never consulted.
        /// </summary>
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
    }
}
