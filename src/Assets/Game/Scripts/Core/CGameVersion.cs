using System;
using UnityEngine;

namespace ZombieKiller
{
    public class CGameVersion : MonoBehaviour
    {
        // An empty or unreadable minimal version counts as actual.
        public bool IsVersionActual(string pMinimalVersion)
        {
            Version minimal, current;
            if (!Version.TryParse(pMinimalVersion, out minimal) || !Version.TryParse(Application.version, out current))
                return true;
            return current >= minimal;
        }
    }
}
