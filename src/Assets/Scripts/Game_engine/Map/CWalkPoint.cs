/*
 * A point in a walk route with an optional link to the next point; ToString prints its position
 * and that link.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	public class CWalkPoint : CExtendedMonoBehaviour
	{
		[Tooltip("Nepovinné. WalkPoint, který musí enemák navštívit po překonání tohoto.")]
		[SerializeField]
		public CWalkPoint nextWalkPoint;

		public override string ToString()
		{
			string info = "CWalkPoint: ";
			info += this.transform.position + " | Next: " + nextWalkPoint;
			return info;
		}
	}
}
