/*
 * Three coefficient types for linear equations: a four-element diamond lattice, the integers
 * extended by ±∞ as a chain, and the unit interval under max and product, stored as a fixed-point
 * uint. Each type offers the order comparisons, + as the larger value (the join in the diamond), a
 * * operator, a / residual, and One and Zero as top and bottom. Each also offers parsing from
 * text, allowedStrings and inputSchema for input, and ToString. LinearCombination builds the
 * greatest coefficient for each row of set as the meet of residuals, then recomputes vec with
 * Matrix<T>.multiplyVectors to decide CombinationExists. LinearCombinationOld only looks for a row
 * equal to vec.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Analysis_Part
{
    /// <summary>
    /// Diamond lattice: bot lies below a and b, which are incomparable, and both lie below top.
    /// </summary>
    [Serializable]
    class LatticeRaute
    {
        public enum Elements { bot, a, b, top }

        /// <summary>
        /// Stays bot, the enum's first value, after the parameterless constructor or an
        /// unrecognised string.
        /// </summary>
        private Elements z;

        public LatticeRaute() { }
        public LatticeRaute(LatticeRaute x) { z = x.z; }
        public LatticeRaute(Elements x) { z = x; }

        /// <summary>
        /// Reads the same tokens ToString writes. Any other string leaves z at bot.
        /// </summary>
        public LatticeRaute(string x)
        {
            if (x == "0") z = Elements.bot;
            if (x == "1") z = Elements.top;
            if (x == "a") z = Elements.a;
            if (x == "b") z = Elements.b;
        }

        /// <summary>
        /// Top is above everything and bot below everything, so a and b compare only to themselves.
        /// For example, a &gt;= b and b &gt;= a are both false.
        /// </summary>
        public static bool operator >=(LatticeRaute c1, LatticeRaute c2)
        {
            return (c1.z == Elements.top || c2.z == Elements.bot) || c1.z == c2.z;
        }

        public static bool operator <=(LatticeRaute c1, LatticeRaute c2)
        {
            return (c2.z == Elements.top || c1.z == Elements.bot) || c1.z == c2.z;
        }

        /// <summary>
        /// Strictness comes from the overloaded !=, which compares z only.
        /// </summary>
        public static bool operator >(LatticeRaute c1, LatticeRaute c2)
        {
            return c1 >= c2 && c1 != c2;
        }

        public static bool operator <(LatticeRaute c1, LatticeRaute c2)
        {
            return c1 <= c2 && c1 != c2;
        }

        /// <summary>
        /// For a comparable pair this returns the larger value. The only incomparable pair is a and
        /// b, so a + b = top.
        /// </summary>
        public static LatticeRaute operator +(LatticeRaute c1, LatticeRaute c2)
        {
            return new LatticeRaute(c1 >= c2 ? c1 : (c2 >= c1 ? c2 : new LatticeRaute(Elements.top)));
        }

        /// <summary>
        /// Meet: the smaller of a comparable pair, and a * b = bot.
        /// </summary>
        public static LatticeRaute operator *(LatticeRaute c1, LatticeRaute c2)
        {
            return new LatticeRaute(c1 >= c2 ? c2 : (c2 >= c1 ? c1 : new LatticeRaute(Elements.bot)));
        }

        /// <summary>
        /// Gives the largest x with x * c2 &lt;= c1, checked over all 16 pairs. Any c2 &lt;= c1
        /// gives top, and x / top = x. Also a / b = a, while bot / a = b and bot / b = a, because
        /// those pairs meet to bot.
        /// </summary>
        public static LatticeRaute operator /(LatticeRaute c1, LatticeRaute c2)
        {
            LatticeRaute a = c1;
            LatticeRaute b = c2;

            // The next test excludes bot so that bot / a and bot / b fall through to the branches
            // that swap a and b.
            if (b <= a) return One();
            else
            if (b >= a && a != new LatticeRaute(Elements.bot)) return a;
            else
            if (a == new LatticeRaute(Elements.a) || a == new LatticeRaute(Elements.b)) return a;
            else
            if (b == new LatticeRaute(Elements.a)) return new LatticeRaute(Elements.b);
            else
            if (b == new LatticeRaute(Elements.b)) return new LatticeRaute(Elements.a);
            else return a;
        }

        public static bool operator !=(LatticeRaute c1, LatticeRaute c2)
        {
            return c1.z != c2.z;
        }

        public static bool operator ==(LatticeRaute c1, LatticeRaute c2)
        {
            return c1.z == c2.z;
        }

        /// <summary>
        /// Writes the tokens the string constructor reads, so a value parses back to itself.
        /// </summary>
        public override string ToString()
        {
            if (z == Elements.a) return "a";
            else if (z == Elements.b) return "b";
            else if (z == Elements.bot) return "0";
            else return "1";
        }

        public static LatticeRaute One()
        {
            return new LatticeRaute(Elements.top);
        }

        public static LatticeRaute Zero()
        {
            return new LatticeRaute(Elements.bot);
        }

        /// <summary>
        /// Detects only a vec equal to a whole row of set. That row gets One and every other row
        /// gets Zero; with no matching row, all are Zero and CombinationExists stays false.
        /// </summary>
        public static LinearCombination<LatticeRaute> LinearCombinationOld(List<LatticeRaute[]> set, LatticeRaute[] vec)
        {
            LinearCombination<LatticeRaute> y;
            y.CombinationExists = false;
            y.Multiplicands = new LatticeRaute[set.Count()];
            for (int j = 0; j < set.Count(); j++)
            {
                y.Multiplicands[j] = Zero();
                // After the first match no further row is tested, so with duplicate rows only the
                // earliest gets One.
                if (!y.CombinationExists)
                    if (equals(set[j], vec)) { y.Multiplicands[j] = One(); y.CombinationExists = true; }
            }
            return y;
        }

        /// <summary>
        /// Each row must hold at least vec.Count() entries. For example, row [top, a] with vec [a,
        /// b] gives multiplicand top * (a / top) = a, then a * (b / a) = a * b = bot.
        /// </summary>
        public static LinearCombination<LatticeRaute> LinearCombination(List<LatticeRaute[]> set, LatticeRaute[] vec)
        {
            LinearCombination<LatticeRaute> y;
            y.CombinationExists = true;
            y.Multiplicands = new LatticeRaute[set.Count()];
            for (int j = 0; j < y.Multiplicands.Count(); j++)
            {
                y.Multiplicands[j] = One();
                // When set[j][i] <= vec[i], the residual is One and would not change the
                // multiplicand, so that column is skipped.
                for (int i = 0; i < vec.Count(); i++)
                    if (!(set[j][i] <= vec[i]))
                        y.Multiplicands[j] *= vec[i] / set[j][i];
            }
            // CombinationExists is cleared if any component that multiplyVectors gives for column
            // i and the multiplicands differs from vec[i].
            for (int i = 0; i < vec.Count(); i++)
                if (vec[i] != Matrix<LatticeRaute>.multiplyVectors(Matrix<LatticeRaute>.getColumn(set, i), y.Multiplicands))
                    y.CombinationExists = false;
            return y;
        }

        /// <summary>
        /// Compares element-wise with the overloaded !=. Arrays of different lengths are unequal.
        /// </summary>
        private static bool equals(LatticeRaute[] a, LatticeRaute[] b)
        {
            if (b.Length != a.Length) return false;
            else
            {
                for (int i = 0; i < a.Length; i++)
                    if (a[i] != b[i]) return false;
                return true;
            }
        }

        /// <summary>
        /// This is an instance method here, unlike the static versions in the other types.
        /// Elements.a.ToString() yields the enum name "a", so exactly the four tokens are accepted.
        /// </summary>
        public bool allowedStrings(string s)
        {
            if (s == "0") return true;
            if (s == "1") return true;
            if (s == Elements.a.ToString()) return true;
            if (s == Elements.b.ToString()) return true;
            return false;
        }

        /// <summary>
        /// Elements are separated by spaces, and Enter starts the next row.
        /// </summary>
        public static string inputSchema()
        {
            return "element emptyspace next element...\nPress Enter for next row";
        }
    }

    /// <summary>
    /// A chain of ints in which int.MaxValue acts as +∞ (One) and int.MinValue as -∞ (Zero). Here +
    /// is max and * is min.
    /// </summary>
    [Serializable]
    public class LatticeZ
    {
        private int z;

        public LatticeZ() { }
        public LatticeZ(LatticeZ x) { z = x.z; }
        
        /// <summary>
        /// Convert.ToInt32 throws on text that is not an int. A parsed 2147483647 is the same value
        /// as "+".
        /// </summary>
        public LatticeZ(string x)
        {
            if (x == "+" || x == "-")
            {
                if (x == "+") z = int.MaxValue;
                else z = int.MinValue;
            }
            else { z = Convert.ToInt32(x); }
        }

        public LatticeZ(int x) { z = x; }

        public static bool operator >=(LatticeZ c1, LatticeZ c2)
        {
            return c1.z >= c2.z;
        }

        public static bool operator <=(LatticeZ c1, LatticeZ c2)
        {
            return c1.z <= c2.z;
        }

        public static bool operator >(LatticeZ c1, LatticeZ c2)
        {
            return c1.z > c2.z;
        }

        public static bool operator <(LatticeZ c1, LatticeZ c2)
        {
            return c1.z < c2.z;
        }

        public static LatticeZ operator +(LatticeZ c1, LatticeZ c2)
        {
            return new LatticeZ(c1 >= c2 ? c1 : c2);
        }

        public static LatticeZ operator *(LatticeZ c1, LatticeZ c2)
        {
            return new LatticeZ(c1 >= c2 ? c2 : c1);
        }

        /// <summary>
        /// Residual in a chain: +∞ if c2 &lt;= c1, else c1. For example, 5 / 3 = +∞ and 3 / 5 = 3.
        /// </summary>
        public static LatticeZ operator /(LatticeZ c1, LatticeZ c2)
        {
            LatticeZ a = c1;
            LatticeZ b = c2;

            if (b <= a) return One();
            else return a;
        }

        public static bool operator !=(LatticeZ c1, LatticeZ c2)
        {
            return c1.z != c2.z;
        }

        public static bool operator ==(LatticeZ c1, LatticeZ c2)
        {
            return c1.z == c2.z;
        }

        public override string ToString()
        {
            // The extreme values print as infinity symbols; every other value prints as its plain
            // number.
            if (z == int.MinValue) return "-∞";
            else if (z == int.MaxValue) return "+∞";
            else { return z.ToString(); }
        }

        public static LatticeZ One()
        {
            return new LatticeZ(int.MaxValue);
        }

        public static LatticeZ Zero()
        {
            return new LatticeZ(int.MinValue);
        }

        /// <summary>
        /// For example, row [5, 2] with vec [3, 7] gives min(+∞, 3 / 5) = 3 at column 0, and column
        /// 1 is skipped because 2 &lt;= 7.
        /// </summary>
        public static LinearCombination<LatticeZ> LinearCombination(List<LatticeZ[]> set, LatticeZ[] vec)
        {
            LinearCombination<LatticeZ> y;
            y.CombinationExists = true;
            y.Multiplicands = new LatticeZ[set.Count()];
            for (int j = 0; j < y.Multiplicands.Count(); j++)
            {
                y.Multiplicands[j] = One();
                for (int i = 0; i < vec.Count(); i++)
                    if (!(set[j][i] <= vec[i]))
                        y.Multiplicands[j] *= vec[i] / set[j][i];
            }

            for (int i = 0; i < vec.Count(); i++)
                if (vec[i] != Matrix<LatticeZ>.multiplyVectors(Matrix<LatticeZ>.getColumn(set, i), y.Multiplicands))
                    y.CombinationExists = false;

            return y;
        }


        /// <summary>
        /// Same exact-row search as in LatticeRaute, with Zero as -∞ and One as +∞.
        /// </summary>
        public static LinearCombination<LatticeZ> LinearCombinationOld(List<LatticeZ[]> set, LatticeZ[] vec)
        {
            LinearCombination<LatticeZ> y;
            y.CombinationExists = false;
            y.Multiplicands = new LatticeZ[set.Count()];
            for (int j = 0; j < set.Count(); j++)
            {
                y.Multiplicands[j] = Zero();
                if (!y.CombinationExists)
                    if (equals(set[j], vec)) { y.Multiplicands[j] = One(); y.CombinationExists = true; }
            }
            return y;
        }

        // check equals based on component-wise equality, not object equals as in .NET object.
        private static bool equals(LatticeZ[] a, LatticeZ[] b)
        {
            if (b.Length != a.Length) return false;
            else
            {
                for (int i = 0; i < a.Length; i++)
                    if (a[i] != b[i]) return false;
                return true;
            }
        }

        /// <summary>
        /// Accepts what the string constructor can read without throwing.
        /// </summary>
        public static bool allowedStrings(string s)
        {
            if (s == "-" || s == "+")
                return true;
            try
            {
                Convert.ToInt32(s);
                return true;
            }
            catch (Exception) { return false; }
        }

        public static string inputSchema()
        {
            return "int emptyspace next int...\nPress Enter for next row";
        }
    }

    /// <summary>
    /// The value is z / maxvalue in [0, 1]. Here + is max, * is the product, infimum is min and /
    /// is the residual of the product.
    /// </summary>
    [Serializable]
    class LMonoidMaxTimes
    {
        private uint z;
        private static Random random = new Random();
        /// <summary>
        /// The fixed-point scale, which is also the z of One.
        /// </summary>
        private const uint maxvalue = 1000000000;

        public LMonoidMaxTimes() { }
        public LMonoidMaxTimes(LMonoidMaxTimes x) { z = x.z; }
        public LMonoidMaxTimes(string x) 
        {
            // The decimal value that ToString writes and allowedStrings accepts, scaled to z and
            // clamped as the double constructor clamps. For example "1" gives One, "0.5" gives
            // z = 500000000 and "0.000000025" gives z = 25.
            double scaled = Math.Round(Convert.ToDouble(x) * maxvalue);
            z = scaled > maxvalue ? maxvalue : scaled < 0 ? 0 : (uint)scaled;
        }
        /// <summary>
        /// Values above the scale are clamped to One.
        /// </summary>
        public LMonoidMaxTimes(uint x) { z = x; if (z > maxvalue) z = maxvalue; }

        /// <summary>
        /// Next excludes its upper bound, so z falls in 0..999999999 and is never One.
        /// </summary>
        public static LMonoidMaxTimes Random()
        {
            return new LMonoidMaxTimes((uint)(random.Next(0, 1000000000)));
        }

        /// <summary>
        /// The cast truncates, unlike the rounding string constructor. For x outside [0, 1], the
        /// clamps below overwrite the cast result.
        /// </summary>
        public LMonoidMaxTimes(double x) { z = (uint)(x * 1000000000.0); 
            if (x > 1) z = maxvalue;
            if (x < 0) z = 0;
        }

        public static bool operator >=(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            return c1.z >= c2.z ;
        }

        public static bool operator <=(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            return c1.z <= c2.z;
        }

        public static bool operator >(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            return c1.z > c2.z;
        }

        public static bool operator <(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            return c1.z < c2.z;
        }

        public static LMonoidMaxTimes operator +(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            return new LMonoidMaxTimes(c1 >= c2 ? c1 : c2);
        }

        public static LMonoidMaxTimes operator *(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            // Both factors are at most 1e9, so the product is at most 1e18 and fits a ulong. For
            // example, 0.5 * 0.5 gives 5e8 * 5e8 / 1e9 = 2.5e8, which is 0.25.
            ulong prod = (ulong)c1.z * (ulong)c2.z;
            return new LMonoidMaxTimes((uint)(prod / One().z));
        }

        /// <summary>
        /// The meet for this order. LinearCombination needs it because * here is the product, not
        /// min.
        /// </summary>
        public static LMonoidMaxTimes infimum(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            return new LMonoidMaxTimes(c1 >= c2 ? c2 : c1);
        }

        public static LMonoidMaxTimes operator /(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            if (c2 <= c1) return One();

            // This point is reached only when c1.z < c2.z, so the truncated quotient is below 1e9
            // and fits a uint. For example, 0.3 / 0.6 gives 3e8 * 1e9 / 6e8 = 5e8, which is 0.5.
            ulong scaledone = ((ulong)One().z) * ((ulong)(c1.z));
            ulong quotient = scaledone / c2.z;
            return new LMonoidMaxTimes((uint)quotient);
        }

        public static bool operator !=(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            return c1.z != c2.z;
        }

        public static bool operator ==(LMonoidMaxTimes c1, LMonoidMaxTimes c2)
        {
            return c1.z == c2.z;
        }

        /// <summary>
        /// Writes the decimal form the string constructor reads, keeping trailing zeros. For
        /// example, z = 500000000 gives "0.500000000".
        /// </summary>
        public override string ToString()
        {
            if (this == One()) return "1";
            if (z == 0U) return "0";
            // The number of zeros between "0." and the digits of z is 9 minus the digit count. For
            // example, z = 25 gives 7 zeros, so "0.000000025".
            int offset = One().z.ToString().Length - z.ToString().Length - 1;
            string prefixzeroes = "0.";
            for (int i = 0; i < offset; i++) prefixzeroes += "0";
            prefixzeroes += z.ToString();
            return prefixzeroes;

        }

        public static LMonoidMaxTimes One()
        {
            return new LMonoidMaxTimes(maxvalue);
        }

        public static LMonoidMaxTimes Zero()
        {
            return new LMonoidMaxTimes(0U);
        }

        /// <summary>
        /// For example, row [0.5] with vec [0.25] gives min(1, 0.25 / 0.5) = 0.5, and 0.5 * 0.5
        /// returns 0.25, so the combination exists.
        /// </summary>
        public static LinearCombination<LMonoidMaxTimes> LinearCombination(List<LMonoidMaxTimes[]> set, LMonoidMaxTimes[] vec)
        {
            LinearCombination<LMonoidMaxTimes> y;
            y.CombinationExists = true;
            y.Multiplicands = new LMonoidMaxTimes[set.Count()];

            // for each row of the relation x2 (aka set), find out what the max
            // factor on that row would be in solving the linear equation,
            // via weakest solution.
            for (int j = 0; j < y.Multiplicands.Count(); j++)
            {
                y.Multiplicands[j] = One();
                for (int i = 0; i < vec.Count(); i++)
                    if (!(set[j][i] <= vec[i]))
                        y.Multiplicands[j] = infimum(y.Multiplicands[j],
                                                     vec[i] / set[j][i]);
            }

            // for each column of the relation,
            // if x1 does not work, then there was no way to solve the equation
            // with this as the relation
            for (int i = 0; i < vec.Count(); i++)
                if (vec[i] != Matrix<LMonoidMaxTimes>.multiplyVectors(Matrix<LMonoidMaxTimes>.getColumn(set, i), y.Multiplicands))
                    y.CombinationExists = false;

            return y;
        }


        /// <summary>
        /// Same exact-row search as in the other types, with Zero as 0 and One as 1.
        /// </summary>
        public static LinearCombination<LMonoidMaxTimes> LinearCombinationOld(List<LMonoidMaxTimes[]> set, LMonoidMaxTimes[] vec)
        {
            LinearCombination<LMonoidMaxTimes> y;
            y.CombinationExists = false;
            y.Multiplicands = new LMonoidMaxTimes[set.Count()];
            for (int j = 0; j < set.Count(); j++)
            {
                y.Multiplicands[j] = Zero();
                if (!y.CombinationExists)
                    if (equals(set[j], vec)) { y.Multiplicands[j] = One(); y.CombinationExists = true; }
            }
            return y;
        }

        // check equals based on component-wise equality, not object equals as in .NET object.
        private static bool equals(LMonoidMaxTimes[] a, LMonoidMaxTimes[] b)
        {
            if (b.Length != a.Length) return false;
            else
            {
                for (int i = 0; i < a.Length; i++)
                    if (a[i] != b[i]) return false;
                return true;
            }
        }

        public static bool allowedStrings(string s)
        {
            System.Console.WriteLine(s);
            try
            {
                Convert.ToDouble(s);
                return true;
            }
            catch (Exception) { return false; }
        }

        public static string inputSchema()
        {
            // Values are separated by spaces, and Enter starts the next row.
            return "uint emptyspace next uint...\nPress Enter for next row";
        }
    }
}
