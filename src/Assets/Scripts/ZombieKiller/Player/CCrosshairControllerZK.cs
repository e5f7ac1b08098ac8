/*
 * Crosshair controller for this game. Showing the crosshair depends on whether the current weapon
 * has it enabled, while hiding is unconditional. It also exposes setters for the inherited recoil
 * and speed fields.
 */
using SolvoTix;

namespace ZombieKiller
{
    public class CCrosshairControllerZK : CCrosshairController
    {
        public void SetVisibility(bool pVisible)
        {
            if (pVisible)
            {
                // A show request is ignored while the weapon has the crosshair disabled, so the
                // object stays in whatever state it was already in.
                if (CGameController.Instance.playerController.weaponController.enabledCrosshair)
                {
                    gameObject.SetActive(true);
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        public void SetMaximalRecoil(float value)
        {
            // Writes the base class's maxRecoil field. The setters below likewise write the
            // inherited decreseSpeed and increaseSpeed fields.
            maxRecoil = value;
        }

        public void SetDecreaseSpeed(float value)
        {
            decreseSpeed = value;
        }

        public void SetIncreaseSpeed(float value)
        {
            increaseSpeed = value;
        }
    }
}
