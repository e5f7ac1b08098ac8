/*
 * Shows damage on the HUD with a full-screen pain image and pooled arrows. Each hit raises the
 * image's alpha, which then eases back, and each arrow points toward a recent damage source.
 * HudDamageApply raises the flash and registers or refreshes an inflictor with its own arrow.
 * LateUpdate rotates, scales and fades the arrows, and retires inflictors that expired, were
 * destroyed or went inactive, returning their arrows to the pool. HudDamageStop clears all of this
 * at once. With the low-health loop on, the flash eases toward a pulsing alpha instead of toward
 * transparent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Mathf = UnityEngine.Mathf;
using Math = System.Math;

namespace SolvoTix {
    public abstract class CPainHudBase : CExtendedMonoBehaviour {
        /// <summary>
        /// A damage source, its arrow, and the time of its last hit, which drives the arrow's fade.
        /// </summary>
        private class CInflictor {
            public Transform transform;
            public CArrow arrow;
            public float damageTime;

            public CInflictor(Transform pTransform, CArrow pArrow, float pDamageTime) {
                transform = pTransform;
                arrow = pArrow;
                damageTime = pDamageTime;
            }
        }

        private class CArrow {
            public RectTransform rect;
            public Image img;
            /// <summary>
            /// Null until first positioned, so the first update snaps to the direction and later
            /// updates ease toward it.
            /// </summary>
            public float? angle;

            public CArrow(RectTransform pRect, Image pImage) {
                rect = pRect;
                img = pImage;
                Init();
            }

            public void Init() {
                angle = null;
            }
        }

        private Color targetColor {
            get {
                if (doLowHealthPulseLoop) {
                    Color color = painColor;
                    // Alpha rises from 0 to the modificator over one second and falls back over
                    // the next.
                    color.a = Mathf.PingPong(Time.time, 1f) * lowHealthPushIntensityModificator;
                    return color;
                } else {
                    return flashInvisibleColor;
                }
            }
        }

        [Tooltip("Image s texturou pain hudu")]
        [SerializeField]
        private Image painImage;
        
        [Tooltip("Sila pain efektu")]
        [SerializeField]
        [Header("PAIN HUD")]
        private float painIntensity = 0.2f;
        [Tooltip("Rychlost pain efektu")]
        [SerializeField]
        private float painSpeed = 0.4f;

        [Tooltip("Prefab sipky, ktery urcuje smer odkud prichazi damage")]
        [SerializeField]
        private RectTransform arrowPrefab;
        [Tooltip("Holder objekt pro šipky")]
        [SerializeField]
        private RectTransform arrowHolder;

        [Header("ARROWS")]
        [SerializeField]
        [Tooltip("Cas po kterem zacne sipka mizet")]
        private float arrowVisibleDuration = 1.5f;
        [SerializeField]
        [Tooltip("Doba treseni sipky po prichozim utoku")]
        private float arrowShakeDuration = 0.125f;

        [Tooltip("Kolik šipek bude na startu poolováno")]
        [SerializeField]
        private int initialPoolSize = 5;

        [Tooltip("Barva při maximálním poranění")]
        [SerializeField]
        private Color painColor = new Color(0.8f, 0, 0, 0);
        [SerializeField]
        [Tooltip("Barva při minimálním poranění")]
        private Color flashInvisibleColor = new Color(1, 0, 0, 0);

        [SerializeField]
        [Range(0f, 1f)]
        private float lowHealthPushIntensityModificator = 1f;

        /// <summary>
        /// Shared by all arrows and overwritten for each one before it is assigned.
        /// </summary>
        private Color arrowColor = new Color(0.8f, 0, 0, 0);

        private List<CArrow> freeArrows = new List<CArrow>();
        private List<CInflictor> inflictors = new List<CInflictor>();
        private float lastInflictorTime;

        private bool doLowHealthPulseLoop = false;

        protected abstract Transform GetCameraTransform();

        protected void Awake() {
            Init();
        }

        protected void LateUpdate() {
            UpdateInflictorArrows();
            UpdatePainFlash();
        }

        public void SetLowHealthPulseLoop(bool pState) {
            doLowHealthPulseLoop = pState;
        }

        public void HudDamageApply(Transform pTarget, float pDamage) {
            DoBloodEffect(pDamage);

            if (pTarget) {
                lastInflictorTime = Time.time;
                bool found = false;
                // An existing source has its timer refreshed instead of getting a second arrow.
                foreach (CInflictor inflictor in inflictors) {
                    if (inflictor.transform != pTarget) continue;
                    inflictor.damageTime = Time.time;
                    found = true;
                }

                if (!found) {
                    inflictors.Add(new CInflictor(pTarget, GetArrow(), Time.time));
                }
            }
        }

        public void HudDamageStop() {
            painColor.a = 0f;
            arrowColor.a = 0f;
            // Iterates backward because RemoveInflictor removes entries from the list.
            for (int i = inflictors.Count - 1; i >= 0; i--) {
                CInflictor inflictor = inflictors[i];
                CArrow arrow = inflictor.arrow;
                arrow.img.color = arrowColor;
                RemoveInflictor(inflictor);
            }
            painImage.color = painColor;
        }

        private void UpdatePainFlash() {
            // Near-zero alpha snaps to zero and stops updating until DoBloodEffect raises it
            // again.
            if (painColor.a < 0.01f) {
                painColor.a = 0f;
                return;
            }
            // Moves deltaTime*painSpeed of the gap each frame; e.g. painSpeed 0.4 at 60 fps closes
            // about 0.67% per frame.
            painColor = Color.Lerp(painColor, targetColor, Time.deltaTime * painSpeed);
            painImage.color = painColor;
        }

        private void UpdateInflictorArrows() {
            Transform camera = GetCameraTransform();
            for (int i = 0; i < inflictors.Count; i++) {
                CInflictor inflictor = inflictors[i];

                // Retires sources that were destroyed, are inactive, or have not hit for
                // arrowVisibleDuration seconds.
                if (inflictor.transform == null || !inflictor.transform.gameObject.activeSelf || inflictor.damageTime + arrowVisibleDuration < Time.time) {
                    RemoveInflictor(inflictor);
                    continue;
                }

                // Falls linearly from 1 at the hit to 0 after arrowVisibleDuration; e.g. 0.75 s
                // after a hit with a duration of 1.5 gives 0.5.
                arrowColor.a = (arrowVisibleDuration - (Time.time - inflictor.damageTime)) / (arrowVisibleDuration);

                Vector3 dir = (inflictor.transform.position - camera.position).normalized;

                // Angle alone is unsigned, so the sign of the cross product's y picks the side,
                // and a positive value is negated for the UI z rotation.
                float sign = Vector3.Cross(camera.forward, dir).y;
                float angle = Vector3.Angle(camera.forward, dir);
                if (Mathf.Sign(sign) > 0) {
                    angle *= -1;
                }

                if (inflictor.arrow.angle.HasValue) {
                    // Eases toward the new direction at a rate of 7 per second.
                    inflictor.arrow.angle = Mathf.LerpAngle(inflictor.arrow.angle.Value,
                                                            angle,
                                                            Time.deltaTime * 7);
                } else {
                    inflictor.arrow.angle = angle;
                }

                // Follows the latest hit from any source, not this arrow's own; e.g. 0.0625 s
                // after a hit with a duration of 0.125 gives 0.5, so the scale is 1.5. Later
                // values go negative, and Lerp clamps them to 0.
                float shakeIntensity = (arrowShakeDuration - (Time.time - lastInflictorTime)) / (arrowShakeDuration);
                shakeIntensity = Mathf.Lerp(0, 1, shakeIntensity);


                CArrow arrow = inflictor.arrow;
                arrow.img.rectTransform.localScale = new Vector3(1 + shakeIntensity, 1 + shakeIntensity, 1);
                arrow.rect.eulerAngles = new Vector3(0, 0, inflictor.arrow.angle.Value - 45);
                arrow.img.color = arrowColor;
            }
        }

        private void DoBloodEffect(float pDamage) {
            // Zero damage clears the flash instead of adding to it.
            if (Math.Abs(pDamage) <= 0f) {
                painColor.a = 0f;
                return;
            }

            // Not clamped here; e.g. 50 damage with intensity 0.2 adds 10 to alpha.
            painColor.a += pDamage * painIntensity;

        }

        private void Init() {
            // Pre-creates initialPoolSize hidden arrows so that early hits need no instantiation.
            for (int i = 0; i < initialPoolSize; i++) {
                RectTransform lInstance = Instantiate(arrowPrefab, arrowHolder, false);
                freeArrows.Add(new CArrow(lInstance, lInstance.GetComponentInChildren<Image>()));
                lInstance.gameObject.SetActive(false);
            }
        }

        private CArrow GetArrow() {
            CArrow result = null;
            if (freeArrows.Count > 0) {
                // Takes the front arrow and clears its angle so it snaps to the new direction.
                result = freeArrows[0];
                freeArrows.RemoveAt(0);
                result.Init();
                result.rect.gameObject.SetActive(true);
            } else {
                // When the pool is empty, a new arrow is created, and it joins the pool once its
                // inflictor is removed.
                RectTransform lInstance = Instantiate(arrowPrefab, arrowHolder, false);
                Image lImageComponent = lInstance.GetComponentInChildren<Image>();
                if (lImageComponent != null) {
                    result = new CArrow(lInstance, lImageComponent);
                }
   
            }

            return result;
        }

        private void RemoveInflictor(CInflictor pInflictor) {
            // Clears the angle, returns the arrow to the pool, hides it, and drops the inflictor.
            pInflictor.arrow.angle = null;
            freeArrows.Add(pInflictor.arrow);
            pInflictor.arrow.rect.gameObject.SetActive(false);
            inflictors.Remove(pInflictor);
        }
    }
}
