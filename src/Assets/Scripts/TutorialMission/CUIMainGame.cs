/*
 * Gameplay HUD button handlers. Pause freezes the game and opens the pause menu; Close undoes this
 * by closing the top menu and then unpausing.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CUIMainGame : SolvoTix.CExtendedMonoBehaviour
    {
#region PUBLIC_METHODS

        public void button_Pausa()
        {
            CGameController.Instance.SetPauseGame(true);
            CGameController.Instance.menuManager.OpenMenu(EMenuType.UIPausaMenu, true, true);
        }

#endregion
        public void button_Close ()
        {
            // Closes the menu before unpausing, which reverses the order used in button_Pausa.
            CGameController.Instance.menuManager.CloseCurrentMenu();
            CGameController.Instance.SetPauseGame(false);
        }
    }
}
