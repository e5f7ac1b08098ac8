/*
 * Drives one screen-edge arrow that points toward an enemy on its assigned side while that enemy
 * is outside the camera view. The manager offers candidates through SetTrackedEnemy, which keeps
 * whichever is nearest the player and fades the icon and arrow toward a visibility alpha. Update
 * then rotates the arrow every frame and drops the target once it dies or stops qualifying under
 * IsOnThisSide. When nothing is tracked, the indicator fades out and deactivates. The
 * isAlphaBlending and isIndicatorHiding flags stop per-frame alpha writes and repeated hide tweens
 * from fighting the running LeanTween animations.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;


namespace ZombieKiller {
    public class CEnemyIndicator : MonoBehaviour {
        /// <summary>
        /// None makes IsOnThisSide accept an off-screen enemy on either side.
        /// </summary>
        private enum Side { None, Left, Right }

        #region INSPECTOR

        [SerializeField, Tooltip("Bod, okolo kterého se ukazatel otáčí.")]
        private RectTransform arrowAnchor;
        [SerializeField, Tooltip("Celý ukazatel (ikona + šipka).")]
        private Image indicator;
        [SerializeField, Tooltip("Šipka.")]
        private Image arrow;
        [SerializeField]
        private Side side;

        public CEnemyBase trackedEnemy;

        [SerializeField]
        private CEnemyIndicatorManager manager;

        #endregion INSPECTOR

        #region PRIVATE

        /// <summary>
        /// True while the fade-in tween from SwitchTrackedEnemy runs, so Update does not overwrite
        /// the tweened alpha.
        /// </summary>
        private bool isAlphaBlending;
        /// <summary>
        /// True from the start of a hide tween until it completes. It stops HideIndicator from
        /// restarting the fade on every frame and is cleared when tracking resumes.
        /// </summary>
        private bool isIndicatorHiding;

        // posuv ukazatele [stupne]
        private static float INDICATOR_OFFSET = 90;

        // po jaké vzdálenosti ukazatel přestane reagovat na nepřítele
        private const int MAX_TRACKED_DISTANCE = 20;

        // v kolika sekundách se dosáhne nepřítel k hráči
        private const int MAX_TRACKED_TIME_TO_REACH_PLAYER = 7;

        #endregion PRIVATE

        #region UNITY

        void Awake() {
            CAssert.IsAssigned(arrowAnchor);
            CAssert.IsAssigned(arrow);
            CAssert.IsAssigned(indicator);
            CAssert.IsAssigned(manager);

            this.Init();
        }

        /// <summary>
        /// Makes icon and arrow fully transparent white. The manager's Init also calls it to reset
        /// both indicators.
        /// </summary>
        public void Init() {
            this.arrow.color = new Color(1, 1, 1, 0);
            this.indicator.color = new Color(1, 1, 1, 0);
        }

        #endregion UNITY


        void Update() {
            if (this.trackedEnemy) {
                // Clearing the target lets the manager's next pass assign a new one, and the else
                // branch starts the fade-out on the following frame.
                if (!this.trackedEnemy.isAlive || !this.IsOnThisSide(this.trackedEnemy)) {
                    this.trackedEnemy = null;
                    return;
                }
                this.isIndicatorHiding = false;

                var camForward = CSingleton<CGameController>.Instance.playerController.cameraForward;

                // vektor mezi hráčem a nepřítelem
                var dir = (this.trackedEnemy.transform.position - camForward.position).normalized;

                // velikost a znaménko úhlu mezi směrem kamery a nepřítelem
                var cross = Vector3.Cross(camForward.forward, dir).y;
                // Vector3.Angle is unsigned (0 to 180). The sign comes from the y component of the
                // cross product, which is positive for an enemy to the right of forward.
                var angle = Vector3.Angle(camForward.forward, dir);

                // An enemy 30 degrees to the right gives -30, and one to the left stays positive.
                // Mathf.Sign returns 1 for zero, so an exactly aligned enemy is also negated.
                if (Mathf.Sign(cross) > 0) { angle = angle * -1; }

                // viewport nepřítele
                var enemyViewport = this.manager.cam.WorldToViewportPoint(this.trackedEnemy.transform.position);

                // pokud nepřítel není v zorném poli
                if (enemyViewport.x >= 0 && enemyViewport.x <= 1) {
                    // přičteme 90 stupňů
                    var enemyForwardOffset = this.side == Side.Left ? 90 : -90;

                    // pokud je nepřítel za hráčem
                    if (enemyViewport.y >= 1 && enemyViewport.z > 0) { enemyForwardOffset *= 2; }

                    // The anchor's z rotation is the signed angle minus INDICATOR_OFFSET, so -100
                    // ends as z = -190. When viewport x is within 0..1 the angle first gains 90
                    // for Left or -90 for Right, doubled to 180 or -180 when viewport y is at
                    // least 1 with positive depth.
                    angle += enemyForwardOffset;
                }

                // přepočítání vzhledem k posunu
                this.arrowAnchor.eulerAngles = new Vector3(0, 0, angle - INDICATOR_OFFSET);

                // Alpha follows the enemy's distance every frame, but only while no fade-in tween
                // is running.
                if (!this.isAlphaBlending) {
                    this.indicator.color = new Color(1, 1, 1, this.GetTrackedEnemyVisibilityValue());
                    this.arrow.color = new Color(1, 1, 1, this.GetTrackedEnemyVisibilityValue());
                }
            } else {
                this.HideIndicator();
            }
        }

        /// <summary>
        /// Accepts pEnemy only when nothing is tracked or when it is strictly closer to the player
        /// than the current target. Offering the current target again does nothing, since equal
        /// distances fail the comparison.
        /// </summary>
        public void SetTrackedEnemy(CEnemyBase pEnemy) {
            if (this.trackedEnemy) {
                if (pEnemy.movementController.GetDistanceToPlayer() < this.trackedEnemy.movementController.GetDistanceToPlayer()) {
                    this.indicator.gameObject.SetActive(true);
                    this.SwitchTrackedEnemy(pEnemy);
                }
            } else {
                this.indicator.gameObject.SetActive(true);
                this.SwitchTrackedEnemy(pEnemy);
            }
        }

        /// <summary>
        /// Fade duration is half the target alpha, so alpha 0.6 fades in over 0.3 s. Cancelling
        /// first keeps a pending hide tween from completing later and deactivating the indicator.
        /// </summary>
        private void SwitchTrackedEnemy(CEnemyBase pEnemy) {
            this.trackedEnemy = pEnemy;
            float visibilityValue = this.GetTrackedEnemyVisibilityValue();

            this.isIndicatorHiding = false;
            this.isAlphaBlending = true;

            LeanTween.cancel(this.arrow.gameObject);
            LeanTween.cancel(this.indicator.gameObject);

            LeanTween.alpha(this.arrow.rectTransform, visibilityValue, visibilityValue / 2);
            LeanTween.alpha(this.indicator.rectTransform, visibilityValue, visibilityValue / 2).
                setOnComplete(this.SetAlphaBlendingComplete);
        }

        /// <summary>
        /// Completion callback of the indicator fade-in; it hands alpha control back to Update.
        /// </summary>
        private void SetAlphaBlendingComplete()
        {
            isAlphaBlending = false;
        }

        /// <summary>
        /// Fade-out time is half the current alpha, so a fully visible indicator takes 0.5 s. Only
        /// the indicator tween's completion deactivates the object.
        /// </summary>
        private void HideIndicator() {
            if (!this.isIndicatorHiding) {
                this.isIndicatorHiding = true;

                LeanTween.cancel(this.arrow.gameObject);
                LeanTween.cancel(this.indicator.gameObject);

                LeanTween.alpha(this.arrow.rectTransform, 0, this.arrow.color.a / 2);
                LeanTween.alpha(this.indicator.rectTransform, 0, this.indicator.color.a / 2).
                    setOnComplete(this.SetIndicatorHidden);
            }
        }

        /// <summary>
        /// Runs when the fade-out finishes. Clearing the flag lets a later hide start a new tween.
        /// </summary>
        private void SetIndicatorHidden() {
            this.indicator.gameObject.SetActive(false);
            this.isIndicatorHiding = false;
        }

        /// <summary>
        /// Computes 1 - min(distance / walkSpeed / 7, 1). For example, 7 units away at speed 2 is
        /// 3.5 s, which normalizes to 0.5 and gives alpha 0.5; anything 7 s or more away gives 0.
        /// Requires trackedEnemy to be set.
        /// </summary>
        private float GetTrackedEnemyVisibilityValue() {
            var distance = this.trackedEnemy.movementController.GetDistanceToPlayer();
            var speed = this.trackedEnemy.movementController.walkSpeed;
            var time = distance / speed;
            var normalizedValue = time / MAX_TRACKED_TIME_TO_REACH_PLAYER;
            var visibilityFactor = Mathf.Min(normalizedValue, 1);
            return 1 - visibilityFactor;
        }

        /// <summary>
        /// Rejects enemies with viewport x in 0..1, y in -1..1 and non-negative depth. Any other
        /// enemy is split by the signed angle computed as in Update: Left takes positive angles
        /// (left of forward) and Right takes negative ones.
        /// </summary>
        public bool IsOnThisSide(CEnemyBase pEnemy) {
            var camForward = CSingleton<CGameController>.Instance.playerController.cameraForward;

            // vektor mezi hráčem a nepřítelem
            var dir = (pEnemy.transform.position - camForward.position).normalized;

            // velikost a znaménko úhlu mezi směrem kamery a nepřítelem
            var cross = Vector3.Cross(camForward.forward, dir).y;

            var angle = Vector3.Angle(camForward.forward, dir);
            if (Mathf.Sign(cross) > 0) { angle *= -1; }

            // viewport nepřítele
            Vector3 enemyViewport = this.manager.cam.WorldToViewportPoint(pEnemy.transform.position);

            // pokud nepřítel není v zorném poli
            if (enemyViewport.x >= 0 && enemyViewport.x <= 1
                && enemyViewport.y >= -1 && enemyViewport.y <= 1
                && enemyViewport.z >= 0) {
                // ukazatel se ho nesnaží sledovat
                return false;
            }

            // jestli je nepřítel na levé nebo pravé straně
            if (this.side == Side.Left) {
                return angle > 0;
            } else if (this.side == Side.Right) {
                return angle < 0;
            }
            return true;
        }
    }
}
