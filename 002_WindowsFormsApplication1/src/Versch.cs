/*
 * Combines a DP2, a Rational and a residue modulo 7 into one value; addition, multiplication,
 * equality and linear combinations work part by part. The DP2 operations set the shared static
 * Modulo.modulo to 9. So each method runs the DP2 part first and only then sets the modulus to 7
 * for the Modulo part; swapping that order would compute the residue under 9. Rows are six
 * integers, sent three to the DP2, two to the Rational and one to the residue.
 */
using System;
using System.Collections.Generic;

namespace Analysis_Part
{
    [Serializable]
    public class Versch : Parser
    {
        /// <summary>
        /// Nested DP2; its own methods take care of modulus 9.
        /// </summary>
        private DP2 mem0;

        private Rational mem1;

        /// <summary>
        /// Residue part, built and combined under modulus 7.
        /// </summary>
        private Modulo mem2;

        public Versch()
        {
        }

        public Versch(DP2 a0, Rational a1, Modulo a2)
        {
            this.mem0 = new DP2(a0);
            this.mem1 = new Rational(a1);
            this.mem2 = new Modulo(a2);
        }

        public Versch(Versch x)
        {
            this.mem0 = new DP2(x.mem0);
            this.mem1 = new Rational(x.mem1);
            this.mem2 = new Modulo(x.mem2);
        }

        /// <summary>
        /// Example: "4,1,2,3,5,6" gives DP2("4,1,2"), Rational("3,5") and Modulo("6") modulo 7.
        /// </summary>
        public Versch(string str)
        {
            int[] array = new int[0];
            string[] array2 = Parser.getSplit(str, array, 6);
            this.mem0 = new DP2(string.Concat(new string[]
            {
                array2[0],
                ",",
                array2[1],
                ",",
                array2[2]
            }));
            this.mem1 = new Rational(array2[3] + "," + array2[4]);
            // Must come after the DP2 is built, because building it leaves the modulus at 9.
            Modulo.modulo = 7;
            this.mem2 = new Modulo(array2[5]);
        }

        public static string inputSchema()
        {
            return "Int32,Int32,Int32,Int32,Int32,Int32 next...\nPress Enter for next row";
        }

        public static Versch operator +(Versch a, Versch b)
        {
            DP2 tmp = a.mem0 + b.mem0;
            Rational tmp2 = a.mem1 + b.mem1;
            // Set again because the DP2 addition just above set the modulus to 9.
            Modulo.modulo = 7;
            Modulo tmp3 = a.mem2 + b.mem2;
            return new Versch(tmp, tmp2, tmp3);
        }

        public static Versch operator *(Versch a, Versch b)
        {
            DP2 tmp = a.mem0 * b.mem0;
            Rational tmp2 = a.mem1 * b.mem1;
            // Same reset as in addition, after the DP2 product set 9.
            Modulo.modulo = 7;
            Modulo tmp3 = a.mem2 * b.mem2;
            return new Versch(tmp, tmp2, tmp3);
        }

        public static bool operator ==(Versch a, Versch b)
        {
            bool flag = a.mem0 == b.mem0;
            bool flag2 = a.mem1 == b.mem1;
            // The DP2 comparison set the modulus to 9; the residues are compared under 7.
            Modulo.modulo = 7;
            bool flag3 = a.mem2 == b.mem2;
            return flag && (flag2 && flag3);
        }

        public static bool operator !=(Versch a, Versch b)
        {
            return !(a == b);
        }

        public static Versch One()
        {
            DP2 tmp = DP2.One();
            Rational tmp2 = Rational.One();
            // DP2.One set the modulus to 9, so it is set to 7 before the residue's one is built.
            Modulo.modulo = 7;
            Modulo tmp3 = Modulo.One();
            return new Versch(tmp, tmp2, tmp3);
        }

        public static Versch Zero()
        {
            DP2 tmp = DP2.Zero();
            Rational tmp2 = Rational.Zero();
            Modulo.modulo = 7;
            Modulo tmp3 = Modulo.Zero();
            return new Versch(tmp, tmp2, tmp3);
        }

        public override string ToString()
        {
            string tmp = "";
            string str = this.mem0.ToString();
            string str2 = this.mem1.ToString();
            // DP2.ToString sets 9, so 7 is set again before the residue is printed.
            Modulo.modulo = 7;
            string str3 = this.mem2.ToString();
            string tmp2 = tmp;
            tmp = string.Concat(new string[]
            {
                tmp2,
                str,
                ",",
                str2,
                ",",
                str3
            });
            return tmp;
        }

        /// <summary>
        /// Splits each vector of triples into three vectors and solves the DP2, Rational and
        /// residue systems separately, then joins the multiplicands index by index. All three must
        /// succeed; otherwise Multiplicands holds set.Count null entries.
        /// </summary>
        public static LinearCombination<Versch> LinearCombination(List<Versch[]> set, Versch[] vec)
        {
            LinearCombination<Versch> return_ = default(LinearCombination<Versch>);
            return_.CombinationExists = true;
            return_.Multiplicands = new Versch[set.Count];
            DP2[] tmp_DP2_vec = new DP2[vec.Length];
            List<DP2[]> tmp_DP2_set = new List<DP2[]>();
            Rational[] tmp_testrational_vec = new Rational[vec.Length];
            List<Rational[]> tmp_testrational_set = new List<Rational[]>();
            Modulo[] tmp_modulo_vec = new Modulo[vec.Length];
            List<Modulo[]> tmp_modulo_set = new List<Modulo[]>();
            for (int i = 0; i < vec.Length; i++)
            {
                tmp_DP2_vec[i] = vec[i].mem0;
                tmp_testrational_vec[i] = vec[i].mem1;
                tmp_modulo_vec[i] = vec[i].mem2;
            }
            for (int j = 0; j < set.Count; j++)
            {
                // Every vector in set is taken to have set[0].Length entries.
                DP2[] tmp_DP2vec = new DP2[set[0].Length];
                Rational[] tmp_testrationalvec = new Rational[set[0].Length];
                Modulo[] tmp_modulovec = new Modulo[set[0].Length];
                for (int k = 0; k < set[0].Length; k++)
                {
                    tmp_DP2vec[k] = set[j][k].mem0;
                    tmp_testrationalvec[k] = set[j][k].mem1;
                    tmp_modulovec[k] = set[j][k].mem2;
                }
                tmp_DP2_set.Add(tmp_DP2vec);
                tmp_testrational_set.Add(tmp_testrationalvec);
                tmp_modulo_set.Add(tmp_modulovec);
            }
            LinearCombination<DP2> tmp_DP2lin = DP2.LinearCombination(tmp_DP2_set, tmp_DP2_vec);
            if (!tmp_DP2lin.CombinationExists)
            {
                return_.CombinationExists = false;
            }
            LinearCombination<Rational> tmp_testratinalLin = Rational.LinearCombination(tmp_testrational_set, tmp_testrational_vec);
            if (!tmp_testratinalLin.CombinationExists)
            {
                return_.CombinationExists = false;
            }
            // Set after DP2.LinearCombination, which sets the modulus to 9.
            Modulo.modulo = 7;
            LinearCombination<Modulo> tmp_modulolin = Modulo.LinearCombination(tmp_modulo_set, tmp_modulo_vec);
            if (!tmp_modulolin.CombinationExists)
            {
                return_.CombinationExists = false;
            }
            if (return_.CombinationExists)
            {
                for (int k = 0; k < return_.Multiplicands.Length; k++)
                {
                    return_.Multiplicands[k] = new Versch(tmp_DP2lin.Multiplicands[k], tmp_testratinalLin.Multiplicands[k], tmp_modulolin.Multiplicands[k]);
                }
            }
            return return_;
        }

        /// <summary>
        /// Uses the same split as the string constructor; the DP2 check sets modulus 9, so 7 is set
        /// before the residue is checked.
        /// </summary>
        public static bool allowedStrings(string str)
        {
            bool flag = true;
            int[] array = new int[0];
            string[] array2 = Parser.getSplit(str, array, 6);
            flag = DP2.allowedStrings(array2[0] + "," + array2[1] + "," + array2[2]);
            flag = flag && Rational.allowedStrings(array2[3] + "," + array2[4]);
            Modulo.modulo = 7;
            flag = flag && Modulo.allowedStrings(array2[5]);
            return flag;
        }
    }
}
