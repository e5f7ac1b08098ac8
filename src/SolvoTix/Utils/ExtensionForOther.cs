#region Usings

using System.Linq;
using UnityEngine;

#endregion

namespace SolvoTix
{
	/// <summary>
	/// Místo pro ostatní metody.
	/// </summary>
	public static class CExtensionOther
	{
		/// <summary>
		/// Pokusí se nalézt component a pokud neexistuje vytvoří ho.
		/// </summary>
		/// <typeparam name="T">Typ componenty</typeparam>
		/// <returns></returns>
		public static T GetOrAddComponent<T>(this Component child) where T : Component
		{
			T result = child.GetComponent<T>();
			// Unity's bool conversion treats a destroyed component as missing, so a new one is
			// added in that case too.
			if (!result)
			{
				result = child.gameObject.AddComponent<T>();
			}

			return result;
		}

		/// <summary>
		/// Pokusí se nalézt component a pokud neexistuje vytvoří ho.
		/// </summary>
		/// <typeparam name="T">Typ componenty</typeparam>
		/// <returns></returns>
		public static T GetOrAddComponent<T>(this GameObject pGo) where T : Component
		{
			T result = pGo.GetComponent<T>();
			if (!result)
			{
				result = pGo.AddComponent<T>();
			}

			return result;
		}

		/// <summary>
		/// Tryes to get and component from game object
		/// </summary>
		/// <param name="pGo"></param>
		/// <param name="pComponent"></param>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public static bool TryGetObjectComponent<T>(GameObject pGo, out T pComponent) where T : MonoBehaviour
		{
			if (pGo == null)
			{
				CDebug.LogError("pGo is null");
				pComponent = null;
				return false;
			}

			T component = pGo.GetComponent<T>();
			// An inactive or disabled component counts as not found, and pComponent is then null.
			if (component && component.isActiveAndEnabled)
			{
				pComponent = component;
				return true;
			}

			pComponent = null;
			return false;
		}

		/// <summary>
		/// Checks if the the number is within the range (inclusive)
		/// </summary>
		public static bool IsWithin(this int pValue, int pMinimum, int pMaximum)
		{
			// Both ends are inclusive. If pMinimum is greater than pMaximum, this is always false.
			return pValue >= pMinimum && pValue <= pMaximum;				// there is a reason why I repeat the same type in both - we dont want to override the construct by exchanging differend types!
		}
	}
}
