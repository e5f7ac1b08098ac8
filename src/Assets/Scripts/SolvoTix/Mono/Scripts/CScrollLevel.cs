/*
 * Abstract base for a level placed at a fixed position in the scroll content, set once at
 * construction.
 */
namespace SolvoTix
{
	using UnityEngine;

    public abstract class CScrollLevel
    {
        public CScrollLevel( Vector2 viewPosition )
        {
            ViewPosition = viewPosition;
        }

        public Vector2 ViewPosition { get; private set; }
    }
} //namespace
