/*
 * Acts as the Unity IAP store listener for Google Play. Start calls InitializePurchasing, which
 * registers five products under internal ids mapped to Google Play ids and passes this object to
 * UnityPurchasing.Initialize. OnInitialized then keeps the controller and replaces the placeholder
 * prices with localized strings. The Buy methods go through BuyProductID, which does nothing until
 * initialization has finished or while the product is unavailable. Unity IAP calls ProcessPurchase
 * for each completed purchase. For the coin packs it adds the configured coins, plays a menu
 * effect and logs BuyOffer, and it returns Complete for every product id.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using SolvoTix;

namespace ZombieKiller
{
    public class CGooglePlayInAppBilling : MonoBehaviour, IStoreListener
    {
        #region PRIVATE FIELDS
        /// <summary>
        /// These internal product ids are registered in InitializePurchasing, looked up with WithID
        /// and compared in ProcessPurchase, so they must match in all three places.
        /// </summary>
        private const string NO_ADS_NAME 			            = "no_ads";
		private const string SMALL_PACK 			            = "small_pack";
		private const string NORMAL_PACK 			            = "normal_pack";
		private const string MONSTER_PACK 			            = "monster_pack";
        private const string NORMAL_PACK_FAKE                   = "normal_pack_full";
        
		private IStoreController controller;
        private IExtensionProvider extensions;

		/// <summary>
		/// These placeholder price strings are what the getters return until OnInitialized runs,
		/// and for good if initialization fails.
		/// </summary>
		private string localizedPriceSmallPack					= "1.99 $";
		private string localizedPriceNormalPack					= "9.99 $";
		private string localizedPriceMonsterPack				= "19.99 $";
        private string localizedPriceNormalFakeFullPack         = "15.99 $";
        #endregion

        #region PUBLIC
        public CGooglePlayInAppBilling() 
        { }
        #endregion

        #region MONOBEHAVIOR METHODS
        private void Start()
		{
			// controller is set only by OnInitialized, so this starts initialization once per
			// fresh component.
			if (controller == null)
		    {
		        InitializePurchasing();
		    }
		}
        #endregion

        #region PUBLIC METHODS
        public void InitializePurchasing() 
        {
            if (IsInitialized())
            {
                return;
            }

			var _builder 	= ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

			// NonConsumable is owned once; the Consumable packs can be bought repeatedly. Each IDs
			// entry maps the internal id to its Google Play store id.
			_builder.AddProduct(NO_ADS_NAME, 
								ProductType.NonConsumable, 
								new IDs { { "no_ads.google_store", GooglePlay.Name } });

			_builder.AddProduct(SMALL_PACK,
								ProductType.Consumable,
								new IDs { { "small_pack.google_store", GooglePlay.Name } });

			_builder.AddProduct(NORMAL_PACK,
								ProductType.Consumable,
								new IDs { { "normal_pack.google_store", GooglePlay.Name } });

			_builder.AddProduct(MONSTER_PACK,
								ProductType.Consumable,
								new IDs { { "monster_pack.google_store", GooglePlay.Name } });

            _builder.AddProduct(NORMAL_PACK_FAKE,
                                ProductType.Consumable,
                                new IDs { { "normal_pack_full.google_store", GooglePlay.Name } });

			// Initialization is asynchronous; its outcome arrives later through OnInitialized or
			// OnInitializeFailed.
			UnityPurchasing.Initialize(this, _builder);
        }

        public void OnInitialized(IStoreController storeController, IExtensionProvider extensionProvider)
        { 
            controller = storeController;
            extensions = extensionProvider; 


			// Each lookup uses an internal id registered in InitializePurchasing, and the
			// localized strings overwrite the defaults.
			localizedPriceSmallPack 			= controller.products.WithID(SMALL_PACK).metadata.localizedPriceString;
			localizedPriceNormalPack 			= controller.products.WithID(NORMAL_PACK).metadata.localizedPriceString;
			localizedPriceMonsterPack 			= controller.products.WithID(MONSTER_PACK).metadata.localizedPriceString;
            localizedPriceNormalFakeFullPack    = controller.products.WithID(NORMAL_PACK_FAKE).metadata.localizedPriceString;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        { 
            // The placeholder prices stay, and IsInitialized remains false, so BuyProductID
            // ignores every request.
            CDebug.Log("In-app component initialization failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
        {
			if (string.Equals(e.purchasedProduct.definition.id, NO_ADS_NAME, StringComparison.Ordinal))
			{
				// reklama vyto nepriradime i kdyz bylo kliknuto na sekci o koupeni no ads at si je kazdy vypne v optionchs protoze to bylo zruseno
			}
			else if (string.Equals(e.purchasedProduct.definition.id, SMALL_PACK, StringComparison.Ordinal))
			{
                // The coin amount comes from CConfigGame, and the purchase needs
                // CMainMenuController and its gunSelectController to exist at this point.
                CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(CScriptableSingleton<CConfigGame>.Instance.GetSmallPackRewards(), ETypeOfAddCoins.BuyFromShop);
				CSingleton<CMainMenuController>.Instance.effectsManager.BuySmallPackEffect();
				// The purchase is logged with the player's current day as the label.
				CSingleton<CGoogleAnalyticsZK>.Instance.LogBuyOffer(SMALL_PACK, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
			}
			else if(string.Equals(e.purchasedProduct.definition.id, NORMAL_PACK, StringComparison.Ordinal))
			{
				CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(CScriptableSingleton<CConfigGame>.Instance.GetNormalPackRewards(), ETypeOfAddCoins.BuyFromShop);
				CSingleton<CMainMenuController>.Instance.effectsManager.BuyNormalPackEffect();
				CSingleton<CGoogleAnalyticsZK>.Instance.LogBuyOffer(NORMAL_PACK, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
			}
			else if(string.Equals(e.purchasedProduct.definition.id, MONSTER_PACK, StringComparison.Ordinal))
			{
				CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(CScriptableSingleton<CConfigGame>.Instance.GetMonsterPackRewards(), ETypeOfAddCoins.BuyFromShop);
				CSingleton<CMainMenuController>.Instance.effectsManager.BuyMonsterPackEffect();
				CSingleton<CGoogleAnalyticsZK>.Instance.LogBuyOffer(MONSTER_PACK, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
			}

            // Complete tells Unity IAP the purchase is finished, so it is not delivered again. The
            // same result is returned for no_ads and for any unmatched id.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Failed or cancelled purchases are ignored, with no message or state change.
        /// </summary>
        public void OnPurchaseFailed (Product i, PurchaseFailureReason p)
        { 
        }

		public void BuyNoAds()
		{
			BuyProductID(NO_ADS_NAME);
		}

		public void BuySmallPack()
		{
			BuyProductID(SMALL_PACK);
		}

		public void BuyNormalPack()
		{
			BuyProductID(NORMAL_PACK);
		}

		public void BuyMonsterPack()
		{
			BuyProductID(MONSTER_PACK);
		}

		/// <summary>
		/// Both fields are assigned together in OnInitialized.
		/// </summary>
		public bool IsInitialized ()
		{
			return controller != null && extensions != null;
		}

		public string GetSmallPackageLocalizedPrice ()
		{
			return localizedPriceSmallPack;
		}
		public string GetNormalPackageLocalizedPrice ()
		{
			return localizedPriceNormalPack;
		}
		public string GetMonsterPackageLocalizedPrice ()
		{
			return localizedPriceMonsterPack;
		}
        /// <summary>
        /// This is the price for normal_pack_full, which is registered but has no Buy method here.
        /// </summary>
        public String GetNormalPackageFullLocalizedPrice()
        {
            return localizedPriceNormalFakeFullPack;
        }
        #endregion

        #region PRIVATE METHODS
        private void BuyProductID(string pProductId)
        {
            if (IsInitialized())
            {
                Product _product = controller.products.WithID(pProductId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (_product != null && _product.availableToPurchase)
                {
                    // The outcome is reported asynchronously through ProcessPurchase or
                    // OnPurchaseFailed.
                    controller.InitiatePurchase(pProductId);
                }
            }
        }
        #endregion
    }
}
