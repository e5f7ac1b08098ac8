/*
 * Switch button whose option index equals the stored quality value, with no offset. Each change
 * stores the value and, only when the active scene is the main game scene, resets the weapons'
 * light settings; in other scenes nothing else is updated.
 */
using UnityEngine;
using System;
using SolvoTix;
using UnityEngine.SceneManagement;

namespace ZombieKiller
{
    public class CQualityButton : CSwitchButtonBase
    {
        // Use this for initialization
        void Start()
        {
            currentComponentIndex = CSingleton<CZombieKiller>.Instance.settings.Quality;
            RefreshComponentText();
        }

        protected override void RefreshComponent()
        {
            CSingleton<CZombieKiller>.Instance.settings.Quality = currentComponentIndex;

            // The scene name is compared with the configured game scene name so that the game
            // controller is reached only in that scene.
            if (SceneManager.GetActiveScene().name.Equals(CScriptableSingleton<CConfigGame>.Instance.mainGameSceneName))
            {
                CSingleton<CGameController>.Instance.playerController.weaponController.ResetLightsSettingsOfWeapons();
            }
        }
    }
}
