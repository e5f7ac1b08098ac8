/*
 * Builds and manages the scrollable list of shop tiles. Init runs once the player reaches the day
 * configured for the shop button: it creates the gift tile first and then one tile per configured
 * shop item. AddItem instantiates the prefab, registers the tile in shopItems and configures it.
 * Lookups by item id and gift flag go through GetItemIndex, which other classes also use to find
 * the gift tile. Opening the menu refreshes every tile and may start the gift hint, which points
 * at the gift tile's button.
 */
using System;
using System.Collections.Generic;
using SolvoTix;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using ZombieKiller;
using Random = UnityEngine.Random;

namespace ZombieKiller
{
    public class CShopMenu : CMenuBaseZK
    {
        [SerializeField] private Transform shopItemsHolder;
        [SerializeField] private HorizontalLayoutGroup horizontalLayout;
        [SerializeField] private ScrollRect scrollRect;
        [SerializeField] private GameObject shopItemPrefab;
        [SerializeField] private RectTransform contentHolder;
        [SerializeField] private Scrollbar scrollBar;
        /// <summary>
        /// Tiles in the order AddItem created them; GetItemIndex searches this list from the start.
        /// </summary>
        [SerializeField, CanBeNull] private List<CShopItem> shopItems;

        [SerializeField] public Sprite normalBackground;
        [SerializeField] public Sprite giftBackground;

        
        private const int ITEM_WIDTH = 350;
        private const int ITEMS_SPACING = 10;

       
        /// <summary>
        /// Captured in Init before any tile is added.
        /// </summary>
        private float origContentXPosition;
        /// <summary>
        /// Used only to give each instantiated tile a distinct name, such as shopItem_0 and then
        /// shopItem_1.
        /// </summary>
        private int shopItemIndex = 0;

        [SerializeField]
        private GameObject hintButtonAndArrow;

        [SerializeField] public CShopMenuButton shopMenuButton;

        private bool isInited;

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        /// <summary>
        /// Both calls work on the tiles in shopItems, which Init creates.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            RefreshAllItems();
            TryShowHint();
        }

        /// <summary>
        /// Returns at once if the list is already built. It also returns without setting isInited
        /// while the player day is below the configured threshold, so a later call made after
        /// enough days still builds the list.
        /// </summary>
        public void Init()
        {
            if (isInited)
            {
                return;
            }

            if (CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay() < CScriptableSingleton<CConfigGame>.Instance.GetDaySinceShopButtonVisible())
            {
                return;
            }
            isInited = true;

            origContentXPosition = contentHolder.anchoredPosition.x;
            AddGiftItem(); //add gift first so on scrollview building works correctly

            foreach (CConfigShopItemBase itemConfig in CSingleton<CZombieKiller>.Instance.configShopItems)
            {
                AddItem(itemConfig);
            }
        }

        private void AddGiftItem()
        {
            int lastGift = CSingleton<CZombieKiller>.Instance.settings.LastGift;

            // A stored value of 0 means no gift has been recorded yet (CShopItem writes the item
            // id), so a random gift config is picked; otherwise the stored id is cast back to
            // EShopItemID.
            if (lastGift == 0)
            {
                //random
                AddItem(CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetRandomGiftConfig(true), true);
            }
            else
            {
                AddItem(CSingleton<CZombieKiller>.Instance.ShopItemDataManager
                    .GetShopItemConfig((EShopItemID) lastGift), true);
            }
        }

        #region PUBLIC_METHODS

        public CShopItem GetShopItemFromList(int pItemIndex)
        {
            return shopItems[pItemIndex];
        }

        public CShopItem GetShopItemFromList(EShopItemID pItemId, bool pIsGift)
        {
            return shopItems[GetItemIndex(pItemId, pIsGift)];
        }

        /// <summary>
        /// Returns the first tile whose gift flag matches and whose id matches, where
        /// EShopItemID.None matches any id; GetItemIndex(None, true), for example, finds the first
        /// gift tile. If nothing matches, it logs the problem and returns 0.
        /// </summary>
        public int GetItemIndex(EShopItemID pItemId, bool pIsGift)
        {
            for (int i = 0; i < shopItems.Count; i++)
            {
                if (pItemId == EShopItemID.None || shopItems[i].itemId == pItemId)
                {
                    if (shopItems[i].isGift == pIsGift)
                    {
                        return i;
                    }
                }
            }

            Debug.LogError(pItemId + " item is not in shopItems list!");
            return 0;
        }

        /// <summary>
        /// The canvas is updated so the scrollbar reflects the current layout, and any earlier
        /// tween on this object is cancelled before the scrollbar is tweened from its current value
        /// to 0 over one second.
        /// </summary>
        public void ScrollToFirstItem()
        {
            Canvas.ForceUpdateCanvases();
            LeanTween.cancel(gameObject);
            LeanTween.value(this.gameObject, scrollBar.value, 0, 1).setOnUpdate((float val) => { scrollBar.value = val; });
        }

        #endregion

        #region BUTTONS

        public void button_BackToGunSelect()
        {
            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu(5, true, true);
        }

        #endregion

        public void RefreshAllItems()
        {
            foreach (CShopItem shopItem in shopItems)
            {
                shopItem.RefreshItem();
            }
        }

        public void AddItem(CConfigShopItemBase pItemConfig, bool pIsGift = false)
        {
            // Non-gift configs are read as consumable configs, and a numberToBuy below 1 means no
            // tile is created for the item.
            if (!pIsGift && ((CConfigConsumableShopItem) pItemConfig).numberToBuy < 1)
            {
                return;
            }

            GameObject shopItemGO = Instantiate(shopItemPrefab, shopItemsHolder);
            // An inactive prefab lets SetItemValues configure the tile before it is activated at
            // the end of this method; an active prefab only logs an error, and the method carries
            // on.
            if (shopItemGO.activeSelf)
            {
                Debug.LogError("ShopItem prefab must be inactive!");
            }

            shopItemGO.name = "shopItem_" + shopItemIndex++;
            if (pIsGift)
            {
                // Moving the gift tile to the first sibling puts it first in the horizontal
                // layout, whatever order the tiles were added in.
                shopItemGO.GetComponent<RectTransform>().SetAsFirstSibling();
            }

            CShopItem newItem = shopItemGO.GetComponent<CShopItem>();
            shopItems.Add(newItem);

            newItem.SetItemValues(pItemConfig, pIsGift);
            shopItemGO.SetActive(true);
        }

        /// <summary>
        /// Does nothing once the hint group is done. Otherwise it adds a follower and a button copy
        /// to the shared hint object, aims both at the first gift tile's gift button, activates the
        /// hint and forces that button's countdown to finish.
        /// </summary>
        private void TryShowHint()
        {
            if (CSingleton<CMainMenuController>.Instance.hintManager.hintGroups[7].IsGroupDone())
            {
                return;
            }

            GameObject hintGO = shopItems[GetItemIndex(EShopItemID.None, true)].giftButton.gameObject;
            
            CAttachToObject arrowController = hintButtonAndArrow.AddComponent<CAttachToObject>();
            arrowController.attachToX = true;
            arrowController.attachToGO = hintGO;

            CHintButtonCopy hintButton = hintButtonAndArrow.AddComponent<CHintButtonCopy>();
            hintButton.origButton = hintGO;

            CSingleton<CMainMenuController>.Instance.hintManager.SetActiveHint(7);
                
            hintGO.GetComponent<CGiftItemButton>().ForceFinishCountdown();
        }
    }
}
