/*
 * Manages the player's shop-item counts inside a shared CPlayerData and looks up item configs by
 * id. The constructor indexes the CZombieKiller config array into a dictionary. ResetGame seeds a
 * zero count for each config, and GetShopItemsFromString rebuilds counts from the saved string and
 * adds zero entries for configs the save lacks. Use, purchase and free grants all go through
 * UpdateShopItemCount, which adds to the count and clamps it at zero; each then logs an analytics
 * event with the current day.
 */
using EasyMobile;
using System;
using System.Collections.Generic;
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    public class CPlayerShopItemDataManager
    {
        private CPlayerData playerData;

        public Dictionary<EShopItemID, CConfigShopItemBase> configShopItemsDic = new Dictionary<EShopItemID, CConfigShopItemBase>();

        public CPlayerShopItemDataManager(CPlayerData pPlayerData)
        {
            this.playerData = pPlayerData;

            //Copy configs
            for (int i = 0; i < CSingleton<CZombieKiller>.Instance.configShopItems.Length; i++)
            {
                // Dictionary.Add throws on a repeated ShopItemID, so config ids must be unique.
                configShopItemsDic.Add(CSingleton<CZombieKiller>.Instance.configShopItems[i].ShopItemID, CSingleton<CZombieKiller>.Instance.configShopItems[i]);
            }
        }

        public void ResetGame()
        {
            for (int i = 0; i < CSingleton<CZombieKiller>.Instance.configShopItems.Length; i++)
            {
                // Add throws if an id is already present, so this expects an empty shopItems
                // dictionary.
                playerData.shopItems.Add(CSingleton<CZombieKiller>.Instance.configShopItems[i].ShopItemID, new CPlayerShopItemData(0));
            }
        }

        public CPlayerShopItemData GetPlayerShopItemData(EShopItemID pShopItemId)
        {
            if (playerData.shopItems.Count == 0 || !playerData.shopItems.ContainsKey(pShopItemId)) Debug.LogError("KeyNotFoundException ERROR - TODO:FIX " + playerData.shopItems);
            return playerData.shopItems[pShopItemId];
        }

        public CConfigShopItemBase GetShopItemConfig(EShopItemID pShopItemId)
        {           
            // Returns null, after logging, when the id has no config.
            configShopItemsDic.TryGetValue(pShopItemId, out CConfigShopItemBase item);
            if (item == null)Debug.LogError(pShopItemId + " has no config!" );
            return item;            
        }

        public CConfigShopItemBase GetRandomGiftConfig(bool pHasToBeAvailable = true)
        {
            List<CConfigShopItemBase> listOfConfigToChoose = new List<CConfigShopItemBase>();
            foreach (CConfigShopItemBase config in CSingleton<CZombieKiller>.Instance.configShopItems)
            {
                // Every config must be a CConfigConsumableShopItem; the explicit cast throws
                // InvalidCastException otherwise.
                CConfigConsumableShopItem configConsumable = (CConfigConsumableShopItem)config;
                if (configConsumable.numberInGiftPack > 0)
                {
                    // With pHasToBeAvailable false the IsAvailable check is skipped, so any item
                    // with a positive gift-pack number qualifies.
                    if (!pHasToBeAvailable || (pHasToBeAvailable && configConsumable.IsAvailable()))
                    {
                        listOfConfigToChoose.Add(config);
                    }                        
                }
            }
            if (listOfConfigToChoose.Count == 0)
            {
                Debug.LogError("No gifts are specified in configs!");
                return null;
            }

            // The int overload of Random.Range excludes the upper bound, so with three candidates
            // the index is 0, 1 or 2.
            int randShopIndex = UnityEngine.Random.Range(0, listOfConfigToChoose.Count);
            return listOfConfigToChoose[randShopIndex];
        }

        public void UseShopItem(EShopItemID pShopItemId)
        {
            // A data object with count -1 carries the decrement; UpdateShopItemCount reads only
            // its count.
            UpdateShopItemCount(pShopItemId, new CPlayerShopItemData(-1));
            CGoogleAnalyticsZK.Instance.LogUseShopItem(CZombieKiller.Instance.GetPlayerData().GetDay(), pShopItemId.ToString());
        }

        public void PurchaseShopItems(EShopItemID pShopItemId, int pNumberOfPurchasedItems)
        {
            UpdateShopItemCount(pShopItemId, new CPlayerShopItemData(pNumberOfPurchasedItems));
            CGoogleAnalyticsZK.Instance.LogPurchaseShopItem(CZombieKiller.Instance.GetPlayerData().GetDay(), pShopItemId.ToString());
        }

        public void GetFreeShopItems(EShopItemID pShopItemId, int pNumberOfFreeReceivedItems)
        {
            UpdateShopItemCount(pShopItemId, new CPlayerShopItemData(pNumberOfFreeReceivedItems));
            CGoogleAnalyticsZK.Instance.LogGetFreeShopItem(CZombieKiller.Instance.GetPlayerData().GetDay(), pShopItemId.ToString());
        }

        public void SetPlayerShopItemData(EShopItemID pShopItemId, CPlayerShopItemData pPlayerShopItemData)
        {
            // The indexer inserts the id if absent and otherwise replaces the stored object.
            playerData.shopItems[pShopItemId] = pPlayerShopItemData;
        }

        public Dictionary<EShopItemID, CPlayerShopItemData> GetShopItemsFromString(string pShopItemsString)
        {
            Dictionary<EShopItemID, CPlayerShopItemData> shopItems = new Dictionary<EShopItemID, CPlayerShopItemData>();

            string[] keyValue1 = pShopItemsString.Split(';');

            foreach (string line1 in keyValue1)
            {
                // Parsing stops at the first empty segment, e.g. "5:7;2:0;" yields ids 5 and 2
                // with counts 7 and 0.
                if (line1.Length == 0) break;

                string[] line2 = line1.Split(':');
                int shopItemIDInt = int.Parse(line2[0]);
                shopItems.Add((EShopItemID)shopItemIDInt, new CPlayerShopItemData(line2[1]));
            }

            CConfigShopItemBase[] configShopItems = CSingleton<CZombieKiller>.Instance.configShopItems;
            for (int i = 0; i < configShopItems.Length; i++)
            {
                // A configured id absent from the saved string gets a zero count, so every
                // configured id has an entry after loading.
                if(!shopItems.ContainsKey(configShopItems[i].ShopItemID))
                    shopItems.Add(configShopItems[i].ShopItemID, new CPlayerShopItemData(0));
            }

            return shopItems;
        }

        void UpdateShopItemCount(EShopItemID pShopItemId, CPlayerShopItemData pShopItemDataCountIncrement)
        {
            // A missing id is only logged; the indexer below then throws KeyNotFoundException.
            if (!playerData.shopItems.ContainsKey(pShopItemId)) Debug.LogError( pShopItemId + " item is missing!");
           
            playerData.shopItems[pShopItemId].count += pShopItemDataCountIncrement.count;

            // Counts do not stay negative: e.g. using an item at count 0 gives -1, which is logged
            // and reset to 0.
            if (playerData.shopItems[pShopItemId].count < 0)
            {
                Debug.LogError("not enough " + pShopItemId);
                playerData.shopItems[pShopItemId].count = 0;
            }
        }
    }
}
