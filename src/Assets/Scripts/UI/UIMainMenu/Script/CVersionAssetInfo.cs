/*
 * Writes the version string from CVersionAsset into the label during Awake, before any Start runs.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CVersionAssetInfo : CExtendedMonoBehaviour
    {
        [Tooltip("")]
        [SerializeField]
        private Text versionInfo;

        private void Awake()
        {
            versionInfo.text = CScriptableSingleton<CVersionAsset>.Instance.GetVersion();
        }
    }
}
