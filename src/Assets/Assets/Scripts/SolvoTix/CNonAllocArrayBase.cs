/*
 * Fixed-capacity array usable as list, stack or queue: live items sit at indexOffset through
 * indexOffset+Count-1, and the indexer adds indexOffset so callers always address them as 0
 * through Count-1. Dequeue advances the head instead of shifting items, Pop and Peak work at the
 * tail, and Clear resets both counters without touching stored values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
	public abstract class CNonAllocArrayBase<T>
	{
		/// <summary>
		/// Slots before this index were consumed by Dequeue; only Clear sets it back to zero.
		/// </summary>
		private int indexOffset;
		protected T[] array;

		protected CNonAllocArrayBase(int pSize)
		{
			array               = new T[pSize];
			this.MaxLenght = pSize;
		}

		public int  Count     { get; private set; }
		public int  MaxLenght { get; private set; }
		public bool IsEmpty   => Count == 0;

		public T[] Array => array;

		public T this[int pIndex]
		{
			get => array[pIndex + indexOffset];
			set => array[pIndex + indexOffset] = value;
		}

		public abstract void Remove(T    pItem, IEqualityComparer<T> pComparer);
		public abstract void RemoveAt(int pIndex);

		public abstract void ClearAndNull();

		public bool Contains(T pItem, IEqualityComparer<T> pComparer)
		{
			for(int i = 0; i < Count; i++)
			{
				if (pComparer.Equals(this[i], pItem))
				{
					return true;
				}
			}

			return false;
		}


		public bool Add(T pItem, bool pResize = true)
		{
			// Capacity also counts the dequeued head slots: with MaxLenght 4, two dequeues and two
			// live items fill it, so the next Add doubles it to 8, or returns false when pResize
			// is false.
			if (this.MaxLenght <= Count + indexOffset)
			{
				if (pResize)
				{
					Debug.LogWarning("Přeteklo pole - musí se resizovat");
					this.MaxLenght *= 2;
					System.Array.Resize(ref array, this.MaxLenght);
				}
				else
				{
					Debug.LogWarning("Nedostatek místa v poli - objekt bude discártnut");
					return false;
				}
			}

			this[Count++] = pItem;
			return true;
		}

		public T Pop()
		{
			return this[--Count];
		}

		public T Peak()
		{
			return this[Count - 1];
		}

		public T Dequeue()
		{
			var item = this[0];
			Count--;
			indexOffset++;
			return item;
		}

		public void Clear()
		{
			Count = indexOffset = 0;
		}

		public void Reverse()
		{
			// Count 5 gives Ceil(2.5) = 3 passes, and the third pass swaps the middle item with
			// itself.
			for (int i = 0; i < Mathf.Ceil(Count / 2.0f); i++)
			{
				var tmp   = this[i];
				var index = Count - i - 1;
				this[i]     = this[index];
				this[index] = tmp;
			}
		}

		public void Sort(IComparer<T> pComparer)
		{
			System.Array.Sort(array, indexOffset, Count, pComparer);
		}

		/// <summary>
		/// Converts array to list
		/// </summary>
		public List<T> ToList()
		{
			List<T> list = new List<T>(Count);
			for (int i = 0; i < Count; i++)
			{
				list.Add(this[i]);
			}

			return list;
		}
	}
}
