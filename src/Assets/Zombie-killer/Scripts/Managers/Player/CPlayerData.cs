/*
 * Holds one player's saved progress: level, coins, per-weapon and per-shop-item state, a
 * testing-dimension value and hint-group flags. WriteToBinaryWriter writes these as a sequence of
 * BinaryWriter values, turning each collection into a ';'-separated string built from its items'
 * ToString output. Gameplay reads the level through GetLevel, where a debug config value can
 * override the saved one.
 */
using EasyMobile;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;
using SolvoTix;

namespace ZombieKiller
{
    [Serializable]
    public class CPlayerData
    {
        public static string saveVersion = "2.9"; // UPDATE THIS NUMBER FOR EACH SAVE VERSION CHANGE!!!
        public ObscuredInt level = 0;
        public ObscuredInt coins = 0;
        public Dictionary<EWeaponId, CPlayerWeaponData> weapons = new Dictionary<EWeaponId, CPlayerWeaponData>();
        public Dictionary<EShopItemID, CPlayerShopItemData> shopItems = new Dictionary<EShopItemID, CPlayerShopItemData>();

        public EGameTestingDimension gameTestingDimension;

        public List<bool> hintGroupsComplete = new List<bool>();

        public CPlayerData()
        {
            
        }

        public int GetLevel()
        {
            // A debug level of 0 or more, or exactly -2, overrides the saved level; any other
            // value, such as -1, falls back to the stored level.
            if (CScriptableSingleton<CConfigDebug>.Instance.level >= 0 || CScriptableSingleton<CConfigDebug>.Instance.level == -2) return CScriptableSingleton<CConfigDebug>.Instance.level;

            return level;
        }

        public int GetDay()
        {
            // Days are numbered from 1, so level 0 is day 1.
            return GetLevel() + 1;
        }

        public void LevelIncrement()
        {
            level += 1;
        }

        public void LevelDecrement()
        {
            level -= 1;
        }

        public override string ToString()
        {
            string text = "saveVersion: " + saveVersion + "\n";
            text += "level: " + level + "\n";
            text += "coins: " + coins + "\n";
            text += "gameTestingDimension: " + gameTestingDimension + "\n";
            return text;
        }

        public void WriteToBinaryWriter(BinaryWriter bw)
        {
            // The write order defines the file layout: version string, level, coins, weapon
            // string, testing dimension as int, shop-item string, hint string.
            bw.Write(saveVersion);

            bw.Write((int)level);
            bw.Write((int)coins);
            bw.Write(GetWeaponsString());
            bw.Write((int)gameTestingDimension);
            bw.Write(GetShopItemsString());
            bw.Write(GetHintGroupsCompleteString());
        }

        public string GetWeaponsString()
        {
            string text = string.Empty;

            foreach (KeyValuePair<EWeaponId, CPlayerWeaponData> pair in weapons)
            {
                // Each weapon becomes "id:fields;", e.g. id 3, unlocked, with damage level 2 gives
                // "3:True,2,1,1,1;".
                text += ((int)pair.Key) + ":" + pair.Value + ";";
            }

            return text;
        }

        public string GetShopItemsString()
        {
            string text = string.Empty;

            foreach (KeyValuePair<EShopItemID, CPlayerShopItemData> pair in shopItems)
            {
                // Same "id:value;" pattern, with only the count as value, e.g. "5:7;".
                text += ((int)pair.Key) + ":" + pair.Value + ";";
            }
            return text;
        }

        public string GetHintGroupsCompleteString()
        {
            string text = string.Empty;
            
            foreach (bool pair in hintGroupsComplete)
            {
                // Flags are written as True or False with a ';' after each, e.g. "True;False;".
                text += (pair) + ";";
            }            
            return text;
        }           
    }
}
