/*
 * Sound categories, plus the batch ids that point at them. Each `EBatchIdSounds` member is defined
 * by the `ESoundType` member of the same category, so casting either enum to int gives the
 * category number under which clips are stored.
 */
namespace ZombieKiller
{
    // Sound categories of the clip assets; numbered as ESoundCat.
    public enum ESoundType
    {
        /// <summary>
        /// The members are numbered implicitly from 0 (`None`) to 14. Inserting or reordering a
        /// member renumbers every member after it, along with the matching batch values.
        /// </summary>
        None, CMenuSounds, CGameShootingSounds, CGameReloadingSounds, CGameCasingsShellsSounds, CGameEmptyWeaponSounds,
        CGameMeleeAttackSounds, CGameAmbientSoundsLoop, CGameEnvironmentSoundSounds, CGameEvaluationSounds, CGamePlayerSounds,
        CGameEnemyAttackSound, CGameEnemyIdleSound, CGameEnemyDeathSound, CGameEnemyAdditionalSound
    }

    // The batch a handle plays from is the category its clips are registered under.
    public enum EBatchIdSounds
    {
        /// <summary>
        /// For example, `GameShootingBatch` equals `CGameShootingSounds`, which is 2.
        /// </summary>
        None = ESoundType.None,
        MenuBatch = ESoundType.CMenuSounds,
        GameShootingBatch = ESoundType.CGameShootingSounds,
        GameReloadingBatch = ESoundType.CGameReloadingSounds,
        GameCasingsShellsBatch = ESoundType.CGameCasingsShellsSounds,
        GameEmptyWeaponClickBatch = ESoundType.CGameEmptyWeaponSounds,
        GameMeleeAttackBatch = ESoundType.CGameMeleeAttackSounds,
        GameAmbientBatch = ESoundType.CGameAmbientSoundsLoop,
        GameEnvironmentBatch = ESoundType.CGameEnvironmentSoundSounds,
        GameEvaluationBatch = ESoundType.CGameEvaluationSounds,
        GamePlayerBatch = ESoundType.CGamePlayerSounds,
        GameEnemyAttackBatch = ESoundType.CGameEnemyAttackSound,
        GameEnemyIdleBatch = ESoundType.CGameEnemyIdleSound,
        GameEnemyDeathBatch = ESoundType.CGameEnemyDeathSound,
        GameEnemyAdditionalBatch = ESoundType.CGameEnemyAdditionalSound
    }
}
