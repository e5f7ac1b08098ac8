/*
 * Reads and updates the hint-group completion flags on the current player's data, fetching that
 * data from the CZombieKiller singleton on every call instead of holding a reference. It also
 * parses the flags back from their saved ';'-separated form and pads the result to eight entries.
 */
using UnityEngine;
using System.Collections.Generic;
using SolvoTix;

namespace ZombieKiller
{
    public class CPlayerHintDataManager
    {       

        public CPlayerHintDataManager()
        {               
          
        }
       
        CPlayerData playerData()
        {
            return CSingleton<CZombieKiller>.Instance.GetPlayerData();
        }

        public void ResetData()
        {
            // Appends eight false flags to whatever the list already holds, so it expects an empty
            // list.
            for (int i = 0; i < 8; i++)
            {
                playerData().hintGroupsComplete.Add(false);
            }
        }

        public bool GetHintGroupComplete(int pIndex)
        {
           // The check only logs; the indexer below still runs.
           if(playerData().hintGroupsComplete.Count ==0 || pIndex>= playerData().hintGroupsComplete.Count) Debug.LogError("KeyNotFoundException ERROR - TODO:FIX " + playerData().hintGroupsComplete.Count);
           return playerData().hintGroupsComplete[pIndex];
        }
       
        public void SetHintGroupComplete(int pIndex, bool pValue)
        {
            if (playerData().hintGroupsComplete.Count == 0 || pIndex >= playerData().hintGroupsComplete.Count) Debug.LogError("KeyNotFoundException ERROR - TODO:FIX " + playerData().hintGroupsComplete);
            playerData().hintGroupsComplete[pIndex] = pValue;
        }
        
        public List<bool> GetHintGroupsFromString(string pHintGroupsString)
        {
            List<bool> hintGroupsComplete = new List<bool>();

            string[] keyValue1 = pHintGroupsString.Split(';');
            foreach (string line1 in keyValue1)
            {
                // Stops at the first empty segment, which a trailing ';' produces.
                if (line1.Length == 0) break;

                hintGroupsComplete.Add(bool.Parse(line1));                
            }           

            // E.g. "True;False;" gives two parsed flags followed by six false ones; lists of eight
            // or more are kept whole.
            if (hintGroupsComplete.Count < 8)
            {
                while (hintGroupsComplete.Count < 8)
                {
                    hintGroupsComplete.Add(false);
                }
            }            

            return hintGroupsComplete;
        }       
    }
}
