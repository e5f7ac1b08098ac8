using UnityEngine;

namespace ZombieKiller
{
	public class CDamagableModelPart : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("Objekt, který nahradí tento po poškození.")]
		private GameObject affectedPart;

		private bool affected;

		/// <summary>
		///   <para>Bude po zásahu pro podnět k deaktivci předchozího modelu části.</para>
		/// </summary>
		public void Affect()
		{
			// The swap happens once; later calls do nothing. This object hides and affectedPart
			// shows.
			if (!affected)
			{
				affected = true;
				base.gameObject.SetActive(false);
				affectedPart.SetActive(true);
			}
		}
	}
}
