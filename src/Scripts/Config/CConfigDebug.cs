/*
 * Holds editor-set debug and testing switches in one ScriptableObject asset, reached through
 * CScriptableSingleton<CConfigDebug>.Instance and tagged with the CAssetPath attribute. The fields
 * are plain serialized values grouped by Header attributes for the inspector. The class has no
 * logic of its own, so every effect comes from other code reading these fields;
 * CConfigGame.GetGiftTime, for example, reads likeABoss. The initializers here only seed a fresh
 * asset, because Unity replaces them with the values saved in the asset when it loads.
 */
using System;
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	[CAssetPath("ConfigDebug")]
	public class CConfigDebug : CScriptableSingleton<CConfigDebug>
	{
		/// <summary>
		/// Starts as true in a fresh asset, while every other bool here starts false. Nothing in
		/// this class ties the other switches to it.
		/// </summary>
		[Header("Main hacks for game")]
		public bool                                                                                         debug             = true;

		[Tooltip("Ihned zapne hru."), Space(6f)]
		public bool                                                                                         startGame;

		public bool                                                                                         dontEndGame;

		[Space(6f)]
		public bool                                                                                         immortality;

		public bool                                                                                         buyAllow;

		public bool                                                                                         dontShowPromo;
		public bool                                                                                         dontShowTutorial;
		/// <summary>
		/// When true, CConfigGame.GetGiftTime returns the fixed value 10 instead of the configured
		/// giftTime.
		/// </summary>
		public bool                                                                                         likeABoss;

		/// <summary>
		/// With nothing saved in the asset, this holds the zero member of EWeaponId.
		/// </summary>
		[Header("Weapons")]
		public EWeaponId                                                                                    defaultWeapon;

		public bool                                                                                         infinityAmmo;

		[Tooltip("Když vystřelíš do enemáka, dá mu to vžy 1dmg.")]
		public bool                                                                                         do1dmgWithPlayerWeapon;

		public bool                                                                                         kill1shotWithPlayerWeapon;

		[Header("Enemies")]
		public bool                                                                                         dontGenerateEnemies;

		public bool                                                                                         debugLeanTween;

		public bool                                                                                         testEnemy;

		public bool                                                                                         idleEnemy;

		public bool                                                                                         dontKillEnemy;

		/// <summary>
		/// Like defaultWeapon, this is the zero member of EEnemyType until the asset sets another
		/// value.
		/// </summary>
		public EEnemyType                                                                                   enemyToSpawn;


		[Header("Cutscenes")]
		[Tooltip("Cut scéna před bonus round.")]
		public bool                                                                                         dontShowCutScenes;


		/// <summary>
		/// Starts at -1 in a fresh asset rather than the int default of 0.
		/// </summary>
		[Header("Game Balancing")]
		public int                                                                                          level             = -1;

		[Header("Ads")]
		[Tooltip("Nezobrazuj reklamy... v pripade development buildu sa hodnota premietne / default false.")]
		public bool                                                                                         noShowAds;

		[Header("Analytics")]
		[Tooltip("Povoli analytics v editore")]
		public bool                                                                                         allowAnalyticsInEditor;

		/// <summary>
		/// NonSerialized keeps this out of the saved asset and off the inspector. It therefore
		/// starts empty on every load, and only code can fill it.
		/// </summary>
		[NonSerialized]
		public string                                                                                       onlyEditorLoadMapName = string.Empty;

		[Header("Maps / LEvels")]
		[Tooltip("Kdyz neni nic zadene tak bere default.")]
		public EMap                                                                                         mapName;

		[Tooltip("Nastavi naceteni testovaciho configu enemaku [CConfigEnemyWaveTest].")]
		public ETestConfigEnemyWave                                                                         testEnemyConfig;

		/// <summary>
		/// Defaults to true, unlike most switches in this class.
		/// </summary>
		[Header("Music")]
		[Tooltip("Is music enabled.")]
		public bool                                                                                         musicEnabled      = true;

		/// <summary>
		/// Starts at 1. No Range attribute limits the value in the inspector.
		/// </summary>
		public float                                                                                        timeScale         = 1f;
	}
}
