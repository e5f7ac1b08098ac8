/*
 * Switch button that maps the stored control orientation to a zero-based option index and back, so
 * orientation value 1 shows as option 0; each change writes the setting and tells the game HUD to
 * lay out its controls again.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    public class CGameControlOrientationButton : CSwitchButtonBase
    {
        private void OnEnable()
        {
            currentComponentIndex = (int)CSingleton<CZombieKiller>.Instance.settings.ControlOrientation - 1;
            RefreshComponentText();
        }

        protected override void RefreshComponent()
        {
            CSingleton<CZombieKiller>.Instance.settings.ControlOrientation = (CGameSettings.EControlOrientation)(currentComponentIndex + 1);
            // Reaches the game controller's HUD directly, so that singleton must exist whenever
            // the option changes.
            CSingleton<CGameController>.Instance.hud.RefreshGameControlOrientation();
        }
    }
}
