/*
 * Plays a UI flash effect by chance. For the Shooting type, a coroutine plays four menu shooting
 * sounds, each paired with an alpha flash of the overlay image, and waits for each tween to finish
 * before the next. Every play or stop first resets the effect: it stops the running coroutine,
 * restores the static image to opaque and the overlay to transparent, and cancels the overlay's
 * tweens. The None type does nothing.
 */
using SolvoTix;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CAnimateAndPlaySound : MonoBehaviour
    {
        private enum AnimationType
        {
            None,
            Shooting
        }

        [Tooltip("Reff to static image.")]
        [SerializeField]
        private Image uiImage;

        [Tooltip("Reff to image for animation.")]
        [SerializeField]
        private Image uiImageForAnimation;

        [Tooltip("AnimationType")]
        [SerializeField]
        private AnimationType animType;
        [SerializeField]
        private bool playEffectOnAwake;
        [SerializeField]
        [Header("Chance for effect - range 0f to 1f")]
        private float chanceForEffectToBePlayer;

        /// <summary>
        /// Handle of the running sequence, kept so the reset can stop it.
        /// </summary>
        private Coroutine shootingCoroutine;


        private void Awake()
        {
            CAssert.IsAssigned(uiImage);
            CAssert.IsAssigned(uiImageForAnimation);


            if (playEffectOnAwake)
            {
                PlayAnimatedUIEffect();
            }
        }

        public void PlayAnimatedUIEffect()
        {
            // Resetting first means a second call restarts the sequence instead of running two at
            // once.
            DefaultValuesForEffect();

            if (UnityEngine.Random.Range(0f, 1f) <= chanceForEffectToBePlayer)
            {
                PlayEffect();
            }
        }

        public void StopAnimatedUIEffect()
        {
            DefaultValuesForEffect();
        }

        #region AnimatedTypes

        private void PlayEffect()
        {
            switch (animType)
            {
                case AnimationType.None:
                    break;

                case AnimationType.Shooting:

                    // StartCoroutine needs an active, enabled component. When inactive, the effect
                    // is simply skipped.
                    if (isActiveAndEnabled)
                        shootingCoroutine = StartCoroutine(PlayShootingEffect());
                    break;
            }
        }

        /// <summary>
        /// Each burst picks a random leg length and tweens alpha from 0 to 1. setLoopPingPong(1)
        /// then brings it back to 0, and the completion callback clears the flag that the polling
        /// loop waits on. The leg ranges are 0.08–0.11, 0.02–0.08, 0.05–0.11 and 0.05–0.09 seconds.
        /// </summary>
        private IEnumerator PlayShootingEffect()
        {
            // Waits one fixed update before the first burst.
            yield return new WaitForFixedUpdate();
            bool waitForAnimation = true;
            float lenghtAnim = UnityEngine.Random.Range(0.08f, 0.11f);

            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.MenuShootingEffect);

            LeanTween.value(uiImageForAnimation.gameObject, (float x) =>
            {
                // Only alpha changes; the overlay's RGB is kept.
                uiImageForAnimation.color = new Color(uiImageForAnimation.color.r, uiImageForAnimation.color.g, uiImageForAnimation.color.b, x);
            }, 0f, 1f, lenghtAnim).setLoopPingPong(1).setOnComplete(()=>
            {
                waitForAnimation = false;
            });

            while (waitForAnimation)
            {
                yield return new WaitForFixedUpdate();
            }
            
            // The flag must be re-armed before the next tween, or the next wait loop would end at
            // once.
            waitForAnimation = true;
            lenghtAnim = UnityEngine.Random.Range(0.02f, 0.08f);

            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.MenuShootingEffect);

            LeanTween.value(uiImageForAnimation.gameObject, (float x) =>
            {
                uiImageForAnimation.color = new Color(uiImageForAnimation.color.r, uiImageForAnimation.color.g, uiImageForAnimation.color.b, x);
            }, 0f, 1f, lenghtAnim).setLoopPingPong(1).setOnComplete(() =>
            {
                waitForAnimation = false;
            });

            while (waitForAnimation)
            {
                yield return new WaitForFixedUpdate();
            }
            
            waitForAnimation = true;
            lenghtAnim = UnityEngine.Random.Range(0.05f, 0.11f);

            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.MenuShootingEffect);

            LeanTween.value(uiImageForAnimation.gameObject, (float x) =>
            {
                uiImageForAnimation.color = new Color(uiImageForAnimation.color.r, uiImageForAnimation.color.g, uiImageForAnimation.color.b, x);
            }, 0f, 1f, lenghtAnim).setLoopPingPong(1).setOnComplete(() =>
            {
                waitForAnimation = false;
            });

            while (waitForAnimation)
            {
                yield return new WaitForFixedUpdate();
            }


            waitForAnimation = true;
            lenghtAnim = UnityEngine.Random.Range(0.05f, 0.09f);

            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.MenuShootingEffect);

            LeanTween.value(uiImageForAnimation.gameObject, (float x) =>
            {
                uiImageForAnimation.color = new Color(uiImageForAnimation.color.r, uiImageForAnimation.color.g, uiImageForAnimation.color.b, x);
            }, 0f, 1f, lenghtAnim).setLoopPingPong(1).setOnComplete(() =>
            {
                waitForAnimation = false;
            });

            while (waitForAnimation)
            {
                yield return new WaitForFixedUpdate();
            }
        }



        #endregion AnimatedTypes

        private void DefaultValuesForEffect()
        {
            switch (animType)
            {
                case AnimationType.None:
                    break;

                case AnimationType.Shooting:
                    ShootingEffectDefaults();
                    break;
            }
        }

        /// <summary>
        /// Stopping the coroutine prevents further bursts. Cancelling tweens stops an in-flight
        /// tween from writing alpha after it has been reset.
        /// </summary>
        private void ShootingEffectDefaults()
        {
            if (shootingCoroutine != null)
            {
                StopCoroutine(shootingCoroutine);
                shootingCoroutine = null;
            }

            uiImage.color = new Color(uiImage.color.r, uiImage.color.g, uiImage.color.b, 1f);
            uiImageForAnimation.color = new Color(uiImageForAnimation.color.r, uiImageForAnimation.color.g, uiImageForAnimation.color.b, 0f);

            LeanTween.cancel(uiImageForAnimation.gameObject);
        }

        
    }
}
