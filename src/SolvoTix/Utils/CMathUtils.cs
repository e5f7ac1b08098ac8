/*
 * Collects small shared helpers: a sine ease-in between two values, repeatable 3D gradient noise,
 * vector constants, a holder for transform values, and two PropertyAttribute types that carry
 * limits or a note for the Unity inspector. Only the noise keeps shared state, a permutation table
 * built once when CNoiseUtil is first used. The other types are plain values or pure functions.
 */
using System;
using UnityEngine;

namespace SolvoTix
{
    public static class CEasingFunction
    {
        public static float EaseInSine(float pStart, float pEnd, float pValue)
        {
            // A pValue of 0 gives pStart and 1 gives pEnd. At 0.5, 1 - cos(π/4) ≈ 0.293, so the
            // result has covered under a third of the distance, which gives the slow start.
            return pStart + (pEnd - pStart) * (1f - Mathf.Cos(pValue * Mathf.PI * 0.5f));
        }
    }

    // Improved Perlin noise (Ken Perlin, 2002), scaled to [0, 1].
    public static class CNoiseUtil
    {
        private static readonly int[] perm = BuildPermutation();

        public static float GetNoise(float pX, float pY, float pZ)
        {
            // The & 255 wraps each cell coordinate into the table, so the noise repeats every 256
            // units. Negative input still works: pX = -0.5 floors to -1, which masks to 255, and
            // the fraction becomes 0.5.
            int x = (int)Math.Floor(pX) & 255, y = (int)Math.Floor(pY) & 255, z = (int)Math.Floor(pZ) & 255;
            pX -= (float)Math.Floor(pX);
            pY -= (float)Math.Floor(pY);
            pZ -= (float)Math.Floor(pZ);
            float u = Fade(pX), v = Fade(pY), w = Fade(pZ);
            // Indices such as x + 1, a + 1 and aa + 1 can exceed 255; for example, a = perm[x] + y
            // can reach 510. The 512-entry table keeps every lookup, up to 511, in range.
            int a = perm[x] + y, aa = perm[a] + z, ab = perm[a + 1] + z, b = perm[x + 1] + y, ba = perm[b] + z, bb = perm[b + 1] + z;
            float noise = Lerp(w,
                Lerp(v, Lerp(u, Grad(perm[aa], pX, pY, pZ), Grad(perm[ba], pX - 1, pY, pZ)),
                        Lerp(u, Grad(perm[ab], pX, pY - 1, pZ), Grad(perm[bb], pX - 1, pY - 1, pZ))),
                Lerp(v, Lerp(u, Grad(perm[aa + 1], pX, pY, pZ - 1), Grad(perm[ba + 1], pX - 1, pY, pZ - 1)),
                        Lerp(u, Grad(perm[ab + 1], pX, pY - 1, pZ - 1), Grad(perm[bb + 1], pX - 1, pY - 1, pZ - 1))));
            // The raw value lies around [-1, 1]; adding 1 and halving maps it to [0, 1], and the
            // clamp catches any overshoot.
            return Mathf.Clamp01((noise + 1f) * 0.5f);
        }

        private static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);

        private static float Lerp(float t, float a, float b) => a + t * (b - a);

        private static float Grad(int pHash, float x, float y, float z)
        {
            int h = pHash & 15;
            float u = h < 8 ? x : y, v = h < 4 ? y : h == 12 || h == 14 ? x : z;
            return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
        }

        private static int[] BuildPermutation()
        {
            int[] p = new int[512];
            // The fixed seed makes the shuffle, and so every noise value, the same on every run.
            var random = new System.Random(0);
            for (int i = 0; i < 256; i++) p[i] = i;
            for (int i = 255; i > 0; i--)
            {
                int j = random.Next(i + 1);
                (p[i], p[j]) = (p[j], p[i]);
            }
            for (int i = 0; i < 256; i++) p[256 + i] = p[i];
            return p;
        }
    }

    public static class CVector2
    {
        public static readonly Vector2 zero = Vector2.zero;
        public static readonly Vector2 one = Vector2.one;
    }

    // Snapshot of a Transform (TransformUtils.Clone).
    public class TransformData
    {
        public Vector3 position;
        public Vector3 localPosition;
        public Quaternion rotation;
        public Quaternion localRotation;
        public Vector3 localScale;
        public Transform parent;
    }

    // A float range picked in the inspector (limits set by MinMaxRange).
    [Serializable]
    public struct RangedFloat
    {
        public float minValue;
        public float maxValue;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MinMaxRangeAttribute : PropertyAttribute
    {
        public float Min { get; }
        public float Max { get; }

        public MinMaxRangeAttribute(float pMin, float pMax)
        {
            Min = pMin;
            Max = pMax;
        }
    }

    // Editor-only note drawn above a field.
    [AttributeUsage(AttributeTargets.Field)]
    public class HelpBoxAttribute : PropertyAttribute
    {
        public enum EMessageType { Info }

        public string Text { get; }
        public EMessageType MessageType { get; }

        public HelpBoxAttribute(string pText, EMessageType pType)
        {
            Text = pText;
            MessageType = pType;
        }
    }
}
