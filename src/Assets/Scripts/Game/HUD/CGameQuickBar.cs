/*
 * Builds and runs the in-game quick bar: a row of buttons, one for each configured shop item the
 * player owns, plus a default button with no item. Awake creates the shared dictionary and list,
 * and Start runs Init once, which builds the item list, sizes the content rect and creates the
 * buttons. Other code then reaches buttons by shop item ID through the dictionary, or by slot
 * index through the list, to refresh them, run their actions or mirror them for control
 * orientation. ShowQuickBar fades the viewport and border images and switches the bar object on or
 * off once the fade ends.
 */
namespace ZombieKiller
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using SolvoTix;

    public class CGameQuickBar : MonoBehaviour
    {
        #region Props
        /// <summary>
        /// Set at the start of a fade in ShowQuickBar, not when it finishes; nothing in this class
        /// reads it.
        /// </summary>
        private bool _quickBarEnabled = true;

        public bool quickBarEnabled
        {
            get { return _quickBarEnabled; }
            set { _quickBarEnabled = value; }
        }
        #endregion

        private bool initializedQuickBar = false;
        /// <summary>
        /// Set only when the player owns no items, so ShowQuickBar's delayed call can never
        /// reactivate the bar that Init hid.
        /// </summary>
        private bool dontShowQuickBar = false;
        /// <summary>
        /// Stays false until Init has created buttons, so CheckButtonsOrientation does nothing
        /// before then; it also stays false when the item list is empty.
        /// </summary>
        private bool canCheckButtonOrientation = false;
        private List<EShopItemID> listOfShopItemIds;
        [SerializeField]
        private RectTransform rectContent;
        [SerializeField]
        private RectTransform rectQuickBar;
        [SerializeField]
        private CQuickBarButton defaultQuickBarElement;
        [SerializeField, Space(10)]
        private UnityEngine.UI.Image viewportImage;
        [SerializeField]
        private UnityEngine.UI.Image leftBorderImage;
        [SerializeField]
        private UnityEngine.UI.Image rightBorderImage;
        [SerializeField, Space(10)]
        private Sprite defaultSprite;
        /// <summary>
        /// Width of one slot in the content rect, used by CalculateElementsSize.
        /// </summary>
        private int elementWidth = 126;
        private int elementHeight = 84;
        /// <summary>
        /// Number of slots that fit without scrolling; with fewer, CalculateElementsSize narrows
        /// the bar.
        /// </summary>
        private int maxNumberOfElemBeforeSwipe = 4;
        /// <summary>
        /// Both collections hold the same buttons: the dictionary is keyed by shop item ID (None
        /// for the default button), and the list keeps creation order for index lookups.
        /// </summary>
        private Dictionary<EShopItemID, CQuickBarButton> quickBarButtonsDictionary;
        private List<CQuickBarButton> quickBarButtonsList;

        private void Awake()
        {
            this.quickBarButtonsDictionary = new Dictionary<EShopItemID, CQuickBarButton>();
            this.quickBarButtonsList = new List<CQuickBarButton>();
        }

        private void Start()
        {
            this.Init();
        }

        public void ShowQuickBar(bool pShow, float pFadeTime = 1)
        {
            if (pShow)
            {
                // The tween always starts at 0 or 1, whatever the current alpha is.
                LeanTween.value(this.gameObject, QuickBarElementsAlpha, 0, 1, pFadeTime);
                this.quickBarEnabled = true;
            }
            else
            {
                LeanTween.value(this.gameObject, QuickBarElementsAlpha, 1, 0, pFadeTime);
                this.quickBarEnabled = false;
            }

            // When the object is inactive the bar's active state is left unchanged and only the
            // alpha tween is requested.
            if (this.gameObject.activeInHierarchy)
            {
                // Switching the bar off after pFadeTime lets the fade-out play first.
                this.Timer(() => { if (!dontShowQuickBar) rectQuickBar.gameObject.SetActive(pShow); }, pFadeTime, true);
            }
        }

        public void CheckButtonsOrientation()
        {
            if (!canCheckButtonOrientation)
                return;

            // In Right orientation each button is mirrored on x; if the buttons sit under the
            // holder that CHud also mirrors for Right, the two negative scales cancel out.
            if (CSingleton<CZombieKiller>.Instance.settings.ControlOrientation == CGameSettings.EControlOrientation.Right)
            {
                foreach (KeyValuePair<EShopItemID, CQuickBarButton> kpv in quickBarButtonsDictionary)
                {
                    kpv.Value.gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
                }
            }
            else
            {
                foreach (KeyValuePair<EShopItemID, CQuickBarButton> kpv in quickBarButtonsDictionary)
                {
                    kpv.Value.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }

        public void QuickbarWeaponSwitch()
        {
            foreach (KeyValuePair<EShopItemID, CQuickBarButton> kpv in this.quickBarButtonsDictionary)
            {
                kpv.Value.WeaponSwitch();
            }
        }

        /// <summary>
        /// Calls PressedButton(false) on every button except the one with the given ID, the default
        /// button included when it isn't the one passed.
        /// </summary>
        public void EnableAllButOne(EShopItemID pValue)
        {
            foreach (KeyValuePair<EShopItemID, CQuickBarButton> kpv in this.quickBarButtonsDictionary)
            {
                if(kpv.Key != pValue)
                {
                    kpv.Value.PressedButton(false);
                }
            }
        }

        /// <summary>
        /// Returns 0 before Awake has created the list.
        /// </summary>
        public int GetNumberOfButtons()
        {
            if (this.quickBarButtonsList == null)
            {
                return 0;
            }

            return this.quickBarButtonsList.Count;
        }

        /// <summary>
        /// Returns false when the ID has no button or the stored button is null; otherwise
        /// refreshes it.
        /// </summary>
        public bool TryRefreshButtonWithID(EShopItemID pValue)
        {
            if (this.quickBarButtonsDictionary.ContainsKey(pValue))
            {
                CQuickBarButton crossBarButton = null;
                this.quickBarButtonsDictionary.TryGetValue(pValue, out crossBarButton);
                if (crossBarButton != null)
                {
                    crossBarButton.RefreshButton();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the button's cached action directly, as a press would.
        /// </summary>
        public bool TryPlayActionOfButtonWithID(EShopItemID pValue)
        {
            if (this.quickBarButtonsDictionary.ContainsKey(pValue))
            {
                CQuickBarButton crossBarButton = null;
                this.quickBarButtonsDictionary.TryGetValue(pValue, out crossBarButton);
                if (crossBarButton != null)
                {
                    crossBarButton.cachedButtonAction();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Slot index 0 maps to the last list entry. Buttons are added in reverse with the default
        /// button last, so for owned items [A, B] the list is [B, A, None]: 0 gives None, 1 gives
        /// A, 2 gives B, and 3 or -1 give an empty action.
        /// </summary>
        public Action GetActionForButtonId(int pValue)
        {
            if (pValue < 0)
            {
                return () => { };
            }

            if (pValue > quickBarButtonsList.Count - 1)
            {
                return () => { };
            }


            if (quickBarButtonsList[quickBarButtonsList.Count - 1 - pValue].cachedButtonAction != null)
            {
                return quickBarButtonsList[quickBarButtonsList.Count - 1 - pValue].cachedButtonAction;
            }
            else
            {
                return () => { };
            }
        }

        private void Init()
        {
            this.CreateQuickBarList();

            // When no item is owned, no button is created, not even the default one, and the bar
            // stays hidden.
            if (listOfShopItemIds.Count == 0)
            {
                this.initializedQuickBar = true;
                this.dontShowQuickBar = true;
                this.rectQuickBar.gameObject.SetActive(false);
                return;
            }

            // Sizing runs before buttons are created; the +1 in the size math reserves the default
            // button's slot.
            this.CalculateElementsSize();
            this.InitializeButtons(true);

            this.dontShowQuickBar = false;
            this.initializedQuickBar = true;
            // Orientation is applied only after the buttons exist, because it walks the
            // dictionary.
            this.canCheckButtonOrientation = true;
            this.CheckButtonsOrientation();
        }

        private void CreateQuickBarList()
        {
            this.listOfShopItemIds = new List<EShopItemID>();

            // The church tutorial mode always gets an empty list, so Init hides the bar.
            if(CSingleton<CZombieKiller>.Instance.gameModeType == EGameModeType.FirstChurchTutorial)
            {
                return;
            }

            for (int i = 0; i < CSingleton<CZombieKiller>.Instance.configShopItems.Length; i++)
            {
                // An item is listed only when the player's stored count is above zero; the order
                // follows configShopItems.
                if (CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetPlayerShopItemData(CSingleton<CZombieKiller>.Instance.configShopItems[i].ShopItemID).count > 0)
                {
                    listOfShopItemIds.Add(CSingleton<CZombieKiller>.Instance.configShopItems[i].ShopItemID);
                }
            }
        }

        private void CalculateElementsSize()
        {
            // Content width is one slot per item plus the default button: 3 owned items give 4 ×
            // 126 = 504.
            this.rectContent.sizeDelta = new Vector2(this.elementWidth * (this.listOfShopItemIds.Count + 1), this.rectContent.sizeDelta.y);
            // Free slots below the no-scroll limit: 1 item gives 4 - 2 = 2; 5 items give -1,
            // clamped to 0.
            int diff = maxNumberOfElemBeforeSwipe - (this.listOfShopItemIds.Count + 1);

            if (diff < 0)
            {
                diff = 0;
            }

            // The left edge moves right by one slot width for each free slot, e.g. 2 × 126 = 252,
            // so a short bar is narrower rather than padded.
            this.rectQuickBar.offsetMin = new Vector2(this.rectQuickBar.offsetMin.x + diff * this.elementWidth, this.rectQuickBar.offsetMin.y);
        }

        private void InitializeButtons(bool pReverseOrder)
        {
            if (pReverseOrder)
            {
                // Init passes true, so item buttons are added from last to first and the default
                // button goes last; GetActionForButtonId relies on that order.
                AddButtonsFromList(false);
                AddDefaultButton();
            }
            else
            {
                AddDefaultButton();
                AddButtonsFromList(true);
            }
        }

        private void AddDefaultButton()
        {
            CQuickBarButton crossBarButton = Instantiate(this.defaultQuickBarElement, this.rectContent);
            crossBarButton.Init(this.defaultSprite, EShopItemID.None);
            // Dictionary.Add throws if a key already exists, so this runs once per bar.
            this.quickBarButtonsDictionary.Add(EShopItemID.None, crossBarButton);
            this.quickBarButtonsList.Add(crossBarButton);
        }

        /// <summary>
        /// Each button gets the item's quickBarButtonSprite from configShopItemsDic; an ID missing
        /// there throws KeyNotFoundException.
        /// </summary>
        private void AddButtonsFromList(bool pAscOrder)
        {
            CQuickBarButton crossBarButton;

            if (pAscOrder)
            {
                for (int i = 0; i < listOfShopItemIds.Count; i++)
                {
                    crossBarButton = Instantiate(this.defaultQuickBarElement, this.rectContent);
                    crossBarButton.Init(CSingleton<CZombieKiller>.Instance.ShopItemDataManager.configShopItemsDic[listOfShopItemIds[i]].quickBarButtonSprite, listOfShopItemIds[i]);
                    this.quickBarButtonsDictionary.Add(listOfShopItemIds[i], crossBarButton);
                    this.quickBarButtonsList.Add(crossBarButton);
                }
            }
            else
            {
                for (int i = listOfShopItemIds.Count - 1; i >= 0; i--)
                {
                    crossBarButton = Instantiate(this.defaultQuickBarElement, this.rectContent);
                    crossBarButton.Init(CSingleton<CZombieKiller>.Instance.ShopItemDataManager.configShopItemsDic[listOfShopItemIds[i]].quickBarButtonSprite, listOfShopItemIds[i]);
                    this.quickBarButtonsDictionary.Add(listOfShopItemIds[i], crossBarButton);
                    this.quickBarButtonsList.Add(crossBarButton);
                }
            }
        }

        /// <summary>
        /// LeanTween callback from ShowQuickBar: keeps each image's RGB and sets the same alpha on
        /// the viewport and both borders.
        /// </summary>
        private void QuickBarElementsAlpha(float pValue)
        {
            this.viewportImage.color = new Color(this.viewportImage.color.r, this.viewportImage.color.g, this.viewportImage.color.b, pValue);
            this.leftBorderImage.color = new Color(this.leftBorderImage.color.r, this.leftBorderImage.color.g, this.leftBorderImage.color.b, pValue);
            this.rightBorderImage.color = new Color(this.rightBorderImage.color.r, this.rightBorderImage.color.g, this.rightBorderImage.color.b, pValue);
        }
    }
}
