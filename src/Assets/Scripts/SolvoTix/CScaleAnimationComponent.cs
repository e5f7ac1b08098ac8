/*
 * Pulses a GameObject's scale back and forth between its starting scale and pulseScale using
 * LeanTween. StartPulse saves the starting scale once, then PulseUp and PulseDown start each other
 * through tween completion callbacks. Counter drops on each upward tween. The chain ends when
 * active is cleared or counter reaches zero, with a final tween back to the starting scale.
 */
using System;
using UnityEngine;

namespace SolvoTix
{
    public class CScaleAnimationComponent : MonoBehaviour
    {
        [SerializeField] [Tooltip("Zda se ma animace spustit automaticky na startu")]
        private bool autoActive = true;

        [Tooltip("Zda ma probihat i kdyz je timescale nule")] [SerializeField]
        private bool ignoreTimescale;

        private bool inited;
        private bool active;
        private Vector3 defaultScale;

        [SerializeField] private float deltaTime = 1f;
        public Vector3 pulseScale = Vector3.one * 2f;

        //Pokud je -1 tak do nekonecna
        public int counter = -1;

        private void Start()
        {
            if (autoActive) StartPulse();
        }

        /// <summary>
        ///     Spusteni s poctem urovzdenou v promene
        /// </summary>
        public void StartPulse()
        {
            StartPulse(counter);
        }

        public bool ActivatedPulse()
        {
            return active;
        }

        /// <summary>
        /// A count of 0 does nothing, and a call while already active is ignored. A count of 2
        /// gives two grow-and-shrink cycles: PulseUp lowers counter from 2 to 1 and then to 0, and
        /// the second PulseDown sees zero and ends the chain.
        /// </summary>
        public void StartPulse(int count)
        {
            if (count == 0)
                return;

            if (active)
                return;

            if (!inited)
            {
                defaultScale = gameObject.transform.localScale;
                inited = true;
            }
            else
            {
                // On every start after the first, the scale snaps back to the saved default before
                // pulsing again.
                Reset();
            }

            counter = count;
            active = true;
            PulseUp();
        }

        /// <summary>
        /// Without cancelling, a running tween still finishes. Its PulseDown callback then sees
        /// active as false, shrinks back to default and ends the chain.
        /// </summary>
        public void StopPulse(bool pCancelTween = false)
        {
            active = false;
            Reset();

            if (pCancelTween) LeanTween.cancel(gameObject);
        }

        public void StopPulseInstant()
        {
            active = false;
            LeanTween.cancel(gameObject);
            gameObject.transform.localScale = defaultScale;
        }

        private void PulseUp()
        {
            if (!active || counter == 0) return;

            LeanTween.scale(gameObject, pulseScale, deltaTime).setIgnoreTimeScale(ignoreTimescale)
                .setOnComplete(new Action(PulseDown)).init();

            // Negative counts are never lowered, so -1 keeps pulsing until stopped.
            if (counter > 0) counter--;
        }

        private void PulseDown()
        {
            if (!active || counter == 0)
            {
                LeanTween.scale(gameObject, defaultScale, deltaTime).setIgnoreTimeScale(true)
                    .setIgnoreTimeScale(ignoreTimescale).init();
                active = false;
            }
            else
            {
                LeanTween.scale(gameObject, defaultScale, deltaTime).setIgnoreTimeScale(ignoreTimescale)
                    .setOnComplete(new Action(PulseUp)).init();
            }
        }

        public void Reset()
        {
            // Before the first start no default has been saved, so the scale is left unchanged.
            if (!inited) return;
            gameObject.transform.localScale = defaultScale;
        }
    }
}
