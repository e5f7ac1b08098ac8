/*
 * Spider boss that alternates between throwing a web over the player's HUD and a plain hit.
 * UseAttackType checks the HUD's SpiderWeb flag: without it, the boss picks the special attack
 * with specialDamage; with it, the normal hit with the damage captured in InitAction.
 * HitPlayerAction adds the web prefab to the HUD and turns off touch, weapon, cursor lock and
 * crosshair. Activation plays an intro with the floor objects and holds movement and activity for
 * 7 s.
 */
namespace ZombieKiller
{
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// Boss. Spider.
    /// </summary>
    public class CEnemyBossSpider : CEnemyBase
    {
        /// <summary>
        /// Configured damage, restored whenever the normal hit is chosen.
        /// </summary>
        private int originalDamage;
        [SerializeField, Tooltip("Prefab pavučiny.")]
        private GameObject spiderWeb;

        protected override void UseAttackType()
        {
            if(CSingleton<CGameController>.Instance.hud.IsHudAffectedBy(EHudEffect.SpiderWeb))
            {
                /// Hit.
                this.animatorController.SetAnimatorFloat("Attack_type", 1f);
                this.animatorController.SetAnimatorFloat("Attack_special", 0f);
                this.damage = this.originalDamage;
            }
            else
            {
                /// Special hit. Throw a web - player isn't affected by this hit.
                this.animatorController.SetAnimatorFloat("Attack_type", 0f);
                this.animatorController.SetAnimatorFloat("Attack_special", 1f);
                this.damage = this.specialDamage;
            }
        }

        /// <summary>
        /// Spider throws a web over player.
        /// </summary>
        protected override void HitPlayerAction()
        {
            // Only one web at a time; a hit while webbed adds nothing here.
            if(CSingleton<CGameController>.Instance.hud.IsHudAffectedBy(EHudEffect.SpiderWeb))
            {
                /// Web is already there.
                return;
            }

            GameObject web = Instantiate(this.spiderWeb);
            CSingleton<CGameController>.Instance.hud.AttachToHud(web, EHudEffect.SpiderWeb);

            // Centred, at unit scale within the HUD.
            web.GetComponent<RectTransform>().localPosition = Vector3.zero;
            web.GetComponent<RectTransform>().localScale = Vector3.one;
            CSingleton<CGameController>.Instance.playerController.EnableTouchController(false);
            CSingleton<CGameController>.Instance.playerController.weaponController.EnableController(false, true, false, false, false);
            CSingleton<CGameController>.Instance.fpsTouchController.m_MouseLook.SetCursorLock(false);
            CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(false);
        }

        protected override void InitAction()
        {
            CAssert.IsAssigned(this.spiderWeb);
            // Captured once so the specialDamage swap can be undone.
            this.originalDamage = this.damage;
        }

        protected override void OnAfterActivateAction()
        {
            /// Takes care of half-buried boss after other acitivity. Should fix that spider does not
            /// stabs everytime.
            this.movementController.navMeshAgent.baseOffset = -5;
            this.Timer(() =>
            {
                this.movementController.navMeshAgent.baseOffset = 0;
            }, 0.2f, true);

            // Intro is set on and cleared 0.2 s later, a short trigger.
            this.animatorController.SetAnimatorBool("Intro", true);
            this.Timer(() =>
            {
                this.animatorController.SetAnimatorBool("Intro", false);
            }, 0.2f, true);

            // Indexes 0 to 2 are used, so a non-empty list needs three entries.
            if(CSingleton<CGameController>.Instance.mapController.interactableObjects.Count != 0)
            {
                /// Play viscera.
                CSingleton<CGameController>.Instance.mapController.interactableObjects[0].SetActive(true);
                CSingleton<CGameController>.Instance.mapController.interactableObjects[1].GetComponent<Animator>().SetBool("FloorAction", true);
                CSingleton<CGameController>.Instance.mapController.interactableObjects[2].SetActive(false);
            }
            else
            {
                Debug.LogError("InteractableObjects floor is missing. Is this test scene?");
            }

            this.movementController.TurnToPlayer(0f);

            const float delayUnhidden = 7f;
            this.Timer(() => this.movementController.ChangeState(true, 0.5f), delayUnhidden, true);
            // Activity and movement both resume 7 s after activation; position stays locked.
            this.activityStart = Time.time + delayUnhidden;
            this.lockPosition = true;
        }

        protected override void AfterDeathAction()
        {
            CSingleton<CZombieKiller>.Instance.soundManager.StopFightMusicWithTween();
            // Fades animator layers 2 to 4 to zero weight.
            this.animatorController.SetAnimatorLayer(2, 0f, 0.5f);
            this.animatorController.SetAnimatorLayer(3, 0f, 0.5f);
            this.animatorController.SetAnimatorLayer(4, 0f, 0.5f);
        }

        /// <summary>
        /// Animation event.
        /// </summary>
        public void animation_DeathAnimationEnd()
        {
            // Fade-out with arguments 2 and 2 once the death clip ends.
            this.damageHandler.FadeOut(2, 2);
        }
    }
}
