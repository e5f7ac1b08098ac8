/*
 * First-person controller for touch input that supplies its own FixedUpdate movement step. Each
 * physics tick it reads input and projects the desired move onto the ground normal found by a
 * downward sphere cast. It then sets vertical motion for fly mode, grounded jumping or gravity,
 * and moves the CharacterController before advancing the step cycle and camera position. Awake can
 * switch the touch controller to curve-driven progressive movement.
 */
using SolvoTix;
using SolvoTix.Mobile;
using CnControls;

using UnityEngine;
using UnityEngine.PostProcessing;

using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;


namespace ZombieKiller {
    public class CFPSTouchController : CFirstPersonController {

        #region INSPECTOR

        [SerializeField]
        private AnimationCurve touchSensitivityCurve;    // simuluje rychlejší zrychlování myši

        #endregion

        #region UNITY

        private void Awake() {
            base.Awake();

            // Without a curve the touch controller keeps its existing movement settings.
            if (this.touchSensitivityCurve != null) {
                this.touchController.SetProgressiveMovement(
                    true,
                    this.touchSensitivityCurve
                );
            }
        }

        protected override void FixedUpdate() {
            float speed;
            this.GetInput(out speed);

            //calculate horizontal movement
            Vector3 desiredMove = this.transform.forward * this.m_Input.y + this.transform.right * this.m_Input.x;

            // raycast to make movement work across terrain
            RaycastHit hitInfo;
            // The hit result is not checked. With no hit, the normal stays zero and ProjectOnPlane
            // returns the move unchanged.
            Physics.SphereCast(
                this.transform.position, this.m_CharacterController.radius, Vector3.down,
                out hitInfo,
                this.m_CharacterController.height / 2f, ~0, QueryTriggerInteraction.Ignore
            );

            // Normalizing means any nonzero input moves at the full speed value, while zero input
            // stays zero.
            desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;

            m_MoveDir.x = desiredMove.x * speed;
            m_MoveDir.z = desiredMove.z * speed;

            if (this.m_FlyMode) {
                float ang = this.m_Camera.transform.eulerAngles.x;

                // Camera pitch is 0..90 when looking down and near 360 when looking up. With full
                // forward input, pitch 45 gives y = -0.5 * speed and pitch 315 gives +0.5 * speed.
                if (ang >= 0 && ang <= 90) {
                    // forward
                    m_MoveDir.y = -(ang / 90f) * m_Input.y * speed;
                } else {
                    // backward
                    m_MoveDir.y = ((360 - ang) / 90f) * m_Input.y * speed;
                }

                // In fly mode a jump adds to the vertical speed instead of replacing it, and sets
                // no jump sound or jumping flag.
                if (m_Jump) {
                    m_MoveDir.y += m_JumpSpeed;
                    m_Jump = false;
                }
            } else if (m_CharacterController.isGrounded) {
                // A constant downward push keeps the controller pressed against the ground while
                // grounded.
                m_MoveDir.y = -m_StickToGroundForce;

                if (m_Jump) {
                    m_MoveDir.y = m_JumpSpeed;
                    PlayJumpSound();
                    m_Jump = false;
                    m_Jumping = true;
                }
            } else {
                // While airborne, gravity accumulates into m_MoveDir across ticks, scaled by
                // m_GravityMultiplier.
                m_MoveDir += Physics.gravity * m_GravityMultiplier * Time.fixedDeltaTime;
            }

            m_CharacterController.Move(m_MoveDir * Time.fixedDeltaTime);

            this.ProgressStepCycle(speed);

            UpdateCameraPosition(speed);
        }

        #endregion

        /// <summary>
        /// Sets body and camera rotations to identity in world space.
        /// </summary>
        public void ResetPlayerRotation() {
            this.transform.rotation = Quaternion.identity;
            m_FovKick.Camera.transform.rotation = Quaternion.identity;
        }
    }
}
