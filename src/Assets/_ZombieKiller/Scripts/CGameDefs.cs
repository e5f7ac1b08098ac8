/*
 * Declares the game's shared enumerations for weapons, maps, sounds, menus, enemies, shop items
 * and other gameplay categories. Unless a member is given a value, C# numbers members from 0 in
 * declaration order, so where None comes first it is 0 and is also the default of that enum.
 * Several enums add an alias member that reuses another member's value, which makes the two names
 * equal in comparisons.
 */
using UnityEngine;

namespace ZombieKiller
{
    public enum ECasingShell
    {
        /// <summary>
        /// null_shell is set to None, so both are 0 and compare equal, and a switch cannot have
        /// separate case labels for the two.
        /// </summary>
        None, SmallCasing, BigCasing, ShotgunShell, HugeCasing, null_shell = None
    }

    public enum EBodyPart
    {
        /// <summary>
        /// Head is first here, so Head and its alias Head0 are both 0 and default(EBodyPart) is
        /// Head, not an empty value.
        /// </summary>
        Head, Head2, Body, Body2, L_Arm, L_Hand, L_Thight, L_Leg, R_Arm, R_Hand, R_Thight, R_Leg, Head0 = Head
    }

	public enum EBlood
	{
		None, Body, Headshot, BodyBoss, HeadshotBoss, DeathBoss, BodyPlayer, HeadshotPlayer, Swipe
    };
    
    public enum EWeaponId
    {
        /// <summary>
        /// Blank lines do not restart the numbering: Wrench is 18, TutorialGun 19, SniperSwissZFKar
        /// 23 and FirstAidKit 25. Unity serializes enum fields as integers, so inserting a member
        /// anywhere but the end shifts every later value and changes what existing serialized data
        /// points to.
        /// </summary>
        None, Revolver, Pistol, DesertEagle, Shotgun, SMG, AK47, M4A1, M1Garand, Uzi, FNScar, SawnOffShotgun, DualDesertEagle, Knife, Axe, Hammer, Pitchfork, Sledgehammer, Wrench,

        TutorialGun, KnifePro, PitchforkPro, AxePro,

        SniperSwissZFKar,

        Grenade, FirstAidKit
    };

	public enum EWeaponType
	{
        None, Melee, Projectile, Tools, Throwable, Usable
	}

	public enum EWeaponState
	{
		None, SwitchingOn, Idle, Reloading, Attacking, SwitchingOff
	}

	public enum EMap
	{
        /// <summary>
        /// Members run from 0 to 14 in declaration order, so new maps appended at the end leave
        /// existing values unchanged.
        /// </summary>
        None, Motel, Church, Forest, Underground, Ship, DirtyRound, Debug, PoliceStation, UndegroundBasecamp, Street, Tutorial, Hospital, UndegroundBasecamp2, NuclearPowerPlant
	}

	public enum ESoundCat
	{
		None,

		// Menu Sounds.
		MenuSounds,

		// Game Sounds.
		GameShootingSounds, GameReloadingSounds, GameCasingsShellsSounds, GameWeaponEmptySounds, GameMeleeAttackSounds, GameAmbientLoopSounds,
		GameEnvironmentSounds, GameEvaluationSounds, GamePlayerSounds, GameEnemyAttackSounds, GameEnemyIdleSounds, GameEnemyDeathSounds,GameEnemyAdditionalSounds
	}

	public enum EMenuSound
	{
		None, StandartButton, CoinEffect, CoinSmallExplosionEffect, MenuShootingEffect, GunSelectWeaponSlide
	}

	public enum EGameShootingSounds
	{
		None, BaseShoot, SmgShoot, ShotgunShoot, AssaultShoot, Silencer, Sniper, GranadeLauncher, RocketLauncher, ShotgunPumpShoot
	}

	public enum EGameReloadingSounds
	{
		None, HandgunReload, AssaultRifleReload, AssaultRifleReload2, SawnShotgunReload, SmgReload, RevolverReload, M1GarandReload, UziReload,
		/// <summary>
		/// null_sound is declared last but is set to None, so it is 0 and does not take the number
		/// after SniperSwissZFKar.
		/// </summary>
		AssaultRifleReload3FNScar, SawnShotgunClose, ShotgunInsert, SniperSwissZFKar, null_sound = None
	}

	public enum EGameCasingsShellsSounds
	{
		None, Casing, Shell
	}

	public enum EGameEmptyWeaponClickSounds
	{
		None, EmptyClick1, EmptyClick2, EmptyClick3, EmptyClick4, EmptyClick5, EmptyClick6
	}

	public enum EGameMeleeAttackSounds
	{
		None, Swish2
	}

	public enum EGameAmbientSoundLoops
	{
        None, Forest2D, Helicopter2D, CrowdBonusRound2D, Outdoor2D, Flame2D, FliesBuzzing2D, Crows2D, FireCracks2D, RunningWater2D, Creaks2D, Helicopter3D, Generator3D, Seaguls2D
	}

	public enum EGameEnvironmentSounds
	{
		None, EarthquakeLong, EarthquakeShort, GroundFall, Explosion, ShootingGun, MetalDebris, ShootingAssault
	}

	public enum EGameEvaluationSounds
	{
		None, Win, Lose, Achievement, TripleKill, MultiKill, MegaKill, UltraKill, MonsterKill, UltraMonsterKill
	}

	public enum EGamePlayerSounds
	{
		None, Death, HitPlayer, HeartLoop, TutBorisAngry, TutBorisScared, TutBorisScaredShort, TutBorisSurprised, TutSergejHappy, TutSergejNeutral, TutSergejQuestion,
        TutSergejShort, EquipGun, EquipItem, UseFirstAid, ThrowItem
	}

	public enum EGameEnemyAttackSounds
	{
		None, BloodSplash, AttackBasicBareHand, AttackKnife, AttackAxe, AttackZombieBat, AttackZombieDog, AttackExplosionTerrorist, AttackHandgun, AttackClownBite,
		AttackAssaultRifle, AttackBossPriestHit, AttackBossMutant, AttackZombieRat, AttackZombieRatBoss, AttackZombieBatBoss, AttackBellhop, AttackFootballPlayer,
        AttackZombieSpider, AttackZombieSpiderBoss, AttackZombieMoleRat, AttackScorpion, AttackDoubleDoctorBoss, AttackWormBoss, AttackBigFootBoss, AttackSurgery, AttackDoctor,
        AttackTrenchcoat, AttackMiniworm, AttackIndustrial, AttackBoss4Hand
	}

	public enum EGameEnemyIdleSounds
	{
        None, IdleBossButcher, IdleBossPriest, IdleClown, IdlePrisoner, IdlePrisonerPro, IdleRunner, IdleSheriff, IdleSmallBat, IdleTerrorist, IdleZombieDog, IdleZombieSoldier, IdlePrisonerBaby,
        IdleBossMutant, IdleZombieRat, IdleZombieRatBoss, IdleZombieBatBoss, IdleBellhop, IdleFootballPlayer, IdleZombieSpider, IdleZombieSpiderBoss, IdleZombieMoleRat, IdleScorpion,
        IdleDoubleDoctorBoss, IdleWormBoss, IdleBossBigFoot, IdleSurgery, IdleDoctor, IdleTrenchcoat, IdleMiniworm, IdleIndustrial, IdleBoss4Hand

	}

	public enum EGameEnemyDeathSounds
	{
		None, DeathBossButcher, DeathBossPriest, DeathClown, DeathPrisoner, DeathPrisonerPro, DeathRunner, DeathSheriff, DeathSmallBat, DeathTerrorist, DeathZombieDog, DeathZombieSoldier,
        DeathPrisonerBaby, DeathBossMutant, DeathZombieRat, DeathZombieRatBoss, DeathZombieBatBoss, DeathBellhop, DeathFootballPlayer, DeathZombieSpider, DeathZombieSpiderBoss, DeathZombieMoleRat, DeathScorpion,
        DeathDoubleDoctorBoss, DeathWormBoss, DeathBossBigFoot, DeathSurgery, DeathDoctor, DeathTrenchcoat, DeathMiniworm, DeathIndustrial, DeathBoss4Hand
	}

	public enum EGameEnemyAdditionalSounds
	{
        None, BossPriestCutscene, MutantRockHitPlayer, MutantThrowRock, MutantDestroyRock, MutantShieldHit, BossSpiderCutscene, MiniGameSwipeHit, MiniGameSwipePush, TutorialAxeSwish, TutorialAxeHit,
        TutorialBorisShouting, MiniGameBouzzsawButton, MiniGameBouzzsawWheelLoop, DoubleDoctorThrowSyringe, DoubleDoctorDestroySyringe, DoubleDoctorSyringeHitPlayer, WormBossDig2D, WormBossScream2D,
        MoleRatDig, BigFootThrow, BigFootStep
	}

	public enum EMusicClip
	{
		None, Menu, Game, Fight, GameTutorial
	}

	public enum ELevelType
	{
        None, Normal, Boss, Bonus, Sniper, Tutorial
	}

	public enum EGameModeType
	{
        /// <summary>
        /// AFirstChurch is set to FirstChurchTutorial, so both are 2.
        /// </summary>
        None, Normal, FirstChurchTutorial, AFirstChurch = FirstChurchTutorial
	}

	public enum EGameMenuId
	{
        /// <summary>
        /// Every value is explicit, so declaration order does not decide the numbers: Promo is 8
        /// though listed fifth, and no member has 11. A cast such as (EGameMenuId)11 still compiles
        /// and gives a value that matches no name.
        /// </summary>
        None = 0, Options = 1, StandardPopup = 2, RateUs = 3, Promo = 8, MainMenu_BaseMenu = 4, MainMenu_GunSelect = 5, MainMenu_Multiplayer = 6, InGame_PauseMenu = 7, MainMenu_BuyMenu = 9, MainMenu_Reward = 10,
        InGame_EvaluationMenu = 12, InGame_EvaluationBonusMenu = 13, MainMenu_ShopMenu = 14, MainMenu_LevelSelectMap = 15
	}

    public enum EProjectile
    {
        /// <summary>
        /// ProjectileBullet is set to Base, so both are 1 and compare equal.
        /// </summary>
        None, Base, SmallBullet, RevolverBuller, BigBullet, ProjectileBullet = Base
    }

    public enum EImpact
    {
        None, ImpactBase
    }

    public enum EProjectileType
    {
		None, NonAutomatic, SemiAutomaticBursts, Automatic
    }

    public enum ETypeOfAddCoins
    {
		None, ThreeHourBonus, WinGame, LoseGame, BuyFromShop, RewardedVideoLevelSelect, FromBank, InstallGame
    }

    public enum EShopItemType
    {
		None, Consumable, NonConsumable, Ability
    }

    /// <summary>
    /// The member names and order match EShopItemType, but the two are separate types, and
    /// converting between them needs an explicit cast that maps by number.
    /// </summary>
    public enum EShopItemCategory
    {
		None, Consumable, NonConsumable, Ability
    }

    public enum EShopItemID
    {
		None, SniperAmmo, Grenade, FirstAidKid
    }

    public enum ECrosshairType
    {
        /// <summary>
        /// NONE and None differ only in case; C# treats them as two identifiers that share the
        /// value 0.
        /// </summary>
        None, Classic, Shotgun, NONE = None
    }

	public enum EInteractiveObject
	{
		/// <summary>
		/// NeedlePool is set to DoctorNeedle, so both are 2.
		/// </summary>
		None, MutantStone, DoctorNeedle, NeedlePool = DoctorNeedle
	}

    public enum EMiniGameType
    {
        /// <summary>
        /// There is no None member, so 0 and default(EMiniGameType) are Swipe.
        /// </summary>
        Swipe, Buzzsaw
    }

	public enum EEnemyType
	{
        None, Prisoner, Bat, Dog, Runner, BossButcher, Sheriff, Terrorist, Clown, PrisonerPro, BossPriest, Soldier, PrisonerBaby, BossMutant, BossBat, Rat,
        BossBigRat, Bellhop, FootballPlayer, BossSpider, Spider, Burned, Surgery, Scorpion, MoleRat, Doctor, BossDoubleDoctor, BossBigFoot, BossWorm, Industrial, 
        /// <summary>
        /// Undefined is set to None, so both are 0, and an unset EEnemyType field reads as either
        /// name.
        /// </summary>
        Trenchcoat, Boss4Hands, MiniWorm, Undefined = None
	}

	public enum EWaveType
	{
        None, Trigger, Sleeper
	}

    public enum EExtraMapObjectId
    {
        None, DigoutDirt
    }

    public enum ETestConfigEnemyWave
    {
        None, Ales, Jan, Adam, Default
    }

    public enum EThrowable
    {
        None, Grenade
    }

    public enum EGameTestingDimension
    {
        None, GameA, GameB
    }

    public enum EHudEffect
    {
        None, SpiderWeb
    }

    public enum ECutSceneCharacters
    {
        None, Boris, Sergej, Tanja
    }

    public enum ECutSceneControl
    {
        None, EndDialog
    }
}
