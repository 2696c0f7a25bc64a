/*
 * Holds a rule as a Left and a Right vector; applying it adds Right, scaled by the input divided
 * by Left, and keeps that sum only if it compares greater than the input. T must supply a static
 * parameterless Zero method.
 */
using System;

namespace Analysis_Part
{
    public class Rule<T> where T : class
    {
        public T lastfactor;
        public Rule()
        {
            // Zero is found and called by reflection; the two-vector constructor skips this, so
            // lastfactor stays null there.
            lastfactor = (dynamic)typeof(T).GetMethod("Zero").Invoke(null, null);
        }
        public Rule(Vectoroflmelements<T> left, Vectoroflmelements<T> right)
        {
            Left = left; Right = right;
        }
        public static bool operator ==(Rule<T> r1, Rule<T> r2)
        {
            // Rules of different length are unequal; otherwise each index compares both sides'
            // elements through dynamic operators.
            if (r1.n() != r2.n())
                return false;
            for (int i = 0; i < r1.n(); i++)
            {
               if((dynamic)r1.Left.get(i) != r2.Left.get(i) ||(dynamic)r1.Right.get(i) != r2.Right.get(i))
                    return false;
            }
            return true;
        }
        public static bool operator !=(Rule<T> r1, Rule<T> r2)
        {
            return !(r1 == r2);
        }

        public int n()
        {
            return Left.n();
        }
        public static Rule<T> Random(int n)
        {
            Rule<T> r = new Rule<T>();
            r.Left = Vectoroflmelements<T>.Random(n);
            // Right is built from Left, so Left must be set first.
            r.Right = Vectoroflmelements<T>.Random(n)+r.Left;
            return r;
        }
        public Vectoroflmelements<T> Left { get; set; }
        public Vectoroflmelements<T> Right { get; set; }
        public Vectoroflmelements<T> apply(Vectoroflmelements<T> v)
        {
            T factor = v / Left;
            // Saved even when v is returned unchanged.
            lastfactor = factor;
            var r = v + factor * Right;
            if (r > v)
                return r;
            else
                return v;
        }
        public override string ToString()
        {
            return Left.ToString() + "->" + Right.ToString();
        }

    }
}
