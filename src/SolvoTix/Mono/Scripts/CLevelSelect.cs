namespace SolvoTix
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// Základní třída pro zobrazení úrovní obtížnosti. Jedna úroveň obtížnosti obsahuje [wantedLevelViewsCount] panelů úrovní pro různé
    /// levely. Levely má na starosti třída CLevelLoad.
    /// Metoda pro různé levely je třeba definovat metodu Setup(List[], int).
    /// </summary>
    /// <typeparam name="TLevel">Typ jedné úrovně obtížnosti.</typeparam>
    /// <typeparam name="TLevelView">Typ jednoho panelu úrovně.</typeparam>
    public abstract class CLevelSelect< TLevel, TLevelView > : MonoBehaviour where TLevel : class where TLevelView : CLevelView< TLevel >
    {
    //---SERIALIZE VARIABLES---
        /// <summary>
        /// Prefab panelu úrovně.
        /// </summary>
        [SerializeField]
        private GameObject levelViewPrefab;
        /// <summary>
        /// Kolik chceme panelů úrovně najednou zobrazit.
        /// </summary>
        [SerializeField]
        private int wantedLevelViewsCount;
        /// <summary>
        /// Předek panelů úrovně.
        /// </summary>
        [SerializeField]
        private Transform levelViewsParent;

    //---PROTECTED VARIABLES---
        /// <summary>
        /// Všechny zobrazené panely úrovně.
        /// </summary>
        [Header("C Level Select")][SerializeField]
        protected List< TLevelView > levelViews = new List< TLevelView >();
        /// <summary>
        /// Všechny levely.
        /// </summary>
        protected List< TLevel > levels = new List< TLevel >();

    //---MONO FUNCTIONS---
        private void OnDestroy()
        {
            levelViews.Clear();
            levelViews = null;
            levelViewPrefab = null;
            levelViewsParent = null;
            levels.Clear();
            levels = null;
        }

    //---PUBLIC FUNCTIONS---
        /// <summary>
        /// Vstupní metoda. 
        /// </summary>
        /// <param name="levels">Všechny levely.</param>
        public virtual void Setup( List< TLevel > levels )
        {
            // Null or empty input returns early, keeping the previous levels and views.
            if( levels == null || levels.Count == 0 )
            {
                return;
            }

            // Serialized views already present count towards the target, so none are dropped, e.g.
            // 2 present and 5 wanted creates 3 more.
            if( wantedLevelViewsCount < levelViews.Count )
            {
                wantedLevelViewsCount = levelViews.Count;
            }

            // Stores the caller's list itself, so later changes to it are seen here.
            this.levels = levels;

            for( int i = levelViews.Count; i < wantedLevelViewsCount; i++ )
            {
                InstantiateLevelView();
            }
        }

    //---PROTECTED FUNCTIONS---
        /// <summary>
        /// Vytvoření nového panelu úrovně.
        /// </summary>
        /// <returns>Vytvořený panel.</returns>
        protected virtual TLevelView InstantiateLevelView()
        {
            // Returns null when the prefab or parent is unset or the prefab lacks a TLevelView
            // component.
            if( levelViewPrefab == null || levelViewsParent == null )
            {
                return null;
            }

            GameObject newLevelView = Instantiate( levelViewPrefab, levelViewsParent );
            if( newLevelView != null )
            {
                TLevelView newLevelViewComp = newLevelView.GetComponent<TLevelView>();
                if( newLevelViewComp != null )
                {
                    // Every created view is tracked here, including ones created later on demand.
                    levelViews.Add( newLevelViewComp );
                    return newLevelViewComp;
                }
            }
            return null;
        }
    } //class
}
