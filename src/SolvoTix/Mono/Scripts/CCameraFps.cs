/*
 * Empty MonoBehaviour component with no state or behaviour.
 */
namespace SolvoTix
{
    using UnityEngine;
    using UnityEngine.UI;

	public class CCameraFps : MonoBehaviour {
	}
}
