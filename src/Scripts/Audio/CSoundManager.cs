/*
 * Central game audio. It builds one CAudioHandle for non-positional sounds on Awake and resets the
 * named volume groups on Start. Typed play requests go either to that shared handle (the 2D
 * methods) or to a handle passed in by the caller (the 3D methods), and a None value returns null
 * without touching any handle. Music goes through PlayMusicSM and StopMusicSM, which obey the
 * CConfigDebug musicEnabled switch. The tween helpers fade the Music group out, swap the track,
 * then fade it back in. Game-state hooks mute or restore groups and stop or resume sounds in a
 * fixed order.
 */
using Object = System.Object;
using SolvoTix;
using SolvoTix.Audio;
using System;
using System.Collections;
using UnityEngine;

namespace ZombieKiller
{
    /// <summary>
    /// Handle all audio in specific game;
    /// Create 2D audio handler on awake;
    /// </summary>
    public class CSoundManager : CSoundManagerBase
    {
        /// <summary>
        /// Passed straight to the CAudioHandle constructor in Awake, so it must be assigned in the
        /// Inspector before Awake runs.
        /// </summary>
        [SerializeField] GameObject holder2Dsounds;

        /// <summary>
        /// Refilled on every StopAllAudio call and not read anywhere else in this class.
        /// </summary>
        AudioSource[] allAudioSources;

        // Sound system debug option;
        public bool Debug { get; set; }

        /// <summary>
        /// 2D audio handler;
        /// </summary>
        public CAudioHandle audioHandle { get; private set; }

        /// <summary>
        /// The shared 2D handle is created here, so it exists before Start-time callers use any 2D
        /// play method.
        /// </summary>
        void Awake()
        {
            audioHandle = new CAudioHandle(holder2Dsounds);
        }

        /// <summary>
        /// Volumes are reset here rather than in Awake; the note in ChangeMasterVolume records
        /// mixer writes failing when made from Awake.
        /// </summary>
        void Start()
        {
            SetDefaultVolume();
        }

        /// <summary>
        /// Reads and writes are not simultaneous. The setter only schedules the write one frame
        /// later, so reading in the same frame as a set still returns the previous level.
        /// </summary>
        public float MasterVolume
        {
            get
            {
                // Reads the raw "Master" parameter and passes it through DecibelsToLinear before
                // returning. The key must match the one ChangeMasterVolume writes.
                GetVolume("Master", out var value);
                value = DecibelsToLinear(value);
                return value;
            }

            set
            {
                // Starting a coroutine needs this GameObject to be active; the actual SetVolume
                // runs after the coroutine's first yield.
                StartCoroutine(ChangeMasterVolume(value));
            }
        }

        /// <summary>
        /// Change sound volume depend of the player game result;
        /// </summary>
        /// <param name="pPlayerWon">
        /// Player game result;
        /// true - player won the game ;
        /// false - player lose the game;
        /// </param>
        public void SoundHandlePlayerWon(bool pPlayerWon)
        {
            // The weapon effects group drops to 0 before the result sound and stays there until
            // SoundHandleEnterGame or SetDefaultVolume sets it back to 1.
            SetGameWeaponEffectsVolume(0);

            // true plays the Win evaluation sound and false plays the Lose one, both on the shared
            // 2D handle.
            if (pPlayerWon)
            {
                PlayEvaluationSound2D(EGameEvaluationSounds.Win);
            }
            else
            {
                PlayEvaluationSound2D(EGameEvaluationSounds.Lose);
            }
        }

        public void SoundHandlePlayerSurvived(bool pPlayerSurvived)
        {
            // Only a false result acts: it plays the Death player sound in 2D, and survival
            // changes nothing.
            if (pPlayerSurvived)
            {
                // nothing here;
            }
            else
            {
                PlayPlayerSound2D(EGamePlayerSounds.Death);
            }
        }

        public void SetDefaultVolume()
        {
            // Sets all eight named groups to 1. Unlike the enter and leave hooks, this also covers
            // Menu and GameAmbients.
            SetMenuVolume(1f);
            SetMusicVolume(1f);
            SetGameAmbientsVolume(1f);
            SetGameEnvironmentVolume(1f);
            SetGameWeaponEffectsVolume(1f);
            SetGameAnnouncerAndEvaluationVolume(1f);
            SetGamePlayerVolume(1f);
            SetGameEnemiesVolume(1f);
        }

        public void SoundHandleEnterGame()
        {
            // Restores the six gameplay groups to 1 and leaves Menu and GameAmbients at whatever
            // they were last set to.
            SetMusicVolume(1f);
            SetGameEnvironmentVolume(1f);
            SetGameWeaponEffectsVolume(1f);
            SetGameAnnouncerAndEvaluationVolume(1f);
            SetGamePlayerVolume(1f);
            SetGameEnemiesVolume(1f);
        }

        public void SoundHandleLeaveGame()
        {
            // Music stays at 1 while the five other gameplay groups go to 0; Menu and GameAmbients
            // are not changed.
            SetMusicVolume(1f);
            SetGameEnvironmentVolume(0f);
            SetGameWeaponEffectsVolume(0f);
            SetGameAnnouncerAndEvaluationVolume(0f);
            SetGamePlayerVolume(0f);
            SetGameEnemiesVolume(0f);

            // Order: every AudioSource is stopped, then map ambients and music are stopped, and
            // the resume through PauseAllSounds(false) comes last.
            StopAllAudio();
            StopMapMusic();
            // Calls StopMusic on the singleton's soundManager rather than StopMusicSM, so the
            // musicEnabled check and the debug log are skipped.
            CSingleton<CZombieKiller>.Instance.soundManager.StopMusic();
            PauseAllSounds(false);
        }

        public void StartTutorialMusicWithTween()
        {
            // LeanTween calls SetMusicVolume with each interpolated value: 1 to 0 over 0.5 s, then
            // the tutorial track starts, then 0 to 1 over 1 s. The fade always starts at 1
            // whatever the current level is. With musicEnabled off the fades still run, but the
            // stop and play do nothing.
            LeanTween.value(gameObject, SetMusicVolume, 1, 0, 0.5f).setOnComplete(() =>
            {
                StopMusicSM();
                PlayTutorialSounds();
                LeanTween.value(gameObject, SetMusicVolume, 0, 1, 1f);
            });
        }

        public void StopTutorialMusicWithTween()
        {
            // Same pattern as the start variant with the timings swapped: a 1 s fade out, the Game
            // track, then a 0.5 s fade in.
            LeanTween.value(gameObject, SetMusicVolume, 1, 0, 1f).setOnComplete(() =>
            {
                StopMusicSM();
                PlayGameSounds();
                LeanTween.value(gameObject, SetMusicVolume, 0, 1, 0.5f);
            });
        }

        public void StartFightMusicWithTween()
        {
            // Fight version of StartTutorialMusicWithTween: a 0.5 s fade out, the Fight track,
            // then a 1 s fade in.
            LeanTween.value(gameObject, SetMusicVolume, 1, 0, 0.5f).setOnComplete(() =>
            {
                StopMusicSM();
                PlayFightSounds();
                LeanTween.value(gameObject, SetMusicVolume, 0, 1, 1f);
            });
        }

        public void StopFightMusicWithTween()
        {
            // Returns from the fight track to the Game track with a 1 s fade out and a 0.5 s fade
            // in.
            LeanTween.value(gameObject, SetMusicVolume, 1, 0, 1f).setOnComplete(() =>
            {
                StopMusicSM();
                PlayGameSounds();
                LeanTween.value(gameObject, SetMusicVolume, 0, 1, 0.5f);
            });
        }

        void StopAllAudio()
        {
            // Scans the scene on every call. FindObjectsOfType returns only active objects by
            // default, so sources on inactive objects are not stopped, and a null cast result
            // skips the loop.
            allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            if (allAudioSources != null)
            {
                for (int i = 0; i < allAudioSources.Length; i++)
                {
                    allAudioSources[i].Stop();
                }
            }
        }

        /// <summary>
        /// It's play map audio ambient sound;
        /// </summary>
        public void PlayMapMusic()
        {
            // Does nothing when no CGameController instance exists, so callers need not check for
            // one.
            if (CSingleton<CGameController>.Instance != null)
            {
                CSingleton<CGameController>.Instance.mapController.PlayMapAmbientSounds();
            }
        }

        /// <summary>
        /// It's stop map audio ambient sound;
        /// </summary>
        public void StopMapMusic()
        {
            // Same guard as PlayMapMusic; without a CGameController instance nothing is stopped.
            if (CSingleton<CGameController>.Instance != null)
            {
                CSingleton<CGameController>.Instance.mapController.StopAmbientSounds();
            }
        }

        public void PauseAllSounds(bool pState)
        {
            // true pauses and false resumes, both by calling the parameterless PauseAllSounds and
            // ResumeAllSounds on the singleton's soundManager rather than this bool overload.
            if (pState)
            {
                CSingleton<CZombieKiller>.Instance.soundManager.PauseAllSounds();
            }
            else
            {
                CSingleton<CZombieKiller>.Instance.soundManager.ResumeAllSounds();
            }
        }

        public void PlayMainMenuSounds()
        {
            // The four Play*Sounds helpers only pick an EMusicClip and defer to PlayMusicSM, so
            // they share its musicEnabled gate.
            PlayMusicSM(EMusicClip.Menu);
        }

        public void PlayGameSounds()
        {
            PlayMusicSM(EMusicClip.Game);
        }

        public void PlayFightSounds()
        {
            PlayMusicSM(EMusicClip.Fight);
        }

        public void PlayTutorialSounds()
        {
            PlayMusicSM(EMusicClip.GameTutorial);
        }

        public AudioSource PlayMenuSound2D(EMenuSound pMenuSoundType, float pPitchCoefficient = 1)
        {
            // Returns null for None without touching the handle; otherwise it returns what the
            // shared handle's PlaySound gives back, so callers that keep the source must
            // null-check it.
            if (pMenuSoundType != EMenuSound.None)
            {
                // The pitch argument is the reciprocal of the coefficient: 2 passes 0.5, 0.5
                // passes 2, and 0 gives float infinity.
                return audioHandle.PlaySound(pMenuSoundType, false, true, 1 / pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// Uses the same reciprocal pitch as PlayMenuSound2D, so a coefficient of 4 reaches
        /// PlaySound as 0.25.
        /// </summary>
        public AudioSource PlayWeaponReloadSound2D(EGameReloadingSounds pReloadingSoundsType, float pPitchCoefficient = 1)
        {
            if (pReloadingSoundsType != EGameReloadingSounds.None)
            {
                return audioHandle.PlaySound(pReloadingSoundsType, false, true, 1 / pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// 3D version that plays on the caller's handle; pAudioHandler is only dereferenced when
        /// the type is not None.
        /// </summary>
        public AudioSource PlayWeaponReloadSound3D(EGameReloadingSounds pReloadingSoundsType, CAudioHandle pAudioHandler, float pPitchCoefficient = 1)
        {
            if (pReloadingSoundsType != EGameReloadingSounds.None)
            {
                return pAudioHandler.PlaySound(pReloadingSoundsType, false, true, 1 / pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// The coefficient is forwarded unchanged, so 1.2 reaches PlaySound as 1.2, unlike the
        /// reload and menu methods.
        /// </summary>
        public AudioSource PlayWeaponFireSound2D(EGameShootingSounds pShootingSoundsType, float pPitchCoefficient = 1)
        {
            if (pShootingSoundsType != EGameShootingSounds.None)
            {
                return audioHandle.PlaySound(pShootingSoundsType, false, true, pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// Plays on the caller-provided handle with the same arguments as the 2D version, including
        /// true as the third argument.
        /// </summary>
        public AudioSource PlayWeaponFireSound3D(EGameShootingSounds pShootingSoundsType, CAudioHandle pAudioHandler, float pPitchCoefficient = 1)
        {
            if (pShootingSoundsType != EGameShootingSounds.None)
            {
                return pAudioHandler.PlaySound(pShootingSoundsType, false, true, pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// Melee sounds forward the pitch coefficient unchanged, like the fire methods.
        /// </summary>
        public AudioSource PlayMeleeWeaponAttackSound2D(EGameMeleeAttackSounds pMeleeAttackSoundsType, float pPitchCoefficient = 1)
        {
            if (pMeleeAttackSoundsType != EGameMeleeAttackSounds.None)
            {
                return audioHandle.PlaySound(pMeleeAttackSoundsType, false, true, pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// Same call as the 2D melee method, routed to the caller's handle.
        /// </summary>
        public AudioSource PlayMeleeWeaponAttackSound3D(EGameMeleeAttackSounds pMeleeAttackSoundsType, CAudioHandle pAudioHandler, float pPitchCoefficient = 1)
        {
            if (pMeleeAttackSoundsType != EGameMeleeAttackSounds.None)
            {
                return pAudioHandler.PlaySound(pMeleeAttackSoundsType, false, true, pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// There is no pitch parameter, so PlaySound is called with three arguments and the pitch
        /// is left at PlaySound's own default.
        /// </summary>
        public AudioSource PlayWeaponCasingShellsSound2D(EGameCasingsShellsSounds pCasingsShellsSoundsType)
        {
            if (pCasingsShellsSoundsType != EGameCasingsShellsSounds.None)
            {
                return audioHandle.PlaySound(pCasingsShellsSoundsType, false, true);
            }

            return null;
        }

        /// <summary>
        /// 3D casing version; it only reads pAudioHandler when the type is not None.
        /// </summary>
        public AudioSource PlayWeaponCasingShellsSound3D(EGameCasingsShellsSounds pCasingsShellsSoundsType, CAudioHandle pAudioHandler)
        {
            if (pCasingsShellsSoundsType != EGameCasingsShellsSounds.None)
            {
                return pAudioHandler.PlaySound(pCasingsShellsSoundsType, false, true);
            }

            return null;
        }

        /// <summary>
        /// Empty-click sounds pass the coefficient as is: a coefficient of 1 plays at the handle's
        /// unchanged pitch value.
        /// </summary>
        public AudioSource PlayWeaponEmptyClickSound2D(EGameEmptyWeaponClickSounds pWeaponEmptyClickSoundsType, float pPitchCoefficient = 1)
        {
            if (pWeaponEmptyClickSoundsType != EGameEmptyWeaponClickSounds.None)
            {
                return audioHandle.PlaySound(pWeaponEmptyClickSoundsType, false, true, pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// Same as the 2D empty-click method, on the caller's handle.
        /// </summary>
        public AudioSource PlayWeaponEmptyClickSound3D(EGameEmptyWeaponClickSounds pWeaponEmptyClickSoundsType, CAudioHandle pAudioHandler, float pPitchCoefficient = 1)
        {
            if (pWeaponEmptyClickSoundsType != EGameEmptyWeaponClickSounds.None)
            {
                return pAudioHandler.PlaySound(pWeaponEmptyClickSoundsType, false, true, pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// Called by SoundHandlePlayerWon with Win or Lose; a None value returns null.
        /// </summary>
        public AudioSource PlayEvaluationSound2D(EGameEvaluationSounds pEvaluationSoundsType)
        {
            if (pEvaluationSoundsType != EGameEvaluationSounds.None)
            {
                return audioHandle.PlaySound(pEvaluationSoundsType, false, true);
            }

            return null;
        }

        /// <summary>
        /// The loop flag comes from the caller, unlike the one-shot methods here that always pass
        /// false.
        /// </summary>
        public AudioSource PlayAmbientSound2D(EGameAmbientSoundLoops pAmbientSoundsType, bool pLoop)
        {
            if (pAmbientSoundsType != EGameAmbientSoundLoops.None)
            {
                return audioHandle.PlaySound(pAmbientSoundsType, pLoop, true);
            }

            return null;
        }

        /// <summary>
        /// CPlayAmbient3DSound calls this with pLoop true and keeps the returned source so it can
        /// replay or stop it later.
        /// </summary>
        public AudioSource PlayAmbientSound3D(EGameAmbientSoundLoops pAmbientSoundsType, bool pLoop, CAudioHandle pAudioHandler)
        {
            if (pAmbientSoundsType != EGameAmbientSoundLoops.None)
            {
                return pAudioHandler.PlaySound(pAmbientSoundsType, pLoop, false);
            }

            return null;
        }

        /// <summary>
        /// SoundHandlePlayerSurvived calls this with Death; the pitch coefficient is forwarded
        /// unchanged.
        /// </summary>
        public AudioSource PlayPlayerSound2D(EGamePlayerSounds pPlayerSoundType, float pPitchCoefficient = 1)
        {
            if (pPlayerSoundType != EGamePlayerSounds.None)
            {
                return audioHandle.PlaySound(pPlayerSoundType, false, true, pPitchCoefficient);
            }

            return null;
        }

        /// <summary>
        /// The enemy 2D methods all play on the shared handle with true as the third argument; only
        /// PlayEnemyAdditionalSound2D takes a loop flag.
        /// </summary>
        public AudioSource PlayEnemyAttackSound2D(EGameEnemyAttackSounds pEnemyAttackSoundType)
        {
            if (pEnemyAttackSoundType != EGameEnemyAttackSounds.None)
            {
                return audioHandle.PlaySound(pEnemyAttackSoundType, false, true);
            }

            return null;
        }

        public AudioSource PlayEnemyIdleSound2D(EGameEnemyIdleSounds pEnemyIdleSoundType)
        {
            if (pEnemyIdleSoundType != EGameEnemyIdleSounds.None)
            {
                return audioHandle.PlaySound(pEnemyIdleSoundType, false, true);
            }

            return null;
        }

        public AudioSource PlayEnemyDeathSound2D(EGameEnemyDeathSounds pEnemyDeathSoundType)
        {
            if (pEnemyDeathSoundType != EGameEnemyDeathSounds.None)
            {
                return audioHandle.PlaySound(pEnemyDeathSoundType, false, true);
            }

            return null;
        }

        /// <summary>
        /// pLoop defaults to false, so calls that omit it stay one-shot.
        /// </summary>
        public AudioSource PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds pEnemyAdditionalSoundType, bool pLoop = false)
        {
            if (pEnemyAdditionalSoundType != EGameEnemyAdditionalSounds.None)
            {
                return audioHandle.PlaySound(pEnemyAdditionalSoundType, pLoop, true);
            }

            return null;
        }

        /// <summary>
        /// The enemy 3D methods pass false as the third argument, never loop, and play on the
        /// enemy's own handle.
        /// </summary>
        public AudioSource PlayEnemyAttackSound3D(EGameEnemyAttackSounds pEnemyAttackSoundType, CAudioHandle pAudioHandler)
        {
            if (pEnemyAttackSoundType != EGameEnemyAttackSounds.None)
            {
                return pAudioHandler.PlaySound(pEnemyAttackSoundType, false, false);
            }

            return null;
        }

        public AudioSource PlayEnemyIdleSound3D(EGameEnemyIdleSounds pEnemyIdleSoundType, CAudioHandle pAudioHandler)
        {
            if (pEnemyIdleSoundType != EGameEnemyIdleSounds.None)
            {
                return pAudioHandler.PlaySound(pEnemyIdleSoundType, false, false);
            }

            return null;
        }

        public AudioSource PlayEnemyDeathSound3D(EGameEnemyDeathSounds pEnemyDeathSoundType, CAudioHandle pAudioHandler)
        {
            if (pEnemyDeathSoundType != EGameEnemyDeathSounds.None)
            {
                return pAudioHandler.PlaySound(pEnemyDeathSoundType, false, false);
            }

            return null;
        }

        /// <summary>
        /// Has no loop parameter, unlike the 2D additional-sound method.
        /// </summary>
        public AudioSource PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds pEnemyAdditionalSoundType, CAudioHandle pAudioHandler)
        {
            if (pEnemyAdditionalSoundType != EGameEnemyAdditionalSounds.None)
            {
                return pAudioHandler.PlaySound(pEnemyAdditionalSoundType, false, false);
            }

            return null;
        }

        /// <summary>
        /// The environment sound is one-shot on the shared handle, with true as the third argument.
        /// </summary>
        public AudioSource PlayEnvironmentSound2D(EGameEnvironmentSounds pEnvironmentSoundType)
        {
            if (pEnvironmentSoundType != EGameEnvironmentSounds.None)
            {
                return audioHandle.PlaySound(pEnvironmentSoundType, false, true);
            }

            return null;
        }

        /// <summary>
        /// The 3D environment version passes false as the third argument on the caller's handle.
        /// </summary>
        public AudioSource PlayEnvironmentSound3D(EGameEnvironmentSounds pEnvironmentSoundType, CAudioHandle pAudioHandler)
        {
            if (pEnvironmentSoundType != EGameEnvironmentSounds.None)
            {
                return pAudioHandler.PlaySound(pEnvironmentSoundType, false, false);
            }

            return null;
        }

        public void PlayMusicSM(EMusicClip pMusic)
        {
            // Plays only when CConfigDebug musicEnabled is set. The enum is cast to int, the same
            // number CAudioMusicClip.GetMusicId returns for an asset with that musicId. With Debug
            // on, the request is logged first.
            if (CScriptableSingleton<CConfigDebug>.Instance.musicEnabled)
            {
                if (Debug)
                {
                    CDebug.Log("CSoundManager -> Play music: " + pMusic + ".");
                }

                PlayMusic((int)pMusic);
            }
        }

        public void StopMusicSM()
        {
            // Gated like PlayMusicSM, so with music disabled the stop step in the tween helpers
            // does nothing.
            if (CScriptableSingleton<CConfigDebug>.Instance.musicEnabled)
            {
                if (Debug)
                {
                    CDebug.Log("CSoundManager -> Stop music.");
                }

                StopMusic();
            }
        }

        void SetMenuVolume(float pValue)
        {
            // Each setter writes one named parameter through SetVolume; the string key is the only
            // link between a setter and its group.
            SetVolume("Menu", pValue);
        }

        /// <summary>
        /// The signature matches Action&lt;float&gt;, so the tween helpers can pass it straight to
        /// LeanTween.value.
        /// </summary>
        void SetMusicVolume(float pValue)
        {
            SetVolume("Music", pValue);
        }

        void SetGameAmbientsVolume(float pValue)
        {
            SetVolume("GameAmbients", pValue);
        }

        void SetGameWeaponEffectsVolume(float pValue)
        {
            SetVolume("GameWeaponEffects", pValue);
        }

        void SetGameAnnouncerAndEvaluationVolume(float pValue)
        {
            SetVolume("GameAnnouncerAndEvaluation", pValue);
        }

        void SetGamePlayerVolume(float pValue)
        {
            SetVolume("GamePlayer", pValue);
        }

        void SetGameEnemiesVolume(float pValue)
        {
            SetVolume("GameEnemies", pValue);
        }

        void SetGameEnvironmentVolume(float pValue)
        {
            SetVolume("GameEnvironment", pValue);
        }

        /// <summary>
        /// Writes the same "Master" key that the MasterVolume getter reads, one frame after the
        /// setter call.
        /// </summary>
        IEnumerator ChangeMasterVolume(float pValue)
        {
            yield return null; // due to:
                               // 'mixer.SetFloat' failed - could not change parameter value due to wrong mixer state.
                               // Make sure to not set parameters from Awake and be aware of the order in which Awake and OnEnable are called for dependencies of your gameobject.
            SetVolume("Master", pValue);
        }
    }
}
