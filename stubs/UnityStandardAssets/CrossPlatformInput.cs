// Stand-in for UnityStandardAssets.CrossPlatformInput (Unity Standard Assets): CrossPlatformInputManager reading the stand-in Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Input.GetAxis(name);
        public static float GetAxisRaw(string name) => Input.GetAxisRaw(name);
    }
}
