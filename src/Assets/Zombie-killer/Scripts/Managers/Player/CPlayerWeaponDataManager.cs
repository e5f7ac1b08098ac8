/*
 * Manages per-weapon upgrade state inside a shared CPlayerData and turns it into prices and stat
 * values using the weapon configs. The constructor indexes the CZombieKiller weapon config array
 * by WeaponID. ResetGame seeds default data for each config, and GetWeaponsFromString rebuilds
 * weapons from the saved string and adds defaults for any configured weapon it lacks. Each stat
 * has a cost method and a value method that take the current level from the player data and the
 * base numbers from the config, and pass them to CConfigWeaponFormula.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SolvoTix;


namespace ZombieKiller
{
    public class CPlayerWeaponDataManager
    {
        private CPlayerData playerData;

        public Dictionary<EWeaponId, CConfigPlayerWeaponBase> configPlayerWeaponDic = new Dictionary<EWeaponId, CConfigPlayerWeaponBase>();

        public CPlayerWeaponDataManager(CPlayerData pPlayerData)
        {
            this.playerData = pPlayerData;

            //Copy configs
            for (int i = 0; i < CSingleton<CZombieKiller>.Instance.configPlayerWeapon.Length; i++)
            {
                // Add throws on a repeated WeaponID, so config ids must be unique.
                configPlayerWeaponDic.Add(CSingleton<CZombieKiller>.Instance.configPlayerWeapon[i].WeaponID, CSingleton<CZombieKiller>.Instance.configPlayerWeapon[i]);
            }         
        }

        public void ResetGame()
        {
            for (int i = 0; i < CSingleton<CZombieKiller>.Instance.configPlayerWeapon.Length; i++)
            {
                // New weapons start locked with every level at 1; Add throws if the id already
                // exists, so this expects an empty dictionary.
                playerData.weapons.Add(CSingleton<CZombieKiller>.Instance.configPlayerWeapon[i].WeaponID, new CPlayerWeaponData());
            }
        }

        public CPlayerWeaponData GetPlayerWeaponData(EWeaponId pWeaponId)
        {
            // The check only logs; a missing id still throws KeyNotFoundException at the indexer.
            if(playerData.weapons.Count == 0 || !playerData.weapons.ContainsKey(pWeaponId)) Debug.LogError("KeyNotFoundException ERROR - TODO:FIX");
            return playerData.weapons[pWeaponId];
        }

        public void SetPlayerWeaponData(EWeaponId pWeaponId, CPlayerWeaponData pWeaponData)
        {
            // Inserts or replaces the whole object, so later reads see the new instance.
            playerData.weapons[pWeaponId] = pWeaponData;
        }

        public Dictionary<EWeaponId, CPlayerWeaponData> GetWeaponsFromString(string pWeaponsString)
        {
            Dictionary<EWeaponId, CPlayerWeaponData> weapons = new Dictionary<EWeaponId, CPlayerWeaponData>();

            string[] keyValue1 = pWeaponsString.Split(';');

            foreach (string line1 in keyValue1)
            {
                // Stops at the first empty segment, e.g. "3:True,2,1,1,1;" yields one weapon with
                // id 3 before the trailing empty piece ends the loop.
                if (line1.Length == 0) break;
                                
                string[] line2 = line1.Split(':');
                int weaponIDInt = int.Parse(line2[0]);
                // The text after ':' goes whole to the CPlayerWeaponData string constructor, which
                // splits it on commas.
                weapons.Add((EWeaponId)weaponIDInt, new CPlayerWeaponData(line2[1]));              
            }

            CConfigPlayerWeaponBase[] configPlayerWeapons = CSingleton<CZombieKiller>.Instance.configPlayerWeapon;
            for (int i = 0; i < configPlayerWeapons.Length; i++)
            {
                // Configured weapons missing from the saved string get default data, so every
                // configured id has an entry after loading.
                if (!weapons.ContainsKey(configPlayerWeapons[i].WeaponID))
                    weapons.Add(configPlayerWeapons[i].WeaponID, new CPlayerWeaponData());
            }

            return weapons;
        }

        public int GetDamageWeaponLevelCost(EWeaponId pWeaponId)
        {
            // The config lookup throws KeyNotFoundException for an id with no config; other
            // non-projectile config types log and return -1 in place of a price.
            if (configPlayerWeaponDic[pWeaponId] is CConfigPlayerWeaponProjectile)
            {
                // The price comes from the damage base cost, the current damage level and the
                // config's nextLevelCost.
                return (CConfigWeaponFormula.GetValuePrice(((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).damageCost, GetPlayerWeaponData(pWeaponId).levelDamage,
                ((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).nextLevelCost));
            }
            else
            {
                CDebug.LogError("CZombieKiller -> GetDamageWeaponLevelCost() -> config is not CConfigPlayerWeaponProjectile");
                return -1;
            }
        }

        public float GetWeaponDamageForActualLevel(EWeaponId pWeaponId)
        {
            // The value comes from the base damage, its per-level addition and the current damage
            // level; non-projectile configs yield -1.
            if (configPlayerWeaponDic[pWeaponId] is CConfigPlayerWeaponProjectile)
            {
                return (CConfigWeaponFormula.GetValue(((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).damage, ((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).damageAdd,
                                                            GetPlayerWeaponData(pWeaponId).levelDamage));
            }
            else
            {
                CDebug.LogError("CZombieKiller -> GetDamageWeaponLevel() -> config is not CConfigPlayerWeaponProjectile");
                return -1f;
            }
        }

        public int GetAmmoWeaponLevelCost(EWeaponId pWeaponId)
        {
            if (configPlayerWeaponDic[pWeaponId] is CConfigPlayerWeaponProjectile)
            {
                // Ammo price from ammoCost, the ammo level and nextLevelCost.
                return (CConfigWeaponFormula.GetValuePrice(((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).ammoCost, GetPlayerWeaponData(pWeaponId).levelAmmo,
                                  ((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).nextLevelCost));
            }
            else
            {
                CDebug.LogError("CZombieKiller -> GetAmmoWeaponLevelCost() -> config is not CConfigPlayerWeaponProjectile");
                return -1;
            }
        }

        public int GetWeaponAmmoForActualLevel(EWeaponId pWeaponId)
        {
            if (configPlayerWeaponDic[pWeaponId] is CConfigPlayerWeaponProjectile)
            {
                // The formula result is cast to int, dropping any fraction, e.g. 12.8 becomes 12.
                return (int)(CConfigWeaponFormula.GetValue(((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).ammo, ((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).ammoAdd,
                                                            GetPlayerWeaponData(pWeaponId).levelAmmo));
            }
            else
            {
                CDebug.LogError("CZombieKiller -> GetAmmoWeaponLevel() -> config is not CConfigPlayerWeaponProjectile");
                return -1;
            }
        }
       
        public int GetSpreadWeaponLevelCost(EWeaponId pWeaponId)
        {
            if (configPlayerWeaponDic[pWeaponId] is CConfigPlayerWeaponProjectile)
            {
                // Same pattern as the damage cost, using spreadCost and the spread level.
                return (CConfigWeaponFormula.GetValuePrice(((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).spreadCost, GetPlayerWeaponData(pWeaponId).levelSpread,
                               ((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).nextLevelCost));
            }
            else
            {
                CDebug.LogError("CZombieKiller -> GetSpreadWeaponLevelCost() -> config is not CConfigPlayerWeaponProjectile");
                return -1;
            }
        }

        public float GetWeaponSpreadForActualLevel(EWeaponId pWeaponId)
        {
            if (configPlayerWeaponDic[pWeaponId] is CConfigPlayerWeaponProjectile)
            {
                // Spread value from the base spread, spreadAdd and the spread level; -1 for
                // non-projectile configs.
                return (CConfigWeaponFormula.GetValue(((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).spread, ((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).spreadAdd,
                                                            GetPlayerWeaponData(pWeaponId).levelSpread));
            }
            else
            {
                CDebug.LogError("CZombieKiller -> GetSpreadWeaponLevel() -> config is not CConfigPlayerWeaponProjectile");
                return -1f;
            }
        }
        
        /// <summary>
        /// These level getters go through GetPlayerWeaponData, so they log and then throw for an id
        /// the player data lacks.
        /// </summary>
        public int GetLevelOfSpread(EWeaponId pWeaponId)
        {
            return GetPlayerWeaponData(pWeaponId).levelSpread;
        }

        public int GetLevelOfAmmo(EWeaponId pWeaponId)
        {
            return GetPlayerWeaponData(pWeaponId).levelAmmo;
        }

        public int GetLevelOfReloading(EWeaponId pWeaponId)
        {
            return GetPlayerWeaponData(pWeaponId).levelReloading;
        }

        public int GetLevelOfDamage(EWeaponId pWeaponId)
        {
            return GetPlayerWeaponData(pWeaponId).levelDamage;
        }

        public int GetReloadingWeaponLevelCost(EWeaponId pWeaponId)
        {
            if (configPlayerWeaponDic[pWeaponId] is CConfigPlayerWeaponProjectile)
            {
                // Reloading price from reloadingCost, the reloading level and nextLevelCost; -1
                // for other config types.
                return (CConfigWeaponFormula.GetValuePrice(((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).reloadingCost, GetPlayerWeaponData(pWeaponId).levelReloading,
                                                    ((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).nextLevelCost));
            }
            else
            {
                CDebug.LogError("CZombieKiller -> GetReloadingWeaponLevelCost() -> config is not CConfigPlayerWeaponProjectile");
                return -1;
            }
        }

        public float GetWeaponReloadingForActualLevel(EWeaponId pWeaponId)
        {
            if (configPlayerWeaponDic[pWeaponId] is CConfigPlayerWeaponProjectile)
            {
                // Reloading value from the base reloading, reloadingAdd and the reloading level;
                // -1 for other config types.
                return (CConfigWeaponFormula.GetValue(((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).reloading, ((CConfigPlayerWeaponProjectile)configPlayerWeaponDic[pWeaponId]).reloadingAdd,
                                                           GetPlayerWeaponData(pWeaponId).levelReloading));
            }
            else
            {
                CDebug.LogError("CZombieKiller -> GetReloadingWeaponLevel() -> config is not CConfigPlayerWeaponProjectile");
                return -1f;
            }
        }       
    }
}
