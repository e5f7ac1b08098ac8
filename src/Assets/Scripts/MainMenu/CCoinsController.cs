/*
 * Keeps the gun-select and shop coin labels in step with the game's coin balance, and is the path
 * for spending and adding coins. Each spend or add animates both labels from the old balance to
 * the new one, writes the balance and then raises OnChangeCoins. Coins stored by the static
 * AddCoinsToBank under a PlayerPrefs key are moved into the balance on the next Start.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CCoinsController : CExtendedMonoBehaviour
    {
        [SerializeField]
        [Tooltip("Povinne. Nutne dat referenci na zobrazovani textu.")]
		private Text textCoinsGunSelect;
		[Tooltip("Povinne. Nutne dat referenci na zobrazovani textu.")]
        [SerializeField]
		private Text textCoinsShop;
        

        /// <summary>
        /// Raised after every successful spend or add. If nothing has subscribed, an error is
        /// logged but the change still stands.
        /// </summary>
        public System.Action OnChangeCoins;

        /// <summary>
        /// Refreshes both labels without animation each time the object is enabled.
        /// </summary>
        private void OnEnable()
        {
            Init();
        }

		/// <summary>
		/// The bank key is reset to 0 before the coins are credited, so each banked amount is added
		/// only once.
		/// </summary>
		private void Start() {
			int tempCoinsToBank = CPlayerPrefsX.GetInt("1", 0);
			if (tempCoinsToBank > 0) {
				CPlayerPrefsX.SetInt("1", 0);
				AddCoins(tempCoinsToBank, ETypeOfAddCoins.FromBank);
			}
		}


        /// <summary>
        /// Vraci priznak jestli je mozne utratit zadany pocet minci nebo ne
        /// </summary>
        public bool SpendCoins(int pCoins)
		{
			// The debug setting buyAllow makes every purchase succeed without taking any coins.
			if (CScriptableSingleton<CConfigDebug>.Instance.buyAllow) {
				return true;
			}

			// Both animations read the balance before SetCoins runs, so they go from old to new;
			// for example, 300 coins minus 120 animates from 300 to 180 and stores 180. Spending
			// exactly the balance succeeds and leaves 0, and a failed check changes nothing.
			if (pCoins <= CSingleton<CZombieKiller>.Instance.GetCoins())
            {
                CMenuEffect.AnimateNumber(textCoinsGunSelect, CSingleton<CZombieKiller>.Instance.GetCoins(), CSingleton<CZombieKiller>.Instance.GetCoins() - pCoins, 1f);
                CMenuEffect.AnimateNumber(textCoinsShop, CSingleton<CZombieKiller>.Instance.GetCoins(), CSingleton<CZombieKiller>.Instance.GetCoins() - pCoins, 1f);

                CSingleton<CZombieKiller>.Instance.SetCoins(CSingleton<CZombieKiller>.Instance.GetCoins() - pCoins);

                if (OnChangeCoins != null)
                {
                    OnChangeCoins();
                }
                else
                {
                    CDebug.LogError("OnChangeCoins is null !!");
                }

                return true;
            }

            return false;
        }

		/// <summary>
		/// Vraci priznak jestli ma hrac dost minci na nakup
		/// </summary>
		public bool IsHaveCoins(int pCoins) {
			// Same test as SpendCoins, with no side effects.
			if (CScriptableSingleton<CConfigDebug>.Instance.buyAllow) {
				return true;
			}

			if (pCoins <= CSingleton<CZombieKiller>.Instance.GetCoins()) {
				return true;
			}

			return false;
		}

        /// <summary>
        /// pCoins is not range-checked. Also logs the addition to analytics and adds pCoins to a
        /// running total under "GameBalancing_CompleteCoins" (500 + 50 stores 550); spending never
        /// lowers that total.
        /// </summary>
        public void AddCoins(int pCoins, ETypeOfAddCoins pTypeOfAdd = ETypeOfAddCoins.None)
        {
            CMenuEffect.AnimateNumber(textCoinsGunSelect, CSingleton<CZombieKiller>.Instance.GetCoins(), CSingleton<CZombieKiller>.Instance.GetCoins() + pCoins, 1f);
            CMenuEffect.AnimateNumber(textCoinsShop, CSingleton<CZombieKiller>.Instance.GetCoins(), CSingleton<CZombieKiller>.Instance.GetCoins() + pCoins, 1f);

            CSingleton<CZombieKiller>.Instance.SetCoins(CSingleton<CZombieKiller>.Instance.GetCoins() + pCoins);

			CSingleton<CGoogleAnalyticsZK>.Instance.LogAddCoins(pTypeOfAdd, pCoins);

            if (OnChangeCoins != null)
            {
                OnChangeCoins();
			} else {
				CDebug.LogError("OnChangeCoins is null !!");
            }

            int totalCoinsFounded = CPlayerPrefsX.GetInt("GameBalancing_CompleteCoins", 0) + pCoins;
            CPlayerPrefsX.SetInt("GameBalancing_CompleteCoins", totalCoinsFounded);
        }

        /// <summary>
        /// Static, so coins can be banked without an instance; amounts build up until the next
        /// Start credits them.
        /// </summary>
        public static void AddCoinsToBank(int pCoins) {
            int coins = CPlayerPrefsX.GetInt("1", 0);
            coins += pCoins;
            CPlayerPrefsX.SetInt("1", coins);
        }

        private void Init()
        {
            textCoinsGunSelect.text = CMenuEffect.GetNumber((int)CSingleton<CZombieKiller>.Instance.GetCoins(), "{0:#,0}");
            textCoinsShop.text = CMenuEffect.GetNumber((int)CSingleton<CZombieKiller>.Instance.GetCoins(), "{0:#,0}");
        }
    }
}
