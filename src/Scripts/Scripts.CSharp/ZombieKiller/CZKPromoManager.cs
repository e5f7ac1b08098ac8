/*
 * Decides when to show the promo popup for another app and fills in its image and header. Started
 * outside a game, it checks at once, fetching promo info first when none is loaded; after
 * returning from a game it starts the event timer instead. OnCountdownFinished is the single
 * check: it defers while debug settings or hints block the promo, opens the promo popup once the
 * player has played and is past the configured day, and always restarts the timer so TryShowPromo
 * runs again later. Installation goes through the shared promo manager, which later reports
 * completion so the reward can be recorded.
 */
using SolvoTix;
using ZombieKiller;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
	public class CZKPromoManager : CEventController
	{
		public Image imageApp;
		public Text headerText;
		public Text debugText;

	    /// <summary>
	    /// Lets the escape key trigger the promo check successfully only once for the lifetime of
	    /// this component.
	    /// </summary>
	    private bool hasEscapePromoShown;

	    private int counter;

	    #region UNITY

	    private void Start()
		{
			if ( !CSingleton<CZombieKiller>.Instance.IsComingFromGame() )
			{
				if ( CSingleton<CPromoManager>.Instance.PromoAppInfo == null )
				{
				    // The check runs in the RefreshInfo callback so that the fetched promo data is
				    // in place before the decision.
				    CSingleton<CPromoManager>.Instance.RefreshInfo(() => { OnCountdownFinished(); });
				}
				else
				{
				    OnCountdownFinished();
                }
			}
			else
			{
				StartEventTimer(TryShowPromo, false);
			}
		}
		
		public void OnEscape()
		{
			bool isPopupActive = CSingleton<CMainMenuController>.Instance.menuManager.IsPopupsActive;
			// Escape reacts only on the main menu with no popup open.
			bool isActivaMainMenu = CSingleton<CMainMenuController>.Instance.menuManager.GetActualMenu().GetMenuId() == 4;//mainmenu id
			if( isActivaMainMenu && !isPopupActive )
			{
			    // The flag is set whenever the check passes its day and played conditions, even
			    // when no promo info was loaded and no popup opened.
			    if(!hasEscapePromoShown && OnCountdownFinished())
			    {
			        hasEscapePromoShown = true; 
			    }
			} 
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			base.OnApplicationPause(pauseStatus);

			// On resume, a popup with the same id the promo is opened with (8) is closed.
			if ( pauseStatus == false )
			{
				CMenuBase menuPopup = CSingleton<CMainMenuController>.Instance.menuManager.GetActualPopUp();
				if ( menuPopup != null )
				{
					if ( menuPopup.GetMenuId() == 8 )
					{
						CSingleton<CMainMenuController>.Instance.menuManager.CloseCurrentMenu();
					}
				}
			}
		}

		#endregion

		#region PRIVATE METHODS

		private void TryShowPromo()
		{
		    OnCountdownFinished();
		}

	    protected bool OnCountdownFinished()
	    {
	        // When blocked, the timer is reset and restarted and false is returned, without
	        // looking at the day.
	        if (CScriptableSingleton<CConfigDebug>.Instance.dontShowPromo
                || CSingleton<CMainMenuController>.Instance.hintManager.isAnyHintActive 
                || CSingleton<CMainMenuController>.Instance.hintManager.canHintCollideWithPromo )
	        {
                if (CScriptableSingleton<CConfigDebug>.Instance.debug)
                {
                    Debug.Log("Dont show promo");
                }

                ResetEventTime(false);
                StartEventTimer(TryShowPromo, true);
                return false;
            }

	        int currentDay =  CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay();
	        int showPromoForDay = CScriptableSingleton<CConfigGame>.Instance.daySinceShowPromo;
            // Example: with daySinceShowPromo 3 the promo can show from day 4 onward but not on
            // day 3, and hasPlayed must also be true.
            if ( CSingleton<CZombieKiller>.Instance.hasPlayed && currentDay > showPromoForDay)
	        {
	            LoadPromoInfoValues();
	            if ( CSingleton<CPromoManager>.Instance.PromoAppInfo != null )
	            {
	                this.Timer(() => { CSingleton<CMainMenuController>.Instance.menuManager.OpenPopup(8, false); }, 1);
	            }
	            else
	            {
                    Debug.LogWarning("@ PromoAppInfo == null! (this is not error, user just could have been offline during RefreshInfo hit)");
                }

                // The timer is restarted on every path, so the check keeps repeating.
                ResetEventTime(false);
                StartEventTimer(TryShowPromo, true);
                return true;
	        }
	        else
	        {
                ResetEventTime(false);
                StartEventTimer(TryShowPromo, true);
                return false;
            }
	    }

        #endregion


        #region PUBLIC METHODS

        //call when promo menu opens
        public void LoadPromoInfoValues()
		{
			// Does nothing when no promo info has been loaded.
			CPromoManager.AppInfo info = CSingleton<CPromoManager>.Instance.PromoAppInfo;
			if(info == null)
			{
				return;
			}

			// The sprite covers the whole texture, with its pivot at the bottom-left corner.
			var tex = info.Image;
			if (tex != null)
			{
				Sprite gameImageSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);

				imageApp.sprite = gameImageSprite;
			}

			headerText.text = CSingleton<CTranslation>.Instance.GetText("MainMenu.Promo.Header") + info.Name;
		}

		public void StartInstalation()
		{
			// Opens the URL held in MoreGamesAppInfo, then marks the app as installing so that
			// AppInstallFinished can report on it later.
			Application.OpenURL(CSingleton<CPromoManager>.Instance.MoreGamesAppInfo);
			CSingleton<CPromoManager>.Instance.SetAppInstalling();
		}

		//return true after install and after receive of reward so it would close after installation
		public bool CheckAppInstallFinished()
		{
			counter++;

			// The player is marked as rewarded in the same call that sees the finished install,
			// before true is returned.
			if (CSingleton<CPromoManager>.Instance.AppInstallFinished())
			{
				CSingleton<CPromoManager>.Instance.SetPlayerRewarded();
				return true;
			}

			return false;
		}

		#endregion
	}
}
