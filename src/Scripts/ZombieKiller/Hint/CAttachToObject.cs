/*
 * Copies the chosen world-space axes of attachToGO's position onto this object's position and
 * leaves the other axes as they are. The copy runs on Start and on each enable, and
 * RefreshPosition can be called again whenever the target moves.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller {
	public class CAttachToObject : MonoBehaviour {
		[SerializeField]
		[Tooltip("GO, ke kterému tento GO přichytáváme.")]
		public GameObject attachToGO;

		[SerializeField] public bool attachToX;
		 [SerializeField] public bool attachToY;
		 [SerializeField] public bool attachToZ;

		#region Monobehavior

		void Awake() {
			CAssert.AutoCheck(this);
		}

		void Start() {
			RefreshPosition();
		}

		void OnEnable() {
			RefreshPosition();
		}

		#endregion

		#region Veřejné metody

		public void RefreshPosition() {
			Vector3 pos = transform.position;
			if (attachToX) {
				pos.x = attachToGO.transform.position.x;
			}
			if (attachToY) {
				pos.y = attachToGO.transform.position.y;
			}
			if (attachToZ) {
				pos.z = attachToGO.transform.position.z;
			}
			transform.position = pos;
		}

		#endregion
	}
}
