/*
 * Gives several groups of names to EGameMenuId values, as int constants and as two small enums, so
 * code using any of these names reads the same menu ids.
 */
namespace ZombieKiller
{
    // Other names the menus use for EGameMenuId values.
    public static class EMenuId
    {
        /// <summary>
        /// The explicit int casts are needed because an enum value does not convert to int
        /// implicitly.
        /// </summary>
        public const int ZKMainMenu = (int)EGameMenuId.MainMenu_BaseMenu, ZKBuyMenu = (int)EGameMenuId.MainMenu_BuyMenu, ZKInstallReward = (int)EGameMenuId.MainMenu_Reward,
            ZKShop = (int)EGameMenuId.MainMenu_ShopMenu, ZKSelectLevelMap = (int)EGameMenuId.MainMenu_LevelSelectMap;
    }

    public static class EMenuType
    {
        /// <summary>
        /// UIPausaMenu and EMainGameMenuType.PauseMenu hold the same value, InGame_PauseMenu.
        /// </summary>
        public const int UIOptions = (int)EGameMenuId.Options, UIPausaMenu = (int)EGameMenuId.InGame_PauseMenu;
    }

    public static class EMainMenuType
    {
        /// <summary>
        /// MainMenu equals EMenuId.ZKMainMenu; both are MainMenu_BaseMenu.
        /// </summary>
        public const int MainMenu = (int)EGameMenuId.MainMenu_BaseMenu, GunSelect = (int)EGameMenuId.MainMenu_GunSelect;
    }

    public static class EMainGameMenuType
    {
        public const int PauseMenu = (int)EGameMenuId.InGame_PauseMenu, Reward = (int)EGameMenuId.InGame_EvaluationMenu, BonusLevelrReward = (int)EGameMenuId.InGame_EvaluationBonusMenu;
    }

    public static class ECZombieKiller
    {
        /// <summary>
        /// Members carry EGameMenuId numbers, so casting between these enums and EGameMenuId keeps
        /// the same menu.
        /// </summary>
        public enum UIAreaMenuName { Options = EGameMenuId.Options, GunSelect = EGameMenuId.MainMenu_GunSelect, Multiplayer = EGameMenuId.MainMenu_Multiplayer }
        public enum UIPopupMenuWindowName { RateUs = EGameMenuId.RateUs, Promo = EGameMenuId.Promo }
    }
}
