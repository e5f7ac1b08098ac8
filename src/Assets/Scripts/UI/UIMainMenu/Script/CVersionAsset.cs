/*
 * Holds a version string set in the inspector; CScriptableSingleton loads it as the VersionAsset
 * resource.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    [CAssetPath("VersionAsset")]
    public class CVersionAsset : CScriptableSingleton<CVersionAsset>
    {
        [SerializeField]
        private string version;

        public string GetVersion()
        {
            return version;
        }
    }
}
