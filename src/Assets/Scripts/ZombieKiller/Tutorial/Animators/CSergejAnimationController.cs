/*
 * Drives Sergej's Animator with the same pattern as the Boris controller: small methods set one
 * parameter, toggle the AK-47 or the two axe props, or fire the tutorial gun, and LeanTween eases
 * head and body floats through setter callbacks. Start builds the audio handle and sets
 * WeaponType_int to 7, the same value animation_StartAiming uses. Several timings differ from
 * Boris: the shot reset, the head ease's second leg and the nods. The scripted one-off actions
 * here use triggers rather than bools.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CSergejAnimationController : MonoBehaviour
    {
        [SerializeField] private Animator   animator;
        [SerializeField] private Animator   sergejAnimator;
        [SerializeField] private CTutorialShooting tutorialShooting;
        [SerializeField] private GameObject ak47;
        [SerializeField] private GameObject axeHand;
        /// <summary>
        /// axeHand and axeBack are switched independently, so moving the axe between hand and back
        /// takes one Show call and one Hide call.
        /// </summary>
        [SerializeField] private GameObject axeBack;
        
        /// <summary>
        /// Null until Start runs.
        /// </summary>
        public CAudioHandle audioHandle;
        
        private void Start()
        {
            // Sergej begins with weapon type 7, identical to animation_StartAiming's value, while
            // Boris begins at 0.
            sergejAnimator.SetInteger("WeaponType_int", 7);
            audioHandle = new CAudioHandle(gameObject);
        }

        private void HideSergejAK47()
        {
            ak47.SetActive(false);
        }
    
        private void ShowSergejAK47()
        {
            ak47.SetActive(true);
        }
    
        private void HideSergejAxeBack()
        {
            axeBack.SetActive(false);
        }
    
        private void ShowSergejAxeBack()
        {
            axeBack.SetActive(true);
        }
    
        private void HideSergejAxeHand()
        {
            axeHand.SetActive(false);
        }
    
        private void ShowSergejAxeHand()
        {
            axeHand.SetActive(true);
        }

        void FireFromGunOnce()
        {
            // Fires with no Animator change, unlike animation_Shot.
            tutorialShooting.FireOnce();
        }
        
        void animation_Shot()
        {
            sergejAnimator.SetBool("Shoot_b", true);
            tutorialShooting.FireOnce();
            // The delay handed to Timer is 0.02f, a tenth of the 0.2f that Boris uses.
            this.Timer(() => sergejAnimator.SetBool("Shoot_b", false), 0.02f, true);
        }
        
        void animation_StartShooting()
        {
            sergejAnimator.SetBool("Shoot_b", true);
        }

        void animation_StopShooting()
        {
            sergejAnimator.SetBool("Shoot_b", false);
            // Clears FullAuto_b as well, so stopping a burst needs only this call.
            sergejAnimator.SetBool("FullAuto_b", false);
        }

        void animation_StartFullAUto()
        {
            sergejAnimator.SetBool("FullAuto_b", true);
        }
        
        void animation_StopFullAUto()
        {
            sergejAnimator.SetBool("FullAuto_b", false);
        }


        void animation_StartReloading()
        {
            sergejAnimator.SetBool("Reload_b", true);
        }

        void animation_StopReloading()
        {
            sergejAnimator.SetBool("Reload_b", false);
        }

        void animation_StartAiming()
        {
            // StartAiming and StopAiming toggle between 7 and 0; animation_Salute also writes 0.
            sergejAnimator.SetInteger("WeaponType_int", 7);
        }
        
        void animation_StopAiming()
        {
            sergejAnimator.SetInteger("WeaponType_int", 0);
        }

        void animation_StartWalking()
        {
            sergejAnimator.SetFloat("Speed_f", 0.45f);
        }

        void animation_StartRunning()
        {
            // Running sets Speed_f to 1, above Boris's 0.8; walking is 0.45 for both.
            sergejAnimator.SetFloat("Speed_f", 1f);
        }
        
        void animation_StopWalking()
        {
            sergejAnimator.SetFloat("Speed_f", 0f);
        }

        void animation_Crouch()
        {
            sergejAnimator.SetBool("Crouch_b", true);
        }
        
        void animation_StanUp()
        {
            sergejAnimator.SetBool("Crouch_b", false);
        }

        void animation_StartJumping()
        {
            sergejAnimator.SetBool("Jump_b", true);
        }

        void animation_StopJumping()
        {
            sergejAnimator.SetBool("Jump_b", false);
        }

        #region HeadMovement

        /// <summary>
        /// Eases Head_Horizontal_f from its current value to 0 over 0.3 s, then to value2 over
        /// another 0.3 s. Going from 0.6 to -0.4, it reaches 0 at 0.3 s and -0.4 at 0.6 s. Boris's
        /// second leg lasts 1 s.
        /// </summary>
        public void animation_HeadMoveHorizontal(float value2)
        {
            LeanTween.value(gameObject, HeadHorizontal, sergejAnimator.GetFloat("Head_Horizontal_f"), 0, 0.3f).setOnComplete(() =>
            {
                // Begins at 0 because the first leg finished there.
                LeanTween.value(gameObject, HeadHorizontal, 0, value2, 0.3f);
            });
        }


        /// <summary>
        /// Same two 0.3-second legs, applied to Head_Vertical_f.
        /// </summary>
        public void animation_HeadMoveVertical(float value2)
        {
            LeanTween.value(gameObject, HeadVertical, sergejAnimator.GetFloat("Head_Vertical_f"), 0, 0.3f).setOnComplete(() =>
            {
                LeanTween.value(gameObject, HeadVertical, 0, value2, 0.3f);
            });
        }
        
        /// <summary>
        /// The start value is forced, so the head jumps to value when the tween begins.
        /// </summary>
        void animation_HeadMoveHorizontalTween(float value, float value2, float time)
        {
            LeanTween.value(gameObject, HeadHorizontal, value, value2, time);
        }
        
        /// <summary>
        /// Starts from the live Animator value, so the head continues from where it is. A second
        /// call while one is running adds another tween that writes the same parameter.
        /// </summary>
        void animation_HeadMoveHorizontalTween(float value, float time)
        {
            LeanTween.value(gameObject, HeadHorizontal, sergejAnimator.GetFloat("Head_Horizontal_f"), value, time);
        }
        
        void animation_HeadMoveVerticalTween(float value, float value2, float time)
        {
            LeanTween.value(gameObject, HeadVertical, value, value2, time);
        }
        
        void animation_HeadMoveVerticalTween(float value, float time)
        {
            LeanTween.value(gameObject, HeadVertical, sergejAnimator.GetFloat("Head_Vertical_f"), value, time);
        }
        
        /// <summary>
        /// Called by LeanTween on each update with the eased value.
        /// </summary>
        void HeadHorizontal(float value)
        {
            sergejAnimator.SetFloat("Head_Horizontal_f", value);        
        }
        
        void HeadVertical(float value)
        {
            sergejAnimator.SetFloat("Head_Vertical_f", value);        
        }

        void HM_H_01_reset()
        {
            // Returns the horizontal head to 0 over 1 s, after HM_H_01's -0.3.
            animation_HeadMoveHorizontalTween(0, 1f);
        }

        void HM_H_01()
        {
            animation_HeadMoveHorizontalTween(-0.3f, 1f);
        }

        void animation_nod_01()
        {
            // Lowers the head to -0.7 over 0.3 s, slower than Boris's 0.2 s.
            animation_HeadMoveVerticalTween(-0.7f,  0.3f);
        }

        void animation_nod_02()
        {
            // Lifts from a fixed -0.7 to 0 over 0.3 s. Run after animation_nod_01 it continues
            // smoothly; otherwise the head first jumps to -0.7.
            animation_HeadMoveVerticalTween(-0.7f, 0f, 0.3f);
        }

        #endregion

        #region BodyMovement

        /// <summary>
        /// Both legs of the body ease take 0.3 s, as in Boris's controller.
        /// </summary>
        public void animation_BodyMoveHorizontal(float value2)
        {
            LeanTween.value(gameObject, BodyHorizontal, sergejAnimator.GetFloat("Body_Horizontal_f"), 0, 0.3f).setOnComplete(() =>
            {
                LeanTween.value(gameObject, BodyHorizontal, 0, value2, 0.3f);
            });
        }


        public void animation_BodyMoveVertical(float value2)
        {
            LeanTween.value(gameObject, BodyVertical, sergejAnimator.GetFloat("Body_Vertical_f"), 0, 0.3f).setOnComplete(() =>
            {
                LeanTween.value(gameObject, BodyVertical, 0, value2, 0.3f);
            });
        }
        
        void animation_BodyMoveHorizontalTween(float value, float value2, float time)
        {
            LeanTween.value(gameObject, BodyHorizontal, value, value2, time);
        }
        
        void animation_BodyMoveHorizontalTween(float value, float time)
        {
            LeanTween.value(gameObject, BodyHorizontal, sergejAnimator.GetFloat("Body_Horizontal_f"), value, time);
        }
        
        void animation_BodyMoveVerticalTween(float value, float value2, float time)
        {
            LeanTween.value(gameObject, BodyVertical, value, value2, time);
        }
        
        void animation_BodyMoveVerticalTween(float value, float time)
        {
            LeanTween.value(gameObject, BodyVertical, sergejAnimator.GetFloat("Body_Vertical_f"), value, time);
        }
        
        void BodyHorizontal(float value)
        {
            sergejAnimator.SetFloat("Body_Horizontal_f", value);        
        }
        
        void BodyVertical(float value)
        {
            sergejAnimator.SetFloat("Body_Vertical_f", value);        
        }

        void BM_H_01_reset()
        {
            // Undoes BM_H_01's -0.4 lean over 1 s.
            animation_BodyMoveHorizontalTween(0, 1f);
        }

        void BM_H_01()
        {
            animation_BodyMoveHorizontalTween(-0.4f, 1f);
        }
        
        void BM_aim()
        {
            // Lowers Body_Vertical_f to -0.4 over 0.3 s. Only animation_BodyMoveVertical or the
            // vertical tween overloads move it again.
            animation_BodyMoveVerticalTween(-0.4f, 0.3f);
        }

        #endregion
        
        void animation_Salute()
        {
            // Clears WeaponType_int before setting Animation_int to 6, so the weapon type Start
            // set is lost until animation_StartAiming writes 7 again.
            sergejAnimator.SetInteger("WeaponType_int", 0);
            sergejAnimator.SetInteger("Animation_int", 6);
        }

        void animation_Watch()
        {
            // Animation_int holds one value at a time; animation_Zero returns it to 0.
            sergejAnimator.SetInteger("Animation_int", 3);
        }

        void animation_Zero()
        {
            sergejAnimator.SetInteger("Animation_int", 0);
        }
        
        void animation_Sergej_leg_cut()
        {
            // Unity resets a trigger once a transition consumes it, so each call starts the action
            // once. Boris's controller sets bools of the same names instead.
            sergejAnimator.SetTrigger("SergejLegCut");
        }
        
        void animation_Boris_Zombie_Attack()
        {
            sergejAnimator.SetTrigger("BorisZombieAttack");
        }
        
        void animation_Boris_leg_cut()
        {
            sergejAnimator.SetTrigger("BorisLegCut");
        }
    }
}
