using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	/// <summary>
	/// Cesta, na které je definováno více CWalkPointů.
	/// Každý Walked Point má jen jeden (nepovinný) next.
	/// </summary>
	public class CWalkPath : CExtendedMonoBehaviour
	{
		/// <summary>
		/// Points on this path; each CWalkPoint links to at most one next point.
		/// </summary>
		[SerializeField]
		public List<CWalkPoint> walkPoints = new List<CWalkPoint>();
	}
}
