/*
 * Drives Boris's character Animator in the tutorial. Most methods set a single parameter such as
 * Speed_f, Shoot_b, Crouch_b, WeaponType_int or Animation_int; others toggle a weapon prop, play a
 * 3D sound, spawn blood or fire the tutorial gun. Head and body lean are floats eased by
 * LeanTween, whose per-update callbacks HeadHorizontal, HeadVertical, BodyHorizontal and
 * BodyVertical write the eased value into the Animator. The audio handle built in Start is shared
 * by both sound methods. RemoveBoris disables the object, after which both sound methods stay
 * silent.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CBorisAnimationController : MonoBehaviour
    {
        [SerializeField] private Animator   animator;
        /// <summary>
        /// Target of every parameter write and read in this class, the tween callbacks included.
        /// </summary>
        [SerializeField] private Animator   borisAnimator;
        /// <summary>
        /// Fires once per call from both FireFromGunOnce and animation_Shot.
        /// </summary>
        [SerializeField] private CTutorialShooting tutorialShooting;
        [SerializeField] private GameObject revolver;
        [SerializeField] private GameObject ak47;
        /// <summary>
        /// Blood spawner whose own position decides where RightLegBloodSplash's effect appears.
        /// </summary>
        [SerializeField] private CTutorialSpawnBlood rightLegBloodSplash;

        /// <summary>
        /// Null until Start runs; both sound methods pass it with their 3D sound calls.
        /// </summary>
        public CAudioHandle audioHandle;

        private void Start()
        {
            // Boris begins with the same weapon type that animation_StopAiming leaves, until
            // animation_StartAiming sets 1.
            borisAnimator.SetInteger("WeaponType_int", 0);
            audioHandle = new CAudioHandle(gameObject);
        }

        private void RightLegBloodSplash()
        {
            // Passes the Headshot blood type, which CTutorialSpawnBlood casts straight to a blood
            // pool id.
            rightLegBloodSplash.SpawnBlood(EBlood.Headshot);
        }

        private void RemoveBoris()
        {
            // Deactivating the object makes the activeSelf checks in both sound methods fail, so
            // later sound calls are dropped.
            gameObject.SetActive(false);
        }

        private void PlaySwishAxeSound()
        {
            // activeSelf reads only this object's own flag, so an inactive parent does not block
            // the sound.
            if(gameObject.activeSelf)
                CZombieKiller.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.TutorialAxeSwish, audioHandle);
        }

        private void PlayBorisIsShoutingFromPainSound()
        {
            if (gameObject.activeSelf)
                CZombieKiller.Instance.soundManager.PlayEnemyAdditionalSound3D(EGameEnemyAdditionalSounds.TutorialBorisShouting, audioHandle);
        }

        private void HideBorisAK47()
        {
            ak47.SetActive(false);
        }

        private void ShowBorisAK47()
        {
            ak47.SetActive(true);
        }
        
        private void HideBorisRevolver()
        {
            revolver.SetActive(false);
        }

        private void ShowBorisRevolver()
        {
            revolver.SetActive(true);
        }

        void FireFromGunOnce()
        {
            // Fires without touching Shoot_b, unlike animation_Shot.
            tutorialShooting.FireOnce();
        }
 
        void animation_StartShooting()
        {
            // Shoot_b stays true until animation_StopShooting or animation_Shot's delayed reset
            // clears it.
            borisAnimator.SetBool("Shoot_b", true);
        }
        
        void animation_Shot()
        {
            borisAnimator.SetBool("Shoot_b", true);
            tutorialShooting.FireOnce();
            // Raises Shoot_b and fires once, then hands Timer a callback with 0.2f that sets
            // Shoot_b back to false. A single call therefore both pulses the bool and shoots;
            // CSergejAnimationController uses 0.02f for the same step.
            this.Timer(() => borisAnimator.SetBool("Shoot_b", false), 0.2f, true);
        }

        void animation_StopShooting()
        {
            borisAnimator.SetBool("Shoot_b", false);
            // Clears FullAuto_b too, so a full-auto burst ends here without a separate
            // animation_StopFullAUto call.
            borisAnimator.SetBool("FullAuto_b", false);
        }

        void animation_StartFullAUto()
        {
            borisAnimator.SetBool("FullAuto_b", true);
        }
        
        void animation_StopFullAUto()
        {
            borisAnimator.SetBool("FullAuto_b", false);
        }


        void animation_StartReloading()
        {
            borisAnimator.SetBool("Reload_b", true);
        }

        void animation_StopReloading()
        {
            borisAnimator.SetBool("Reload_b", false);
        }

        void animation_StartAiming()
        {
            // WeaponType_int is also set to 0 in Start and animation_StopAiming, so in this class
            // it only moves between 0 and 1.
            borisAnimator.SetInteger("WeaponType_int", 1);
        }
        
        void animation_StopAiming()
        {
            borisAnimator.SetInteger("WeaponType_int", 0);
        }

        void animation_StartWalking()
        {
            // Speed_f is 0.45 for walking, 0.8 for running and 0 after animation_StopWalking;
            // CSergejAnimationController runs at 1.
            borisAnimator.SetFloat("Speed_f", 0.45f);
        }

        void animation_StartRunning()
        {
            borisAnimator.SetFloat("Speed_f", 0.8f);
        }
        
        void animation_StopWalking()
        {
            borisAnimator.SetFloat("Speed_f", 0f);
        }

        void animation_Crouch()
        {
            borisAnimator.SetBool("Crouch_b", true);
        }
        
        void animation_StanUp()
        {
            borisAnimator.SetBool("Crouch_b", false);
        }

        void animation_StartJumping()
        {
            borisAnimator.SetBool("Jump_b", true);
        }

        void animation_StopJumping()
        {
            borisAnimator.SetBool("Jump_b", false);
        }

        #region HeadMovement

        /// <summary>
        /// Two-leg ease: from the current Head_Horizontal_f to 0 over 0.3 seconds, then from 0 to
        /// value2 over 1 second. Starting at -0.3 with value2 0.5, the head reaches 0 at 0.3 s and
        /// 0.5 at 1.3 s.
        /// </summary>
        public void animation_HeadMoveHorizontal(float value2)
        {
            LeanTween.value(gameObject, HeadHorizontal, borisAnimator.GetFloat("Head_Horizontal_f"), 0, 0.3f).setOnComplete(() =>
            {
                // Starts at 0 rather than the live value because the first leg has just ended
                // there.
                LeanTween.value(gameObject, HeadHorizontal, 0, value2, 1f);
            });
        }


        /// <summary>
        /// Same two legs as the horizontal version, applied to Head_Vertical_f.
        /// </summary>
        public void animation_HeadMoveVertical(float value2)
        {
            LeanTween.value(gameObject, HeadVertical, borisAnimator.GetFloat("Head_Vertical_f"), 0, 0.3f).setOnComplete(() =>
            {
                LeanTween.value(gameObject, HeadVertical, 0, value2, 1f);
            });
        }
        
        /// <summary>
        /// The start value is forced, so the parameter jumps to value on the first tween update
        /// even if it sat elsewhere.
        /// </summary>
        void animation_HeadMoveHorizontalTween(float value, float value2, float time)
        {
            LeanTween.value(gameObject, HeadHorizontal, value, value2, time);
        }
        
        /// <summary>
        /// Starts from the Animator's current value, so there is no jump. Overlapping calls start
        /// separate tweens that both write Head_Horizontal_f.
        /// </summary>
        void animation_HeadMoveHorizontalTween(float value, float time)
        {
            LeanTween.value(gameObject, HeadHorizontal, borisAnimator.GetFloat("Head_Horizontal_f"), value, time);
        }
        
        void animation_HeadMoveVerticalTween(float value, float value2, float time)
        {
            LeanTween.value(gameObject, HeadVertical, value, value2, time);
        }
        
        void animation_HeadMoveVerticalTween(float value, float time)
        {
            LeanTween.value(gameObject, HeadVertical, borisAnimator.GetFloat("Head_Vertical_f"), value, time);
        }
        
        /// <summary>
        /// Per-update callback for every horizontal head tween; it only forwards the eased value to
        /// the Animator.
        /// </summary>
        void HeadHorizontal(float value)
        {
            borisAnimator.SetFloat("Head_Horizontal_f", value);        
        }
        
        void HeadVertical(float value)
        {
            borisAnimator.SetFloat("Head_Vertical_f", value);        
        }

        void HM_H_01_reset()
        {
            // Eases the horizontal head from wherever it is back to 0 over 1 second, undoing
            // HM_H_01's -0.3.
            animation_HeadMoveHorizontalTween(0, 1f);
        }

        void HM_H_01()
        {
            animation_HeadMoveHorizontalTween(-0.3f, 1f);
        }

        void animation_nod_01()
        {
            // Dips the head from its current vertical value to -0.7 over 0.2 seconds.
            animation_HeadMoveVerticalTween(-0.7f,  0.2f);
        }

        void animation_nod_02()
        {
            // Rises from a fixed -0.7 to 0 over 0.1 seconds, which matches the end of
            // animation_nod_01. Called at any other value, the head first snaps to -0.7.
            animation_HeadMoveVerticalTween(-0.7f, 0f, 0.1f);
        }

        #endregion

        #region BodyMovement

        /// <summary>
        /// Body version of the two-leg ease, but both legs take 0.3 seconds. A lean at 0.4 with
        /// value2 -0.2 reaches 0 at 0.3 s and -0.2 at 0.6 s.
        /// </summary>
        public void animation_BodyMoveHorizontal(float value2)
        {
            LeanTween.value(gameObject, BodyHorizontal, borisAnimator.GetFloat("Body_Horizontal_f"), 0, 0.3f).setOnComplete(() =>
            {
                LeanTween.value(gameObject, BodyHorizontal, 0, value2, 0.3f);
            });
        }


        public void animation_BodyMoveVertical(float value2)
        {
            LeanTween.value(gameObject, BodyVertical, borisAnimator.GetFloat("Body_Vertical_f"), 0, 0.3f).setOnComplete(() =>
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
            LeanTween.value(gameObject, BodyHorizontal, borisAnimator.GetFloat("Body_Horizontal_f"), value, time);
        }
        
        void animation_BodyMoveVerticalTween(float value, float value2, float time)
        {
            LeanTween.value(gameObject, BodyVertical, value, value2, time);
        }
        
        void animation_BodyMoveVerticalTween(float value, float time)
        {
            LeanTween.value(gameObject, BodyVertical, borisAnimator.GetFloat("Body_Vertical_f"), value, time);
        }
        
        void BodyHorizontal(float value)
        {
            borisAnimator.SetFloat("Body_Horizontal_f", value);        
        }
        
        void BodyVertical(float value)
        {
            borisAnimator.SetFloat("Body_Vertical_f", value);        
        }

        void BM_H_reset()
        {
            // Returns Body_Horizontal_f to 0 over 1 second, undoing animation_Aim1's -0.2.
            animation_BodyMoveHorizontalTween(0, 1f);
        }

        void animation_Aim1()
        {
            animation_BodyMoveHorizontalTween(-0.2f, 1f);
        }
        #endregion

        void animation_Salute()
        {
            // Animation_int holds one value at a time, so each of these setters replaces the
            // previous value and animation_Zero returns it to 0.
            borisAnimator.SetInteger("Animation_int", 6);
        }

        void animation_Zero()
        {
            borisAnimator.SetInteger("Animation_int", 0);
        }
        
        void animation_Wipe()
        {
            borisAnimator.SetInteger("Animation_int", 7);
        }
        void animation_Sit_on_Ground()
        {
            borisAnimator.SetInteger("Animation_int", 9);
        }
        void animation_Boris_zombie_attack()
        {
            // These four methods set bools that nothing in this class clears.
            // CSergejAnimationController instead fires triggers of the same names, and Unity
            // resets a trigger once a transition uses it.
            borisAnimator.SetBool("BorisZombieAttack", true);
        }
        void animation__Boris_leg_cut()
        {
            borisAnimator.SetBool("BorisLegCut", true);
        }
        void animation_Sergej_leg_cut()
        {
            borisAnimator.SetBool("SergejLegCut", true);
        }
        void animation_Boris_Rotation()
        {
            borisAnimator.SetBool("BorisRotation", true);
        }

        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
