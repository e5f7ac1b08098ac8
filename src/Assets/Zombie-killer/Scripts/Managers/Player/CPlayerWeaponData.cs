/*
 * Holds one weapon's unlock flag and four upgrade levels, which start at 1; ToString joins them
 * with commas in the order the string constructor reads back, e.g. "True,3,1,2,1".
 */
using System;
using UnityEngine;


namespace ZombieKiller
{
    [Serializable]
    public class CPlayerWeaponData
    {
        public bool unlocked = false;
        public int levelDamage = 1;
        public int levelAmmo = 1;
        public int levelSpread = 1;
        public int levelReloading = 1;

        public CPlayerWeaponData()
        {

        }

        public CPlayerWeaponData(string pWeaponDataString)
        {
            // Needs at least five fields in ToString's order; fewer make the indexing below throw.
            string[] words = pWeaponDataString.Split(',');

            unlocked = bool.Parse(words[0]);
            levelDamage = int.Parse(words[1]);
            levelAmmo = int.Parse(words[2]);
            levelSpread = int.Parse(words[3]);
            levelReloading = int.Parse(words[4]);
        }

        public override string ToString()
        {
            string text = string.Empty;
            text += unlocked + ",";
            text += levelDamage + ",";
            text += levelAmmo + ",";
            text += levelSpread + ",";
            text += levelReloading;

            return text;
        }
    }
}
