/*
 * Carousel for the gun-select screen. Drag events on this object are forwarded to the 3D model of
 * the current gun. The arrow buttons swap guns: the current gun slides off one side, and the
 * manager switches to the next gun. That gun is placed on the opposite side and slides to the
 * centre, and the cached model is updated. A cooldown based on Time.fixedTime ignores arrow
 * presses until the slide duration has passed.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ZombieKiller
{
    public class CUIGunMenu : CExtendedMonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        #region Private Fields

        #region Serialize Fields
        [SerializeField]
        [Tooltip("Za kolik vteřin se odjede/přijede zbraň při kliku na šipku. Vhodné <0.5, 1.5>")]
        private float gunChangeDuration;
        [Tooltip("Za kolik vteřin se po kliku na šipku začne pohybovat následující zbraň. Vhodné <0,1>")]
        [SerializeField]
        private float nextGunDelay;
        #endregion
        private CGunSelectMenuManager gunSelectMenuManager;
        private float nextButtonClickTime;

        /// <summary>
        /// Target of the drag forwarding. It is taken in Awake and replaced after each swap,
        /// because the manager's current gun changes.
        /// </summary>
        private CGun3DModel actualGunModel;

        /// <summary>
        /// Off-screen offset for slides; it is multiplied by +1 or -1 to pick the side.
        /// </summary>
        private Vector3 leftBorder = new Vector3(-12f, 0, 0);
        #endregion

        private void Awake()
        {
            gunSelectMenuManager = GetComponent<CGunSelectMenuManager>();
            actualGunModel = gunSelectMenuManager.GetActualGun().GetComponent<CGun3DModel>();
        }

        #region OnDragEvents

        public void OnBeginDrag(PointerEventData eventData)
        {
            actualGunModel.OnPointerDown(eventData);
        }
        public void OnEndDrag(PointerEventData eventData)
        {
            actualGunModel.OnDragEnd(eventData);
        }
        public void OnDrag(PointerEventData eventData)
        {
            actualGunModel.OnDrag(eventData);
        }
        #endregion

        public void button_SetPrevGun()
        {
            if (IsButtonReady() == false)
                return;
            SwapGun(Vector3.left);
            // Logged after SwapGun returns, even when SwapGun's own checks skip the swap.
            CSingleton<CGoogleAnalyticsZK>.Instance.LogGBLevelSelectMoving("Left", CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
        }
        public void button_SetNextGun()
        {
            if (IsButtonReady() == false)
                return;
            SwapGun(Vector3.right);
            CSingleton<CGoogleAnalyticsZK>.Instance.LogGBLevelSelectMoving("Right", CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
        }

        public void button_BuyGun()
        {
            gunSelectMenuManager.BuyGun();
        }

        private void SwapGun(Vector3 pSwapDirection)
        {
            if (CSingleton<CZombieKiller>.Instance.settings != null && gunSelectMenuManager != null && gunSelectMenuManager.GunsAreInitialized())
            {
                CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.GunSelectWeaponSlide);
                // Left gives dir 1 and right gives -1. A left swap sends the current gun to
                // (-12,0,0), asks the manager for the gun in direction 1, and brings that gun in
                // from (12,0,0); a right swap mirrors this.
                int dir = 1;
                if (pSwapDirection == Vector3.left)
                {
                    dir = 1;
                }
                else if (pSwapDirection == Vector3.right)
                {
                    dir = -1;
                }
                else
                {
                    Debug.Log("Wrong direction!");
                }
                gunSelectMenuManager.BeforeSwapGunAction();
                MoveGunTo(dir * leftBorder, gunChangeDuration);

                // These four timers share nextGunDelay and are registered in this order: switch
                // the manager's gun, place it on the far side, slide it to the centre, then update
                // the drag target.
                this.Timer(() =>
                {
                    gunSelectMenuManager.SwapActualGun(dir, gunChangeDuration);
                }, nextGunDelay);

                this.Timer(() =>
                {
                    gunSelectMenuManager.GetActualGun().transform.localPosition = -dir * leftBorder;
                }, nextGunDelay);

                this.Timer(() =>
                {
                    MoveGunTo(new Vector3(0, 0, 0), gunChangeDuration);
                }, nextGunDelay);

                // Example: with gunChangeDuration 1 and fixedTime 10, IsButtonReady stays false
                // until fixedTime passes 11. Nothing is set when the checks above fail.
                nextButtonClickTime = Time.fixedTime + gunChangeDuration;

                this.Timer(() =>
                {
                    actualGunModel = gunSelectMenuManager.GetActualGun().GetComponent<CGun3DModel>();
                }, nextGunDelay);
            }
        }

        /// <summary>
        /// Tweens whichever gun is current at the time of the call, and refreshes the manager's
        /// info panel when the tween completes. Because of this, one swap refreshes the panel
        /// twice.
        /// </summary>
        private void MoveGunTo(Vector3 pTarget, float pTime)
        {
            LeanTween.moveLocal(gunSelectMenuManager.GetActualGun(), pTarget, pTime)
                .setOnComplete(() =>
            {
                gunSelectMenuManager.RefreshPanelInfo();
            });
        }

        private bool IsButtonReady()
        {
            return Time.fixedTime > nextButtonClickTime;
        }
    }
}
