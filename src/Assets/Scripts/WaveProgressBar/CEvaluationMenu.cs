/*
 * Menu wrapper for the mission evaluation screen. It runs the controller's RefreshMenu before base
 * activation so the figures are ready when the menu appears.
 */
using UnityEngine;

namespace ZombieKiller
{
    public class CEvaluationMenu : CMenuBaseZK
    {
        [SerializeField]
        private CEvaluationController evaluationController;

        public override bool OnBeforeActivate()
        {
            evaluationController.RefreshMenu();
            return base.OnBeforeActivate();
        }
    }
}
