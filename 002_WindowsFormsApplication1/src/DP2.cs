/*
 * Pairs a residue modulo 9 with a Rational and performs every operation on the two parts
 * separately. The modulus lives in the static Modulo.modulo, which all Modulo values share. Each
 * method therefore sets it to 9 right before touching the Modulo part, and a caller that uses
 * another modulus, such as Versch with 7, must set its own value again afterwards. Linear
 * combinations are solved separately for each part and then paired up.
 */
using System;
using System.Collections.Generic;

namespace Analysis_Part
{
    [Serializable]
    public class DP2 : Parser
    {
        /// <summary>
        /// Residue part; it is built and combined only while Modulo.modulo is 9.
        /// </summary>
        private Modulo mem0;

        private Rational mem1;

        public DP2()
        {
        }

        public DP2(Modulo a0, Rational a1)
        {
            this.mem0 = new Modulo(a0);
            this.mem1 = new Rational(a1);
        }

        public DP2(DP2 x)
        {
            this.mem0 = new Modulo(x.mem0);
            this.mem1 = new Rational(x.mem1);
        }

        /// <summary>
        /// Reads three integers: the first becomes the residue, and the other two are joined with a
        /// comma into the Rational. Example: "4,1,2" gives Modulo("4") and Rational("1,2").
        /// </summary>
        public DP2(string str)
        {
            int[] array = new int[0];
            string[] array2 = Parser.getSplit(str, array, 3);
            // Set before new Modulo so that the residue is built modulo 9.
            Modulo.modulo = 9;
            this.mem0 = new Modulo(array2[0]);
            this.mem1 = new Rational(array2[1] + "," + array2[2]);
        }

        public static string inputSchema()
        {
            return "Int32,Int32,Int32 next...\nPress Enter for next row";
        }

        /// <summary>
        /// Adds the residues under modulus 9 and adds the Rationals separately.
        /// </summary>
        public static DP2 operator +(DP2 a, DP2 b)
        {
            Modulo.modulo = 9;
            Modulo tmp = a.mem0 + b.mem0;
            Rational tmp2 = a.mem1 + b.mem1;
            return new DP2(tmp, tmp2);
        }

        public static DP2 operator *(DP2 a, DP2 b)
        {
            Modulo.modulo = 9;
            Modulo tmp = a.mem0 * b.mem0;
            Rational tmp2 = a.mem1 * b.mem1;
            return new DP2(tmp, tmp2);
        }

        public static bool operator ==(DP2 a, DP2 b)
        {
            Modulo.modulo = 9;
            return a.mem0 == b.mem0 && a.mem1 == b.mem1;
        }

        public static bool operator !=(DP2 a, DP2 b)
        {
            return !(a == b);
        }

        public static DP2 One()
        {
            Modulo.modulo = 9;
            Modulo tmp = Modulo.One();
            Rational tmp2 = Rational.One();
            return new DP2(tmp, tmp2);
        }

        public static DP2 Zero()
        {
            Modulo.modulo = 9;
            Modulo tmp = Modulo.Zero();
            Rational tmp2 = Rational.Zero();
            return new DP2(tmp, tmp2);
        }

        public override string ToString()
        {
            string tmp = "";
            Modulo.modulo = 9;
            tmp = tmp + this.mem0.ToString() + "," + this.mem1.ToString();
            return tmp;
        }

        /// <summary>
        /// Splits every vector of pairs into a vector of residues and a vector of Rationals,
        /// solves each system on its own, and pairs the multiplicands index by index. A combination
        /// exists only if both parts have one; otherwise Multiplicands keeps its set.Count null
        /// entries.
        /// </summary>
        public static LinearCombination<DP2> LinearCombination(List<DP2[]> set, DP2[] vec)
        {
            LinearCombination<DP2> return_ = default(LinearCombination<DP2>);
            return_.CombinationExists = true;
            return_.Multiplicands = new DP2[set.Count];
            Modulo[] tmp_modulo_vec = new Modulo[vec.Length];
            List<Modulo[]> tmp_modulo_set = new List<Modulo[]>();
            Rational[] tmp_testrational_vec = new Rational[vec.Length];
            List<Rational[]> tmp_testrational_set = new List<Rational[]>();
            for (int i = 0; i < vec.Length; i++)
            {
                tmp_modulo_vec[i] = vec[i].mem0;
                tmp_testrational_vec[i] = vec[i].mem1;
            }
            for (int k = 0; k < set.Count; k++)
            {
                // Every vector in set is taken to have set[0].Length entries.
                Modulo[] tmp_modulovec = new Modulo[set[0].Length];
                Rational[] tmp_testrationalvec = new Rational[set[0].Length];
                for (int j = 0; j < set[0].Length; j++)
                {
                    tmp_modulovec[j] = set[k][j].mem0;
                    tmp_testrationalvec[j] = set[k][j].mem1;
                }
                tmp_modulo_set.Add(tmp_modulovec);
                tmp_testrational_set.Add(tmp_testrationalvec);
            }
            // The residue system is solved under modulus 9.
            Modulo.modulo = 9;
            LinearCombination<Modulo> tmp_modulolin = Modulo.LinearCombination(tmp_modulo_set, tmp_modulo_vec);
            if (!tmp_modulolin.CombinationExists)
            {
                return_.CombinationExists = false;
            }
            LinearCombination<Rational> tmp_testratinalLin = Rational.LinearCombination(tmp_testrational_set, tmp_testrational_vec);
            if (!tmp_testratinalLin.CombinationExists)
            {
                return_.CombinationExists = false;
            }
            if (return_.CombinationExists)
            {
                for (int j = 0; j < return_.Multiplicands.Length; j++)
                {
                    return_.Multiplicands[j] = new DP2(tmp_modulolin.Multiplicands[j], tmp_testratinalLin.Multiplicands[j]);
                }
            }
            return return_;
        }

        /// <summary>
        /// Splits the row the way the string constructor does, then checks the residue under
        /// modulus 9 and the last two fields as a Rational.
        /// </summary>
        public static bool allowedStrings(string str)
        {
            bool flag = true;
            int[] array = new int[0];
            string[] array2 = Parser.getSplit(str, array, 3);
            Modulo.modulo = 9;
            flag = Modulo.allowedStrings(array2[0]);
            flag = flag && Rational.allowedStrings(array2[1] + "," + array2[2]);
            return flag;
        }
    }
}
