/*
 * Holds a generic vector in a List<T> and gives it element-wise arithmetic and comparisons, which
 * are resolved at runtime through dynamic, so T must support the operators used. Random and
 * division also look up static parameterless methods named Random and One on T by reflection. The
 * binary operators loop over the left operand's length and read the right operand at the same
 * indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WindowsFormsApplication1
{
    public class vectoroflmelements<T>
    {
        public List<T> elements;
        public vectoroflmelements()
        {
            elements = new List<T>();
        }
        public vectoroflmelements(T[] values)
        {
            elements = new List<T>(values);
        }
        public vectoroflmelements(List<T> values)
        {
            // The caller's list is stored by reference rather than copied, so later changes on
            // either side show through.
            elements = values;
        }
        public T get(int i)
        {
            return elements[i];
        }
        public static vectoroflmelements<T> Random(int n)
        {
            vectoroflmelements<T> result = new vectoroflmelements<T>();
            for (int i = 0; i < n; i++)
            {
                // GetMethod finds a public static method named Random on T, and Invoke calls it
                // with no target and no arguments; if T has no such method, GetMethod returns null
                // and the call throws.
                result.Add((T)typeof(T).GetMethod("Random").Invoke(null, null));
            }
            return result;

        }
        public int Length()
        {
            // Length, Count and n all return the number of elements.
            return (from x in elements select x).Count();
        }
        public int Count()
        {
            return (from x in elements select x).Count();
        }
        public int n()
        {
            return (from x in elements select x).Count();
        }
        public void Add(T x)
        {
            elements.Add(x);
        }
        public static vectoroflmelements<T> operator +(vectoroflmelements<T> lmv1, vectoroflmelements<T> lmv2)
        {
            vectoroflmelements<T> result = new vectoroflmelements<T>();
            // A right operand shorter than the left throws on indexing, and any extra elements in
            // a longer right operand are ignored.
            for (int i = 0; i < lmv1.n(); i++)
            {
                ((dynamic)result).Add(((dynamic)lmv1.get(i) + (dynamic)lmv2.get(i)));
            }
            return result;
        }
        public static vectoroflmelements<T> operator *(vectoroflmelements<T> lmv, T m)
        {
            vectoroflmelements<T> result = new vectoroflmelements<T>();
            for (int i = 0; i < lmv.n(); i++)
            {
                ((dynamic)result).Add(((dynamic)lmv.get(i) * (dynamic)m));
            }
            return result;
        }
        public static vectoroflmelements<T> operator *(T m, vectoroflmelements<T> lmv)
        {
            return lmv * m;
        }
        public static T operator /(vectoroflmelements<T> lmv1, vectoroflmelements<T> lmv2)
        {
            // Returns the smallest element-wise ratio, capped at One: for (2,6)/(4,3) the ratios
            // are 0.5 and 2, so the result is 0.5, while (4,6)/(2,3) gives ratios of 2 and 2 and
            // leaves One.
            T result = (T)typeof(T).GetMethod("One").Invoke(null, null);
            for (int i = 0; i < lmv1.n(); i++)
            {
                if (((dynamic)lmv1.get(i) / (dynamic)lmv2.get(i)) < (dynamic)result)
                {
                    result = (dynamic)lmv1.get(i) / (dynamic)lmv2.get(i);
                }
            }
            return result;
        }
        public static bool operator >(vectoroflmelements<T> lmv1, vectoroflmelements<T> lmv2)
        {
            // This is dominance: it is true only if every element is greater than or equal and at
            // least one is strictly greater, so (3,2)>(3,1) is true, (3,1)>(3,1) is false and
            // (4,0)>(3,1) is false.
            bool result = false;
            for (int i = 0; i < lmv1.n(); i++)
            {
                if (!((dynamic)lmv1.get(i) >= (dynamic)lmv2.get(i)))
                {
                    return false;
                }
                if ((dynamic)lmv1.get(i) > (dynamic)lmv2.get(i))
                {
                    result = true;
                }
            }
            return result;
        }
        public static bool operator <(vectoroflmelements<T> lmv1, vectoroflmelements<T> lmv2)
        {
            // Swaps the operands, so neither side can be false for both orders at once, as with
            // (4,0) and (3,1).
            return lmv2 > lmv1;
        }
        public static bool operator !=(vectoroflmelements<T> lmv1, vectoroflmelements<T> lmv2)
        {
            // Different lengths count as unequal before any element is compared, and == mirrors
            // this logic with the results inverted.
            if (lmv1.n() != lmv2.n())
            {
                return true;
            }
            for (int i = 0; i < lmv1.n(); i++)
            {
                if (lmv1.get(i) != (dynamic)lmv2.get(i))
                {
                    return true;
                }
            }
            return false;
        }
        public static bool operator ==(vectoroflmelements<T> lmv1, vectoroflmelements<T> lmv2)
        {
            if (lmv1.n() != lmv2.n())
            {
                return false;
            }
            for (int i = 0; i < lmv1.n(); i++)
            {
                if (lmv1.get(i) != (dynamic)lmv2.get(i))
                {
                    return false;
                }
            }
            return true;
        }
        public override String ToString()
        {
            String result = "(";
            for (int i = 0; i < this.n(); i++)
            {
                result = result + this.get(i).ToString() + (i < this.n() - 1 ? ", " : ")");
            }
            return result;
        }

    }
}
