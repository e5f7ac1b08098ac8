/*
 * Awake caches the CharacterController and the child camera and sets up mouse look. Update applies
 * touch-pad look, latches jump input and clears vertical motion on landing. FixedUpdate is empty
 * and virtual, so a subclass supplies movement and uses GetInput, ProgressStepCycle,
 * UpdateCameraPosition and PlayJumpSound as helpers. CFovKick here only holds the camera it is
 * given.
 */
using System;
using CnControls;
using UnityEngine;

namespace SolvoTix.Mobile
{
    // Field of view kick while running: the camera it acts on.
    [Serializable]
    public class CFovKick
    {
        public Camera Camera;
    }

    // First person walk/jump/fly controller (after Unity Standard Assets' FirstPersonController) with touch or mouse look.
    [RequireComponent(typeof(CharacterController))]
    public class CFirstPersonController : MonoBehaviour
    {
        [SerializeField] protected bool m_FlyMode;
        [SerializeField] protected float m_WalkSpeed = 5f;
        [SerializeField] protected float m_JumpSpeed = 10f;
        [SerializeField] protected float m_StickToGroundForce = 10f;
        [SerializeField] protected float m_GravityMultiplier = 2f;
        public CMouseLook m_MouseLook = new CMouseLook();
        [SerializeField] protected CFovKick m_FovKick = new CFovKick();
        [SerializeField] protected CTouchPad touchController;
        [SerializeField] protected bool m_UseHeadBob;
        [SerializeField] protected float m_HeadBobAmount = 0.05f;
        [SerializeField] protected float m_StepInterval = 5f;
        [SerializeField] protected AudioClip[] m_FootstepSounds = new AudioClip[0];
        [SerializeField] protected AudioClip m_JumpSound;

        protected Camera m_Camera;
        protected CharacterController m_CharacterController;
        protected Vector2 m_Input;
        protected Vector3 m_MoveDir;
        protected bool m_Jump;
        protected bool m_Jumping;

        private AudioSource m_AudioSource;
        private Vector3 m_OriginalCameraPosition;
        private float m_StepCycle;
        private float m_NextStep;
        private bool m_PreviouslyGrounded;

        protected void Awake()
        {
            m_CharacterController = GetComponent<CharacterController>();
            // A Camera must exist on this object or a child, since the lines below dereference it.
            m_Camera = GetComponentInChildren<Camera>();
            m_FovKick.Camera = m_Camera;
            m_OriginalCameraPosition = m_Camera.transform.localPosition;
            m_AudioSource = GetComponent<AudioSource>();
            // The first footstep plays after half an interval of step cycle, such as 2.5 with the
            // default of 5.
            m_NextStep = m_StepInterval / 2f;
            m_MouseLook.Init(transform, m_Camera.transform);
        }

        private void Update()
        {
            m_MouseLook.LookRotation(transform, m_Camera.transform, touchController);
            // Once true, m_Jump stays true here until other code resets it, and presses during a
            // jump are ignored.
            if (!m_Jump && !m_Jumping) m_Jump = Input.GetButtonDown("Jump");
            // Landing edge: grounded now but not last frame, so the vertical speed and the jumping
            // flag reset once per landing.
            if (!m_PreviouslyGrounded && m_CharacterController.isGrounded)
            {
                m_MoveDir.y = 0f;
                m_Jumping = false;
            }
            m_PreviouslyGrounded = m_CharacterController.isGrounded;
        }

        protected virtual void FixedUpdate() { }

        protected void GetInput(out float speed)
        {
            m_Input = new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"));
            // Diagonal input (1, 1) has length √2 and is scaled to length 1; smaller input keeps
            // its size, so a half-tilted stick walks slower.
            if (m_Input.sqrMagnitude > 1f) m_Input.Normalize();
            speed = m_WalkSpeed;
        }

        protected void PlayJumpSound()
        {
            PlaySound(m_JumpSound);
        }

        protected void ProgressStepCycle(float speed)
        {
            // Uses fixedDeltaTime, so it expects calls from FixedUpdate; speed 5 at full stick
            // with a step of 0.02 adds 0.1 per call.
            if (m_Input != Vector2.zero) m_StepCycle += speed * m_Input.magnitude * Time.fixedDeltaTime;
            if (m_StepCycle <= m_NextStep) return;
            // The next threshold is measured from the current cycle: crossing 2.5 at 2.6 sets the
            // next at 7.6.
            m_NextStep = m_StepCycle + m_StepInterval;
            // Steps in the air still advance the cycle but play nothing; Range's upper bound is
            // exclusive, so every clip can be picked.
            if (m_CharacterController.isGrounded && m_FootstepSounds.Length > 0) PlaySound(m_FootstepSounds[UnityEngine.Random.Range(0, m_FootstepSounds.Length)]);
        }

        // Head bob while walking on the ground.
        protected void UpdateCameraPosition(float speed)
        {
            if (!m_UseHeadBob) return;
            Vector3 position = m_OriginalCameraPosition;
            // One full sine period per m_StepInterval of cycle: at cycle 1.25 with interval 5 the
            // phase is π/2, raising the camera by the full m_HeadBobAmount.
            if (m_CharacterController.isGrounded && m_Input != Vector2.zero && speed > 0f) position.y += Mathf.Sin(m_StepCycle / m_StepInterval * 2f * Mathf.PI) * m_HeadBobAmount;
            // Starting from the stored position each call keeps offsets from piling up and returns
            // the camera to rest when idle.
            m_Camera.transform.localPosition = position;
        }

        private void PlaySound(AudioClip pClip)
        {
            // With no AudioSource on this object, or a null clip, the sound is skipped without
            // error.
            if (m_AudioSource == null || pClip == null) return;
            m_AudioSource.clip = pClip;
            m_AudioSource.Play();
        }
    }
}
