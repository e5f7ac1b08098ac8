using UnityEngine;

namespace ZombieKiller
{
    public class CUIEvalution : MonoBehaviour
    {
		[System.NonSerialized]
		private CEvaluationController evaluationController;

        private void Awake()
        {
            evaluationController = GetComponent<CEvaluationController>();
        }

		#region PUBLIC_METHODS

        /// <summary>
        /// Metoda volana pri stlaceni buttonu continue na Evaluation menu
        /// </summary>
        public void button_Continue()
		{
            // Rewards are banked and the level advanced before QuitGame runs.
            evaluationController.SetContinue();
			CGameController.Instance.QuitGame();
		}

		#endregion
    }
}
