/*
 * One step of a hint group, linked to the following step through nextPart. Activate shows the
 * step, records its index as the group's activePartIndex and replays the optional CHintTutor
 * animation. ShowNextPart hides this step and activates the next one. On the last step it instead
 * clears isAnyHintActive and resets the index to 0.
 */
using SolvoTix;
using JetBrains.Annotations;
using UnityEngine;

namespace ZombieKiller {
	public class CHintPart : MonoBehaviour {
		#region Veřejné proměnné

		#endregion Veřejné proměnné

		#region Private

		/// <summary>
		/// Krok náboky nemusí existovat. poslední krok nemá načet dalěí.
		/// </summary>
		[CanBeNull]
		[SerializeField]
		CHintPart nextPart;

		[SerializeField]
		CHintGroup group;

		[SerializeField]
		[CanBeNull]
		CHintTutor tutor;

		#endregion Private

		#region Monobehavior

		void Awake() {
			TryAssignTutor();
			CAssert.AutoCheck(this);
		}

		#endregion

		#region Veřejné metody

		public void Activate() {
			gameObject.SetActive(true);
			group.activePartIndex = group.GetIndexOfPart(this);
			if (tutor != null) {
				// Deactivating first makes ShowTutor restart the tutor from a hidden state.
				tutor.gameObject.SetActive(false);
				tutor.ShowTutor();
			}
		}

		public void Deactivate() {
			gameObject.SetActive(false);
		}

		public void ShowNextPart() {
			if (nextPart != null) {
				nextPart.Activate();
			} else {
				CSingleton<CMainMenuController>.Instance.hintManager.isAnyHintActive = false;
				group.activePartIndex = 0;
			}
			gameObject.SetActive(false);

			// A RateUs or Promo menu that is open when a step advances gets closed.
			EGameMenuId menuType = (EGameMenuId)CSingleton<CMainMenuController>.Instance.menuManager.GetActualMenu().GetMenuId();
			if (menuType == EGameMenuId.RateUs || menuType == EGameMenuId.Promo) {
				Debug.Log("Promo!");
				CSingleton<CMainMenuController>.Instance.menuManager.CloseMenu((int)menuType);
			}
		}

		#endregion

		#region Neveřejné metody

		void TryAssignTutor() {
			if (tutor != null) {
				return;
			}
			CHintTutor[] tutors = transform.GetComponentsInChildren<CHintTutor>();
			// With several child tutors, none is assigned and the step runs without animation.
			if (tutors.Length > 1) {
				Debug.LogError(gameObject.name + " has too many tutors!");
				return;
			}
			if (tutors.Length == 1) {
				tutor = tutors[0];
			}
		}
		#endregion
	} 
}
