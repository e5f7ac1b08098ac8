/*
 * Turns look input into rotations for a first-person rig. `CrossPlatformInputManager` holds one
 * global flag that `LookRotation` checks on every call. On mobile the flag selects the
 * `CTouchPad`, which gathers UI drag events between reads. Otherwise the mouse axes are used.
 * `CMouseLook` turns the character for yaw and the camera for pitch, and keeps the pitch inside
 * `MinimumX`..`MaximumX`. `Init` must run before `LookRotation` so that the targets start from the
 * transforms' current rotations.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolvoTix.Mobile
{
    // Which input the controls read: touch (mobile) or mouse and keyboard.
    public static class CrossPlatformInputManager
    {
        public static bool IsMobile { get; private set; }

        /// <summary>
        /// Every later `LookRotation` call reads this flag, so the input source can be switched at
        /// runtime.
        /// </summary>
        public static void SetPlatform(bool pIsMobile) => IsMobile = pIsMobile;
    }

    // Screen area turning finger drags into look input; with progressive movement a faster drag turns more (curve of the drag length).
    public class CTouchPad : MonoBehaviour, IDragHandler
    {
        private bool progressiveMovement;
        private AnimationCurve progressiveCurve;
        private Vector2 dragDelta;

        public void SetProgressiveMovement(bool pEnable, AnimationCurve pCurve)
        {
            progressiveMovement = pEnable;
            progressiveCurve = pCurve;
        }

        public void OnDrag(PointerEventData pEventData)
        {
            Vector2 delta = pEventData.delta;
            // In progressive mode each drag event is scaled by the curve value at that event's own
            // length. For example, a 10-pixel drag with curve(10) = 1.5 adds 15. Events are summed
            // until the next `ReadDelta`.
            dragDelta += progressiveMovement && progressiveCurve != null ? delta * progressiveCurve.Evaluate(delta.magnitude) : delta;
        }

        // The drag since the last read.
        public Vector2 ReadDelta()
        {
            Vector2 delta = dragDelta;
            // Zeroing here means each drag is used once; a second read with no new events returns
            // zero.
            dragDelta = Vector2.zero;
            return delta;
        }
    }

    // Turns the body (yaw) and the camera (pitch) by the touch pad on mobile, else by the mouse; locks the cursor.
    [Serializable]
    public class CMouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
        public float MinimumX = -90f;
        public float MaximumX = 90f;
        public bool lockCursor = true;
        public bool rotationEnabled = true;

        private Quaternion characterTargetRotation;
        private Quaternion cameraTargetRotation;
        /// <summary>
        /// `lockCursor` turns the whole lock behaviour on or off, while this field follows the
        /// Escape/click toggle inside it.
        /// </summary>
        private bool cursorIsLocked = true;

        public void Init(Transform pCharacter, Transform pCamera)
        {
            characterTargetRotation = pCharacter.localRotation;
            cameraTargetRotation = pCamera.localRotation;
        }

        public void LookRotation(Transform pCharacter, Transform pCamera, CTouchPad pTouchPad)
        {
            // On mobile the mouse is ignored, and a null pad falls back to the mouse axes.
            Vector2 look = CrossPlatformInputManager.IsMobile && pTouchPad != null
                ? pTouchPad.ReadDelta()
                : new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
            if (rotationEnabled)
            {
                characterTargetRotation *= Quaternion.Euler(0f, look.x * XSensitivity, 0f);
                // Pitch is accumulated on the camera's own target and clamped after each step, so
                // stacked input cannot push it past the limits.
                cameraTargetRotation = ClampRotationAroundXAxis(cameraTargetRotation * Quaternion.Euler(-look.y * YSensitivity, 0f, 0f));
                pCharacter.localRotation = characterTargetRotation;
                pCamera.localRotation = cameraTargetRotation;
            }
            // The cursor lock is kept up to date even while rotation is disabled.
            UpdateCursorLock();
        }

        public void SetCursorLock(bool pValue)
        {
            lockCursor = pValue;
            // Turning the lock off releases the cursor at once; turning it on takes effect at the
            // next `UpdateCursorLock`.
            if (!lockCursor)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }

        public void UpdateCursorLock()
        {
            if (!lockCursor) return;
            // Escape unlocks and a left-button release locks again; if both happen in one frame,
            // Escape wins.
            if (Input.GetKeyUp(KeyCode.Escape)) cursorIsLocked = false;
            else if (Input.GetMouseButtonUp(0)) cursorIsLocked = true;
            Cursor.lockState = cursorIsLocked ? CursorLockMode.Locked : CursorLockMode.None;
            Cursor.visible = !cursorIsLocked;
        }

        private Quaternion ClampRotationAroundXAxis(Quaternion q)
        {
            // Dividing by w makes x equal tan(half the X angle). For example, 100° gives x =
            // tan(50°); the angle clamps to 90°, and x becomes tan(45°) = 1.
            q.x /= q.w;
            q.y /= q.w;
            q.z /= q.w;
            q.w = 1f;
            float angleX = Mathf.Clamp(2f * Mathf.Rad2Deg * Mathf.Atan(q.x), MinimumX, MaximumX);
            q.x = Mathf.Tan(0.5f * Mathf.Deg2Rad * angleX);
            return q;
        }
    }
}
