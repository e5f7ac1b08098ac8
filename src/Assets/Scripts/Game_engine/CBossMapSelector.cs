using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	/// <summary>
	/// Bude deaktivovat 
	/// </summary>
	public class CBossMapSelector : CExtendedMonoBehaviour
	{
		[Tooltip("Pokud je boss round, tenhle GO se deaktivuje")]
		[SerializeField]
		private GameObject noBossGameObject;

		[SerializeField]
		[Tooltip("Pokud je boss round, tenhle GO se aktivuje")]
		private GameObject bossGameObject;

		/// <summary>
		/// Nastaví mapu dle výsledku. K mapám byly přidány:
		/// GameObject noBossGameObject
		/// GameObject bossGameObject
		/// Defaultní systém kontroluje navíc i boss podmínky, ale kvůli tomu, že na jedné mapě je a není boss, to neplatí.
		/// 
		/// </summary>
		void Awake()
		{
			// Runs in Awake, so the player data and level controller singletons must already exist
			// when the map loads.
			int level = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel();
			CLevelInfo levelInfo = CSingleton<CGameController>.Instance.levelController.GetLevelInfo(level);
			bool bossRound = false;

			// Only ELevelType.Boss counts as a boss round. After Awake exactly one of the two
			// objects is active, and both must be assigned.
			if(levelInfo.levelType == ELevelType.Boss)
				bossRound = true;



			// v případě že se jedná o boss rundu, ukážu boss scénu
			bossGameObject.SetActive(bossRound);

			// v případě že se nejedná o boss rundu, ukážu ne-boss scénu
			noBossGameObject.SetActive(!bossRound);
		}
	}
}
