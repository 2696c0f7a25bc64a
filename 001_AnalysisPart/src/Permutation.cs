using System.Collections.Generic;

namespace Analysis_Part
{
    /// <summary>
    /// Records the column swaps of a Gauss elimination, in the order they were made, so that the
    /// solution of the swapped system can be put back into the order of the original variables.
    /// </summary>
    public class Permutation
    {
        private List<int[]> pairs = new List<int[]>();

        public Permutation() { }

        public void AddIndexPair(int i, int j)
        {
            pairs.Add(new int[] { i, j });
        }

        /// <summary>
        /// Undoes the recorded swaps on a, the last one first. The record is kept, so a vector
        /// restored by the caller can be permuted again.
        /// </summary>
        public void ApplyTo<T>(T[] a)
        {
            for (int k = pairs.Count - 1; k > -1; k--)
            {
                T tmp = a[pairs[k][0]];
                a[pairs[k][0]] = a[pairs[k][1]];
                a[pairs[k][1]] = tmp;
            }
        }
    }
}
