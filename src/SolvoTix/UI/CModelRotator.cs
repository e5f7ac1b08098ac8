using UnityEngine;
using UnityEngine.EventSystems;

namespace SolvoTix
{
    // Turns a 3D model around its vertical axis: on its own (StartAutoRotateAxis1) and by dragging (events forwarded by the UI).
    public class CModelRotator : CExtendedMonoBehaviour
    {
        public GameObject objectToRotate;

        [SerializeField]
        [Tooltip("Degrees per dragged pixel.")]
        private float dragSensitivity = 0.5f;

        private float autoRotateSpeed;
        private bool dragging;

        protected void Start()
        {
            if (objectToRotate == null) objectToRotate = gObject;
        }

        // pSpeed: 1 - 5, in tens of degrees per second.
        public void StartAutoRotateAxis1(float pSpeed)
        {
            autoRotateSpeed = pSpeed * 10f;
        }

        public void OnPointerDown(PointerEventData pEventData) => dragging = true;

        public void OnDrag(PointerEventData pEventData) => objectToRotate.transform.Rotate(0f, -pEventData.delta.x * dragSensitivity, 0f);

        public void OnDragEnd(PointerEventData pEventData) => dragging = false;

        private void Update()
        {
            if (!dragging && autoRotateSpeed != 0f && objectToRotate != null) objectToRotate.transform.Rotate(0f, autoRotateSpeed * Time.deltaTime, 0f);
        }
    }
}
