using System;
using System.Collections.Generic;

namespace Analysis_Part
{
    /// <summary>
    /// Base of the field classes (Rational, Complex and the fields written by the generator).
    /// It holds the index helpers and a Gauss elimination that works for any T with the operators
    /// + - * / == != and a static Zero(), reached through dynamic and reflection.
    /// </summary>
    [Serializable]
    public class Semiring : Parser
    {
        public Semiring() { }

        public static int min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static void swapListIndex<T>(List<T> l, int i, int j)
        {
            T tmp = l[i];
            l[i] = l[j];
            l[j] = tmp;
        }

        public static void swapArrayIndex<T>(T[] a, int i, int j)
        {
            T tmp = a[i];
            a[i] = a[j];
            a[j] = tmp;
        }

        /// <summary>
        /// Swaps the columns i and j in every row of l.
        /// </summary>
        public static void swapArrayIndexInList<T>(List<T[]> l, int i, int j)
        {
            for (int k = 0; k < l.Count; k++) swapArrayIndex(l[k], i, j);
        }

        protected static List<T[]> Transpose<T>(List<T[]> set)
        {
            List<T[]> transposed = new List<T[]>();
            if (set.Count == 0) return transposed;
            for (int i = 0; i < set[0].Length; i++)
            {
                T[] tmp = new T[set.Count];
                for (int j = 0; j < set.Count; j++) tmp[j] = set[j][i];
                transposed.Add(tmp);
            }
            return transposed;
        }

        /// <summary>
        /// Brings set (one row per equation) and vec to upper triangular form with a unit diagonal.
        /// A zero pivot is replaced by a row swap and a column swap; p records the column swap.
        /// </summary>
        public static void DownwardElimination<T>(List<T[]> set, T[] vec, Permutation p)
        {
            if (set.Count == 0) return;
            dynamic zero = typeof(T).GetMethod("Zero").Invoke(null, null);
            for (int i = 0; (i < set[0].Length) && (i < set.Count); ++i)
            {
                if ((dynamic)set[i][i] != zero)
                {
                    dynamic pivot = set[i][i];
                    vec[i] = (dynamic)vec[i] / pivot;
                    for (int k = 0; k < set[i].Length; ++k) set[i][k] = (dynamic)set[i][k] / pivot;
                    for (int j = i + 1; j < set.Count; ++j)
                    {
                        dynamic factor = set[j][i];
                        vec[j] = (dynamic)vec[j] - (dynamic)vec[i] * factor;
                        for (int k = 0; k < set[j].Length; ++k) set[j][k] = (dynamic)set[j][k] - (dynamic)set[i][k] * factor;
                    }
                }
                else
                {
                    int k = i;
                    int j = i;
                    for (j = i; (j < set.Count) && ((dynamic)set[j][k] == zero); ++j)
                    {
                        for (k = i; (k < set[0].Length) && ((dynamic)set[j][k] == zero); ++k) ;
                        if (k == set[0].Length) k = i;
                        if ((dynamic)set[j][k] != zero) break;
                    }
                    if ((j < set.Count) && ((dynamic)set[j][k] != zero))
                    {
                        swapListIndex(set, i, j);
                        swapArrayIndex(vec, i, j);
                        swapArrayIndexInList(set, i, k);
                        // the same step is run again with the new pivot
                        p.AddIndexPair(i--, k);
                    }
                }
            }
        }

        /// <summary>
        /// Back substitution on the form left by DownwardElimination. The combination does not
        /// exist when a zero row meets a non-zero entry of vec.
        /// </summary>
        public static LinearCombination<T> UpwardElimination<T>(List<T[]> set, T[] vec)
        {
            LinearCombination<T> lc = new LinearCombination<T>();
            lc.CombinationExists = true;
            if (set.Count == 0)
            {
                lc.CombinationExists = false;
                return lc;
            }
            dynamic zero = typeof(T).GetMethod("Zero").Invoke(null, null);
            lc.Multiplicands = new T[set[0].Length];
            for (int i = min(set[0].Length, vec.Length) - 1; i > -1; --i)
            {
                if ((dynamic)vec[i] != zero && (dynamic)set[i][i] == zero) lc.CombinationExists = false;
                for (int j = i - 1; j > -1; --j)
                {
                    dynamic factor = set[j][i];
                    vec[j] = (dynamic)vec[j] - (dynamic)vec[i] * factor;
                    for (int k = 0; k < set[j].Length; ++k) set[j][k] = (dynamic)set[j][k] - (dynamic)set[i][k] * factor;
                }
                lc.Multiplicands[i] = vec[i];
            }
            for (int i = set[0].Length; i < vec.Length; ++i) if ((dynamic)vec[i] != zero) lc.CombinationExists = false;
            for (int i = vec.Length; i < set[0].Length; ++i) lc.Multiplicands[i] = zero;
            return lc;
        }
    }

    /// <summary>
    /// Base of the finite fields such as Modulo.
    /// </summary>
    [Serializable]
    public class TemplateForFields : Semiring
    {
    }
}
