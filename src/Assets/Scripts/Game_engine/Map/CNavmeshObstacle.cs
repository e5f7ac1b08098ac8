using UnityEngine;

namespace ZombieKiller
{
	/// <summary>
	/// Definije, že nevyhodnívat objekt, na kterém je navmeshobstacle je možné projít. V podstatě se jedná o debugovací Mesh.
	/// U Mesh musí být přiřazen meshRenderer, který meshObstacle zakáže, pokud je hra startnutá.
	/// </summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class CNavmeshObstacle : MonoBehaviour
	{
		private MeshRenderer meshRenderer;

		void Awake ()
		{
			this.meshRenderer = this.GetComponent<MeshRenderer>();
			// Only the renderer is hidden at runtime; the object and its other components stay
			// active.
			this.meshRenderer.enabled = false;
		}
	}
}
