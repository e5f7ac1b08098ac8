/*
 * Menu screen identified by an inspector-set EGameMenuId, exposed as an int and as the enum name.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;


namespace ZombieKiller {
    public class CMenuBaseZK : CMenuBase {

        #region INSPECTOR

        [SerializeField]
        private EGameMenuId id;

        #endregion

        #region COMMON

        public override int GetMenuId() {
            return (int)id;
        }

        public override string GetMenuString() {
            return id.ToString();
        }

        /// <summary>
        /// Closes the current menu on whichever of the game controller and main menu controller
        /// singletons exists, and on both if both are instantiated.
        /// </summary>
        public void buton_CloseActualMenu() {
            if(CSingleton<CGameController>.Instantiated) {
                CSingleton<CGameController>.Instance.menuManager.CloseCurrentMenu();
            }
            if(CSingleton<CMainMenuController>.Instantiated) {
                CSingleton<CMainMenuController>.Instance.menuManager.CloseCurrentMenu();
            }
        }

        #endregion
    }
}
