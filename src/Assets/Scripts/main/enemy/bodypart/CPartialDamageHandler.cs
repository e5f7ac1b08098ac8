/*
 * Handles damage to one body part of an enemy, on that part's BoxCollider. RecievePartialDamage
 * adjusts a hit for player weapons and debug settings, forwards damage and push force to the
 * shared CMainDamageHandler, then tracks this part's own health. Partial loss swaps in bloody
 * versions, and losing all of it destroys the part. Destruction can drop a physics copy, show a
 * skeleton, hide the renderer and stop a crawler from walking. HitPosition spawns pooled blood at
 * the impact point. Init must run before use to fetch components and restore the intact look, and
 * InitHealth sets this part's health from the main handler's maximum.
 */
using SolvoTix;
using UnityEngine;
using SimpleJSON;

namespace ZombieKiller
{
    [RequireComponent(typeof(BoxCollider))]
    public class CPartialDamageHandler : CExtendedMonoBehaviour
    {
        [SerializeField] EBodyPart bodyPart;

        /// <summary>
        /// Not serialized, so Init fills it from the same GameObject.
        /// </summary>
        [Tooltip("Naloaduje se ze stejného objektu.")] BoxCollider bodyCollider;
        [SerializeField]
        [Tooltip("Reference na damage handler celé postavy.")]
        public CMainDamageHandler mainDamageHandler;
        [SerializeField]
        [Tooltip("Pokud je na stejném objektu, přiřadí se sám.")]
        Renderer meshRenderer;
        /// <summary>
        /// Set in Init. It gates the bloody-part swaps and chooses which object FallOff copies.
        /// </summary>
        bool hasExtraBloodyParts;
        [SerializeField]
        [Tooltip("Extra krvavá část těla, která se zobrazí po částečném poranění. Po zničení odpadne")]
        GameObject bloodyPart_A;
        [Tooltip("Extra krvavá část těla, která se zobrazí po částečném poranění. Při dalším poškození zmizí.")]
        [SerializeField]
        GameObject bloodyPart_B;
        [SerializeField] bool affectsModelPart;
        [SerializeField]
        [Tooltip("Část modelu, která bude ovivněna poškozením této části těla. Pokud model obsahuje 2 bloody parts, tato se poškodí jako první.")]
        CDamagableModelPart affectedModelPart_first;
        [SerializeField]
        [Tooltip("Část modelu, která bude ovivněna poškozením této části těla. Pokud model obsahuje 2 bloody parts, tato se poškodí jako druhá.")]
        CDamagableModelPart affectedModelPart_second;
        [SerializeField]
        [Tooltip("Kostra, která se aktivuje po zničení této části. Je třeba definovat, pokud kostra překrývá zdravou část těla a musí být defaultně skryta.")]
        GameObject skeleton;
        [SerializeField]
        [Tooltip("Životy této části těla.")]
        int maxHealth;
        [SerializeField] int currentHealth;

        const float HIT_FORCE = 2;
        /// <summary>
        /// Upper limit on the length of the force vector applied to a fallen part in FallOff.
        /// </summary>
        const int MAX_FALL_FORCE = 300;

        /// <summary>
        /// Guards Destroy so the destruction effects run only once, until Init clears it again.
        /// </summary>
        [SerializeField]
        bool destroyed = false;
        [Tooltip("Může tato část odpadnout na zem")]
        [SerializeField]
        bool canFallOff = true;
        [SerializeField]
        [Tooltip("Může být tato část zničena (vizuálně) - např.deaktivace Rendereru")]
        bool destructable = true;
        [SerializeField]
        [Tooltip("Bude přijímat damage i po zničení.")]
        bool recieveDamageAfterDesctruction = true;

        int debugDamage = 10;

        /// <summary>
        /// Resets the part to its intact state: active object, enabled renderer and collider,
        /// hidden bloody parts and skeleton, and destroyed cleared.
        /// </summary>
        public void Init()
        {
            //if the references are not null, they were already assigned.
            if (bodyCollider == null)
            {
                bodyCollider = GetComponent<BoxCollider>();
            }
            if (meshRenderer == null)
            {
                meshRenderer = GetComponent<Renderer>();
            }

            if (affectsModelPart)
            {
                CAssert.IsAssigned(affectedModelPart_first);
                // The second model part is required only when a second bloody part exists.
                if (bloodyPart_B != null)
                    CAssert.IsAssigned(affectedModelPart_second);
            }
            CAssert.IsAssigned(mainDamageHandler);
            CAssert.IsAssigned(bodyCollider);
            CAssert.IsAssigned(meshRenderer);

            hasExtraBloodyParts = bloodyPart_A != null || bloodyPart_B != null;

            gameObject.SetActive(true);

            if (meshRenderer == null)
                meshRenderer = GetComponent<Renderer>();
            meshRenderer.enabled = true;
            destroyed = false;
            bodyCollider.enabled = true;

            if (hasExtraBloodyParts)
            {
                SetBloodyPartActive(bloodyPart_A, false);
                SetBloodyPartActive(bloodyPart_B, false);
            }

            if (skeleton != null)
                skeleton.SetActive(false);
        }

        /// <param name="pHealthPercentage">The percentage from zombie\'s max health</param>
        public void InitHealth(int pHealthPercentage)
        {
            // Takes a truncated share of the main handler's maximum health, so MaxHealth 200 at 25
            // percent gives this part 50.
            maxHealth = (int)(mainDamageHandler.MaxHealth() * ((float)pHealthPercentage / 100f));
            currentHealth = maxHealth;
        }

        public void RecievePartialDamage(int pDamage, Vector3 normalizedDirectionalVectorHit = new Vector3(), float hitForce = 0, bool pDamageFromPlayerWeapon = false, bool useStatistics = true, int multipleBulletsResistanceDivider = 1)
        {
            // A part with no health left ignores further hits unless it is set to keep receiving
            // damage after destruction.
            if (currentHealth <= 0 && !recieveDamageAfterDesctruction)
            {
                return;
            }

            // Hits that are not from a player weapon push with the raw hitForce.
            Vector3 debugForce = -normalizedDirectionalVectorHit * hitForce;

            if (pDamageFromPlayerWeapon)
            {
                float enemyHitForceResistance = mainDamageHandler.enemyScript.enemyHitForceResistance;
                // Very strong hits are halved before resistance applies. With hitForce 500 and
                // resistance 100 the difference of 400 exceeds 300, so hitForce becomes 250.
                // newHitForce is then 250 - 100 = 150, or 250 - 50 = 200 with a divider of 2.
                // Negative results are clamped to 0.
                if (hitForce - enemyHitForceResistance > 300)
                {
                    hitForce /= 2;
                }
                float newHitForce = hitForce - enemyHitForceResistance / multipleBulletsResistanceDivider;
                if (newHitForce <= 0)
                {
                    newHitForce = 0;
                }
                
                debugForce = -normalizedDirectionalVectorHit * newHitForce;

                if (CScriptableSingleton<CConfigDebug>.Instance.kill1shotWithPlayerWeapon)
                {
                    // Debug option that sets damage to at least one more than the enemy's current
                    // health, and never below 100.
                    pDamage = Mathf.Max(mainDamageHandler.CurrentHealth() + 1, 100);
                }
                else if (CScriptableSingleton<CConfigDebug>.Instance.do1dmgWithPlayerWeapon)
                {
                    pDamage = 1;
                }
            }


            // Hit statistics and the head bonus apply while the enemy lives, or within 0.1 seconds
            // of its recorded death time.
            if (mainDamageHandler.enemyScript.isAlive || mainDamageHandler.enemyScript.deathTime > Time.time - 0.1f)
            {
                if (useStatistics)
                {
                    EvaluationStatistics();
                }
                if (bodyPart == EBodyPart.Head0 || bodyPart == EBodyPart.Head2)
                {
                    // Head hits deal double damage, both to the main handler and to this part's
                    // own health below.
                    pDamage *= 2;
                    CSingleton<CZombieKiller>.Instance.googlePlayServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID", 1);  //headshot
                }
            }
            mainDamageHandler.RecieveDamage(bodyPart, pDamage);
            // WasLastHit runs after RecieveDamage above, so it reads the main handler's health
            // after this hit.
            mainDamageHandler.PushBody(debugForce, WasLastHit(pDamage));

            currentHealth -= pDamage;

            //if enemy has other part body which is damaged after partial damage part is damaged, this is for that
            if(hasExtraBloodyParts == true)
            {
                DisruptBodyPart();
            }
            // The part is also destroyed once the whole enemy has died, even if this part still
            // has health.
            if(currentHealth <= 0 || mainDamageHandler.enemyScript.isAlive == false)
            {
                // This calls the class's own Destroy(Vector3) overload, not
                // UnityEngine.Object.Destroy.
                Destroy(debugForce);
            }

        }

        void EvaluationStatistics()
        {
            CSingleton<CGameController>.Instance.hud.evaluationController.AddHitsStat();
            if (bodyPart == EBodyPart.Head0 || bodyPart == EBodyPart.Head2)
            {
                CSingleton<CGameController>.Instance.hud.evaluationController.AddHeadshotsStat();
            }
        }

        bool WasLastHit(int pDamage)
        {
            // True when health is now below zero but adding back this hit's damage gives a
            // positive value, that is, this hit crossed zero. Health -5 with damage 20 gives 15,
            // so true; health -30 with damage 20 gives -10, so false.
            return mainDamageHandler.CurrentHealth() < 0 && mainDamageHandler.CurrentHealth() + pDamage > 0;
        }

        public void HitPosition(Vector3 point)
        {
            DoHitEffects(point);
        }

        public void FadeOut()
        {
            // Tweens the GameObject over one second towards its material colour with alpha 0.
            Color color = meshRenderer.material.color;
            color.a = 0;
            LeanTween.color(gameObject, color, 1f);
        }


        void DoHitEffects(Vector3 position)
        {
            // Same rule as in RecievePartialDamage: a used-up part makes no blood or sound unless
            // it keeps receiving damage.
            if (currentHealth <= 0 && !recieveDamageAfterDesctruction)
            {
                return;
            }
            CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAttackSound3D(EGameEnemyAttackSounds.BloodSplash, mainDamageHandler.enemyScript.audioHandle);

            GameObject newBlood;
            // The blood pool id depends on head versus body and boss versus normal enemy: 1 normal
            // body, 2 normal head, 3 boss body, 4 boss head.
            if (bodyPart == EBodyPart.Head0 || bodyPart == EBodyPart.Head2)
            {//chceme novou krev hlavy
                if (mainDamageHandler.enemyScript.isBoss)
                {
                    newBlood = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get<CBloodPoolId>(4, true).gameObject;
                }
                else
                {
                    newBlood = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get<CBloodPoolId>(2, true).gameObject;
                }
            }
            else
            {//nebo krev tela
                if (mainDamageHandler.enemyScript.isBoss)
                {
                    newBlood = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get<CBloodPoolId>(3, true).gameObject;
                }
                else
                {
                    newBlood = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get<CBloodPoolId>(1, true).gameObject;
                }
            }
            newBlood.transform.position = position;
            newBlood.transform.rotation = Random.rotation;
            // The blood object goes back to the pool after 1.2 seconds.
            CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Blood, newBlood, 1.2f);
            newBlood.SetActive(true);
        }

        void Destroy(Vector3 pForce)
        {
            if (destroyed)                //when this part is already destroyed .. exit
            {
                return;
            }
            destroyed = true;

            if (CScriptableSingleton<CConfigDebug>.Instance.debug)
            {
                Debug.Log(bodyPart + " destroyed");
            }

            if (canFallOff)
            {
                FallOff(pForce);
            }

            if (skeleton != null)
            {
                skeleton.SetActive(true);
            }

            // Only a leg or thigh part of an enemy that can crawl turns off its walking.
            switch (bodyPart)//a destroyed leg stops a zombie that can crawl from walking
            {
                case EBodyPart.L_Thight:
                case EBodyPart.L_Leg:
                case EBodyPart.R_Thight:
                case EBodyPart.R_Leg:
                    if (mainDamageHandler.enemyScript.canCrawl)
                    {
                        mainDamageHandler.enemyScript.canWalk = false;
                        mainDamageHandler.enemyScript.movementController.ChangeState(false, 0.5f);
                    }
                    break;
            }

            if (destructable)
            {
                if (meshRenderer == null)
                    Debug.Log(gameObject.name + " - " + bodyPart);
                meshRenderer.enabled = false;
                if (hasExtraBloodyParts)
                {
                    SetBloodyPartActive(bloodyPart_A, false);
                    SetBloodyPartActive(bloodyPart_B, false);
                }

                // Destruction affects both model parts, and the second only if it is assigned.
                AffectModelPart(1);
                AffectModelPart(2);
            }
        }

        void DisruptBodyPart()
        {
            if (destroyed)
            {
                return;
            }

            // Thresholds on the remaining health ratio, for example with maxHealth 90. At 25
            // (0.28) with a B part, A shows and B hides. At 50 (0.56) both show, and at 70 (0.78)
            // nothing changes. Without a B part, a ratio under a third falls into the medium
            // branch.
            if ((float)currentHealth / maxHealth < 0.33333334f && bloodyPart_B != null)
            {//lowest health.. skipping the medium health "version"
                meshRenderer.enabled = false;
                SetBloodyPartActive(bloodyPart_A, true);
                SetBloodyPartActive(bloodyPart_B, false);

                AffectModelPart(1);
            }
            else if ((float)currentHealth / maxHealth < 0.6666667f)
            {//MEDIUM health

                meshRenderer.enabled = false;
                SetBloodyPartActive(bloodyPart_A, true);
                SetBloodyPartActive(bloodyPart_B, true);
            }
        }

        void AffectModelPart(int pIndex)
        {
            if (!affectsModelPart)
            {
                return;
            }

            switch (pIndex)
            {
                // Init asserts this first part whenever affectsModelPart is set, so it is used
                // here without a null check.
                case 1:
                    affectedModelPart_first.Affect();
                    break;

                case 2:
                    if (affectedModelPart_second != null)
                    {
                        affectedModelPart_second.Affect();
                    }
                    break;
            };
        }

        void SetBloodyPartActive(GameObject pBloodyPart, bool pValue)
        {
            if (pBloodyPart != null)
            {
                pBloodyPart.SetActive(pValue);
            }
        }

        //part falling off the body
        void FallOff(Vector3 pForce)
        {
            // The copy is taken from bloody part A when bloody parts exist, otherwise from this
            // whole GameObject. It is parented under the game controller's bodyparts transform.
            GameObject partOrigin = hasExtraBloodyParts ? bloodyPart_A : gameObject;
            GameObject movingAway = Instantiate(partOrigin, partOrigin.transform.position, partOrigin.transform.rotation, CSingleton<CGameController>.Instance.bodyparts);
            movingAway.layer = (int)EGameLayers.Ragdoll;

            movingAway.SetActive(true);
            // The copy must not handle damage. This call resolves to UnityEngine.Object.Destroy
            // because its argument is a component, not a Vector3.
            Destroy(movingAway.GetComponent<CPartialDamageHandler>());

            Renderer originMeshRenderer = movingAway.GetComponent<Renderer>();
            // Unity allows only one Renderer per GameObject, so the skinned renderer is removed
            // with DestroyImmediate before a MeshRenderer is added with its mesh and material. A
            // deferred Destroy would still leave it in place when AddComponent runs.
            if (originMeshRenderer is SkinnedMeshRenderer)//converting skinned mesh renderer to normal mesh renderer
            {
                movingAway.AddComponent<MeshFilter>().mesh = movingAway.GetComponent<SkinnedMeshRenderer>().sharedMesh;
                Material skinnedMaterial = movingAway.GetComponent<SkinnedMeshRenderer>().material;
                movingAway.GetComponent<SkinnedMeshRenderer>().enabled = false;
                DestroyImmediate(originMeshRenderer);
                movingAway.AddComponent<MeshRenderer>().material = skinnedMaterial;
            }
            movingAway.GetComponent<MeshRenderer>().enabled = true;

            if (movingAway.GetComponent<BoxCollider>() == null)
                movingAway.AddComponent<BoxCollider>();
            // The copy's collider stays off for its first 0.2 seconds.
            movingAway.GetComponent<BoxCollider>().enabled = false;


            CTimerExtensionsForMonoBehaviour.Timer(this, () => {
                movingAway.GetComponent<BoxCollider>().enabled = true;
            }, 0.2f, true);
            
            movingAway.AddComponent<Rigidbody>();
            
            // The vertical part of the force is made non-negative, then the length is capped at
            // MAX_FALL_FORCE with direction kept. For example (0,-400,300) becomes (0,400,300)
            // with length 500, then is divided by 500/300 to give (0,240,180).
            pForce.y = Mathf.Abs(pForce.y);
            if (pForce.magnitude > MAX_FALL_FORCE)
            {
                pForce /= pForce.magnitude / MAX_FALL_FORCE;
            }
            movingAway.GetComponent<Rigidbody>().AddForce(pForce);

            // Unless this part keeps taking damage, its own collider is switched off after the
            // fall.
            if (recieveDamageAfterDesctruction == false)
            {
                bodyCollider.enabled = false;
            }

            // After five seconds the fallen copy is sunk and removed. This timer is scheduled on
            // the game controller instead of this component.
            CTimerExtensionsForMonoBehaviour.Timer(CSingleton<CGameController>.Instance, () => {
                FadeOutFallenBodyPart(movingAway);
            }, 5f, true);

        }
        void FadeOutFallenBodyPart(GameObject pFallenBodyPart)
        {
            if(pFallenBodyPart.activeSelf == false)
            {
                Debug.LogError(pFallenBodyPart.name + " is inactive! This should not be called!");
                return;
            }
            // Kinematic stops physics, then the copy sinks two units over two seconds. Its
            // Destroy(GameObject) call resolves to UnityEngine.Object.Destroy.
            pFallenBodyPart.GetComponent<Rigidbody>().isKinematic = true;
            LeanTween.moveLocalY(pFallenBodyPart, pFallenBodyPart.transform.localPosition.y - 2, 2).setOnComplete(() => Destroy(pFallenBodyPart)); //Used LeanTween as fading alternative instead of coroutine.
        }

    }
}
