/*
 * Extension methods that pick a random element from arrays of any rank, jagged arrays, lists,
 * collections, and dictionary keys or values, plus a stack printer. Indices come from
 * UnityEngine.Random.Range(int, int), whose upper bound is exclusive. Most whole-collection
 * overloads reject null and empty input, then either index directly or delegate to a ranged
 * overload. The ranged overloads take a half-open range [pMin, pMax), require pMax greater than
 * pMin, and let the indexer throw when the range exceeds the collection.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

#endregion

namespace SolvoTix
{
	/// <summary>
	/// Extensions for multidimensional arrays
	/// Will not accept [][]
	/// Example: int[,] intArray = new int[,] {{1, 2},{3, 4}};
	/// </summary>
	public static class CExtensionForCollections
	{
        /// <summary>
		/// Returns random value
		/// </summary>
		/// <param name="pArray"></param>
		/// <returns></returns>
        public static object RandomValue(this Array pArray)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            // Ranks 1 to 3 index directly without allocating an index array; the default branch
            // handles any rank. There is no emptiness check: a dimension of length 0 has no valid
            // index, so GetValue throws.
            switch (pArray.Rank)
            {
                case 1:
                    // With a length of 4, Range(0, 4) yields 0, 1, 2 or 3.
                    return pArray.GetValue(UnityEngine.Random.Range(0, pArray.GetLength(0)));
                case 2:
                    return pArray.GetValue(UnityEngine.Random.Range(0, pArray.GetLength(0)),
                        UnityEngine.Random.Range(0, pArray.GetLength(1)));
                case 3:
                    return pArray.GetValue(UnityEngine.Random.Range(0, pArray.GetLength(0)),
                        UnityEngine.Random.Range(0, pArray.GetLength(1)), UnityEngine.Random.Range(0, pArray.GetLength(2)));
                default:
                    // For a rank-4 array of shape 2x3x4x5, each entry is drawn separately within
                    // its own dimension, for example {1, 0, 3, 2}.
                    int[] indices = new int[pArray.Rank];
                    for (int i = 0; i < pArray.Rank; i++)
                    {
                        indices[i] = UnityEngine.Random.Range(0, pArray.GetLength(i));
                    }

                    return pArray.GetValue(indices);
            }
        }

		/// <summary>
		/// Gets random value from arrayy
		/// </summary>
		/// <param name="pArray"></param>
		/// <param name="pMin"></param>
		/// <param name="pMax"></param>
		/// <returns></returns>
        public static object RandomValue(this Array pArray, int pMin, int pMax)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            // pMax equal to pMin is rejected because the half-open range would contain no index.
            if (pMax <= pMin)
            {
                throw new Exception("Max (" + pMax + ") is larger or equal to Min (" + pMin + ")");
            }

            // Single-index GetValue needs a one-dimensional array, so this overload suits rank-1
            // arrays only.
            return pArray.GetValue(UnityEngine.Random.Range(pMin, pMax));
        }

		/// <summary>
		/// Gets random value from collection
		/// </summary>
		/// <param name="pList"></param>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
        public static T RandomValue<T>(this IList<T> pList)
        {
            if (pList == null)
            {
                throw new ArgumentNullException("pList");
            }

            if (pList.Count == 0)
            {
                throw new Exception("Collection is empty");
            }

            // Range(0, Count) covers every index: with Count 5, it yields 0 to 4.
            return pList.RandomValue<T>(0, pList.Count);
        }

		/// <summary>
		/// Gets random value from collection
		/// </summary>
		/// <param name="pArray"></param>
		/// <param name="pMin"></param>
		/// <param name="pMax"></param>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
        public static T RandomValue<T>(this IList<T> pArray, int pMin, int pMax)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            if (pMax <= pMin)
            {
                throw new Exception("Max (" + pMax + ") is larger or equal to Min (" + pMin + ")");
            }

            // pMin and pMax must lie within the list. RandomValue(list, 2, 5) returns the item at
            // index 2, 3 or 4.
            return pArray[UnityEngine.Random.Range(pMin, pMax)];
        }

		/// <summary>
		/// Gets random value from collection
		/// </summary>
		/// <param name="pArray"></param>
		/// <param name="pMin"></param>
		/// <param name="pMax"></param>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
        public static T RandomValue<T>(this ICollection<T> pArray, int pMin, int pMax)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            if (pMax <= pMin)
            {
                throw new Exception("Max (" + pMax + ") is larger or equal to Min (" + pMin + ")");
            }

            // ElementAt walks the enumeration up to the chosen position unless the collection is
            // also an IList.
            return pArray.ElementAt(UnityEngine.Random.Range(pMin, pMax));
        }

		/// <summary>
		/// Gets random value from collection
		/// </summary>
		/// <param name="pArray"></param>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
        public static T RandomValue<T>(this T[] pArray)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            // For a one-dimensional array, GetLength(0) equals Length.
            if (pArray.GetLength(0) == 0)
            {
                throw new Exception("Collection is empty");
            }

            return pArray.RandomValue(0, pArray.Length);
        }

		/// <summary>
		/// Gets random value from collection
		/// </summary>
		/// <param name="pArray"></param>
		/// <param name="pMin"></param>
		/// <param name="pMax"></param>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
        public static T RandomValue<T>(this T[] pArray, int pMin, int pMax)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            if (pMax <= pMin)
            {
                throw new Exception("Max (" + pMax + ") is larger or equal to Min (" + pMin + ")");
            }

            return pArray[UnityEngine.Random.Range(pMin, pMax)];
        }

        public static T RandomValue<T>(this T[][] pArray)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            if (pArray.Length == 0)
            {
                throw new Exception("Collection is empty");
            }

            // A row is chosen uniformly, then an element within it, so elements in short rows are
            // favoured. With rows of 1 and 3 elements, the lone element has chance 1/2 and each of
            // the other three 1/6. An empty chosen row throws from the T[] overload.
            return pArray[UnityEngine.Random.Range(0, pArray.Length)].RandomValue<T>();
        }
        public static T RandomValue<T>(this T[,] pArray)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            // The product is zero when either dimension is empty, so one check covers both.
            if (pArray.GetLength(0) * pArray.GetLength(1) == 0)
            {
                throw new Exception("Collection is empty");
            }

            return pArray[UnityEngine.Random.Range(0, pArray.GetLength(0)), UnityEngine.Random.Range(0, pArray.GetLength(1))];
        }
        public static T RandomValue<T>(this T[][][] pArray)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            if (pArray.Length == 0)
            {
                throw new Exception("Collection is empty");
            }

            // The chosen element is a T[][], so this resolves to the jagged overload above,
            // choosing a row twice before the element.
            return pArray[UnityEngine.Random.Range(0, pArray.Length)].RandomValue<T>();
        }
        public static T RandomValue<T>(this T[,,] pArray)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            // The product is zero if any of the three dimensions is empty.
            if (pArray.GetLength(0) * pArray.GetLength(1) * pArray.GetLength(2) == 0)
            {
                throw new Exception("Collection is empty");
            }

            return pArray[UnityEngine.Random.Range(0, pArray.GetLength(0)), UnityEngine.Random.Range(0, pArray.GetLength(1)), UnityEngine.Random.Range(0, pArray.GetLength(2))];
        }

        public static TKey RandomKey<TKey, TValue>(this IDictionary<TKey, TValue> pDictionary)
        {
            if (pDictionary == null)
            {
                throw new ArgumentNullException("pDictionary");
            }

            if (pDictionary.Count == 0)
            {
                throw new Exception("Collection is empty");
            }

            // Keys is treated as an ICollection, so the key is found by ElementAt at a random
            // position.
            return pDictionary.Keys.RandomValue(0, pDictionary.Count);
        }

        public static TValue RandomValue<TKey, TValue>(this IDictionary<TKey, TValue> pDictionary)
        {
            if (pDictionary == null)
            {
                throw new ArgumentNullException("pDictionary");
            }

            if (pDictionary.Count == 0)
            {
                throw new Exception("Collection is empty");
            }

            // Same position-based pick as RandomKey, applied to Values.
            return pDictionary.Values.RandomValue(0, pDictionary.Count);
        }

        public static TValue RandomValue<TKey, TValue>(this Dictionary<TKey, TValue>.ValueCollection pArray)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            if (pArray.Count == 0)
            {
                throw new Exception("Collection is empty");
            }

            return pArray.RandomValue(0, pArray.Count);
        }

        public static TValue RandomValue<TKey, TValue>(this Dictionary<TKey, TValue>.ValueCollection pArray, int pMin, int pMax)
        {
            if (pArray == null)
            {
                throw new ArgumentNullException("pArray");
            }

            if (pMax <= pMin)
            {
                throw new Exception("Max (" + pMax + ") is larger or equal to Min (" + pMin + ")");
            }

            // ElementAt walks the values up to the chosen position.
            return pArray.ElementAt(UnityEngine.Random.Range(pMin, pMax));
        }

		/// <summary>
		/// Převede stack na string - z vrcholu
		/// </summary>
		/// <param name="pStack">Stack</param>
		/// <param name="pSeparator">Oddělovač</param>
		/// <typeparam name="T">Typ dat na stacku</typeparam>
		/// <returns>Vrací string s výpisem stacku</returns>
        public static string GetContent<T>(this Stack<T> pStack, string pSeparator = ", ")
        {
            // The count passed here is only the initial capacity hint; the builder grows as
            // needed.
            StringBuilder builder = new StringBuilder(pStack.Count);

            Stack<T> tempStack = new Stack<T>();

            // Reversing into tempStack makes popping it yield the bottom first. Pushing each value
            // back onto pStack restores the original order. After pushing 1, 2, 3, the result is
            // "1, 2, 3 (top)" and the stack is unchanged.
            while (pStack.Count > 0)
            {
                tempStack.Push(pStack.Pop());
            }

            // All values except the last get a separator; the last is the original top.
            while (tempStack.Count > 1)
            {
                T value = tempStack.Pop();
                builder.Append(value);
                builder.Append(pSeparator);
                pStack.Push(value);
            }

            // don't put a separator behin the last one
            if (tempStack.Count > 0)
            {
                T value = tempStack.Pop();
                builder.Append(value);
                // The marker names the original top of the stack. An empty stack yields an empty
                // string.
                builder.Append(" (top)");
                pStack.Push(value);
            }

            return builder.ToString();
        }
	}
}
