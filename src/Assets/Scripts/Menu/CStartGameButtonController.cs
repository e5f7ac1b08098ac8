/*
 * On start, a player above level 0 sees the Continue label instead of New Game; at level 0 both
 * labels stay as the scene set them.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CStartGameButtonController : CExtendedMonoBehaviour
    {
        [SerializeField]
        private GameObject textNewGame;
        [SerializeField]
        private GameObject textContinue;

        private void Start()
        {
            int playerLevel = CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel();

            if (playerLevel > 0)
            {
                textContinue.SetActive(true);
                textNewGame.SetActive(false);
            }
        }
    }
}
