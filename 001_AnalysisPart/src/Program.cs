/*
 * Represents a rule Left->Right over vectors of T and applies it by adding a multiple of Right to
 * a vector, keeping the sum only when it compares greater.
 */
using System;

namespace Analysis_Part
{
   public class  Rule<T> where T : class
    {
        public T lastfactor;
        public Rule()
        {

            // T must expose a public static parameterless Zero method, or this line throws.
            lastfactor = (T)typeof(T).GetMethod("Zero").Invoke(null, null);
        }
        public Rule(Vectoroflmelements<T> left, Vectoroflmelements<T> right)
        {
            Left = left;
            Right = right;
        }
        public static bool operator== (Rule<T> r1, Rule<T> r2)
        {
            if (r1.n() != r2.n()) return false;
            // Dynamic dispatch picks T's own != at run time, comparing Left and Right position by
            // position.
            for(int i=0;i<r1.n();i++)if((dynamic)r1.Left.get(i) != r2.Left.get(i) || (dynamic)r1.Right.get(i) != r2.Right.get(i)) return false;
            return true;
        }
        public static bool operator!=(Rule<T> r1, Rule<T> r2)=>!(r1==r2);
        
        public int n() => Left.n();
        public static Rule<T> Random(int n)
        {
            Rule<T> r = new Rule<T>();
            r.Left= Vectoroflmelements<T>.Random(n);
            // Right is built as Left plus a random vector.
            r.Right= Vectoroflmelements<T>.Random(n)+r.Left;
            return r;
        }
        public Vectoroflmelements<T> Left
        {
            get;set;
        }
        public Vectoroflmelements<T> Right
        {
            get; set;
        }
        public Vectoroflmelements<T> apply(Vectoroflmelements<T> v)
        {
            T factor = v / Left;
            // The factor is stored even when apply ends up returning v unchanged.
            lastfactor = factor;
            Vectoroflmelements<T> result = v + factor * Right;//try to add 'factor' many rules 'Left->Right' to 'v'
            if (result > v) return result;
            return v;
        }
        public override string ToString()
        {
            return Left.ToString() + "->" + Right.ToString();
        }
    }
}
