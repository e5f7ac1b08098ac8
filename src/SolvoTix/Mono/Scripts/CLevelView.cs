namespace SolvoTix
{
	using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
	/// Zobrazení jednoho levelu. Zobrazuje to, jestli je level_lock nebo level_unlock atd.
    /// </summary>
    /// <typeparam name="TLevel">Typ levelu.</typeparam>
    public abstract class CLevelView< TLevel > : MonoBehaviour where TLevel : class
    {
    //---PUBLIC VARIABLES---
        protected TLevel Level { get; private set; }

        private void OnDestroy()
        {
            Level = null;
        }

        /// <summary>
        /// Vstupní metoda.
        /// </summary>
        /// <param name="level">Level pro zobrazení.</param>
        public virtual void SetLevel( TLevel level )
        {
            // A null level is ignored, so Level keeps its previous value and stays null until a
            // first non-null call.
            if( level == null )
            {
                return;
            }

            Level = level;
        }        
    }
}
