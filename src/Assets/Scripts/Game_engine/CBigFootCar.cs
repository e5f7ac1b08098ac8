/*
 * Inherits all behaviour from CMutantStone and declares no members of its own.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	public class CBigFootCar : CMutantStone
	{
	}
}
