/*
 * Holds an ordered list of elements of a reference type T and gives it vector arithmetic and
 * comparisons. Each operator reads the elements through dynamic, so T's own +, *, /, comparison
 * and equality operators are bound at run time. Static Random and One methods on T are found by
 * reflection. The binary operators loop over the left operand's count, so the right operand needs
 * at least that many elements. Zero fill and sums start from Matrix<T>.Zero().
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WindowsFormsApplication1
{


    public class Vectoroflmelements<T> where T : class    // LMeliment = lattice module element
    {
        public List<T> elements;

        public Vectoroflmelements()
        {
            elements = new List<T>();
        }

        /// <summary>
        /// Builds an n-element vector that holds Matrix&lt;T&gt;.Zero() everywhere except position
        /// i, which holds value; for n = 3 and i = 1 it gives (zero, value, zero). If i &gt;= n,
        /// the list ends with value and has i + 1 elements.
        /// </summary>
        public Vectoroflmelements(int n, int i, T value)
        {
            elements = new List<T>();

            for (int ii = 0; ii < i; ii++)
                elements.Add(Matrix<T>.Zero());

            elements.Add(value);

            for (int ii = i + 1; ii < n; ii++)
                elements.Add(Matrix<T>.Zero());
        }


        public Vectoroflmelements(T[] values)
        {
            // Copies the array, so later changes to values do not reach this vector.
            elements = new List<T>(values);
        }

        public Vectoroflmelements(List<T> values)
        {
            // Keeps the caller's list itself, so a change made through either reference is seen by
            // both.
            elements = values;
        }

        public T get(int i)
        {
            return elements[i];
        }


        static public Vectoroflmelements<T> Random(int n)
        {
            Vectoroflmelements<T> v = new Vectoroflmelements<T>();
            // Calls a public static parameterless method named Random on T by reflection, once per
            // element; this fails at run time if T has no such method.
            for (int i = 0; i < n; v.Add((dynamic)typeof(T).GetMethod("Random").Invoke(null, null)), i++) ;
            return v;
        }


        public int Length()
        {
            return elements.Count();
        }

        public int Count()
        {
            return elements.Count();
        }

        public int n()
        {
            return elements.Count();
        }

        public void Add(T x)
        {
            elements.Add(x);
        }


        // (+)
        public static Vectoroflmelements<T> operator +(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            Vectoroflmelements<T> lmv = new Vectoroflmelements<T>();

            // Element-wise sum: (a, b) + (c, d) gives (a + c, b + d).
            for (int i = 0; i < lmv1.n(); lmv.Add((dynamic)lmv1.get(i) + (dynamic)lmv2.get(i)), i++) ;

            return lmv;
        }


        // (*)
        public static T operator *(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // Dot product: the products of matching elements are summed onto Matrix<T>.Zero(), so
            // an empty vector yields that zero.
            T m = Matrix<T>.Zero();

            for (int i = 0; i < lmv1.n(); m = (dynamic)m + (dynamic)lmv1.get(i) * (dynamic)lmv2.get(i), i++) ;

            return m;
        }


        /// <summary>
        /// The vector element is always the left factor of each product, in this overload and in
        /// the swapped one below.
        /// </summary>
        public static T operator *(Vectoroflmelements<T> lmv1, T[] lmv2)
        {
            T m = Matrix<T>.Zero();

            for (int i = 0; i < lmv1.n(); m = (dynamic)m + (dynamic)lmv1.get(i) * (dynamic)lmv2[i], i++) ;

            return m;
        }

        public static T operator *(T[] lmv2, Vectoroflmelements<T> lmv1)
        {
            T m = Matrix<T>.Zero();

            for (int i = 0; i < lmv1.n(); m = (dynamic)m + (dynamic)lmv1.get(i) * (dynamic)lmv2[i], i++) ;

            return m;
        }


        /// <summary>
        /// Multiplies each element on the right by m; the reversed overload calls this one, so m
        /// stays the right factor either way.
        /// </summary>
        public static Vectoroflmelements<T> operator *(Vectoroflmelements<T> lmv, T m)
        {
            Vectoroflmelements<T> lmv2 = new Vectoroflmelements<T>();

            for (int i = 0; i < lmv.n(); lmv2.Add((dynamic)lmv.get(i) * (dynamic)m), i++) ;

            return lmv2;
        }

        public static Vectoroflmelements<T> operator *(T m, Vectoroflmelements<T> lmv)
        {
            return lmv * m;
        }


        // (/)
        public static T operator /(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // Returns the smallest element-wise quotient, starting from T's static One, so the
            // result never exceeds One. With quotients 0.5 and 2 it gives 0.5; with every quotient
            // above One it gives One.
            T min = (dynamic)typeof(T).GetMethod("One").Invoke(null, null);

            // A length mismatch is only written to the console, and the loop still runs over
            // lmv1's count.
            if (lmv1.Length() != lmv2.Length()) Console.WriteLine("lmv1: " + lmv1.Length() + ", lmv2: " + lmv2.Length());

            for (int i = 0; i < lmv1.n(); i++)
                if ((dynamic)lmv1.get(i) / (dynamic)lmv2.get(i) < (dynamic)min)
                    min = (dynamic)lmv1.get(i) / (dynamic)lmv2.get(i);

            return min;
        }


        /// <summary>
        /// True only when every element of lmv1 is &gt;= its partner and at least one is strictly
        /// greater. So (1, 2) &gt; (1, 1) is true, while (1, 1) &gt; (1, 1) and two empty vectors
        /// give false.
        /// </summary>
        public static bool operator >(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            bool higher = false;

            for (int i = 0; i < lmv1.n(); i++)
            {
                if (!((dynamic)lmv1.get(i) >= (dynamic)lmv2.get(i)))
                    return false;

                if ((dynamic)lmv1.get(i) > (dynamic)lmv2.get(i))
                    higher = true;
            }
            return higher;
        }

        public static bool operator <(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            return lmv2 > lmv1;
        }

        /// <summary>
        /// Unlike &gt;, this needs no strictly larger element, so equal vectors and empty vectors
        /// give true.
        /// </summary>
        public static bool operator <=(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            for (int i = 0; i < lmv1.n(); i++)
                if (!((dynamic)lmv1.get(i) <= (dynamic)lmv2.get(i)))
                    return false;

            return true;
        }

        public static bool operator >=(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            for (int i = 0; i < lmv1.n(); i++)
                if (!((dynamic)lmv1.get(i) >= (dynamic)lmv2.get(i)))
                    return false;

            return true;
        }

        /// <summary>
        /// Different lengths make the vectors unequal; otherwise the first pair that differs under
        /// T's own != decides.
        /// </summary>
        public static bool operator !=(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            if (lmv1.n() != lmv2.n()) return true;

            for (int i = 0; i < lmv1.n(); i++)
                if ((dynamic)lmv1.get(i) != lmv2.get(i))
                    return true;

            return false;
        }

        public static bool operator ==(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            if (lmv1.n() != lmv2.n()) return false;

            for (int i = 0; i < lmv1.n(); i++)
                if ((dynamic)lmv1.get(i) != lmv2.get(i))
                    return false;

            return true;
        }


        public override string ToString()
        {
            string astr = "(";

            // Joins the elements' ToString results with ", " and closes with ")" after the last
            // one, so two elements print as (a, b).
            for (int i = 0; i < (int)n(); astr += (string)get(i).ToString() + (i < (int)n() - 1 ? ", " : ")"), i++) ;
            return astr;
        }
    }
}
