/*
 * Priest boss with a scripted entrance before the fight. Activation starts the survivors' shooting
 * effect, stops movement after 1 s, and times a roof event and an attack pulse. The roof-end
 * animation event then stages a victim whose head is bitten off with a burst of blood. In the
 * fight, UseAttackType forces the special attack first and then picks one of three through
 * GetAttackType, which guarantees the special within attackChoiceNumber picks. On death the boss
 * stops the effects and music and slides away from the player.
 */
namespace ZombieKiller
{
    using SolvoTix;
    using UnityEngine;

    /// <summary>
    /// Priest boss.
    /// </summary>
    public class CEnemyBossPriest : CEnemyBase
    {
        [Tooltip("Povinne! - Survivors group shooting at boss .")]
        [SerializeField]
        private CGroupShootingEffect battleGroupShooting;
        [Tooltip("Jednou za x útoků musí zvolit útok na hráče.")]
        [SerializeField]
        private int attackChoiceNumber = 4;
        [Tooltip("Oběť, které priest ukousne hlavu.")]
        [SerializeField]
        private GameObject man;
        [SerializeField]
        private GameObject manHead;
        /// <summary>
        /// Makes the first fight attack always the special (choice 2).
        /// </summary>
        private bool firstAttack = true;
        /// <summary>
        /// Countdown behind the special-attack chance; reset to attackChoiceNumber on activation
        /// and after each special.
        /// </summary>
        private int attackChoiceProbabilty;

        protected override void UseAttackType()
        {
            int attackChoice;

            if(this.firstAttack)
            {
                attackChoice = 2;
                this.firstAttack = false;
            }
            else
            {
                attackChoice = this.GetAttackType();
            }

            // Choices 0 and 1 are the Attack_type -1 and 1 swings; 2 is the special blend.
            switch(attackChoice)
            {
                case 0:
                    this.animatorController.SetAnimatorFloat("Attack_type", -1f, 0.5f);
                    this.animatorController.SetAnimatorFloat("Attack_special", 0f, 0.5f);
                    break;
                case 1:
                    this.animatorController.SetAnimatorFloat("Attack_type", 1f, 0.5f);
                    this.animatorController.SetAnimatorFloat("Attack_special", 0f, 0.5f);
                    break;
                case 2:
                    this.animatorController.SetAnimatorFloat("Attack_type", 0f, 0.5f);
                    this.animatorController.SetAnimatorFloat("Attack_special", 1f, 0.5f);
                    break;
            }
        }

        private int GetAttackType()
        {
            // Integer Random.Range excludes the max, so the chance is 1 in the counter: starting
            // at 4 it goes 1/4, 1/3, 1/2, and at 1 the range holds only 0, so the special is
            // certain.
            if(Random.Range(0, this.attackChoiceProbabilty) == 0)
            {
                this.attackChoiceProbabilty = this.attackChoiceNumber;
                return 2;
            }
            else
            {
                this.attackChoiceProbabilty--;
                // Either normal swing, 0 or 1, with equal odds.
                return Random.Range(0, 2);
            }
        }

        protected override void OnAfterActivateAction()
        {
            this.movementController.TurnToPlayer(1f);
            this.attackChoiceProbabilty = this.attackChoiceNumber;
            // Blocks activity for 15 s during the scripted entrance.
            this.activityStart = Time.time + 15f;

            CAssert.IsAssigned(this.battleGroupShooting);
            this.battleGroupShooting.PlayShootingEffect();

            /// Stop after 1 sec.
            this.Timer(() => this.movementController.ChangeState(false, 0.5f), 1f, true);
            /// Info: Priest animátor má 2 vnořené layery, aby bylo možné v poslední části přehrát i animaci v tmavé místnosti. Při jiných událostech je layer nastaven na 0.
            this.animatorController.SetAnimatorLayer(3, 1f, 0f);

            const float roofHitDelay = 2.5f;
            // Roof event at 2.5 s; Attack goes on at 3.7 s and off at 4.5 s.
            this.Timer(() => CSingleton<CGameController>.Instance.mapController.interactableObject.SetBool("RoofAction", true), roofHitDelay, true);
            this.Timer(() => this.animatorController.SetAnimatorBool("Attack", true, 0), roofHitDelay + 1.2f, true);
            this.Timer(() => this.animatorController.SetAnimatorBool("Attack", false, 0), roofHitDelay + 2f, true);
        }

        /// <summary>
        /// Animation event. This should be called when priest eats people's heads.
        /// </summary>
        public void animation_RoofActionEnd()
        {
            const float startFightDelay = 2f;

            // Everything starts 2 s after the event: movement resumes and Attack uses a blend that
            // UseAttackType never picks (special -1, type 0).
            this.Timer(() => this.movementController.ChangeState(true, 0.5f), startFightDelay, true);
            this.Timer(() => this.animatorController.SetAnimatorBool("Attack", true, 0), startFightDelay, true);
            this.Timer(() => this.animatorController.SetAnimatorFloat("Attack_special", -1f, 0.5f), startFightDelay, true);
            this.Timer(() => this.animatorController.SetAnimatorFloat("Attack_type", 0f, 0.5f), startFightDelay, true);
            // The victim and head appear at 3 s, and the bite runs at 6 s.
            this.Timer(() => this.man.SetActive(true), startFightDelay + 1f, true);
            this.Timer(() => this.manHead.SetActive(true), startFightDelay + 1f, true);
            this.Timer(this.BiteHeadOff, startFightDelay + 4f, true);

            // Time.time is read when the timer fires, so activity stays blocked until 14 s after
            // the event.
            this.Timer(() => this.activityStart = Time.time + 12f, startFightDelay, true);
        }

        private void BiteHeadOff()
        {
            // Hide.
            this.Timer(() => this.man.SetActive(false), 1f, true);
            // The head hides at once and the body 1 s later.
            this.manHead.SetActive(false);

            /// Spawn bloods.
            const int BLOODS = 10;

            for(int i = 0; i < BLOODS; i++)
            {
                // Ten effects spaced i/20 s apart: 0, 0.05 … 0.45 s.
                this.Timer(this.PlayBloodEffect, i / (float)(BLOODS * 2), true);
            }
        }

        private void PlayBloodEffect()
        {
            GameObject bloodEff = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get(CBloodPoolId.HugeBloodPatch).gameObject;
            float blackToWhite = Random.Range(0.0f, 1f);
            // Euler angles of (b, 1+b, b) degrees with b in 0..1, a small random tilt.
            bloodEff.transform.rotation = Quaternion.Euler(Vector3.up + new Vector3(blackToWhite, blackToWhite, blackToWhite));
            bloodEff.transform.position = this.man.transform.position;
            // The return to the pool after 2 s is scheduled before the effect is activated.
            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Blood, bloodEff, 2f);
            bloodEff.SetActive(true);
        }

        /// <summary>
        /// Callend as animation event at the end of animation.
        /// </summary>
        public void animation_IntroActionEnd()
        {
            this.animatorController.SetAnimatorBool("Attack",false);
            // Activity is blocked for 4 s, and Attack(true) runs after 3 s.
            this.activityStart = Time.time + 4f;

            this.Timer(() => this.Attack(true), 3f, true);
        }

        protected override void AfterDeathAction()
        {
            this.battleGroupShooting.StopShootingEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.StopFightMusicWithTween();

            // The agent is disabled so it doesn't drive the transform while the tween moves the
            // body.
            this.movementController.navMeshAgent.enabled = false;
            this.animatorController.SetAnimatorBool("Dead", true);
            // Fades layer 3, which activation set to weight 1, back to 0.
            this.animatorController.SetAnimatorLayer(3, 0f, 0.5f);
            this.MoveFromPlayer();
            this.CheckIfIsDeadAndStill(5);
        }

        private void MoveFromPlayer()
        {
            Vector3 dirFromPlayer = this.transform.position - this.movementController.playerTransform.position;
            // Slides the body 6 units straight away from the player over 2 s.
            LeanTween.move(this.gameObject, this.gameObject.transform.position + dirFromPlayer.normalized * 6, 2f);
        }
    }
}
