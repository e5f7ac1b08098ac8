/*
 * Confirm dialog identified by an EGameMenuId that can be switched into a single-button
 * acknowledge form.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CMenuConfirmDialogZK : CMenuConfirmDialog
    {
        #region INSPECTOR

        [SerializeField]
        private EGameMenuId id;

        [Tooltip("Tlačítko na odkliknutí dialogu. Pro jeho zobrazení je třeba zavolat InitAsConfirm.")]
        [SerializeField]
        private GameObject confirmButton;
    
        #endregion
    
        #region PRIVATE AREA
        private Vector2 offScreenPos;
        #endregion

        /// <summary>
        /// Shows confirmButton, which must be assigned, and hides whichever of the inherited ok, no
        /// and close buttons are set. Nothing here shows them again, so the dialog stays in this
        /// form until other code reactivates them.
        /// </summary>
        public void InitAsConfirm()
        {
            confirmButton.SetActive(true);
            if(okButton != null)
            {
                okButton.SetActive(false);
            }

            if(noButton != null)
            {
                noButton.SetActive(false);
            }

            if(closeButton != null)
            {
                closeButton.SetActive(false);
            }
        }

        #region COMMON

        public override int GetMenuId() {
            return (int)id;
        }

        public override string GetMenuString() {
            return id.ToString();
        }

        #endregion
    }
}
