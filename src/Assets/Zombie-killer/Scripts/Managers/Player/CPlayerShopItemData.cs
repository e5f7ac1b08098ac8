/*
 * Stores how many of one shop item the player owns, saved as the plain count text; the string
 * constructor reads only the first comma-separated field, so "7" round-trips to 7.
 */
using System;
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    [Serializable]
    public class CPlayerShopItemData
    {       
        public int count;

        public CPlayerShopItemData(int pCount = 0)
        {
            this.count = pCount;
        }

        public CPlayerShopItemData(string pItemDataString)
        {
            string[] words = pItemDataString.Split(',');

            count = int.Parse(words[0]);
        }

        public override string ToString()
        {
            string text = string.Empty;
            text += count;
            return text;
        }
    }
}
