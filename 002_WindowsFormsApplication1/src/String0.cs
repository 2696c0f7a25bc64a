/*
 * Holds a triple of coefficient arrays, two of Rational and one of double, each indexed by
 * power so that every array acts as a polynomial. The allowedStrings method checks rows typed by
 * the user, and the string constructor parses them; it expects three bracketed groups. The other
 * constructors and both operators trim every array with ifZeroCut, so the last entry is nonzero
 * unless only one entry is left. Equality relies on this, because it compares lengths first.
 * Addition pads to the longer operand and multiplication convolves, each component on its own.
 * ToString prints the nonzero terms of the three parts, separated by slashes.
 */
using System;
using System.Collections.Generic;

namespace Analysis_Part
{
    [Serializable]
    public class String0 : Parser
    {
        /// <summary>
        /// First polynomial: entry i is the coefficient of power i, as multiplication places
        /// a[j]*b[k] at index j+k.
        /// </summary>
        private Rational[] mem0;

        /// <summary>
        /// Second polynomial, with double coefficients and the same layout.
        /// </summary>
        private double[] mem1;

        /// <summary>
        /// Third polynomial, with the same layout as mem0.
        /// </summary>
        private Rational[] mem2;

        /// <summary>
        /// Leaves all three arrays null; the operators use it and assign every array before
        /// returning.
        /// </summary>
        public String0()
        {
        }

        /// <summary>
        /// Builds fresh arrays, so later changes to the source's arrays don't reach this instance.
        /// </summary>
        public String0(String0 x)
        {
            this.mem0 = new Rational[x.mem0.Length];
            for (int i = 0; i < x.mem0.Length; i++)
            {
                this.mem0[i] = x.mem0[i];
            }
            // Trimming right after each copy keeps the invariant that the last coefficient is
            // nonzero unless only one is left.
            this.mem0 = String0.ifZeroCut(this.mem0);
            this.mem1 = new double[x.mem1.Length];
            for (int j = 0; j < x.mem1.Length; j++)
            {
                this.mem1[j] = x.mem1[j];
            }
            this.mem1 = String0.ifZeroCut(this.mem1);
            this.mem2 = new Rational[x.mem2.Length];
            for (int k = 0; k < x.mem2.Length; k++)
            {
                this.mem2[k] = x.mem2[k];
            }
            this.mem2 = String0.ifZeroCut(this.mem2);
        }

        /// <summary>
        /// Works like the copy constructor but takes loose arrays; each must be non-null and
        /// non-empty, since ifZeroCut reads its last entry.
        /// </summary>
        public String0(Rational[] a0, double[] a1, Rational[] a2)
        {
            this.mem0 = new Rational[a0.Length];
            for (int i = 0; i < a0.Length; i++)
            {
                this.mem0[i] = a0[i];
            }
            this.mem0 = String0.ifZeroCut(this.mem0);
            this.mem1 = new double[a1.Length];
            for (int j = 0; j < a1.Length; j++)
            {
                this.mem1[j] = a1[j];
            }
            this.mem1 = String0.ifZeroCut(this.mem1);
            this.mem2 = new Rational[a2.Length];
            for (int k = 0; k < a2.Length; k++)
            {
                this.mem2[k] = a2[k];
            }
            this.mem2 = String0.ifZeroCut(this.mem2);
        }

        /// <summary>
        /// Parses a row of three bracketed groups; the first and last character of each group are
        /// dropped, so the brackets from inputSchema must be present.
        /// </summary>
        public String0(string str)
        {
            int[] cutTokens = new int[]
            {
                0,
                1,
                2
            };
            // The three groups come back as array[0] to array[2].
            string[] array = Parser.getSplit(str, cutTokens, 3);
            List<string> tmp = new List<string>();
            // The tokens of the first group are consumed in pairs, each pair joined with a comma
            // into one Rational. For tokens 1,2,3,4 this gives Rational("1,2") and
            // Rational("3,4"), so mem0 gets Count / 2 entries.
            Parser.getArraySplit(array[0].Substring(1, array[0].Length - 2), ref tmp);
            this.mem0 = new Rational[tmp.Count / 2];
            int j = 0;
            for (int i = 0; i < tmp.Count; i++)
            {
                this.mem0[j] = new Rational(tmp[i] + "," + tmp[i + 1]);
                // Skips the second token of the pair just used.
                i++;
                j++;
            }
            // The middle group is split on plain commas, so a single double here can't itself
            // contain a comma.
            string str2 = array[1].Substring(1, array[1].Length - 2);
            string[] tmp2 = str2.Split(new char[]
            {
                ','
            });
            this.mem1 = new double[tmp2.Length];
            for (int k = 0; k < tmp2.Length; k++)
            {
                this.mem1[k] = Convert.ToDouble(tmp2[k]);
            }
            List<string> tmp3 = new List<string>();
            // The third group is parsed in pairs, just like the first.
            Parser.getArraySplit(array[2].Substring(1, array[2].Length - 2), ref tmp3);
            this.mem2 = new Rational[tmp3.Count / 2];
            int l = 0;
            for (int m = 0; m < tmp3.Count; m++)
            {
                this.mem2[l] = new Rational(tmp3[m] + "," + tmp3[m + 1]);
                m++;
                l++;
            }
        }

        /// <summary>
        /// Adds coefficient by coefficient. Each result array gets the length of the longer
        /// operand: it starts as a copy of the longer one, and the shorter one is added into its
        /// low positions. Example for mem1: {1,2} + {3} gives {4,2}.
        /// </summary>
        public static String0 operator +(String0 a, String0 b)
        {
            String0 c = new String0();
            if (a.mem0.Length >= b.mem0.Length)
            {
                c.mem0 = new Rational[a.mem0.Length];
                for (int k = 0; k < c.mem0.Length; k++)
                {
                    c.mem0[k] = Rational.Zero();
                }
                for (int k = 0; k < a.mem0.Length; k++)
                {
                    c.mem0[k] = a.mem0[k];
                }
                for (int k = 0; k < b.mem0.Length; k++)
                {
                    c.mem0[k] = c.mem0[k] + b.mem0[k];
                }
            }
            else
            {
                c.mem0 = new Rational[b.mem0.Length];
                for (int k = 0; k < c.mem0.Length; k++)
                {
                    c.mem0[k] = Rational.Zero();
                }
                for (int k = 0; k < b.mem0.Length; k++)
                {
                    c.mem0[k] = b.mem0[k];
                }
                for (int k = 0; k < a.mem0.Length; k++)
                {
                    c.mem0[k] = c.mem0[k] + a.mem0[k];
                }
            }
            // Cancellation can leave trailing zeros, e.g. {1,2} + {0,-2} gives {1,0}, which is
            // trimmed here to {1}.
            c.mem0 = String0.ifZeroCut(c.mem0);
            if (a.mem1.Length >= b.mem1.Length)
            {
                // No zero fill is needed, because every slot is copied from the longer operand.
                c.mem1 = new double[a.mem1.Length];
                for (int k = 0; k < a.mem1.Length; k++)
                {
                    c.mem1[k] = a.mem1[k];
                }
                for (int k = 0; k < b.mem1.Length; k++)
                {
                    c.mem1[k] = c.mem1[k] + b.mem1[k];
                }
            }
            else
            {
                c.mem1 = new double[b.mem1.Length];
                for (int k = 0; k < b.mem1.Length; k++)
                {
                    c.mem1[k] = b.mem1[k];
                }
                for (int k = 0; k < a.mem1.Length; k++)
                {
                    c.mem1[k] = c.mem1[k] + a.mem1[k];
                }
            }
            c.mem1 = String0.ifZeroCut(c.mem1);
            if (a.mem2.Length >= b.mem2.Length)
            {
                c.mem2 = new Rational[a.mem2.Length];
                for (int k = 0; k < c.mem2.Length; k++)
                {
                    c.mem2[k] = Rational.Zero();
                }
                for (int k = 0; k < a.mem2.Length; k++)
                {
                    c.mem2[k] = a.mem2[k];
                }
                for (int k = 0; k < b.mem2.Length; k++)
                {
                    c.mem2[k] = c.mem2[k] + b.mem2[k];
                }
            }
            else
            {
                c.mem2 = new Rational[b.mem2.Length];
                for (int k = 0; k < c.mem2.Length; k++)
                {
                    c.mem2[k] = Rational.Zero();
                }
                for (int k = 0; k < b.mem2.Length; k++)
                {
                    c.mem2[k] = b.mem2[k];
                }
                for (int k = 0; k < a.mem2.Length; k++)
                {
                    c.mem2[k] = c.mem2[k] + a.mem2[k];
                }
            }
            c.mem2 = String0.ifZeroCut(c.mem2);
            return c;
        }

        /// <summary>
        /// Multiplies each component as polynomials: every pair a[j], b[k] adds its product into
        /// index j+k. Example for mem1: {1,1} * {1,1} gives {1,2,1}.
        /// </summary>
        public static String0 operator *(String0 a, String0 b)
        {
            String0 c = new String0();
            // The highest index written is (a.Length-1)+(b.Length-1), one below the array's
            // length, so the top slot stays zero and ifZeroCut removes it.
            c.mem0 = new Rational[a.mem0.Length + b.mem0.Length];
            for (int i = 0; i < c.mem0.Length; i++)
            {
                c.mem0[i] = Rational.Zero();
            }
            for (int j = 0; j < a.mem0.Length; j++)
            {
                for (int k = 0; k < b.mem0.Length; k++)
                {
                    c.mem0[k + j] = c.mem0[k + j] + a.mem0[j] * b.mem0[k];
                }
            }
            c.mem0 = String0.ifZeroCut(c.mem0);
            // New double arrays start at 0.0, so this component needs no explicit zero fill before
            // accumulating.
            c.mem1 = new double[a.mem1.Length + b.mem1.Length];
            for (int l = 0; l < a.mem1.Length; l++)
            {
                for (int m = 0; m < b.mem1.Length; m++)
                {
                    c.mem1[m + l] = c.mem1[m + l] + a.mem1[l] * b.mem1[m];
                }
            }
            c.mem1 = String0.ifZeroCut(c.mem1);
            c.mem2 = new Rational[a.mem2.Length + b.mem2.Length];
            for (int n = 0; n < c.mem2.Length; n++)
            {
                c.mem2[n] = Rational.Zero();
            }
            for (int n = 0; n < a.mem2.Length; n++)
            {
                for (int m = 0; m < b.mem2.Length; m++)
                {
                    c.mem2[m + n] = c.mem2[m + n] + a.mem2[n] * b.mem2[m];
                }
            }
            c.mem2 = String0.ifZeroCut(c.mem2);
            return c;
        }

        /// <summary>
        /// True only when all three components match in length and entry by entry. This depends on
        /// both sides being trimmed, since {1,0} and {1} differ in length.
        /// </summary>
        public static bool operator ==(String0 a, String0 b)
        {
            bool flag = String0.equals(a.mem0, b.mem0);
            bool flag2 = String0.equals(a.mem1, b.mem1);
            bool flag3 = String0.equals(a.mem2, b.mem2);
            return flag && (flag2 && flag3);
        }

        /// <summary>
        /// The constant polynomial 0 in every component, with one zero coefficient each.
        /// </summary>
        public static String0 Zero()
        {
            return new String0(new Rational[]
            {
                Rational.Zero()
            }, new double[]
            {
                0.0
            }, new Rational[]
            {
                Rational.Zero()
            });
        }

        /// <summary>
        /// The constant polynomial 1 in every component, which multiplication leaves unchanged.
        /// </summary>
        public static String0 One()
        {
            return new String0(new Rational[]
            {
                Rational.One()
            }, new double[]
            {
                1.0
            }, new Rational[]
            {
                Rational.One()
            });
        }

        /// <summary>
        /// Text shown to the user that describes the expected row format.
        /// </summary>
        public static string inputSchema()
        {
            return "[Rational[]:Int32,Int32],[Double[]:],[Rational[]:Int32,Int32] next...\nPress Enter for next row";
        }

        public static bool operator !=(String0 a, String0 b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Prints each component as index:value for its nonzero coefficients, separated by commas,
        /// and joins the three parts with slashes. Example: mem1 {0,2.5,0,1} prints as 1:2.5,3:1,
        /// and Zero() prints as //.
        /// </summary>
        public override string ToString()
        {
            string tmp = "";
            for (int i = 0; i < this.mem0.Length; i++)
            {
                // No comma follows the last index; in a trimmed array the last entry is nonzero,
                // so the list ends on a term.
                if (i != this.mem0.Length - 1 && this.mem0[i] != Rational.Zero())
                {
                    // Commas inside a value are turned into dots, so the only commas left in a
                    // part separate terms.
                    tmp = tmp + i + ":" + this.mem0[i].ToString().Replace(',', '.') + ",";
                }
                else if (this.mem0[i] != Rational.Zero())
                {
                    tmp = tmp + i + ":" + this.mem0[i].ToString().Replace(',', '.');
                }
            }
            string tmp2 = "";
            for (int j = 0; j < this.mem1.Length; j++)
            {
                if (j != this.mem1.Length - 1 && this.mem1[j] != 0.0)
                {
                    tmp2 = tmp2 + j + ":" + this.mem1[j].ToString().Replace(',', '.') + ",";
                }
                else if (this.mem1[j] != 0.0)
                {
                    tmp2 = tmp2 + j + ":" + this.mem1[j].ToString().Replace(',', '.');
                }
            }
            string tmp3 = "";
            for (int k = 0; k < this.mem2.Length; k++)
            {
                if (k != this.mem2.Length - 1 && this.mem2[k] != Rational.Zero())
                {
                    tmp3 = tmp3 + k + ":" + this.mem2[k].ToString().Replace(',', '.') + ",";
                }
                else if (this.mem2[k] != Rational.Zero())
                {
                    tmp3 = tmp3 + k + ":" + this.mem2[k].ToString().Replace(',', '.');
                }
            }
            return string.Concat(new string[]
            {
                tmp,
                "/",
                tmp2,
                "/",
                tmp3
            });
        }

        /// <summary>
        /// Removes trailing zero coefficients by recursing on a copy one entry shorter, but always
        /// keeps at least one entry. Example: {1,2,0,0} gives {1,2} and {0,0} gives {0}. If nothing
        /// is trimmed, the same array is returned. The array must not be empty, since its last
        /// entry is read.
        /// </summary>
        public static Rational[] ifZeroCut(Rational[] polynom)
        {
            if (polynom.Length == 1)
            {
                return polynom;
            }
            if (polynom[polynom.Length - 1] != Rational.Zero())
            {
                return polynom;
            }
            Rational[] tmp = new Rational[polynom.Length - 1];
            for (int i = 0; i < polynom.Length - 1; i++)
            {
                tmp[i] = polynom[i];
            }
            return String0.ifZeroCut(tmp);
        }

        /// <summary>
        /// Exact comparison: false on different lengths, otherwise element by element with
        /// Rational's != operator.
        /// </summary>
        public static bool equals(Rational[] poly1, Rational[] poly2)
        {
            if (poly1.Length != poly2.Length)
            {
                return false;
            }
            for (int i = 0; i < poly1.Length; i++)
            {
                if (poly1[i] != poly2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Double version of ifZeroCut; only an exact 0.0 counts as zero, so a tiny leftover from
        /// rounding stays.
        /// </summary>
        public static double[] ifZeroCut(double[] polynom)
        {
            if (polynom.Length == 1)
            {
                return polynom;
            }
            if (polynom[polynom.Length - 1] != 0.0)
            {
                return polynom;
            }
            double[] tmp = new double[polynom.Length - 1];
            for (int i = 0; i < polynom.Length - 1; i++)
            {
                tmp[i] = polynom[i];
            }
            return String0.ifZeroCut(tmp);
        }

        /// <summary>
        /// Compares doubles exactly, so values that differ only by rounding count as unequal.
        /// </summary>
        public static bool equals(double[] poly1, double[] poly2)
        {
            if (poly1.Length != poly2.Length)
            {
                return false;
            }
            for (int i = 0; i < poly1.Length; i++)
            {
                if (poly1[i] != poly2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the same steps as the string constructor and returns false as soon as a pair or a
        /// number fails to parse.
        /// </summary>
        public static bool allowedStrings(string str)
        {
            bool flag = true;
            int[] cutTokens = new int[]
            {
                0,
                1,
                2
            };
            string[] array = Parser.getSplit(str, cutTokens, 3);
            List<string> tmp = new List<string>();
            // Substring runs outside any try, so a group shorter than two characters throws to the
            // caller instead of returning false.
            Parser.getArraySplit(array[0].Substring(1, array[0].Length - 2), ref tmp);
            for (int i = 0; i < tmp.Count; i++)
            {
                try
                {
                    // The index tmp[i + 1] is read inside the try, so an odd token count, which
                    // makes it out of range, also returns false.
                    Rational.allowedStrings(tmp[i] + "," + tmp[i + 1]);
                }
                catch (Exception)
                {
                    return false;
                }
                i++;
            }
            string str2 = array[1].Substring(1, array[1].Length - 2);
            string[] tmp2 = str2.Split(new char[]
            {
                ','
            });
            for (int j = 0; j < tmp2.Length; j++)
            {
                try
                {
                    // Only a thrown exception matters here; the parsed value is thrown away.
                    Convert.ToDouble(tmp2[j]);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            List<string> tmp3 = new List<string>();
            Parser.getArraySplit(array[2].Substring(1, array[2].Length - 2), ref tmp3);
            for (int k = 0; k < tmp3.Count; k++)
            {
                try
                {
                    Rational.allowedStrings(tmp3[k] + "," + tmp3[k + 1]);
                }
                catch (Exception)
                {
                    return false;
                }
                k++;
            }
            return flag;
        }
    }
}
