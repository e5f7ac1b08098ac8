/*
 * Builds, once in Awake, two in-memory tables: per-map integer multipliers, and the ordered list
 * of playable levels. Each level pairs an enemy-wave config with a map, a level type and, where
 * set, a boss enemy type or a bonus weapon with its damage. Callers fetch a level by its
 * zero-based index through GetLevelInfo; GetMapInfoForCurrentMap uses the player data's level
 * number as that index. A separate tutorial level sits outside the list and is returned for any
 * in-range index while the game is in first-church tutorial mode. Nothing is added after Awake, so
 * lookups made before it find empty lists.
 */
using System.Collections.Generic;
using UnityEngine;

using SolvoTix;
namespace ZombieKiller{
	public class CLevelController : CExtendedMonoBehaviour{
		/// <summary>
		/// List position is the level index, so the order of the Add calls in Awake is the
		/// progression order; it holds 175 entries, entry 0 built from CConfigEnemyWave0 and entry
		/// 174 from CConfigEnemyWave174.
		/// </summary>
		private readonly List<CLevelInfo> levels = new List<CLevelInfo>();
		/// <summary>
		/// One entry per map, searched linearly by mapName; if a map were added twice, only the
		/// first entry would ever be found.
		/// </summary>
		private readonly List<CMapInfo> mapInfos = new List<CMapInfo>();

		/// <summary>
		/// Kept out of levels so it neither shifts any index nor counts toward GetLevelsCount.
		/// </summary>
		private CLevelInfo firstTutorialChurch;

		/// <summary>
		/// Only the order of the level calls matters here: inserting or removing one moves every
		/// later level to a new index, changing which level an existing player level number
		/// selects.
		/// </summary>
		private void Awake()
		{
			// The four numbers after the map are, in the order AddMapInfo takes them, the grenade,
			// sniper, melee-shop and barrel multipliers.
			AddMapInfo(EMap.Church, 1, 1, 1, 1);
			AddMapInfo(EMap.Hospital, 400, 200, 400, 400);
			AddMapInfo(EMap.Forest, 400, 200, 400, 400);
			AddMapInfo(EMap.PoliceStation, 1800, 900, 1800, 1800);
			AddMapInfo(EMap.Underground, 2400, 1200, 2400, 2400);
			AddMapInfo(EMap.UndegroundBasecamp2, 19000, 9500, 19000, 19000);
			AddMapInfo(EMap.UndegroundBasecamp, 19000, 9500, 19000, 19000);
			AddMapInfo(EMap.Street, 60000, 30000, 60000, 60000);
			AddMapInfo(EMap.Ship, 300000, 150000, 300000, 300000);
			// Motel and NuclearPowerPlant are the only maps whose melee-shop value differs from
			// their grenade value (1000000 against 2200000, and 3000000 against 6000000).
			AddMapInfo(EMap.Motel, 2200000, 1100000, 1000000, 2200000);
			AddMapInfo(EMap.NuclearPowerPlant, 6000000, 3000000, 3000000, 6000000);
			// Differs from the neutral 1,1,1,1 rows only in its barrel value.
			AddMapInfo(EMap.Debug, 1, 1, 1, 20000);
			AddMapInfo(EMap.DirtyRound, 1, 1, 1, 1);
			AddMapInfo(EMap.Tutorial, 1, 1, 1, 1);


			// Built directly rather than through AddLevel, so it is never appended to levels.
			firstTutorialChurch = new CLevelInfo(new CConfigEnemyWaveTutorial(), EMap.Tutorial, ELevelType.Tutorial);


			// Each map block is a run of Normal levels, usually followed by a Boss level carrying
			// its boss enemy type, then a Bonus level; every bonus level is played on DirtyRound
			// and names a weapon.
			AddLevel(EMap.Church, ELevelType.Normal, new CConfigEnemyWave0());
			AddLevel(EMap.Church, ELevelType.Normal, new CConfigEnemyWave1());
			AddLevel(EMap.Church, ELevelType.Normal, new CConfigEnemyWave2());
			AddLevel(EMap.Church, ELevelType.Normal, new CConfigEnemyWave3());
			AddLevel(EMap.Church, ELevelType.Normal, new CConfigEnemyWave4());
			AddLevel(EMap.Church, ELevelType.Normal, new CConfigEnemyWave5());
			AddLevel(EMap.Church, ELevelType.Normal, new CConfigEnemyWave6());
			AddLevel(EMap.Church, ELevelType.Normal, new CConfigEnemyWave7());
			AddLevel(EMap.Church, ELevelType.Normal, new CConfigEnemyWave8());
			// AddLevelBoss sets only bossType, so weaponId stays None and weaponDamage stays -1.
			AddLevelBoss(EMap.Church, ELevelType.Boss, new CConfigEnemyWave9(), EEnemyType.BossPriest);
			// Bonus levels from wave 10 through wave 60 pass no damage, so their weaponDamage is
			// the default -1; from wave 70 on, an explicit value is given.
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave10(), EWeaponId.Knife);
                
			AddLevel(EMap.Hospital, ELevelType.Normal, new CConfigEnemyWave11());
			AddLevel(EMap.Hospital, ELevelType.Normal, new CConfigEnemyWave12());
			AddLevel(EMap.Hospital, ELevelType.Normal, new CConfigEnemyWave13());
			AddLevel(EMap.Hospital, ELevelType.Normal, new CConfigEnemyWave14());
			AddLevel(EMap.Hospital, ELevelType.Normal, new CConfigEnemyWave15());
			AddLevel(EMap.Hospital, ELevelType.Normal, new CConfigEnemyWave16());
			AddLevel(EMap.Hospital, ELevelType.Normal, new CConfigEnemyWave17());
			AddLevel(EMap.Hospital, ELevelType.Normal, new CConfigEnemyWave18());
			AddLevelBoss(EMap.Hospital, ELevelType.Boss, new CConfigEnemyWave19(), EEnemyType.BossDoubleDoctor);
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave20(), EWeaponId.Pitchfork);
                
			AddLevel(EMap.Forest, ELevelType.Normal, new CConfigEnemyWave21());
			AddLevel(EMap.Forest, ELevelType.Normal, new CConfigEnemyWave22());
			AddLevel(EMap.Forest, ELevelType.Normal, new CConfigEnemyWave23());
			AddLevel(EMap.Forest, ELevelType.Normal, new CConfigEnemyWave24());
			AddLevel(EMap.Forest, ELevelType.Normal, new CConfigEnemyWave25());
			AddLevel(EMap.Forest, ELevelType.Normal, new CConfigEnemyWave26());
			AddLevel(EMap.Forest, ELevelType.Normal, new CConfigEnemyWave27());
			AddLevel(EMap.Forest, ELevelType.Normal, new CConfigEnemyWave28());
			AddLevelBoss(EMap.Forest, ELevelType.Boss, new CConfigEnemyWave29(), EEnemyType.BossBat);
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave30(), EWeaponId.Axe);
                
			AddLevel(EMap.PoliceStation, ELevelType.Normal, new CConfigEnemyWave31());
			AddLevel(EMap.PoliceStation, ELevelType.Normal, new CConfigEnemyWave32());
			AddLevel(EMap.PoliceStation, ELevelType.Normal, new CConfigEnemyWave33());
			AddLevel(EMap.PoliceStation, ELevelType.Normal, new CConfigEnemyWave34());
			AddLevel(EMap.PoliceStation, ELevelType.Normal, new CConfigEnemyWave35());
			AddLevel(EMap.PoliceStation, ELevelType.Normal, new CConfigEnemyWave36());
			AddLevel(EMap.PoliceStation, ELevelType.Normal, new CConfigEnemyWave37());
			AddLevel(EMap.PoliceStation, ELevelType.Normal, new CConfigEnemyWave38());
			AddLevelBoss(EMap.PoliceStation, ELevelType.Boss, new CConfigEnemyWave39(), EEnemyType.BossMutant);
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave40(), EWeaponId.Sledgehammer);
                
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave41());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave42());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave43());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave44());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave45());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave46());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave47());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave48());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave49());
			// Index 50: this first Underground run has no boss before its bonus; the Underground
			// boss comes after the second run, at index 59.
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave50(), EWeaponId.Hammer);
                
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave51());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave52());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave53());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave54());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave55());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave56());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave57());
			AddLevel(EMap.Underground, ELevelType.Normal, new CConfigEnemyWave58());
			AddLevelBoss(EMap.Underground, ELevelType.Boss, new CConfigEnemyWave59(), EEnemyType.BossBigRat);
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave60(), EWeaponId.Wrench);
                
			// UndegroundBasecamp2 levels (61 to 69) come before UndegroundBasecamp levels (71 to
			// 79); the order of levels does not depend on the order of the AddMapInfo calls.
			AddLevel(EMap.UndegroundBasecamp2, ELevelType.Normal, new CConfigEnemyWave61());
			AddLevel(EMap.UndegroundBasecamp2, ELevelType.Normal, new CConfigEnemyWave62());
			AddLevel(EMap.UndegroundBasecamp2, ELevelType.Normal, new CConfigEnemyWave63());
			AddLevel(EMap.UndegroundBasecamp2, ELevelType.Normal, new CConfigEnemyWave64());
			AddLevel(EMap.UndegroundBasecamp2, ELevelType.Normal, new CConfigEnemyWave65());
			AddLevel(EMap.UndegroundBasecamp2, ELevelType.Normal, new CConfigEnemyWave66());
			AddLevel(EMap.UndegroundBasecamp2, ELevelType.Normal, new CConfigEnemyWave67());
			AddLevel(EMap.UndegroundBasecamp2, ELevelType.Normal, new CConfigEnemyWave68());
			AddLevel(EMap.UndegroundBasecamp2, ELevelType.Normal, new CConfigEnemyWave69());
			// First bonus with an explicit damage, 6000; every later explicit value is larger, up
			// to 1000000 at index 164.
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave70(), EWeaponId.Knife, 6000);
                
			AddLevel(EMap.UndegroundBasecamp, ELevelType.Normal, new CConfigEnemyWave71());
			AddLevel(EMap.UndegroundBasecamp, ELevelType.Normal, new CConfigEnemyWave72());
			AddLevel(EMap.UndegroundBasecamp, ELevelType.Normal, new CConfigEnemyWave73());
			AddLevel(EMap.UndegroundBasecamp, ELevelType.Normal, new CConfigEnemyWave74());
			AddLevel(EMap.UndegroundBasecamp, ELevelType.Normal, new CConfigEnemyWave75());
			AddLevel(EMap.UndegroundBasecamp, ELevelType.Normal, new CConfigEnemyWave76());
			AddLevel(EMap.UndegroundBasecamp, ELevelType.Normal, new CConfigEnemyWave77());
			AddLevel(EMap.UndegroundBasecamp, ELevelType.Normal, new CConfigEnemyWave78());
			AddLevelBoss(EMap.UndegroundBasecamp, ELevelType.Boss, new CConfigEnemyWave79(), EEnemyType.BossSpider);
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave80(), EWeaponId.Pitchfork, 3000);
                
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave81());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave82());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave83());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave84());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave85());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave86());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave87());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave88());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave89());
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave90(), EWeaponId.Axe, 25000);
                
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave91());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave92());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave93());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave94());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave95());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave96());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave97());
			AddLevel(EMap.Street, ELevelType.Normal, new CConfigEnemyWave98());
			AddLevelBoss(EMap.Street, ELevelType.Boss, new CConfigEnemyWave99(), EEnemyType.BossBigFoot);
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave100(), EWeaponId.Sledgehammer, 25000);
                
			// Ship, Motel and NuclearPowerPlant open with 13 Normal levels before their first
			// bonus, against 8 or 9 Normal levels per run on the earlier maps.
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave101());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave102());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave103());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave104());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave105());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave106());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave107());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave108());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave109());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave110());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave111());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave112());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave113());
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave114(), EWeaponId.Hammer, 25000);
                
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave115());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave116());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave117());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave118());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave119());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave120());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave121());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave122());
			AddLevel(EMap.Ship, ELevelType.Normal, new CConfigEnemyWave123());
			AddLevelBoss(EMap.Ship, ELevelType.Boss, new CConfigEnemyWave124(), EEnemyType.BossWorm);
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave125(), EWeaponId.Wrench, 200000);
                
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave126());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave127());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave128());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave129());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave130());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave131());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave132());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave133());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave134());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave135());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave136());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave137());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave138());
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave139(), EWeaponId.Knife, 300000);
                
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave140());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave141());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave142());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave143());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave144());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave145());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave146());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave147());
			AddLevel(EMap.Motel, ELevelType.Normal, new CConfigEnemyWave148());
			AddLevelBoss(EMap.Motel, ELevelType.Boss, new CConfigEnemyWave149(), EEnemyType.BossButcher);
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave150(), EWeaponId.Pitchfork, 200000);
                
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave151());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave152());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave153());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave154());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave155());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave156());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave157());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave158());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave159());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave160());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave161());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave162());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave163());
			AddLevelBonus(EMap.DirtyRound, ELevelType.Bonus, new CConfigEnemyWave164(), EWeaponId.Axe, 1000000);
                
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave165());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave166());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave167());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave168());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave169());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave170());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave171());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave172());
			AddLevel(EMap.NuclearPowerPlant, ELevelType.Normal, new CConfigEnemyWave173());
			// Last entry, index 174; unlike every other boss level, no bonus level follows it.
			AddLevelBoss(EMap.NuclearPowerPlant, ELevelType.Boss, new CConfigEnemyWave174(), EEnemyType.Boss4Hands);
		}

		/// <summary>
		/// Returns the level at zero-based index pLevel, or null past the end. With 175 levels,
		/// pLevel 174 passes because 175 &gt; 175 is false, while pLevel 175 gives 176 &gt; 175 and
		/// returns null.
		/// </summary>
		public CLevelInfo GetLevelInfo(int pLevel)
		{
			// Runs before the tutorial check, so even in tutorial mode an out-of-range index
			// returns null rather than the tutorial level.
			if(pLevel + 1 > levels.Count)
				return null;

			// In FirstChurchTutorial mode every in-range index maps to the same tutorial level
			// object.
			if(CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial){
				return firstTutorialChurch;
			}

			return levels[pLevel];
		}

		/// <summary>
		/// Scans in insertion order and returns the first CMapInfo whose mapName matches; if none
		/// does, it logs an error and returns null, so callers have to handle null.
		/// </summary>
		public CMapInfo GetMapInfo(EMap pMap)
		{
			for(int i = 0; i < mapInfos.Count; i++)
			{
				if(mapInfos[i].mapName == pMap)
					return mapInfos[i];
			}

            Debug.LogError("CLevelController -> GetMapInfo(EMap pMap) -> Maps info not found . No map with EMap id.");
			return null;
		}

        /// <summary>
        /// Resolves the map of the player's current level through GetLevelInfo, which gives the
        /// Tutorial map in tutorial mode, and returns its multipliers; unlike GetMapInfo it never
        /// returns null, falling back to a new all-1 CMapInfo.
        /// </summary>
        public CMapInfo GetMapInfoForCurrentMap()
        {
            for (int i = 0; i < mapInfos.Count; i++)
            {
                // The level lookup repeats on each iteration and needs the player data's level to
                // be a valid index, because the mapName of its result is read directly.
                if (mapInfos[i].mapName == GetLevelInfo(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel()).mapName)
                    return mapInfos[i];
            }

            Debug.Log("CLevelController -> GetMapInfoForCurrentMap(EMap pMap) -> Maps info not found . -> Returning default multipliers");
            // The fallback is not added to mapInfos, so each call that reaches here allocates a
            // new object; it has the same valid-index requirement as the loop.
            return new CMapInfo(GetLevelInfo(CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel()).mapName, 1,1,1,1);
        }


		/// <summary>
		/// Counts only the indexed levels; the tutorial level is not included.
		/// </summary>
		public int GetLevelsCount()
		{
			return levels.Count;
		}

		/// <summary>
		/// Leaves weaponId None, weaponDamage -1 and bossType None, taken from CLevelInfo's
		/// defaults.
		/// </summary>
		private void AddLevel(EMap pMap, ELevelType pLevelType, CConfigEnemyWave pConfig)
		{
			CLevelInfo info = new CLevelInfo(pConfig, pMap, pLevelType);
			levels.Add(info);
		}

		/// <summary>
		/// The named argument puts pEnemyType into pBossType and skips the weapon parameters, which
		/// keep their defaults.
		/// </summary>
		private void AddLevelBoss(EMap pMap, ELevelType pLevelType, CConfigEnemyWave pConfig, EEnemyType pEnemyType)
		{
			CLevelInfo info = new CLevelInfo(pConfig, pMap, pLevelType, pBossType: pEnemyType);
			levels.Add(info);
		}

		/// <summary>
		/// pLevelType is passed through unchanged; every call in Awake passes Bonus.
		/// </summary>
		private void AddLevelBonus(EMap pMap, ELevelType pLevelType, CConfigEnemyWave pConfig, EWeaponId pWeaponId = EWeaponId.None, int pDamage = -1)
		{
			CLevelInfo info = new CLevelInfo(pConfig, pMap, pLevelType, pWeaponId, pDamage);
			levels.Add(info);
		}

		/// <summary>
		/// The argument order must match CMapInfo's constructor: grenade, sniper, melee-shop,
		/// barrel.
		/// </summary>
		private void AddMapInfo(EMap pMapName, int pGrenadeDamageMultiplier, int pSniperDamageMultiplier, int pMeleeShopDamageMultiplier, int pBarrelDamageMultiplier){
			CMapInfo info = new CMapInfo(pMapName, pGrenadeDamageMultiplier, pSniperDamageMultiplier, pMeleeShopDamageMultiplier, pBarrelDamageMultiplier);
			mapInfos.Add(info);
		}
	}

	/// <summary>
	/// Per-map set of integer multipliers keyed by mapName. GetMapInfo returns the stored instance,
	/// so changing a field on it changes the value every later caller sees for that map.
	/// </summary>
	public class CMapInfo
	{
		public EMap mapName;
		public int grenadeDamageMultiplier;
		public int sniperDamageMultiplier;
		public int meleeShopDamageMultiplier;
		public int barrelDamageMultiplier;

		public CMapInfo( EMap pMapName, int pGrenadeDamageMultiplier, int pSniperDamageMultiplier, int pMeleeShopDamageMultiplier, int pBarrelDamageMultiplier)
		{
			mapName = pMapName;
			grenadeDamageMultiplier = pGrenadeDamageMultiplier;
			sniperDamageMultiplier = pSniperDamageMultiplier;
			meleeShopDamageMultiplier = pMeleeShopDamageMultiplier;
			barrelDamageMultiplier = pBarrelDamageMultiplier;
		}
	}

	/// <summary>
	/// One level's description: the enemy-wave config, the map, the type and, for boss or bonus
	/// levels, the boss enemy type or the weapon and its damage. GetLevelInfo returns the stored
	/// instance, so edits to its fields persist.
	/// </summary>
	public class CLevelInfo
	{
		public EMap mapName;
		public CConfigEnemyWave configLevel;
		public ELevelType levelType;
		public EWeaponId weaponId;
		public int weaponDamage;
		public EEnemyType bossType;

		/// <summary>
		/// The defaults None, -1 and None stand for an absent weapon, damage and boss on levels
		/// that do not set them.
		/// </summary>
		public CLevelInfo( CConfigEnemyWave pConfigLevel, EMap pMapName, ELevelType pLevelType, EWeaponId pWeaponId = EWeaponId.None, int pWeaponDamage = -1, EEnemyType pBossType = EEnemyType.None)
		{
			configLevel = pConfigLevel;
			mapName = pMapName;
			levelType = pLevelType;
			weaponId = pWeaponId;
			weaponDamage = pWeaponDamage;
			bossType = pBossType;
		}
	}
}
