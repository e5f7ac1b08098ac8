using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	/// <summary>
	/// Its only member, GoToNextGame, has an empty body.
	/// </summary>
	public class CMapSpawnerManager : CExtendedMonoBehaviour
	{
		/// <summary>
		/// Metoda vyvolaná v GameSettings okně při smrti hráče.
		/// </summary>
		public void GoToNextGame()
		{
		}
	}
}
