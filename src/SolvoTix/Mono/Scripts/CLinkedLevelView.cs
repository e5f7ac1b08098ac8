/*
 * A level view that also keeps links to the previous and next views, forming a doubly linked
 * chain. Apart from destruction, the links change only through the private property setters, and
 * each setter calls a virtual hook that subclasses can override.
 */
namespace SolvoTix
{
	using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Zobrazení jednoho levelu. Zobrazuje to, jestli je level_lock nebo level_unlock atd.
    /// </summary>
    /// <typeparam name="TLevel">Typ levelu.</typeparam>
    public abstract class CLinkedLevelView<TLevel> : CLevelView< TLevel > where TLevel : class
    {
    //---PRIVATE VARIABLES---
        [Header("C Scroll Level View")]
        private CLinkedLevelView<TLevel> prevLevelView;
        private CLinkedLevelView<TLevel> nextLevelView;

    //---PUBLIC VARIABLES---
        public CLinkedLevelView<TLevel> PrevLevelView
        {
            get
            {
                return prevLevelView;
            }
            private set
            {
                prevLevelView = value;
                OnPrevLevelViewSet(prevLevelView);
            }
        }
        public CLinkedLevelView<TLevel> NextLevelView
        {
            get
            {
                return nextLevelView;
            }
            private set
            {
                nextLevelView = value;
                OnNextLevelViewSet(nextLevelView);
            }
        }

        private void OnDestroy()
        {
            // Clears the fields directly, so the hooks are not called during destruction.
            prevLevelView = null;
            nextLevelView = null;
        }

        /// <summary>
        /// Called after every change of the previous link, including resets to null.
        /// </summary>
        protected virtual void OnPrevLevelViewSet( CLinkedLevelView<TLevel> prevLevelView )
        {
        }

        protected virtual void OnNextLevelViewSet( CLinkedLevelView<TLevel> nextLevelView )
        {
        }

        /// <summary>
        /// Vstupní metoda.
        /// </summary>
        /// <param name="level">Level pro zobrazení.</param>
        public virtual void SetLevel( TLevel level, CLinkedLevelView<TLevel> prevLevelView, CLinkedLevelView<TLevel> nextLevelView )
        {
            // Links this view to the given neighbours and points them back at it, so the chain
            // stays symmetric. Either neighbour may be null.
            base.SetLevel( level );
            PrevLevelView = prevLevelView;
            NextLevelView = nextLevelView;

            if( PrevLevelView != null )
            {
                PrevLevelView.NextLevelView = this;
            }

            if( NextLevelView != null )
            {
                NextLevelView.PrevLevelView = this;
            }
        }

        /// <summary>
        /// Clears only this view's own links and fires both hooks with null. The neighbours keep
        /// whatever references they hold.
        /// </summary>
        public void ResetLinks()
        {
            PrevLevelView = null;
            NextLevelView = null;
        }       
    }
}
