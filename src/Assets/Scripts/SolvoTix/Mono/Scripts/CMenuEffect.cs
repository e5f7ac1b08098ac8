/*
 * Static UI animation helpers built on LeanTween value tweens, all eased with easeInOutQuad. The
 * size overloads drive a RectTransform's sizeDelta. The number overloads tween a float between two
 * ints, truncate it and format it through GetNumber, optionally between fixed left and right text.
 * Each returns the LTDescr so callers can chain or cancel it, and the pOnComplete overloads attach
 * a completion callback.
 */
namespace SolvoTix
{
    using UnityEngine;
    using UnityEngine.UI;
    using System;
    using System.Collections;

    public static class CMenuEffect
    {
        public static LTDescr AnimateSizeDelta(RectTransform pTrans, Vector2 pFrom, Vector2 pTo, float pTime)
        {
            return LeanTween.value(pTrans.gameObject, (Vector2 f) =>
            {
                pTrans.sizeDelta = f;
            }, pFrom, pTo, pTime).setEase(LeanTweenType.easeInOutQuad);
        }

        public static LTDescr AnimateSizeDelta(RectTransform pTrans, Vector2 pFrom, Vector2 pTo, float pTime, System.Action pOnComplete)
        {
            return LeanTween.value(pTrans.gameObject, (Vector2 f) =>
            {
                pTrans.sizeDelta = f;
            }, pFrom, pTo, pTime).setEase(LeanTweenType.easeInOutQuad).setOnComplete(pOnComplete);
        }

        public static LTDescr AnimateNumber(Text pText, int pFrom, int pTo, float pTime)
        {
            // The int cast truncates toward zero, so 99.7 on the way from 0 to 100 still shows 99.
            return LeanTween.value(pText.gameObject, (float f) =>
            {
                pText.text = GetNumber((int)f);
            }, pFrom, pTo, pTime).setEase(LeanTweenType.easeInOutQuad);
        }

        public static LTDescr AnimateNumber(Text pText, int pFrom, int pTo, float pTime, System.Action pOnComplete)
        {
            return LeanTween.value(pText.gameObject, (float f) =>
            {
                pText.text = GetNumber((int)f);
            }, pFrom, pTo, pTime).setEase(LeanTweenType.easeInOutQuad).setOnComplete(pOnComplete);
        }

        public static LTDescr AnimateNumberInText(Text pText, string pLeftPart, string pRightPart, int pFrom, int pTo, float pTime)
        {
            return LeanTween.value(pText.gameObject, (float f) =>
            {
                pText.text = pLeftPart + GetNumber((int)f) + pRightPart;
            }, pFrom, pTo, pTime).setEase(LeanTweenType.easeInOutQuad);
        }

        public static LTDescr AnimateNumberInText(Text pText, string pLeftPart, string pRightPart, int pFrom, int pTo, float pTime, string pFormat)
        {
            var ltDescr = LeanTween.value(pText.gameObject, (float f) =>
            {
                pText.text = pLeftPart + GetNumber((int)f, pFormat) + pRightPart;
            }, pFrom, pTo, pTime).setEase(LeanTweenType.easeInOutQuad);
            // With a custom pFormat such as "{0:#}", zero formats as an empty string. A tween that
            // ends at 0 therefore rewrites the final text with an explicit "0".
            ltDescr.onComplete += () =>
            {
                if (pTo == 0)
                {
                    pText.text = pLeftPart + "0" + pRightPart;
                }
            };
            return ltDescr;
        }

        public static LTDescr AnimateNumberInText(Text pText, string pLeftPart, string pRightPart, int pFrom, int pTo, float pTime, System.Action pOnComplete)
        {
            return LeanTween.value(pText.gameObject, (float f) =>
            {
                pText.text = pLeftPart + GetNumber((int)f) + pRightPart;
            }, pFrom, pTo, pTime).setEase(LeanTweenType.easeInOutQuad).setOnComplete(pOnComplete);
        }

        /// <summary>
        /// Appends characters to whatever pText already holds rather than replacing it. Between
        /// characters it waits pTime divided by the length, in scaled time, so 10 characters over 1
        /// second means one every 0.1 s. An empty string finishes at once. It has to be run as a
        /// coroutine.
        /// </summary>
        public static IEnumerator AnimateText(Text pText, string strComplete, float pTime)
        {
            for (int i = 0; i < strComplete.Length; i++)
            {
                pText.text += strComplete[i];
                yield return new WaitForSeconds(pTime / strComplete.Length);
            }
        }

        /// <summary>
        /// The default format groups thousands by the current culture, so 1234567 becomes
        /// "1,234,567" under an English culture.
        /// </summary>
        public static string GetNumber(int pNumber, string pFormat = "{0:#,0}")
        {
            return string.Format(pFormat, pNumber);
        }

        public static string GetPlusMinusNumberF(float pNumber)
        {
            // Only positive values get an explicit plus sign: 5 gives "+5", while 0 and -3 stay
            // "0" and "-3".
            if (pNumber > 0)
            {
                return "+" + pNumber.ToString();
            }

            return pNumber.ToString();
        }

        public static string GetPlusMinusNumberI(int pNumber)
        {
            if (pNumber > 0)
            {
                return "+" + pNumber.ToString();
            }

            return pNumber.ToString();
        }
    }
}
