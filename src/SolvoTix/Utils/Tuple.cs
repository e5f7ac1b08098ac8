/*
 * Three-item tuple with readonly fields and value equality. The == operator compares items with
 * their default equality comparers, and Equals and != route through it. GetHashCode combines item
 * hashes so that equal tuples hash alike, which lets them serve as dictionary or set keys.
 */
using System;
using System.Collections.Generic;

namespace SolvoTix
{
    public sealed class Tuple<T1, T2, T3> : IEquatable<Tuple<T1, T2, T3>>
    {
        public readonly T1 Item1;
        public readonly T2 Item2;
        public readonly T3 Item3;
 
        public Tuple(T1 item1, T2 item2, T3 item3)
        {
            Item1 = item1;
            Item2 = item2;
            Item3= item3;
        }
 
        public override string ToString()
        {
            string formatted = String.Format("Tuple({0}, {1}, {2})", Item1, Item2, Item3);
            return formatted;
        }

        #region Compatn self
        
        /// <summary>
        /// Classic 17/23 hash combining, kept in unchecked arithmetic so wrap-around does not
        /// throw. Null items contribute 0, so all-null items give ((17*23)*23)*23 = 206839.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 23 + ((Item1 == null) ? 0 : Item1.GetHashCode());
                hash = hash * 23 + ((Item2 == null) ? 0 : Item2.GetHashCode());
                hash = hash * 23 + ((Item3 == null) ? 0 : Item3.GetHashCode());
                return hash;
            }
        }
        
        public  bool Equals(Tuple<T1,T2,T3> other)
        {
            return this == other;
        }
 
        public override bool Equals(object o)
        {
            // Any object that is not this exact constructed tuple type, or is null, compares
            // unequal.
            Tuple<T1, T2, T3> tupleObj = o as Tuple<T1, T2,T3>;
            if (tupleObj == null)
            {
                return false;
            }
 
            else
            {
                return this == tupleObj;
            }
        }
 
        public static bool operator ==(Tuple<T1, T2, T3> a, Tuple<T1, T2, T3> b)
        {
            // Two null references are equal; a single null is unequal to any tuple.
            if (Object.ReferenceEquals(a, null))
                return Object.ReferenceEquals(b, null);
            if (Object.ReferenceEquals(b, null))
                return false;
            if (a.Item1 == null && b.Item1 != null)
                return false;
            if (a.Item2 == null && b.Item2 != null)
                return false;
            if (a.Item3 == null && b.Item3 != null)
                return false;
            // Default comparers use IEquatable or Equals where available, so items of value type
            // compare without boxing.
            return EqualityComparer<T1>.Default.Equals(a.Item1, b.Item1)
                   && EqualityComparer<T2>.Default.Equals(a.Item2, b.Item2)
                   && EqualityComparer<T3>.Default.Equals(a.Item3, b.Item3);
        }
 
        public static bool operator !=(Tuple<T1, T2, T3> a, Tuple<T1, T2, T3> b)
        {
            return !(a == b);
        }
        
        #endregion
 
        /// <summary>
        /// Passes the three items, in order, to the delegate, as a positional unpacking of the
        /// tuple.
        /// </summary>
        public void Unpack(System.Action<T1, T2, T3> unpackerDelegate)
        {
            unpackerDelegate(Item1, Item2, Item3);
        }
    }
}
