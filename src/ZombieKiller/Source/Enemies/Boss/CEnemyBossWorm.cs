/*
 * Worm boss built like the spider: it throws dirt onto the HUD under the same SpiderWeb flag, so a
 * web from either boss blocks the other's overlay. While the player is covered, it uses a normal
 * hit with its attack sound instead. Activation plays a dig sound and the intro, and sets the
 * attack range to the current distance plus 5 so the player starts within range.
 */
namespace ZombieKiller
{
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// Boss. Worm.
    /// </summary>
    public class CEnemyBossWorm : CEnemyBase
    {
        /// <summary>
        /// Configured damage, restored for the normal hit.
        /// </summary>
        private int originalDamage;
        /// <summary>
        /// Its length sets how long activity waits after activation.
        /// </summary>
        [SerializeField]
        private AnimationClip introAnimation;
        [Tooltip("Prefab červí špíny.")]
        [SerializeField]
        private GameObject wormDirt;

        protected override void UseAttackType()
        {
            if(CSingleton<CGameController>.Instance.hud.IsHudAffectedBy(EHudEffect.SpiderWeb))
            {
                this.animatorController.SetAnimatorFloat("Attack_type", 1f);
                this.animatorController.SetAnimatorFloat("Attack_special", 0f);
                this.damage = this.originalDamage;

                // The attack sound is played in 2D or positionally, depending on isEnemySound2D.
                if (isEnemySound2D)
                {
                    CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAttackSound2D(this.enemyAttackSound);
                }
                else
                {
                    CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAttackSound3D(this.enemyAttackSound, this.audioHandle);
                }
            }
            else
            {
                this.animatorController.SetAnimatorFloat("Attack_type", 0f);
                this.animatorController.SetAnimatorFloat("Attack_special", 1f);
                this.damage = this.specialDamage;
                // The special attack plays a 2D scream instead of the attack sound.
                CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.WormBossScream2D, false);
            }
        }

        protected override void HitPlayerAction()
        {
            if(CSingleton<CGameController>.Instance.hud.IsHudAffectedBy(EHudEffect.SpiderWeb))
            {
                return;
            }

            // Instantiated under the HUD transform before AttachToHud.
            GameObject web = Instantiate(this.wormDirt, CSingleton<CGameController>.Instance.hud.transform);
            CSingleton<CGameController>.Instance.hud.AttachToHud(web, EHudEffect.SpiderWeb);

            web.GetComponent<RectTransform>().localPosition = Vector3.zero;
            web.GetComponent<RectTransform>().localScale = Vector3.one;
            CSingleton<CGameController>.Instance.playerController.EnableTouchController(false);
            CSingleton<CGameController>.Instance.playerController.weaponController.EnableController(false, true, false, false, false);
            CSingleton<CGameController>.Instance.fpsTouchController.m_MouseLook.SetCursorLock(false);
            CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(false);
        }

        protected override void InitAction()
        {
            CAssert.IsAssigned(this.wormDirt);
            this.originalDamage = this.damage;
        }

        protected override void OnAfterActivateAction()
        {
            CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.WormBossDig2D, false);

            this.animatorController.SetAnimatorBool("Intro", true);
            this.Timer(() =>
            {
                this.animatorController.SetAnimatorBool("Intro", false);
            }, 0.2f, true);
            this.movementController.TurnToPlayer(0f);

            // Activity waits for the full intro clip.
            float animDelay = this.activityStart = Time.time + this.introAnimation.length;
            // At 12 units from the player, the range becomes 17.
            this.attackRange = this.movementController.GetDistanceToPlayer() + 5f;
        }

        protected override void AfterDeathAction()
        {
            // Made kinematic so physics no longer moves the dead body.
            this.damageHandler.rigidBody.isKinematic = true;
            CSingleton<CZombieKiller>.Instance.soundManager.StopFightMusicWithTween();
        }

        /// <summary>
        /// Animation event.
        /// </summary>
        public void animation_DeathAnimationEnd()
        {
            // Fade-out with arguments 5 and 4.
            this.damageHandler.FadeOut(5, 4);
        }
    }
}
