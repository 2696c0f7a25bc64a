/*
 * Represents fractions as an int numerator mem0 and denominator mem1, and uses them in arithmetic
 * and in LinearCombination. Every constructor turns a zero denominator into 1. Sums, differences,
 * products and quotients of two fractions are reduced by shortFraction, which divides both parts
 * by the greatest common divisor from getGGT. Values are read from text of the form
 * numerator,denominator, and allowedStrings applies the same splitting to reject text that would
 * not convert.
 */
using System;
using System.Collections.Generic;

namespace Analysis_Part
{
    [Serializable]
    public class Rational : Semiring
    {
        private int mem0;//Zähler
        private int mem1;//Nenner
        /// <summary>
        /// Leaves both fields at 0; + and - create it this way and then set mem0 and mem1 directly.
        /// </summary>
        public Rational()
        {
        }
        /// <summary>
        /// Stores s0/s1 as given without reducing; only a zero denominator is changed, to 1.
        /// </summary>
        public Rational(int s0, int s1)
        {
            mem0 = s0;
            mem1 = s1;
            if (mem1 == 0)
            {
                mem1 = 1;
            }
        }
        public Rational(Rational x)
        {
            mem0 = x.mem0;
            mem1 = x.mem1;
            if (mem1 == 0)
            {
                mem1 = 1;
            }
        }

        /// <summary>
        /// The text before the first comma becomes the numerator and the text between the first and
        /// second comma the denominator; later pieces are ignored. For "3,4" the comma at index 1
        /// sets mem0 = 3 and the last character closes "4", giving 3/4. For "5" mem1 stays 0 and
        /// becomes 1, giving 5/1.
        /// </summary>
        public Rational(string str)
        {
            string act = "";
            int count = 0;
            for(int i=0; i < str.Length; i++)
            {
                if (str[i] != ','){ act += str[i]; }
                // A piece closes at a comma or at the last character, which the line above has
                // already appended.
                if(str[i] == ','||i == str.Length-1)
                {
                    if(count == 0) { mem0 = Convert.ToInt32(act); }
                    if (count == 1) { mem1 = Convert.ToInt32(act); }
                    act = "";
                    count++;
                }
            }
            if (mem1 == 0)
            {
                mem1 = 1;
            }
        }

        /// <summary>
        /// Adds directly when the denominators match, otherwise by cross multiplication over their
        /// product, then reduces. For 1/2 + 1/3 the numerator is 1*3 + 1*2 = 5 over 6, giving 5/6.
        /// For 1/4 + 1/4 the sum 2/4 reduces to 1/2.
        /// </summary>
        public static Rational operator +(Rational c1, Rational c2)
        {
            // When either numerator is 0 the other operand comes back as an unreduced copy, so 0/1
            // + 2/4 stays 2/4.
            if(c1.mem0 == 0 && c2.mem0 == 0) { return new Rational(0, 1); }
            if(c1.mem0 == 0 || c2.mem0 == 0)
            {
                if(c1.mem0 == 0) { return new Rational(c2); }
                return new Rational(c1);
            }
            Rational s = new Rational();
            if (c1.mem1 == c2.mem1)
            {
                s = new Rational(c1.mem0 + c2.mem0, c1.mem1);
            }
            else
            {
                s.mem0 = c1.mem0 * c2.mem1 + c2.mem0 * c1.mem1;
                s.mem1 = c1.mem1 * c2.mem1;
            }
            // A zero result is set to 0/1 because shortFraction leaves zero numerators untouched.
            if (s.mem0 == 0) { s = new Rational(0, 1); }
            return shortFraction(s);
        }

        /// <summary>
        /// 2/3 * 3/4 gives 6/12, which is reduced to 1/2.
        /// </summary>
        public static Rational operator *(Rational c1, Rational c2)
        {
            return shortFraction(new Rational(c1.mem0 * c2.mem0, c1.mem1 * c2.mem1));
        }
        /// <summary>
        /// Returns a double, not a fraction: 1/4 * 2.0 gives 0.5.
        /// </summary>
        public static double operator *(Rational c1, double c2)
        {
            return c1.mem0 * c2 / c1.mem1;
        }
        /// <summary>
        /// Scales only the numerator and does not reduce, so 1/2 * 2 gives 2/2.
        /// </summary>
        public static Rational operator *(Rational c1, int c2)
        {
            return new Rational(c1.mem0 * c2, c1.mem1);
        }

        /// <summary>
        /// Two zero numerators are equal whatever their denominators. Otherwise the cross products
        /// are compared, so unreduced values still match: 1/2 == 2/4 because 1*4 and 2*2 are both
        /// 4.
        /// </summary>
        public static bool operator ==(Rational c1, Rational c2)
        {
            if(c1.mem0 == 0 && c2.mem0 == 0){ return true; }
            if (c1.mem0 == 0 || c2.mem0 == 0) { return false; }
            if (c1.mem1 == c2.mem1)
            {
                return c1.mem0 == c2.mem0;
            }
            else
            {
                int a = c1.mem0 * c2.mem1, b = c2.mem0 * c1.mem1;
                return a == b;
            }

        }

        /// <summary>
        /// Mirrors +. A zero left side gives the negated right side, and a zero right side gives a
        /// copy of the left.
        /// </summary>
        public static Rational operator -(Rational c1, Rational c2)
        {
            if (c1.mem0 == 0 && c2.mem0 == 0) { return new Rational(0, 1); }
            if (c1.mem0 == 0 || c2.mem0 == 0)
            {
                if (c1.mem0 == 0) { return new Rational(-c2); }
                return new Rational(c1);
            }
            Rational s = new Rational();
            if (c1.mem1 == c2.mem1)
            {
                s = new Rational(c1.mem0 - c2.mem0, c1.mem1);
            }
            else
            {
                s.mem0 = c1.mem0 * c2.mem1 - c2.mem0 * c1.mem1;
                s.mem1 = c1.mem1 * c2.mem1;
            }
            if (s.mem0 == 0) { s = new Rational(0, 1); }
            return shortFraction(s);
        }

        /// <summary>
        /// Multiplies by the reciprocal of c2, formed by swapping its numerator and denominator.
        /// </summary>
        public static Rational operator /(Rational c1, Rational c2)
        {
            int de = c2.mem0, no = c2.mem1;

            // A negative numerator flips both signs so the reciprocal keeps a positive
            // denominator: dividing by -2/3 multiplies by -3/2.
            if (de < 0)
            {
                no = -no;
                de = -de;
            }
            Rational c3 = new Rational(no, de);
            return c1 * c3;
        }


        public static bool operator !=(Rational c1, Rational c2)
        {
            return !(c1 == c2);
        }
        /// <summary>
        /// Returns a reduced copy and leaves a unchanged, with the larger part passed to getGGT
        /// first. For 12/8 the divisor is 4 and the result is 3/2.
        /// </summary>
        public static Rational shortFraction(Rational a)
        {
            Rational b = new Rational(a);
            if (a.mem0 != 0)
            {
                int mem0 = Math.Abs(a.mem0), mem1 = Math.Abs(a.mem1);
                int c;
                if (mem0 > mem1)
                {
                    c = getGGT(mem0, mem1);
                }
                else
                {
                    c = getGGT(mem1, mem0);
                }
                b.mem0 = b.mem0 / c;
                b.mem1 = b.mem1 / c;
            }
            return b;
        }
        /// <summary>
        /// Recursive Euclid: (a, b) becomes (b, a % b) until b is 0, and the a left over is the
        /// divisor. For (12, 8): (8, 4), then (4, 0), giving 4.
        /// </summary>
        public static int getGGT(int a, int b)
        {
            if (b > 0)
            {
                int r = a % b;
                a = b;
                b = r;
                a = getGGT(a, b);
            }

            return a;
        }
        /// <summary>
        /// Negates only the numerator of a copy.
        /// </summary>
        public static Rational operator -(Rational a)
        {
            Rational y = new Rational(a);
            y.mem0 = -a.mem0;
            return y;
        }
        public static new Rational Zero()
        {
            return new Rational(0, 1);
        }
        public static new Rational One()
        {
            return new Rational(1, 1);
        }

        public override string ToString()
        {
            return mem0.ToString() + "/" + mem1.ToString();
        }

        /// <summary>
        /// Copies and transposes the rows of set so each given vector becomes a column, and copies
        /// vec, so the elimination passes never alter the caller's arrays. Both passes work in
        /// place on setT and bp. The same Permutation P handed to DownwardElimination is afterwards
        /// applied to the result's multiplicands.
        /// </summary>
        public static LinearCombination<Rational> LinearCombination(List<Rational[]> set, Rational[] vec)
        {
            List<Rational[]> setT = Transpose(DeepRowListCopy(set));
            Permutation P = new Permutation();
            Rational[] bp = DeepArrayCopy(vec);
            DownwardElimination(setT, bp, P);
            LinearCombination<Rational> l = UpwardElimination(setT, bp);
            P.ApplyTo(l.Multiplicands);
            return l;
        }

        public static void DivideArray(Rational[] a, Rational b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = a[i] / b;
            }
        }
        public static void MultiplyArray(Rational[] a, Rational b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = a[i] * b;
            }
        }
        /// <summary>
        /// Unlike MultiplyArray, this works on a copy and leaves a unchanged.
        /// </summary>
        public static Rational[] MultiplyCopyArray(Rational[] a, Rational b)
        {
            Rational[] result = CopyArray(a);
            MultiplyArray(result, b);
            return result;
        }
        /// <summary>
        /// Changes a in place; b needs at least as many entries as a.
        /// </summary>
        public static void SubtractArray(Rational[] a, Rational[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = a[i] - b[i];
            }
        }
        public static void AddArray(Rational[] a, Rational[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = a[i] + b[i];
            }
        }

        public static void SubtractArray(Rational[] a, Rational b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = a[i] - b;
            }
        }
        public static void AddArray(Rational[] a, Rational b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = a[i] + b;
            }
        }
        public static List<Rational[]> Transpose(List<Rational[]> a)
        {
            return Semiring.Transpose(a);
        }
        /// <summary>
        /// Builds new objects from the fields, so no element is shared with a.
        /// </summary>
        public static Rational[] CopyArray(Rational[] a)
        {
            Rational[] b = new Rational[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                b[i] = new Rational(a[i].mem0, a[i].mem1);
            }
            return b;
        }
        public static Rational[] DeepArrayCopy(Rational[] a)
        {
            Rational[] returnVector = new Rational[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                returnVector[i] = new Rational(a[i].mem0, a[i].mem1);
            }
            return returnVector;
        }

        /// <summary>
        /// Every row and every entry of the returned list is a new object.
        /// </summary>
        public static List<Rational[]> DeepRowListCopy(List<Rational[]> set)
        {
            List<Rational[]> returnSet = new List<Rational[]>();
            for (int i = 0; i < set.Count; i++)
            {
                Rational[] a = new Rational[set[i].Length];
                for (int j = 0; j < set[i].Length; j++)
                {
                    a[j] = new Rational(set[i][j].mem0, set[i][j].mem1);
                }
                returnSet.Add(a);
            }
            return returnSet;
        }

        public  bool isFieldExt()
        {
            return true;
        }

        /// <summary>
        /// Splits the text like the string constructor and returns false at the first of the two
        /// leading pieces that fails Int32 conversion. Later pieces are not checked. An empty
        /// string passes, and the constructor turns it into 0/1.
        /// </summary>
        public static bool allowedStrings(string str)
        {
            bool r = true;
            string act = "";
            int count = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] != ','){ act += str[i]; }
                if (str[i] == ',' || i == str.Length - 1)
                {
                   try
                    {
                        if (count == 0) { Convert.ToInt32(act); }
                        if (count == 1) { Convert.ToInt32(act);  }
                    }catch(Exception e)
                    {
                        return false;
                    }
                    
                    act = "";
                    count++;
                }
            }               
            return r;
        }
    }
}
