/*
 * Abstract first-person mouse look. Each Update reads input from the subclass, yaws the root
 * transform, and pitches the camera through its own accumulated target rotation, clamped to ±90
 * degrees. A decaying recoil offset is added on top. RecoilImpulse adds recoil, and UpdateRecoil
 * eases it back toward zero. Start captures the camera rotation that pitch is applied to.
 */
using SolvoTix;
using UnityEngine;

namespace SolvoTix {
    public abstract class CMouseLookBase : CExtendedMonoBehaviour {
        protected struct SInputData {
            public bool LockCursor;
            public bool MouseInvert;
            public float MouseX;
            public float MouseY;
            public float Sensitivity;
            public bool FocusKey;
        }

        private const float C_SENSITIVITY_MODIFICATOR = 4f;

        private const float minimumX = -90F;
        private const float maximumX = 90F;

        private Quaternion cameraTargetRotation;
        [SerializeField] private float recoilModificatorX = 10f;
        [SerializeField] private float recoilModificatorY = 10f;
        private Vector2 targetRecoil;
        private Vector3 recoil;

        public void Start() {
            cameraTargetRotation = GetCameraTransform().rotation;
        }

        protected virtual void Update() {
            SInputData input = GetInput();
            // A focus key press while unlocked asks the subclass to lock the cursor; rotation is
            // skipped until input reports the lock.
            if (input.FocusKey && !input.LockCursor) LockCursor();

            if (!input.LockCursor) return;
            Quaternion rotationYaw = root.rotation;

            UpdateRecoil();

            var deltaX = input.MouseX * input.Sensitivity * C_SENSITIVITY_MODIFICATOR * GetWeaponModificator();
            var deltaY = input.MouseY * input.Sensitivity * C_SENSITIVITY_MODIFICATOR * GetWeaponModificator();

        
            rotationYaw *= Quaternion.Euler(0f, deltaX + recoil.y, 0f);

            cameraTargetRotation *= Quaternion.Euler(input.MouseInvert ? deltaY : -deltaY, 0f, 0f);
            // Recoil x pitches the camera upward, while recoil y is added to the yaw above.
            cameraTargetRotation *= Quaternion.Euler(new Vector3(-recoil.x, 0, 0));

            cameraTargetRotation = ClampRotationAroundXAxis(cameraTargetRotation);

            root.localRotation = rotationYaw;
            var v3 = cameraTargetRotation.eulerAngles;
            // Carries the camera's existing z angle into the new local angles.
            v3.z += GetCameraTransform().eulerAngles.z;
            GetCameraTransform().localEulerAngles = v3;
        }

        public void RecoilImpulse(float pForce) {
            float recoilX = pForce * recoilModificatorX;
            // The vertical kick always goes upward, between 1 and 2.4 times recoilX; e.g. force 1
            // with modificator 10 gives 10 to 24.
            targetRecoil.x += Random.Range(recoilX, recoilX + recoilX * 1.4f);

            float recoilY = pForce * recoilModificatorY;
            // The horizontal kick is symmetric around zero.
            targetRecoil.y += Random.Range(-recoilY, recoilY);
        }


        protected virtual float GetWeaponModificator() {
            return 1f;
        }

        private void UpdateRecoil() {
            // Easing in two stages: the target decays toward zero while the applied recoil chases
            // it, so the kick rises and falls smoothly.
            targetRecoil = Vector2.Lerp(targetRecoil, CVector3.zero, Time.deltaTime * 15);
            recoil = Vector2.Lerp(recoil, targetRecoil, Time.deltaTime * 15);
        }


        protected abstract Transform GetCameraTransform();

        protected abstract SInputData GetInput();

        protected abstract void LockCursor();

        private Quaternion ClampRotationAroundXAxis(Quaternion pRotation) {
            // Dividing by w makes x the tangent of half the pitch, so atan recovers the angle.
            // After clamping, the angle is converted back to half-angle radians; e.g. a pitch of
            // 120 becomes 90, and x becomes tan(45°) = 1.
            pRotation.x /= pRotation.w;
            pRotation.y /= pRotation.w;
            pRotation.z /= pRotation.w;
            pRotation.w = 1f;

            float angleX = 2f * Mathf.Rad2Deg * Mathf.Atan(pRotation.x);

            angleX = Mathf.Clamp(angleX, minimumX, maximumX);

            pRotation.x = Mathf.Tan(0.008726646f * angleX);

            return pRotation;
        }
    }
}
