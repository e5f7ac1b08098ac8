/*
 * Arrow button that reacts to drags. Starting a drag on it calls CUIGunMenu's previous or next
 * swap, chosen by the previous flag, so the menu's cooldown still applies. The end-drag and drag
 * handlers do nothing.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.EventSystems;
namespace ZombieKiller
{
    public class CUIGunSwapButton : CExtendedMonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        [SerializeField]
        private CUIGunMenu gunMenu;
        [SerializeField]
        private bool previous;


        private void Awake()
        {
            CAssert.IsAssigned(gunMenu);
        }

        #region OnDragEvents

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (previous)
            {
                gunMenu.button_SetPrevGun();
            }
            else
            {
                gunMenu.button_SetNextGun();
            }
        }
        public void OnEndDrag(PointerEventData eventData)
        {
        }
        public void OnDrag(PointerEventData eventData)
        {
        }
        #endregion
    }
}
