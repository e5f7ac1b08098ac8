/*
 * A shop tile that shows one configured item either as a paid purchase or as a timed free gift.
 * SetItemValues has to run first: it copies price, pack size, unlock day and header key from the
 * config, switches between the buy button and the gift button, and sets isInited so that
 * RefreshTexts will run. button_BuyItem either spends coins or grants the gift pack and schedules
 * a notification, then asks the shop menu to refresh every tile. Language changes and coin changes
 * re-run the text and button refreshes through events hooked in Awake.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CShopItem : MonoBehaviour
    {
        
        /// <summary>
        /// Time key handed to the gift button for its stored countdown; every gift tile uses this
        /// same key.
        /// </summary>
        private const string TIME_DB_KEY = "shopItemGift";

        /// <summary>
        /// Set at the end of SetItemValues; until then RefreshTexts logs an error and returns.
        /// </summary>
        private bool isInited;
        public bool isGift;
        public EShopItemID itemId;
        public int countToBuy;
        public int price;
        /// <summary>
        /// Player day from which the item can be bought; earlier days show the lock icon and keep
        /// the buy button disabled.
        /// </summary>
        private int availableFromDay;
        private string headerTextTranslationId;


        [SerializeField] public Image background;
        [SerializeField] public Image icon;
        [SerializeField] public GameObject giftLabel;
        [SerializeField] public Text header;
        [SerializeField] public GameObject unlockIcon;
        [SerializeField] public Text unlockText;
        [SerializeField] public Text currentCount;
        [SerializeField] public Button buyButton;
        [SerializeField] public Image buttonCointIcon;
        [SerializeField] public Text buttonTextLeft;
        [SerializeField] public Text buttonTextRight;

        [Tooltip("Coin particles, které vyletí po nákupu.")]
        [SerializeField]
        private ParticleSystem coinsParticleSystem;

        [SerializeField]
        public CGiftItemButton giftButton;

        /// <summary>
        /// Both handlers are hooked here, so the translation and main menu controller singletons
        /// must already exist when this tile wakes.
        /// </summary>
        private void Awake()
        {
            CSingleton<CTranslation>.Instance.OnLanguageChanged += RefreshTexts;
            CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.OnChangeCoins += RefreshButton;
        }

        private void OnDestroy()
        {
            if (!CSingleton<CTranslation>.IsNull)
            {
                CSingleton<CTranslation>.Instance.OnLanguageChanged -= RefreshTexts;
            }
        }

        public void SetItemValues(CConfigShopItemBase pItemConfig, bool pIsGift = false)
        {
            itemId = pItemConfig.ShopItemID;
            icon.sprite = pItemConfig.shopIconSprite;

            // The config's base price goes through the game config before display and charging, so
            // the shown price can differ from pItemConfig.price; this local shadows the field
            // until it is stored.
            int price = CScriptableSingleton<CConfigGame>.Instance.GetShopItemPrice(pItemConfig.price);
            buttonTextRight.text = price.ToString();
            this.price = price;
            availableFromDay = pItemConfig.availableFromDay;

            headerTextTranslationId = pItemConfig.headerTextTranslationId;
            isGift = pIsGift;

            // Only consumable configs carry pack sizes; for any other config type countToBuy keeps
            // its earlier value and an error is logged.
            var consumableConfig = pItemConfig as CConfigConsumableShopItem;
            if (consumableConfig != null)
            {
                // Gift tiles grant numberInGiftPack, paid tiles numberToBuy.
                countToBuy = pIsGift ? consumableConfig.numberInGiftPack : consumableConfig.numberToBuy;
            }
            else
            {
                CDebug.LogError("pItemConfig má špatný typ configu, je potřeba CConfigConsumableShopItem");
            }

            int currentDay = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay();
            // Example: with availableFromDay 5 the lock shows on day 3 and is hidden from day 5
            // on.
            unlockIcon.SetActive(availableFromDay > currentDay);

            if (pIsGift)
            {
                background.sprite = CSingleton<CMainMenuController>.Instance.shopMenuController.giftBackground;
                giftLabel.SetActive(true);
                this.giftButton.gameObject.SetActive(true);
                this.buyButton.gameObject.SetActive(false);

                // The key is set before the timer starts so that the countdown reads and writes
                // the shared stored time.
                giftButton.SetTimeDBKey(TIME_DB_KEY);
                giftButton.timeBetweenEvent = CScriptableSingleton<CConfigGame>.Instance.GetGiftTime();
                // Configuring a gift tile again does not restart a countdown that is already
                // running.
                if (!giftButton.IsRunning)
                {
                    giftButton.StartTimer();
                }
                // Stores the offered gift's id so CShopMenu.AddGiftItem can offer the same item
                // again instead of a random one.
                CSingleton<CZombieKiller>.Instance.settings.LastGift = (int) itemId;
            }
            else
            {
                background.sprite = CSingleton<CMainMenuController>.Instance.shopMenuController.normalBackground;
                giftLabel.SetActive(false);
                this.giftButton.gameObject.SetActive(false);
                this.buyButton.gameObject.SetActive(true);
                this.buttonCointIcon.gameObject.SetActive(true);
                this.buttonTextLeft.gameObject.SetActive(true);
                this.buttonTextRight.gameObject.SetActive(true);
            }

            // isInited is set before RefreshItem so that RefreshTexts does not bail out.
            isInited = true;
            RefreshItem();
        }

        // BUTTON

        public void button_BuyItem()
        {
            // Gifts skip the coin check entirely; for paid items SpendCoins both checks and
            // charges, and a false return falls through to the error log.
            if (isGift || CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.SpendCoins(price))
            {
                if (isGift)
                {
                    CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetFreeShopItems(this.itemId, this.countToBuy);

                    // The gift time is divided by 60 and passed as minutes; for example 3600
                    // becomes 60.
                    CNotificationsUT.SetNotificationInMinutes(
                        CScriptableSingleton<CConfigGame>.Instance.GetGiftTime() / 60,
                        888,
                        CSingleton<CTranslation>.Instance.GetText("Notifications.ShopGiftHeader"),
                        CSingleton<CTranslation>.Instance.GetText("Notifications.ShopGiftDesc"),
                        "custom_notification3");
                }
                else
                {
                    CSingleton<CZombieKiller>.Instance.ShopItemDataManager.PurchaseShopItems(this.itemId, this.countToBuy);
                }
                CSingleton<CMainMenuController>.Instance.effectsManager.GeneralCurrencyEffect(coinsParticleSystem);
                // Every tile is refreshed, not only this one, because spending coins changes which
                // other items are affordable.
                CSingleton<CMainMenuController>.Instance.shopMenuController.RefreshAllItems();

                return;
            }

            Debug.LogError("this button should not be available!");
            return;
        }

        // SET AND REFRESH VALUES

        public void RefreshItem()
        {
            RefreshTexts();
            RefreshButton();
        }

        /// <summary>
        /// The buy button is enabled only when the player has at least price coins and the current
        /// day has reached availableFromDay; the gift button is not touched.
        /// </summary>
        private void RefreshButton()
        {
            CPlayerData playerData = CSingleton<CZombieKiller>.Instance.GetPlayerData();

            bool hasCoins = CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.IsHaveCoins(price);
            bool canBuy = hasCoins && playerData.GetDay() >= availableFromDay;
            this.buyButton.interactable = canBuy;
    }

    /// <summary>
    /// The optional parameter lets this method serve as the OnLanguageChanged handler; the argument
    /// is ignored and the singleton is read instead.
    /// </summary>
    private void RefreshTexts(CTranslation pTranslationText = null)
        {
            if (!isInited)
            {
                Debug.LogError("not inited yet! Do you have test item in scrollview active?");
                return;
            }

            // Example: countToBuy 3 puts "3x " before the translated header, while a count of 1 or
            // less shows only the header.
            this.header.text = countToBuy > 1 ? countToBuy + "x " : string.Empty;
            this.header.text += CSingleton<CTranslation>.Instance.GetText(headerTextTranslationId);
            this.unlockText.text = CSingleton<CTranslation>.Instance.GetText("Shop.UnlockMessage") + availableFromDay;
            // Shows how many of this item the player owns, for example "4x".
            this.currentCount.text = CSingleton<CZombieKiller>.Instance.shopItemDataManager.GetPlayerShopItemData(itemId).count + "x";
        }
    }
}
