using System.Collections.Generic;
using System.Linq;

namespace Analysis_Part
{
    /// <summary>
    /// Vector of <see cref="T">meaning whatever we deemed that unit or element in matrix can be represented by a array or list</see>
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Vectoroflmelements<T> where T : class
    {
        public List<T> elements;

        /// <summary>
        /// This constructor creates an empty vector
        /// assumption: it is a column vector
        /// </summary>
        public Vectoroflmelements()
        {
            elements = new List<T>();
        }
        /// <summary>
        /// This special constructor outputs a column vector (n,1). The ith element is <see cref="value"/> and the rest are 0.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="i"></param>
        /// <param name="value"></param>
        public Vectoroflmelements(int n, int i, T value)
        {
            elements = new List<T>();
            // For n=3 and i=1 this builds (Zero, value, Zero). If i >= n, the trailing loop does
            // not run and the length is i+1.
            for (var a = 0; a < i; a++)
                elements.Add(Matrix<T>.Zero());
            elements.Add(value);
            for (var a = i + 1; a < n; a++)
                elements.Add(Matrix<T>.Zero());
        }

        /// <summary>
        /// This constructor automatically constructs a vector from an array of elements. It assumes the vector is a column vector
        /// </summary>
        /// <param name="values"></param>
        public Vectoroflmelements(T[] values)
        {
            // A new list is built from the array's contents, so later writes to the array do not
            // reach the vector.
            elements = new List<T>(values);
        }
        /// <summary>
        /// This constructor automatically constructs a vector from a list of elements. It assumes the vector is a column vector
        /// </summary>
        /// <param name="values"></param>
        public Vectoroflmelements(List<T> values)
        {
            // The caller's list is kept by reference, not copied, so later changes to it through
            // either side are shared.
            elements = values;
        }

        public T get(int i)
        {
            return elements[i];
        }

        /// <summary>
        /// this method outputs a random column vector (n,1)
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public static Vectoroflmelements<T> Random(int n)
        {
            var randomVector = new Vectoroflmelements<T>();

            for (var i = 0; i < n; i++)
                randomVector.Add((dynamic)typeof(T).GetMethod("Random").Invoke(null, null));

            return randomVector;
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

        /// <summary>
        /// This appends in place and grows the vector's dimension by one.
        /// </summary>
        public void Add(T x)
        {
            elements.Add(x);
        }

        /// <summary>
        /// Addition for vectors
        /// only applicable when both vectors have the same dimensions
        /// </summary>
        /// <param name="lmv1"></param>
        /// <param name="lmv2"></param>
        /// <returns></returns>
        public static Vectoroflmelements<T> operator +(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            var result = new Vectoroflmelements<T>();
            // The result takes lmv1's length. lmv2 must have at least as many elements, or the
            // List indexer throws.
            for (var i = 0; i < lmv1.n(); i++)
                result.Add((dynamic)lmv1.get(i) + (dynamic)lmv2.get(i));
            return result;
        }
        /// <summary>
        /// Dot product/back slash multiplication for vectors
        /// only applicable when both vectors have the same dimensions
        /// </summary>
        /// <param name="lmv1"></param>
        /// <param name="lmv2"></param>
        /// <returns></returns>
        public static T operator *(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // The sum starts at Zero, so the dot product of empty vectors is Zero.
            var result = Matrix<T>.Zero();
            for (var i = 0; i < lmv1.n(); i++)
                result = (dynamic)result + (dynamic)lmv1.get(i) * (dynamic)lmv2.get(i);
            return result;
        }


        public static T operator *(Vectoroflmelements<T> lmv1, T[] lmv2)
        {
            var result = Matrix<T>.Zero();
            // The array must hold at least lmv1.n() entries. Each vector element is the left
            // operand of the product.
            for (var i = 0; i < lmv1.n(); i++)
                result = (dynamic)result + (dynamic)lmv1.get(i) * (dynamic)lmv2[i];
            return result;
        }

        public static T operator *(T[] lmv2, Vectoroflmelements<T> lmv1)
        {
            // This has the same sum as the vector-by-array form. The vector element stays on the
            // left, whichever side the array is written on.
            var result = Matrix<T>.Zero();
            for (var i = 0; i < lmv1.n(); i++)
                result = (dynamic)result + (dynamic)lmv1.get(i) * (dynamic)lmv2[i];
            return result;
        }

        /// <summary>
        /// Scalar multiplication for vectors 
        /// </summary>
        /// <param name="lmv"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vectoroflmelements<T> operator *(Vectoroflmelements<T> lmv, T m)
        {
            var result = new Vectoroflmelements<T>();
            for (var i = 0; i < lmv.n(); i++)
                result.Add((dynamic)lmv.get(i) * (dynamic)m);
            return result;
        }
        public static Vectoroflmelements<T> operator *(T m, Vectoroflmelements<T> lmv)
        {
            // The operands are reordered, so each element is always multiplied as element * m.
            return lmv * m;
        }

        /// <summary>
        /// this finds the smallest element-wise ratio of the first vector to the second one, starting from one
        /// </summary>
        /// <param name="lmv1"></param>
        /// <param name="lmv2"></param>
        /// <returns></returns>
        public static T operator /(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // The running minimum starts at T's One, so the result is never above One, and an
            // empty vector gives One. Example: ratios 3/2 and 4/8 give 0.5, while ratios 2 and 3
            // both stay above the start and the result is One. T must have a public static
            // parameterless One method, because reflection invokes it with a null target.
            T result = (dynamic)typeof(T).GetMethod("One").Invoke(null, null);
            // A length mismatch is only written to the console. The loop still runs over lmv1's
            // length, so lmv2 must be at least that long.
            if (lmv1.Length() != lmv2.Length()) System.Console.WriteLine("lmv1: " + lmv1.Length() + ", lmv2: " + lmv2.Length());
            for (var i = 0; i < lmv1.n(); i++)
                if ((dynamic)lmv1.get(i) / (dynamic)lmv2.get(i) < (dynamic)result)
                    result = (dynamic)lmv1.get(i) / (dynamic)lmv2.get(i);
            return result;
        }

        #region relational
        /// <summary>
        /// checks for each element in the first vector if it is bigger than or equal to the element in the second vector
        /// return false if at least one case is not, and true only if at least one element is strictly bigger
        /// only applicable when both vectors have the same dimensions
        /// </summary>
        /// <param name="lmv1"></param>
        /// <param name="lmv2"></param>
        /// <returns></returns>
        public static bool operator >(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // This starts false so that a true result needs one strict step. With every element >=
            // and one element >, (2,1) > (1,1) is true. Equal vectors, or two empty vectors, give
            // false.
            var result = false;
            for (var i = 0; i < lmv1.n(); i++)
            {
                if (!((dynamic)lmv1.get(i) >= (dynamic)lmv2.get(i))) return false;
                else if ((dynamic)lmv1.get(i) > (dynamic)lmv2.get(i)) result = true;
            }
            return result;
        }
        /// <summary>
        /// checks for each element in the first vector if the element in the second vector is bigger
        /// return false if at least one case is not
        /// only applicable when both vectors have the same dimensions
        /// </summary>
        /// <param name="lmv1"></param>
        /// <param name="lmv2"></param>
        /// <returns></returns>
        public static bool operator <(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // This swaps the operands, so < has the same rule as >: every element <= and at least
            // one strictly smaller.
            return lmv2 > lmv1;
        }

        /// <summary>
        /// checks for each element in the first vector if the element in the second vector is bigger or equal
        /// return false if at least one case is not
        /// only applicable when both vectors have the same dimensions
        /// this does also not ensure that there is an equals case, making it a semi-order
        /// </summary>
        /// <param name="lmv1"></param>
        /// <param name="lmv2"></param>
        /// <returns></returns>
        public static bool operator <=(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // There is no strictness requirement, so equal vectors and empty vectors give true.
            for (var i = 0; i < lmv1.n(); i++)
                if (!((dynamic)lmv1.get(i) <= (dynamic)lmv2.get(i))) return false;
            return true;
        }

        /// <summary>
        /// checks for each element in the first vector if the element in the second vector is smaller or equal
        /// return false if at least one case is not
        /// only applicable when both vectors have the same dimensions
        /// this does also not ensure that there is an equals case, making it a semi-order
        /// </summary>
        /// <param name="lmv1"></param>
        /// <param name="lmv2"></param>
        /// <returns></returns>
        public static bool operator >=(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // Equal vectors and empty vectors give true here as well.
            for (var i = 0; i < lmv1.n(); i++)
                if (!((dynamic)lmv1.get(i) >= (dynamic)lmv2.get(i))) return false;
            return true;
        }

        /// <summary>
        /// checks for each element in the first vector if the element in the second vector is not the same
        /// return true if the dimensions differ or at least one element differs
        /// </summary>
        /// <param name="lmv1"></param>
        /// <param name="lmv2"></param>
        /// <returns></returns>
        public static bool operator !=(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // The dimensions are checked before the loop, so the indexing below stays inside both
            // lists.
            if (lmv1.n() != lmv2.n()) return true;
            for (var i = 0; i < lmv1.n(); i++)
                if ((dynamic)lmv1.get(i) != lmv2.get(i)) return true;
            return false;
        }

        /// <summary>
        /// checks for each element in the first vector if the element in the second vector is the same
        /// return false if the dimensions differ or at least one element differs
        /// </summary>
        /// <param name="lmv1"></param>
        /// <param name="lmv2"></param>
        /// <returns></returns>
        public static bool operator ==(Vectoroflmelements<T> lmv1, Vectoroflmelements<T> lmv2)
        {
            // This is checked before the loop, so mismatched lengths give false without indexing
            // past the shorter list.
            if (lmv1.n() != lmv2.n()) return false;
            for (var i = 0; i < lmv1.n(); i++)
                if ((dynamic)lmv1.get(i) != lmv2.get(i)) return false;
            return true;
        }

        #endregion

        public override string ToString()
        {
            var result = "(";
            for (var i = 0; i < n(); i++)
            {
                var elem = get(i);
                // The closing bracket is written only after the last element, and every other
                // element is followed by ", ".
                result += (dynamic)elem.ToString() + (i < n() - 1 ? ", " : ")");
            }
            return result;
        }
    }

}
