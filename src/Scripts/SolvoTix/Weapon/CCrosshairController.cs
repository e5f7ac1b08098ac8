using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix {
    /// <summary>
    /// Keeps crosshairs keyed by GetCrosshairType and shows at most one at a time. Spread eases
    /// between min and maxRecoil.
    /// </summary>
    public class CCrosshairController : CExtendedMonoBehaviour {
        [SerializeField]
        [Tooltip("Pole objektů crosshairů")]
        private CCrosshairBase[] crosshairs;

        /// <summary>
        /// Aktualni zobrazovany crosshair
        /// </summary>
        public CCrosshairBase CurrentActive { get; private set; }

        private bool isInited;
        private float targetSize;
        private float currentSize;
        private float min;

        [SerializeField]
        [Tooltip("Rychlost zmenšování")]
        protected float decreseSpeed = 3f;

        [Tooltip("Rychlost zvětšování")]
        [SerializeField]
        protected float increaseSpeed = 7f;

        [Tooltip("Maximální povolený rozptyl")]
        [SerializeField]
        protected float maxRecoil = 25f;

        private Dictionary<int, CCrosshairBase> crosshairsDb = new Dictionary<int, CCrosshairBase>(new IntDictionaryComparer());

        private void Awake() {
            // Only logs; Init still runs afterwards.
            if (crosshairs == null || crosshairs.Length == 0) {
                Debug.LogError("Je nunté vyplnit alespon jeden crosshair - CCrosshairDefault.cs");
            }

            Init();
        }

        private void FixedUpdate() {
            // Inside FixedUpdate, deltaTime is the fixed step. Because increaseSpeed is larger
            // than decreseSpeed, an impulse grows quickly and shrinks slowly.
            targetSize = Mathf.Lerp(targetSize, min, Time.deltaTime * decreseSpeed);
            currentSize = Mathf.Lerp(currentSize, targetSize, Time.deltaTime * increaseSpeed);

            if (CurrentActive) {
                CurrentActive.UpdatePosition(currentSize);
            }
        }

        /// <summary>
        /// Inicializa crosshairy, probiha na Awake, ale pokud je potreba ziskat data z crosshairu, muze se 
        /// volat i pred Awake
        /// </summary>
        public void Init() {
            if (isInited) {
                return;
            }

            // The flag lets Awake and earlier callers both call Init safely. Two crosshairs with
            // the same type id make Add throw.
            isInited = true;
            for (int i = 0; i < crosshairs.Length; i++) {
                crosshairs[i].Init();
                crosshairsDb.Add(crosshairs[i].GetCrosshairType(), crosshairs[i]);
            }
        }

        /// <summary>
        /// Aktivuje crosshair daneho identifikatoru
        /// </summary>
        /// <param name="pCrosshairId"></param>
        public void EnableCrosshair(int pCrosshairId) {
            Init();
            // An unknown id hides the current crosshair but keeps CurrentActive, so
            // SetCrossharActive(true) can show it again.
            if (crosshairsDb.TryGetValue(pCrosshairId, out CCrosshairBase lCrosshair)) {
                if (CurrentActive) {
                    CurrentActive.SetActivaState(false);
                }
                CurrentActive = lCrosshair;
                CurrentActive.SetActivaState(true);
            } else {
                if (CurrentActive) {
                    CurrentActive.SetActivaState(false);
                }
            }

            if (CurrentActive) {
                // Reapplies the stored minimum, because each crosshair keeps its own scaled copy.
                CurrentActive.SetMinSpread(min);
            }
        }

        /// <summary>
        /// Vrati vizualni rozptyl daneho crosshairu
        /// </summary>
        /// <param name="pCrosshairId"></param>
        /// <returns></returns>
        public float? GetCrosshairSpread(int pCrosshairId) {
            // Does not call Init, so it returns null until Awake or Init has run.
            if (crosshairsDb.TryGetValue(pCrosshairId, out CCrosshairBase lCrosshair)) {
                return lCrosshair.GetSpread();
            }

            return null;
        }

        /// <summary>
        /// Zvyší rozptyl crosshairu, není zaručeno že se tato hodnota aplikuje do plném m rozsahu
        /// maximální rozptyl je specifikován maxRecoil. Vrátí aktuální rozptyl.
        /// </summary>
        /// <param name="pForce"></param>
        /// <returns></returns>
        public float AddImpulse(float pForce) {
            // Clamped to [0, maxRecoil]; the returned value is currentSize before this impulse
            // takes effect.
            targetSize = Mathf.Clamp(targetSize + pForce, 0, maxRecoil);
            return currentSize;
        }

        /// <summary>
        /// Zapina nebo vypina aktualni crosshair
        /// </summary>
        /// <param name="pState"></param>
        public void SetCrossharActive(bool pState) {
            if (CurrentActive) {
                CurrentActive.SetActivaState(pState);
            }
        }

        /// <summary>
        /// Nastavuje minimalni rozsah crosshairu
        /// </summary>
        /// <param name="pMin"></param>
        public void SetMinimumSpread(float pMin) {
            // Stored so EnableCrosshair can reapply it after switching crosshairs.
            min = pMin;
            CurrentActive.SetMinSpread(pMin);
        }


        public CCrosshairBase[] GetCrosshairs() {
            return crosshairs;
        }
    }
}
