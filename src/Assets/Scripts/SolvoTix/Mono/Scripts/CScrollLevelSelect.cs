/*
 * Shows a long horizontal row of levels in a ScrollRect and keeps only the level views near the
 * viewport alive. Setup centres the content on a starting level and fills the visible range. After
 * that, each scroll event compares the content position with the previous one, adds views at the
 * leading edge and returns views that left the range to a stack pool. The shown views form a
 * linked chain from firstShownLevelView to lastShownLevelView, with their level indices tracked
 * alongside. IsLevelVisible decides membership from each level's ViewPosition.x.
 */
namespace SolvoTix
{
    using System;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Třída pro zobrazení levelů jakožto scroll view.
    /// </summary>
    /// <typeparam name="TLevel">Typ úrovně (levelu).</typeparam>
    /// <typeparam name="TLevelView">Typ jednoho panelu úrovně.</typeparam>
    public abstract class CScrollLevelSelect< TLevel, TLevelView > : CLevelSelect< TLevel, TLevelView > where TLevel : CScrollLevel where TLevelView : CLinkedLevelView<TLevel>
    {
    //---ABSTRACT VARIABLE---
        protected abstract float ViewportPadding{ get; }
        /// <summary>
        /// Width given to the scroll content in Setup. The starting position is clamped so the
        /// viewport never goes past the content's right end.
        /// </summary>
        protected abstract float ScrollViewContentWidth { get; }

    //---SERIALIZED VARIABLES---
        [Header("C Scroll Level Select")][SerializeField]
        private ScrollRect scrollRect;
        [SerializeField]
        protected RectTransform scrollViewContent;

    //---PRIVATE VARIABLES---
        private TLevelView firstShownLevelView;
        private TLevelView lastShownLevelView;
        private Stack<TLevelView> levelViewPool = new Stack<TLevelView>();
        /// <summary>
        /// Index range of the levels that currently have views. -1 means none, and Setup resets
        /// both before filling.
        /// </summary>
        private int firstShownLevelIndex = -1;
        private int lastShownLevelIndex = -1;
        private Vector3 lastContentLocalPosition = Vector2.zero;
        /// <summary>
        /// Viewport width in content units. Setup replaces it with the screen width scaled to a
        /// reference height of 810 units.
        /// </summary>
        private float canvasWidth = Screen.width;

        private void Awake()
        {
            CAssert.IsAssigned( scrollRect );
            CAssert.IsAssigned( scrollViewContent );
        }

        private void OnDestroy()
        {
            scrollRect = null;
            scrollViewContent = null;
        }

        /// <summary>
        /// Vstupní metoda.
        /// </summary>
        /// <param name="levels">Všechny levely.</param>
        /// <param name="startingLevelIndex">Pozice kolotoče při spuštění. Ta bude záviset na levelu, kterej se hráč naposledy odemknul.</param>
        public virtual void Setup( List< TLevel > levels, int startingLevelIndex )
        {
            base.Setup( levels );
            if( levels == null || levels.Count == 0 )
            {
                return;
            }

            // For a 1920x1080 screen this gives 1920 / (1080 / 810) = 1440.
            canvasWidth = Screen.width / ( Screen.height / 810f );
            scrollRect.onValueChanged.AddListener( OnScrollValueChanged );
            scrollViewContent.sizeDelta = new Vector2( ScrollViewContentWidth, scrollViewContent.sizeDelta.y );

            // Every view created by base.Setup starts deactivated in the pool and is handed out
            // only as levels become visible.
            for( int i = 0; i < levelViews.Count; i++ )
            {
                LevelViewPoolPush( levelViews[ i ] );
            }

            startingLevelIndex = Mathf.Clamp( startingLevelIndex, 0, this.levels.Count - 1 );
            // Puts the starting level at the viewport centre, then keeps the content within its
            // bounds. With content width 5000 and canvas 1440, a level at x 3000 gives -(3000 -
            // 720) = -2280. A level at x 200 would give 520, which is clamped to 0.
            float startingPosition = -( this.levels[ startingLevelIndex ].ViewPosition.x - canvasWidth / 2f );
            startingPosition = Mathf.Clamp( startingPosition, -scrollViewContent.sizeDelta.x + canvasWidth, 0 );
            scrollViewContent.localPosition = new Vector3( startingPosition, scrollViewContent.localPosition.y, scrollViewContent.localPosition.z );
            lastContentLocalPosition = scrollViewContent.localPosition;

            TLevelView prevLevel = null;
            TLevelView newLevel = null;
            firstShownLevelIndex = -1;
            lastShownLevelIndex = -1;

            for( int i = 0; i < this.levels.Count; i++ )
            {
                if( IsLevelVisible( this.levels[ i ] ) )
                {
                    if( lastShownLevelIndex == -1 )
                    {
                        // The first visible level sets lastShownLevelIndex to the index just
                        // before it, so the inner loop starts exactly at that level. Later visible
                        // levels extend the range and also fill any gap levels in between.
                        lastShownLevelIndex = i - 1;
                    }

                    for( int j = lastShownLevelIndex + 1; j <= i; j++ )
                    {
                        newLevel = LevelViewPoolPop();
                        if( newLevel != null )
                        {
                            newLevel.SetLevel( this.levels[ j ], prevLevel, null );
                            if( firstShownLevelIndex == -1 )
                            {
                                firstShownLevelView = newLevel;
                                firstShownLevelIndex = j;
                            }
                            lastShownLevelView = newLevel;
                            lastShownLevelIndex = j;
                            prevLevel = newLevel;
                        }
                    }
                }
            }
        }

    //---VIRTUAL FUNCTIONS---
        protected virtual void OnScroll( Vector3 scrollDelta )
        {
        }

        private void OnScrollValueChanged( Vector2 newScrollValue )
        {
            // A negative step.x means the content moved left, so levels further right come into
            // view. A zero step falls into the left-scroll branch.
            Vector3 step = scrollViewContent.localPosition - lastContentLocalPosition;
            lastContentLocalPosition = scrollViewContent.localPosition;
            OnScroll( step );

            if( step.x < 0 ) //Scrollujeme do prava.
            {
                for( int i = lastShownLevelIndex + 1; i < levels.Count; i++ )
                {
                    if( IsLevelVisible( levels[ i ] ) )
                    {
                        for( int j = lastShownLevelIndex + 1; j <= i; j++ )
                        {
                            TLevelView newLevel = LevelViewPoolPop();
                            if( newLevel != null )
                            {
                                newLevel.SetLevel( levels[ j ], lastShownLevelView, null );
                                // Newly appended views go first in sibling order, so later levels
                                // are drawn beneath earlier ones.
                                newLevel.transform.SetAsFirstSibling();
                                lastShownLevelView = newLevel;
                                lastShownLevelIndex = j;
                            }
                        }
                    }
                }
                // Returns views from the front to the pool while their level is out of range. At
                // least one view is kept, because the loop stops when the first and last indices
                // meet.
                while( firstShownLevelView != null && firstShownLevelIndex != lastShownLevelIndex && !IsLevelVisible( levels[ firstShownLevelIndex ] ) )
                {
                    TLevelView tmp = firstShownLevelView;
                    firstShownLevelView = (TLevelView) firstShownLevelView.NextLevelView;
                    firstShownLevelIndex++;
                    LevelViewPoolPush( tmp );
                }
            }
            else //Scroll do leva.
            {
                for( int i = firstShownLevelIndex - 1; i >= 0; i-- )
                {
                    if( IsLevelVisible( levels[ i ] ) )
                    {
                        for( int j = firstShownLevelIndex - 1; j >= i; j-- )
                        {
                            TLevelView newLevel = LevelViewPoolPop();
                            if( newLevel != null )
                            {
                                // Passing firstShownLevelView as next makes SetLevel link it back
                                // to the new view, which keeps the chain intact when prepending.
                                newLevel.SetLevel( levels[ j ], null, firstShownLevelView );
                                newLevel.transform.SetAsLastSibling();
                                firstShownLevelView = newLevel;
                                firstShownLevelIndex = j;
                            }
                        }
                    }
                }
                while( lastShownLevelView != null && firstShownLevelIndex != lastShownLevelIndex && !IsLevelVisible( levels[ lastShownLevelIndex ] ) )
                {
                    TLevelView tmp = lastShownLevelView;
                    lastShownLevelView = (TLevelView) lastShownLevelView.PrevLevelView;
                    lastShownLevelIndex--;
                    LevelViewPoolPush( tmp );
                }
            }
        }

    //---PRIVATE FUNCTIONS---
        private TLevelView LevelViewPoolPop()
        {
            // An empty pool grows by one newly instantiated view, which the base class also adds
            // to levelViews. The number of views therefore rises only as far as the visible range
            // needs.
            if( levelViewPool.Count < 1 )
            {
                LevelViewPoolPush( InstantiateLevelView() );
            }

            TLevelView popedLevelView = levelViewPool.Pop();
            if( popedLevelView != null )
            {
                popedLevelView.gameObject.SetActive( true );
            }

            return popedLevelView;
        }

        private void LevelViewPoolPush( TLevelView levelView )
        {
            if( levelView == null )
            {
                return;
            }

            // Pooled views are deactivated and have their own previous and next links cleared
            // before reuse.
            levelView.gameObject.SetActive( false );
            levelView.ResetLinks();
            levelViewPool.Push( levelView );
        }

        protected virtual bool IsLevelVisible( TLevel level )
        {
            // Converts the viewport into content space. With content at x -2280, canvas 1440 and
            // padding 100, levels whose ViewPosition.x lies strictly between 2180 and 3820 count
            // as visible.
            return level.ViewPosition.x > -scrollViewContent.localPosition.x - ViewportPadding && level.ViewPosition.x < ( canvasWidth - scrollViewContent.localPosition.x ) + ViewportPadding;
        }
    }
}
