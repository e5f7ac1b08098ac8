/*
 * Runs the main menu: it initialises on Awake, reports returning from the game, and tracks the
 * actual menu each frame. On a change from gun select to the base menu, it fires the close-to-menu
 * callback. Escape works as back navigation: popups close first, map and shop go to gun select,
 * gun select goes to the base menu, and other menus close. Escape changes no menu on the base
 * menu, while inactive, or while a hint is active.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZombieKiller
{
    public class CMainMenuManager : CMenuManagerZK
    {
        [SerializeField]
        [Tooltip("Povinne. Timer na zobrazení RateUs menu.")]
        [Space(10)]
        public CMenuRateUsCounter menuRateUsTimer;

        /// <summary>
        /// Starts at -1 so the first frame with a menu always counts as a change and records its
        /// id.
        /// </summary>
        private int lastMenuId = -1;

        public CMainMenuManager() { }

        private void Awake()
        {
            Init();

            if (CSingleton<CZombieKiller>.Instance.IsComingFromGame())
                CSingleton<CZombieKiller>.Instance.OnOpenGunSelectFromGame();
        }
        private void Start()
        {
            SetGoogleAnalytics(CSingleton<CGoogleAnalyticsZK>.Instance.SendScreenHit);
        }

        private void Update()
        {
            CMenuBase actualMenu = GetActualMenu();

            if (actualMenu != null)
            {
                if (lastMenuId != actualMenu.GetMenuId())
                {
                    // Fires only on the exact move from gun select to the base menu, and only when
                    // the effects manager exists.
                    if (lastMenuId == (int)EGameMenuId.MainMenu_GunSelect && actualMenu.GetMenuId() == GetBaseMenuId() && CSingleton<CMainMenuController>.Instance.effectsManager != null)
                    {
                        CSingleton<CZombieKiller>.Instance.OnCloseGunSelectToMenu();
                    }
                    lastMenuId = actualMenu.GetMenuId();
                }

                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // The promo manager is told about every Escape press, before any popup or menu
                    // handling.
                    CSingleton<CMainMenuController>.Instance.promoManager.OnEscape();

                    if (IsPopupsActive)
                    {
                        CSingleton<CMainMenuController>.Instance.menuManager.CloseCurrentPopup();
                    }
                    else if (IsActive && GetBaseMenuId() != actualMenu.GetMenuId() && !CSingleton<CMainMenuController>.Instance.hintManager.isAnyHintActive)
                    {
                        if (IsActualMenuMap() || IsActualMenuItemsShop())
                        {
                            // Goes through the guarded OpenMenu, so the press is ignored while a
                            // menu is mid-transition.
                            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu((int)EGameMenuId.MainMenu_GunSelect);
                        }
                        else if (IsActualMenuGunSelect())
                        {
                            CSingleton<CMainMenuController>.Instance.menuManager.OpenMenu((int)EGameMenuId.MainMenu_BaseMenu);
                        }
                        else
                        {
                            CloseCurrentMenu();
                        }
                    }
                }
            }
        }

        public override void CloseCurrentMenu()
        {
            base.CloseCurrentMenu();
        }

        /// <summary>
        /// These helpers call GetMenuId on GetActualMenu() directly, so an actual menu must exist
        /// when they are called.
        /// </summary>
        public bool IsActualMenuMap()
        {
            return GetActualMenu().GetMenuId() == (int)EGameMenuId.MainMenu_LevelSelectMap;
        }

        public bool IsActualMenuGunSelect()
        {
            return GetActualMenu().GetMenuId() == (int)EGameMenuId.MainMenu_GunSelect;
        }

        public bool IsActualMenuItemsShop()
        {
            return GetActualMenu().GetMenuId() == (int)EGameMenuId.MainMenu_ShopMenu;
        }

        public bool IsActualMenuBaseMenu()
        {
            return GetActualMenu().GetMenuId() == GetBaseMenuId();
        }
    }
}
