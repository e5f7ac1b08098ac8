/*
 * Menu wrapper for the bonus evaluation screen. It refreshes the controller's rewards and texts
 * before the base activation runs.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CEvaluationBonusMenu : CMenuBaseZK 
    {
        [SerializeField]
        private CEvaluationBonusController evaluationController;

        #region PUBLIC_CALLS
        public override bool OnBeforeActivate()
        {
            // Refreshes before base activation so the values are already in place when the menu is
            // shown.
            evaluationController.RefreshMenu();              

            return base.OnBeforeActivate();
        }

        #endregion
    }
}
