/*
 * Owns the left and right enemy indicators and the player camera they use for viewport tests. From
 * Start, a coroutine loops without end: every half second it offers each enemy from the game
 * controller's enemy manager to the left indicator, or to the right one if the left rejects it.
 * Each indicator keeps only the closest enemy it accepts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SolvoTix;


namespace ZombieKiller {
    public class CEnemyIndicatorManager : MonoBehaviour {
        #region INSPECTOR

        [SerializeField, Tooltip("Levý ukazatel.")]
        private CEnemyIndicator leftIndicator;
        [SerializeField, Tooltip("Pravý ukazatel.")]
        private CEnemyIndicator rightIndicator;

        [SerializeField, Tooltip("Hráčova kamera.")]
        public Camera cam;

        #endregion

        #region UNITY

        void Awake() {
            CAssert.IsAssigned(this.leftIndicator);
            CAssert.IsAssigned(this.rightIndicator);
            CAssert.IsAssigned(this.cam);
        }

        void Start() {
            this.StartCoroutine(this.AssignEnemiesToIndicators());
        }

        /// <summary>
        /// Resets both indicators to fully transparent.
        /// </summary>
        public void Init() {
            this.leftIndicator.Init();
            this.rightIndicator.Init();
        }

        #endregion

        // routina, která každých 0.5 sekundy hledá nejbližší nepřátele a následně
        // je předává ukazatelům
        IEnumerator AssignEnemiesToIndicators() {
            while (true) {
                if (CSingleton<CGameController>.Instance.enemyManager.enemies.Count > 0) {
                    foreach (CEnemyBase enemy in CSingleton<CGameController>.Instance.enemyManager.enemies) {
                        // An enemy accepted by the left side is never also offered to the right in
                        // the same pass.
                        if (this.leftIndicator.IsOnThisSide(enemy)) {
                            this.leftIndicator.IsOnThisSide(enemy);
                            this.leftIndicator.SetTrackedEnemy(enemy);
                        } else if (this.rightIndicator.IsOnThisSide(enemy)) {
                            this.rightIndicator.SetTrackedEnemy(enemy);
                        }
                    }
                }

                // The loop has no exit. It stops only when the object's coroutines stop, for
                // example when the GameObject is deactivated or destroyed.
                float checkFrequency = 0.5f;

                yield return new WaitForSeconds(checkFrequency);
            }
        }
    }
}
