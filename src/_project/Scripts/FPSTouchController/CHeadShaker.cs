/*
 * Animation event hook that shakes the player camera through the game controller, using fixed
 * arguments 1, 20 and 0.3.
 */
using UnityEngine;

using SolvoTix;
using UnityStandardAssets.CrossPlatformInput;

namespace ZombieKiller {
  public class CHeadShaker : MonoBehaviour {

    public void animation_ShakeCamera() {
      CSingleton<CGameController>.Instance.playerController.cameraShaker.Shake(1, 20, 0.3f);
    }
  }
}
