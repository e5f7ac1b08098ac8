/*
 * Struct specialisation whose removals overwrite a slot with default(T) in place, leaving Count
 * and the positions of other items unchanged, so a removed entry still counts and reads back as a
 * default value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
	public class CStructNonAllocArray<T> : CNonAllocArrayBase<T> where T : struct
	{
		public CStructNonAllocArray(int pSize)
			: base(pSize)
		{
		}

		public override void Remove(T pItem, IEqualityComparer<T> pComparer)
		{
			for (int i = 0; i < Count; i++)
			{
				if (pComparer.Equals(this[i], pItem))
				{
					this[i] = default(T);
					return;
				}
			}
		}

		public override void RemoveAt(int pIndex)
		{
			this[pIndex] = default(T);
		}

		public override void ClearAndNull()
		{
			for (int i = 0; i < Count; i++)
			{
				this[i] = default(T);
			}

			this.Clear();
		}
	}
}
