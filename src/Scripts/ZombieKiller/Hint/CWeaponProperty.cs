/*
 * Drives one weapon-upgrade row and its five-segment level bar. Refresh turns the price red when
 * the coin controller reports the cost can't be paid. At max level it swaps the price and add
 * blocks for the max-info block, and it sets the button's interactability. SetProgressLevel lights
 * segments up to the given level and stores that level so CHintWeaponPropertyCopy can read it.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller {
	public class CWeaponProperty : CExtendedMonoBehaviour {
		#region Veřejné proměnné

		[SerializeField]
		[Tooltip("Povinne. Ref na text.")]
		public Text value;

		[SerializeField]
		[Tooltip("Povinne. Ref na text.")]
		public Text valueAdd;

		[SerializeField]
		[Tooltip("Povinne. Ref na text.")]
		public Text price;

		[Tooltip("Povinne.")]
		[SerializeField]
		GameObject priceBlock;

		[Tooltip("Povinne.")]
		[SerializeField]
		GameObject addBlock;

		[Tooltip("Povinne.")]
		[SerializeField]
		GameObject maxInfoBlock;

		[Tooltip("Controller progressbaru, který zobrazuje aktuální level propety.")]
		[SerializeField]
		public CWeaponPropertyProgressBar progressbar;

		#endregion

		#region Neveřejné proměnné

		Color textPriceDefaultColor;
		readonly Color textPriceActiveColor = Color.red;

		#endregion

		#region Monobehavior

		void Awake() {
			// Must run before Refresh, so that the original colour can be restored after the price
			// has been shown red.
			textPriceDefaultColor = price.color;
		}

		#endregion

		#region Veřejné metody

		public void Refresh(int pCost, bool pMaxState) {
			bool buttonEnabled = false;
			if (CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.IsHaveCoins(pCost)) {
				buttonEnabled = true;
				price.color = textPriceDefaultColor;
			} else {
				buttonEnabled = false;
				price.color = textPriceActiveColor;
			}
			priceBlock.SetActive(!pMaxState);
			addBlock.SetActive(!pMaxState);
			maxInfoBlock.SetActive(pMaxState);
			// At max level the button is disabled regardless of coins.
			if (pMaxState) {
				buttonEnabled = !pMaxState;
			}
			button.interactable = buttonEnabled;
		}

		#endregion
	}
	public class CWeaponPropertyProgressBar : MonoBehaviour {
		#region Veřejné proměnné

		#endregion

		#region Neveřejné proměnné

		[SerializeField]
		GameObject bar1;
		[SerializeField]
		GameObject bar2;
		[SerializeField]
		GameObject bar3;
		[SerializeField]
		GameObject bar4;
		[SerializeField]
		GameObject bar5;

		public int currentLevel;

		#endregion

		#region Monobehavior

		void Awake() {
			CAssert.IsAssigned(bar1);
			CAssert.IsAssigned(bar2);
			CAssert.IsAssigned(bar3);
			CAssert.IsAssigned(bar4);
			CAssert.IsAssigned(bar5);
		}

		#endregion Monobehavior

		#region Veřejné metody

		public void SetProgressLevel(int pLevel) {
			// Out-of-range levels are only logged. A level of 0 or less hides all bars, a level
			// above 5 shows all five, and the value is still stored.
			if (pLevel < 1 || pLevel > 5) {
				Debug.Log("Error - wrong progress level " + pLevel);
			}
			bar1.SetActive(pLevel >= 1);
			bar2.SetActive(pLevel >= 2);
			bar3.SetActive(pLevel >= 3);
			bar4.SetActive(pLevel >= 4);
			bar5.SetActive(pLevel >= 5);
			currentLevel = pLevel;
		}

		#endregion
	} 
}
