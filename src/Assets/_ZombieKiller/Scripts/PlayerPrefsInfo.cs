/*
 * Collects string constants used as keys for player settings, progress flags, audio volumes and
 * analytics counters in one static class, so code that reads and code that writes a value can use
 * the same spelling. The class holds only constants and has no behaviour of its own.
 */
namespace ZombieKiller
{
    public static class CPlayerPrefsInfo
    {
        /// <summary>
        /// The two coin keys are bare digit strings. Every key here is matched literally, so
        /// changing any string leaves a value saved under the old string unreachable through the
        /// new one.
        /// </summary>
        public const string C_COINS_BANK = "1";
        public const string C_PLAYER_COINS = "2";
        public const string C_ACTUAL_GUN = "ActualGun";
        public const string C_LAST_GIFT = "LastGift";
        public const string C_SENSITIVITY = "Sensitivity";
        public const string C_QUALITY = "Quality";
        public const string C_CONTROL_ORIENTATION = "ControlOrientation";
        public const string C_LANGUAGE = "Language";
        public const string C_ADS_DISABLED = "AdsDisabled";
        public const string C_LAST_AD_TIME = "lastAdTime";
        public const string C_HINT_6_AND_7_DONE = "hint6and7done";
        public const string C_MINIMAL_GAME_VERSION = "MinimalGameVersion";
        /// <summary>
        /// This key has to stay exactly as written, including its mixed capitalisation, because
        /// keys that differ only in case are different keys.
        /// </summary>
        public const string C_PLAYER_HAS_PLAYED = "hasPLayed";
        public const string C_PLAYED_INITIAL_TUTORIAL = "PlayedInitialTutorial";

        // Audio.
        public const string C_MASTER_VOLUME = "Master";
        public const string C_MENU_VOLUME = "Menu";
        public const string C_MUSIC_VOLUME = "Music";
        public const string C_GAME_AMBIENTS_VOLUME = "GameAmbients";
        public const string C_GAME_WEAPON_EFFECTS_VOLUME = "GameWeaponEffects";
        public const string C_GAME_ANNOUNCER_AND_EVALUATION_SOUNDS_VOLUME = "GameAnnouncerAndEvaluation";
        public const string C_GAME_PLAYER_VOLUME = "GamePlayer";
        public const string C_GAME_ENEMIES_VOLUME = "GameEnemies";
        public const string C_GAME_ENVIRONMENT_VOLUME = "GameEnvironment";

        /// <summary>
        /// These two keys differ only in their last word, and the spaces are part of each key.
        /// </summary>
        public const string C_GA_DIMENSION_START_DATE_SENT = "Dimension Start date sent";
        public const string C_GA_DIMENSION_START_DATE_SAVE = "Dimension Start date save";

        // Pocty pouziti v danej scene
        public const string C_GA_START_MAIN_MENU = "Start Main Menu";                   // Spusti
        public const string C_GA_START_MAP = "Start Map";                               // Vybere level
        public const string C_GA_START_LEVEL_SELECT = "Start Level Select";             // Zapne select level okno v mape
        public const string C_GA_BUY_GUN = "Buy Gun";                                   // Uspesne zakupi zbran
        public const string C_GA_START_DAY = "Start Day";                               // Spusti level
        public const string C_GA_FIRST_CLICK_TO_SHOOT_BUTTON = "First Click To Shoot Button";   // Prvy klik do paznika behom levelu
        public const string C_GA_WIN_DAY = "Win Day";                                   // Prvy level koniec

        // Tutorial
        public const string C_GA_START_CUTSCENE_TUTORIAL_CHURCH = "Start Tutorial CutScene Church";
        public const string C_GA_START_TUTORIAL_GAME_CHURCH = "Start Tutorial Game Church";
        public const string C_GA_TUTORIAL_FIRST_CLICK_TO_SHOOT_BUTTON_CHURCH = "Tutorial First Click To Shoot Button Church";
        public const string C_GA_TUTORIAL_WIN_CHURCH = "Tutorial Win Church";
    }
}
