/*
 * One crosshair element. Init records its start position and right direction, and UpdatePosition
 * places it at that position shifted along right by the minimum plus the spread times the
 * modificator.
 */
using UnityEngine;

namespace SolvoTix {
    public class CCrosshairPart : CExtendedMonoBehaviour {
        private RectTransform rect;
        private Vector3 defaultPosition;
        private Vector3 rightDir;

        public void Init() {
            rect = rectTrans;
            defaultPosition = rectTrans.localPosition;
            rightDir = rect.right;
        }

        public void UpdatePosition(float pMin, float pReliativePosition, float pVisualSpreadModificator) {
            rect.localPosition = defaultPosition + pMin * rightDir + rightDir * (pReliativePosition * pVisualSpreadModificator);
        }
    }
}
