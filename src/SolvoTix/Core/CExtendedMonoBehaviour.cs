/*
 * Lazily caches component lookups: each property fetches on first use and returns the stored
 * reference after that. The Unity != null test makes a destroyed component be looked up again.
 * Timer hands off to CTimerExtensionsForMonoBehaviour, passing this object.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix
{
    // MonoBehaviour with cached accessors of its own GameObject's components.
    public class CExtendedMonoBehaviour : MonoBehaviour
    {
        private GameObject cachedGameObject;
        private Transform cachedTransform;
        private RectTransform cachedRectTransform;
        private Animator cachedAnimator;
        private Rigidbody cachedRigidbody;
        private Canvas cachedCanvas;
        private Button cachedButton;

        public GameObject gObject => cachedGameObject != null ? cachedGameObject : cachedGameObject = gameObject;
        public Transform trans => cachedTransform != null ? cachedTransform : cachedTransform = transform;
        /// <summary>
        /// GetComponent returns null when the component is absent, so on objects without it these
        /// lookups repeat on every access.
        /// </summary>
        public RectTransform rectTrans => cachedRectTransform != null ? cachedRectTransform : cachedRectTransform = GetComponent<RectTransform>();
        /// <summary>
        /// root is not cached; it is read fresh each time through the cached transform, so a new
        /// parent is seen at once.
        /// </summary>
        public Transform root => trans.root;
        public Animator anim => cachedAnimator != null ? cachedAnimator : cachedAnimator = GetComponent<Animator>();
        public Rigidbody rigid => cachedRigidbody != null ? cachedRigidbody : cachedRigidbody = GetComponent<Rigidbody>();
        public Canvas canvas => cachedCanvas != null ? cachedCanvas : cachedCanvas = GetComponent<Canvas>();
        public Button button => cachedButton != null ? cachedButton : cachedButton = GetComponent<Button>();

        // Calls pAction once after pDelay seconds (scaled or real time); the returned routine can be stopped.
        public IEnumerator Timer(Action pAction, float pDelay, bool pUseTimeScale = true)
        {
            return CTimerExtensionsForMonoBehaviour.Timer(this, pAction, pDelay, pUseTimeScale);
        }
    }
}
