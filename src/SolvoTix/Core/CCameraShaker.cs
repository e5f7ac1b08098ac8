using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
    // Noise shake of the camera it sits on; several shakes add up, each fades out over the second half of its duration.
    public class CCameraShaker : MonoBehaviour
    {
        private class CShake
        {
            public float elapsed, duration, speed, magnitude, seed;
        }

        private readonly List<CShake> shakes = new List<CShake>();
        private Vector3 appliedOffset;

        public void Shake(float pDuration, float pSpeed, float pMagnitude)
        {
            shakes.Add(new CShake { duration = pDuration, speed = pSpeed, magnitude = pMagnitude, seed = Random.Range(-1000f, 1000f) });
        }

        public void StopAllShakes()
        {
            shakes.Clear();
            ApplyOffset(Vector3.zero);
        }

        private void LateUpdate()
        {
            Vector3 offset = Vector3.zero;
            for (int i = shakes.Count - 1; i >= 0; i--)
            {
                CShake shake = shakes[i];
                shake.elapsed += Time.deltaTime;
                if (shake.elapsed >= shake.duration)
                {
                    shakes.RemoveAt(i);
                    continue;
                }
                float percent = shake.elapsed / shake.duration;
                float damper = 1f - Mathf.Clamp(2f * percent - 1f, 0f, 1f);
                float alpha = shake.seed + shake.speed * percent;
                offset += new Vector3(CNoiseUtil.GetNoise(alpha, 0f, 0f) * 2f - 1f, CNoiseUtil.GetNoise(0f, alpha, 0f) * 2f - 1f, 0f) * (shake.magnitude * damper);
            }
            ApplyOffset(offset);
        }

        private void ApplyOffset(Vector3 pOffset)
        {
            transform.localPosition += pOffset - appliedOffset;
            appliedOffset = pOffset;
        }
    }
}
