/*
 * Runs a coroutine-driven camera shake. Shake yields once per frame and writes a noise-based X/Y
 * offset into shakeOffset for callers to read, then resets it to zero when the duration ends. The
 * offset keeps full magnitude for the first half of the duration and fades linearly to zero over
 * the second half.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SolvoTix {
    [System.Obsolete("Pouzivat CCameraShaker")]
	[Serializable]
    public class CCameraBob {
        public CCameraBob() {
            shakeOffset = CVector3.zero;
        }

        public Vector3 shakeOffset { get; private set; }

        public IEnumerator Shake(float pDuration = 1, float pShakeSpeed = 20, float pMagnitude = 0.3f) {
            float elapsed = 0;
            // A random start point in the noise lets separate shakes follow different paths.
            float randomStart = UnityEngine.Random.Range(-1000f, 1000f);

            while (elapsed < pDuration) {
                elapsed += Time.deltaTime;
                float percentComplete = elapsed / pDuration;
                // Damper stays 1 until halfway, then falls linearly; e.g. at 75% complete,
                // 2*0.75-1 = 0.5, so damper is 0.5.
                float damper = 1 - Mathf.Clamp(2 * percentComplete - 1, 0, 1);

                // map noise to [-1, 1]
                float alpha = randomStart + pShakeSpeed * percentComplete;
                float x = CNoiseUtil.GetNoise(alpha, 0, 0) * 2 - 1;
                float y = CNoiseUtil.GetNoise(0, alpha, 0) * 2 - 1;

                x *= pMagnitude * damper;
                y *= pMagnitude * damper;

                shakeOffset = new Vector3(x, y, 0);

                yield return null;
            }

            shakeOffset = CVector3.zero;
        }
    }
}
