/*
 * Each Shake adds a CCameraBob with its running routine. Every LateUpdate advances all routines,
 * drops the finished ones and sums the offsets of the rest. ApplyOffset moves the transform only
 * by the change since the last frame, so movement set by other code in between is kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
    // Noise shake of the camera it sits on: several CCameraBob shakes add up.
    public class CCameraShaker : MonoBehaviour
    {
        private readonly List<(CCameraBob bob, IEnumerator shake)> shakes = new List<(CCameraBob, IEnumerator)>();
        private Vector3 appliedOffset;

        public void Shake(float pDuration, float pSpeed, float pMagnitude)
        {
            CCameraBob bob = new CCameraBob();
            shakes.Add((bob, bob.Shake(pDuration, pSpeed, pMagnitude)));
        }

        public void StopAllShakes()
        {
            shakes.Clear();
            ApplyOffset(Vector3.zero);
        }

        private void LateUpdate()
        {
            Vector3 offset = Vector3.zero;
            // MoveNext both steps a routine and reports whether it has ended, so each shake
            // advances exactly once per frame here.
            shakes.RemoveAll(s => !s.shake.MoveNext());
            foreach ((CCameraBob bob, IEnumerator _) in shakes) offset += bob.shakeOffset;
            ApplyOffset(offset);
        }

        private void ApplyOffset(Vector3 pOffset)
        {
            transform.localPosition += pOffset - appliedOffset;
            appliedOffset = pOffset;
        }
    }
}
