/*
 * Abstract crosshair built from CCrosshairPart elements. Init must run before UpdatePosition,
 * which moves each part outward by the stored minimum plus the relative spread scaled by
 * visualSpreadModificator. Subclasses supply the integer type and enum type that identify the
 * crosshair.
 */
using System;
using SolvoTix;
using UnityEngine;

namespace SolvoTix {
    public abstract class CCrosshairBase : CExtendedMonoBehaviour {
        [Tooltip("Prvky ze kterých se crosshair skládá")]
        [SerializeField]
        private CCrosshairPart[] parts;

        private float min;
        [SerializeField]
        [Tooltip("Vzdálenost rozptylu crosshairu")]
        private float visualSpreadModificator = 5f;

        public void Init() {
            for (int i = 0; i < parts.Length; i++) {
                parts[i].Init();
            }
        }

        public void UpdatePosition(float pReliativePosition) {
            for (int i = 0; i < parts.Length; i++) {
                parts[i].UpdatePosition(min, pReliativePosition, visualSpreadModificator);
            }
        }

        public virtual void SetActivaState(bool pState) {
            gObject.SetActive(pState);
        }

        public void SetMinSpread(float pMin) {
            // Multiplied by 50 into the parts' local position units; e.g. pMin 0.2 pushes each
            // part 10 units from its default position.
            min = pMin * 50;
        }

        public float GetSpread() {
            return visualSpreadModificator;
        }

        /// <summary>
        /// Vrati identifikator daneho crosshairu
        /// </summary>
        /// <returns></returns>
        public abstract int GetCrosshairType();

        public abstract Type GetCrosshairEnumType();
    }
}
