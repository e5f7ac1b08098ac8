/*
 * Declares an empty component with no fields or methods beyond its base class.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CConfigTalkIntro : CExtendedMonoBehaviour {




    }
}
