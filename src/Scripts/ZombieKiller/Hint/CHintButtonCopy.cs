using SolvoTix;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZombieKiller {
	/// <summary>
	/// Stands in for origButton: the original is hidden while this object lives and shown again
	/// when it is disabled.
	/// </summary>
	public class CHintButtonCopy : MonoBehaviour {
		#region Veřejné proměnné

		/// <summary>
		/// Toto tlačítko překryjeme svým komponentem.
		/// </summary>
		[SerializeField]
		public GameObject origButton;

		#endregion Veřejné proměnné

		#region Monobehavior

		void Awake() {
			CAssert.AutoCheck(this);
			origButton.SetActive(false);
		}

		void OnDisable() {
			// Skipped if origButton has already been destroyed.
			if (origButton != null) {
				origButton.SetActive(true);
			}
		}

		#endregion

		#region Statické metody

		/// <summary>
		/// Zkopíruje všechny properties a fieldy z jednoho komponentu do druhého.
		/// </summary>
		/// <typeparam name="T">Komponent</typeparam>
		/// <param name="comp">Destinační komponent</param>
		/// <param name="other">Zdrojový komponent</param>
		/// <returns>Vrátí destinační komponent, nebo null pokud se typy neshodují</returns>
		/// http://answers.unity3d.com/questions/458207/copy-a-component-at-runtime.html
		public static T GetCopyOf<T>(Component comp, T other) where T : Component {
			Type type = comp.GetType();
			// Types must match exactly, so a subclass of the source type counts as a mismatch and
			// returns null.
			if (type != other.GetType()) {
				return null; // type mis-match
			}
			// DeclaredOnly means members inherited from base classes are not copied.
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Default | BindingFlags.DeclaredOnly;
			PropertyInfo[] pinfos = type.GetProperties(flags);
			foreach (PropertyInfo pinfo in pinfos) {
				if (pinfo.CanWrite) {
					// A property setter that throws is skipped, and the remaining properties are
					// still copied.
					try {
						pinfo.SetValue(comp, pinfo.GetValue(other, null), null);
					} catch (Exception) {
					} // In case of NotImplementedException being thrown. For some reason specifying that exception didn't seem to catch it, so I didn't catch anything specific.
				}
			}
			// Aggregate only runs SetValue over every field, and its result is discarded. Field
			// copies are not guarded, so a throw here stops the copy.
			type.GetFields(flags).Aggregate(0, (n, f) => {
				f.SetValue(comp, f.GetValue(other));
				return 0;
			});
			return comp as T;
		}

		#endregion
    }
}
