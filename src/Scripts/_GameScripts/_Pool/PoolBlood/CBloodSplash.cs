/*
 * Pooled blood effect. OnPoolInit caches the pool id as an EBlood value. Returning the object to
 * the pool stops any Rigidbody motion and resets rotation, so a reused splash starts at rest.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
    public class CBloodSplash : MonoBehaviour, IPoolable
    {

        private EBlood blood;
        private CBloodPoolId cBloodPoolId;

        public void OnPoolInit()
        {
            cBloodPoolId = GetComponent<CBloodPoolId>();

            // Must run before Reset reads blood.
            blood = (EBlood)cBloodPoolId.GetId();
        }

        public void OnReturnToPool()
        {
            Reset();
        }

        public void OnGetFromPool()
        {

        }

        /// <summary>
        /// Unity also calls a method named Reset in the editor when the component is added or
        /// reset.
        /// </summary>
        void Reset()
        {
            switch (blood)
            {
                case EBlood.Headshot:
                    break;
                case EBlood.HeadshotBoss:
                    break;
                case EBlood.HeadshotPlayer:
                    break;
                case EBlood.Body:
                    break;
                case EBlood.BodyBoss:
                    break;
                case EBlood.BodyPlayer:
                    break;
                case EBlood.DeathBoss:
                    break;
                case EBlood.Swipe:
                    break;
                default:
                    break;
            }

            // A Rigidbody is optional; splashes without one skip the velocity reset.
            if(GetComponent<Rigidbody>() != null)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            
            transform.rotation = Quaternion.identity;
        }

    }
}
