/*
 * Popup menu whose identity comes from an inspector-set EGameMenuId, returned as an int or as the
 * enum name, with a button hook that asks its manager to close the current popup.
 */
using UnityEngine;
using UnityEngine.UI;

using SolvoTix;


namespace ZombieKiller {
    public class CMenuPopupZK : CMenuPopup {

        #region INSPECTOR

        [SerializeField]
        private EGameMenuId id;

        #endregion

        #region COMMON

        public override int GetMenuId() {
            return (int) id;
        }

        public override string GetMenuString() {
            return id.ToString();
        }

        public void buton_CloseActualMenu() {
            this.manager.CloseCurrentPopup();
        }

        #endregion
    }
}
