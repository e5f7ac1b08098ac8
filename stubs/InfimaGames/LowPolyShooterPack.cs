// Stand-in for InfimaGames.LowPolyShooterPack (Low Poly Shooter Pack): the character base class (src only imports the namespace).
using UnityEngine;

namespace InfimaGames.LowPolyShooterPack
{
    public abstract class CharacterBehaviour : MonoBehaviour { }
}
