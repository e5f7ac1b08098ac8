/*
 * Gives the game a typed front end to the SolvoTix audio handle. Each PlaySound overload takes an
 * enum from one sound group. It looks up the matching EBatchIdSounds batch and sends the batch id
 * and the enum's int value to the base PlaySound(int, int, ...), which returns the AudioSource.
 * When the sound manager's Debug flag is on, each call first logs the enum name. GetManager
 * supplies the manager from the CZombieKiller singleton, and the same manager, cast to
 * CSoundManager, backs the Debug property.
 */
using SolvoTix;
using SolvoTix.Audio;
using UnityEngine;

namespace ZombieKiller
{
    public class CAudioHandle: CAudioHandleBase
    {

		public CAudioHandle (GameObject pObject) : base(pObject){ }

		public bool Debug
		{
			// Read on every call, so changing the manager's flag takes effect immediately. If the
			// manager is not a CSoundManager, the as cast yields null.
			get { return (GetManager() as CSoundManager).Debug; }
		}

		public AudioSource PlaySound(EMenuSound pMenuSoundType, bool pLoop = false, bool pIs2D = false, float? pOverridePitch = null)
        {
            if (Debug)
				CDebug.Log("Play " + pMenuSoundType);

            // Only the enum's numeric value reaches the manager, so reordering EMenuSound members
            // changes which id is played. A null pOverridePitch is passed through unchanged.
            return PlaySound((int)EBatchIdSounds.MenuBatch, (int)pMenuSoundType, pLoop, pIs2D, pOverridePitch);
        }

		public AudioSource PlaySound(EGameReloadingSounds pGameReloadingSounds, bool pLoop = false, bool pIs2D = false, float? pOverridePitch = null)
        {
            if (Debug)
				CDebug.Log("Play " + pGameReloadingSounds);
            
            return PlaySound((int)EBatchIdSounds.GameReloadingBatch, (int)pGameReloadingSounds, pLoop, pIs2D, pOverridePitch);

        }

		public AudioSource PlaySound(EGameShootingSounds pGameShootingSounds, bool pLoop = false, bool pIs2D = false, float? pOverridePitch = null)
        {
            if (Debug)
				CDebug.Log("Play " + pGameShootingSounds);
            
            return PlaySound((int)EBatchIdSounds.GameShootingBatch, (int)pGameShootingSounds, pLoop, pIs2D, pOverridePitch);

        }

		public AudioSource PlaySound(EGameMeleeAttackSounds pGameMeleeAttackingSounds, bool pLoop = false, bool pIs2D = false, float? pOverridePitch = null)
        {
            if (Debug)
				CDebug.Log("Play " + pGameMeleeAttackingSounds);
            
            return PlaySound((int)EBatchIdSounds.GameMeleeAttackBatch, (int)pGameMeleeAttackingSounds, pLoop, pIs2D, pOverridePitch);

        }

		public AudioSource PlaySound(EGameEmptyWeaponClickSounds pEmptyGameShooting, bool pLoop = false, bool pIs2D = false, float? pOverridePitch = null)
        {
            if (Debug)
				CDebug.Log("Play " + pEmptyGameShooting);
            
            return PlaySound((int)EBatchIdSounds.GameEmptyWeaponClickBatch, (int)pEmptyGameShooting, pLoop, pIs2D, pOverridePitch);

        }

        /// <summary>
        /// This overload has no pitch parameter, so the base method's own default pitch handling
        /// applies.
        /// </summary>
        public AudioSource PlaySound(EGameCasingsShellsSounds pGameCasingsShellsSounds, bool pLoop = false, bool pIs2D = false)
        {
            if (Debug)
				CDebug.Log("Play " + pGameCasingsShellsSounds);
            
            return PlaySound((int)EBatchIdSounds.GameCasingsShellsBatch, (int)pGameCasingsShellsSounds, pLoop, pIs2D);

        }

		/// <summary>
		/// pLoop defaults to false even for ambient loops, so callers must pass true to get a
		/// looping sound.
		/// </summary>
		public AudioSource PlaySound(EGameAmbientSoundLoops pAmbientSoundGameLoops, bool pLoop = false, bool pIs2D = false)
        {
            if (Debug)
				CDebug.Log("Play " + pAmbientSoundGameLoops);

            return PlaySound((int)EBatchIdSounds.GameAmbientBatch, (int)pAmbientSoundGameLoops, pLoop, pIs2D);
        }

		public AudioSource PlaySound(EGameEvaluationSounds pGameEvaluationSounds, bool pLoop = false, bool pIs2D = false)
        {
            if (Debug)
				CDebug.Log("Play " + pGameEvaluationSounds);

            return PlaySound((int)EBatchIdSounds.GameEvaluationBatch, (int)pGameEvaluationSounds, pLoop, pIs2D);

        }

		public AudioSource PlaySound(EGamePlayerSounds pGamePlayerSounds, bool pLoop = false, bool pIs2D = false, float? pOverridePitch = null)
        {
            if (Debug)
				CDebug.Log("Play " + pGamePlayerSounds);

            return PlaySound((int)EBatchIdSounds.GamePlayerBatch, (int)pGamePlayerSounds, pLoop, pIs2D, pOverridePitch);

        }

		public AudioSource PlaySound(EGameEnemyAttackSounds pGameEnemyAttackSounds, bool pLoop = false, bool pIs2D = false)
        {
            if (Debug)
				CDebug.Log("Play " + pGameEnemyAttackSounds);
            
            return PlaySound((int)EBatchIdSounds.GameEnemyAttackBatch, (int)pGameEnemyAttackSounds, pLoop, pIs2D);
        }

		public AudioSource PlaySound(EGameEnemyIdleSounds pGameEnemyIdleSounds, bool pLoop = false, bool pIs2D = false)
        {
            if (Debug)
				CDebug.Log("Play " + pGameEnemyIdleSounds);
            
            return PlaySound((int)EBatchIdSounds.GameEnemyIdleBatch, (int)pGameEnemyIdleSounds, pLoop, pIs2D);

        }

		public AudioSource PlaySound(EGameEnemyDeathSounds pGameEnemyDeathSounds, bool pLoop = false, bool pIs2D = false)
        {
            if (Debug)
				CDebug.Log("Play " + pGameEnemyDeathSounds);

            return PlaySound((int)EBatchIdSounds.GameEnemyDeathBatch, (int)pGameEnemyDeathSounds, pLoop, pIs2D);
        }

		public AudioSource PlaySound(EGameEnemyAdditionalSounds pGameEnemyAdditionalSounds, bool pLoop = false, bool pIs2D = false)
        {
            if (Debug)
				CDebug.Log("Play " + pGameEnemyAdditionalSounds);
            
            return PlaySound((int)EBatchIdSounds.GameEnemyAdditionalBatch, (int)pGameEnemyAdditionalSounds, pLoop, pIs2D);

        }

		public AudioSource PlaySound(EGameEnvironmentSounds pGameEnvironmentSounds, bool pLoop = false, bool pIs2D = false)
        {
            if (Debug)
				CDebug.Log("Play " + pGameEnvironmentSounds);
            
            return PlaySound((int)EBatchIdSounds.GameEnvironmentBatch, (int)pGameEnvironmentSounds, pLoop, pIs2D);

        }
		#region OVERRIDES
		/// <summary>
		/// Both the base class and the Debug property use this manager, taken from the
		/// CZombieKiller singleton.
		/// </summary>
		protected override CSoundManagerBase GetManager ()
		{
			return CSingleton<CZombieKiller>.Instance.soundManager;
		}
		#endregion
    }
}
