/*
 * Switches a group of serialized objects so that only the one at the chosen index is active, and
 * remembers that index.
 */
namespace SolvoTix
{
    using UnityEngine;
    using UnityEngine.UI;

    public class CBookmarks : MonoBehaviour
    {
        //---PUBLIC VARIABLES---
        public int activeBookmark { get; private set; }

    //---Serialized---
        [SerializeField]private GameObject[] bookmarkObjects;

    //---MONO FUNCTIONS---
        private void OnEnable()
        {
        }

        //---PUBLIC FUNCTIONS---
        public void SetBookmark( int pBookmarkIndex )
        {
            foreach( GameObject current in bookmarkObjects )
            {
                current.SetActive( false );
            }

            // An out-of-range index throws after every object has already been deactivated,
            // leaving none active and activeBookmark unchanged.
            bookmarkObjects[ pBookmarkIndex ].SetActive( true );
            activeBookmark = pBookmarkIndex;
        }
    }
}
