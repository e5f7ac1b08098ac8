/*
 * Mirrors one CWeaponProperty's texts, progress level and button interactability onto a second
 * one. It does this once in Awake and again on each RefreshValue call. The arrow shows only while
 * the source button is interactable.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller {
	public class CHintWeaponPropertyCopy : MonoBehaviour {
		#region Veřejné proměnné

		[SerializeField]
		CWeaponProperty copyFrom;
		[SerializeField]
		CWeaponProperty copyTo;

		[SerializeField]
		GameObject arrow;
		#endregion

		#region Monobehavior

		void Awake() {
			CAssert.AutoCheck(this);
			RefreshValue();
		}

		public void RefreshValue() {
			copyTo.value.text = copyFrom.value.text;
			copyTo.valueAdd.text = copyFrom.valueAdd.text;
			copyTo.price.text = copyFrom.price.text;
			copyTo.progressbar.SetProgressLevel(copyFrom.progressbar.currentLevel);
			bool interactable = copyFrom.GetComponent<Button>().interactable;
			copyTo.GetComponent<Button>().interactable = interactable;
			arrow.SetActive(interactable);
		}
		#endregion
	}
}
