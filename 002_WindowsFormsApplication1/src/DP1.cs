/*
 * Pairs a Modulo value with a FiniteLattice value and carries out every operation on the two parts
 * separately. Both parts depend on global settings. Each method therefore sets Modulo.modulo to 7
 * before touching mem0, and loads the preorder "FinL1" through PreorderModel.getInstance before
 * touching mem1. Without these steps a part would use whatever setting was left behind.
 * LinearCombination splits the vectors into one problem per part, solves both and joins the
 * answers pair by pair.
 */
using System.Collections.Generic;

namespace Analysis_Part
{
    [System.Serializable]
    public class DP1
    {
        public Modulo mem0;
        public FiniteLattice mem1;
        public DP1()
        {
        }
        /// <summary>
        /// Builds new component objects from a0 and a1 rather than keeping the given references.
        /// </summary>
        public DP1(Modulo a0, FiniteLattice a1)
        {
            mem0 = new Modulo(a0);
            mem1 = new FiniteLattice(a1);
        }

        public DP1(DP1 x)
        {
            mem0 = new Modulo(x.mem0);
            mem1 = new FiniteLattice(x.mem1);
        }

        /// <summary>
        /// Splits the text at '#'. The first piece goes to Modulo and the second to FiniteLattice;
        /// any further pieces are ignored.
        /// </summary>
        public DP1(string str)
        {
            string act = "";
            // count starts at -1, so the pre-increment numbers the first piece 0.
            int len = str.Length; int count = -1;
            for (int i = 0; i < len; i++)
            {
                if (str[i] != '#') { act += str[i]; }
                if (str[i] == '#' || i == len - 1)
                {
                    Modulo.modulo = 7;
                    if (++count == 0) { mem0 = new Modulo(act); }
                    PreorderModel.getInstance.loadPreorder("FinL1");
                    if (count == 1) { mem1 = new FiniteLattice(act); }
                    act = "";
                }
            }
        }

        public static DP1 operator +(DP1 d1, DP1 d2)
        {
            Modulo.modulo = 7;
            Modulo c1 = d1.mem0 + d2.mem0;
            PreorderModel.getInstance.loadPreorder("FinL1");
            FiniteLattice c2 = d1.mem1 + d2.mem1;
            return new DP1(c1, c2);
        }

        public static DP1 operator *(DP1 d1, DP1 d2)
        {
            Modulo.modulo = 7;
            Modulo c1 = d1.mem0 * d2.mem0;
            PreorderModel.getInstance.loadPreorder("FinL1");
            FiniteLattice c2 = d1.mem1 * d2.mem1;
            return new DP1(c1, c2);
        }

        /// <summary>
        /// Stops at the first part that differs, so the preorder is loaded only when the Modulo
        /// parts are equal.
        /// </summary>
        public static bool operator ==(DP1 d1, DP1 d2)
        {
            Modulo.modulo = 7;
            if (d1.mem0 != d2.mem0)
            {
                return false;
            }
            PreorderModel.getInstance.loadPreorder("FinL1");
            if (d1.mem1 != d2.mem1)
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(DP1 d1, DP1 d2)
        {
            return !(d1 == d2);
        }

        public static DP1 One()
        {
            Modulo.modulo = 7;
            Modulo c1 = Modulo.One();
            PreorderModel.getInstance.loadPreorder("FinL1");
            FiniteLattice c2 = FiniteLattice.One();
            return new DP1(c1, c2);
        }

        public static DP1 Zero()
        {
            Modulo.modulo = 7;
            Modulo c1 = Modulo.Zero();
            PreorderModel.getInstance.loadPreorder("FinL1");
            FiniteLattice c2 = FiniteLattice.Zero();
            return new DP1(c1, c2);
        }
        /// <summary>
        /// Writes the two parts separated by a comma, each under its own setting.
        /// </summary>
        public override string ToString()
        {
            string str = "";
            Modulo.modulo = 7;
            string s = mem0.ToString();
            PreorderModel.getInstance.loadPreorder("FinL1");
            string s1 = mem1.ToString();
            return str += s + "," + s1;
        }
        /// <summary>
        /// LinearCombination is a struct here: it is declared without new and each field is
        /// assigned before use.
        /// </summary>
        public static LinearCombination<DP1> LinearCombination(List<DP1[]> set, DP1[] vec)
        {
            LinearCombination<DP1> result;
            result.CombinationExists = true;
            result.Multiplicands = new DP1[set.Count];

            //erstelle Modulomatrix und FLvektor 
            Modulo[] modvec = new Modulo[vec.Length];
            List<Modulo[]> modmatr = new List<Modulo[]>();
            FiniteLattice[] flvec = new FiniteLattice[vec.Length];
            List<FiniteLattice[]> flmatr = new List<FiniteLattice[]>();

            for (int i = 0; i < vec.Length; i++)
            {
                modvec[i] = vec[i].mem0;
                flvec[i] = vec[i].mem1;
            }

            // Every row is taken to have the length of set[0], so set must be nonempty and its
            // rows equally long. The part arrays hold the same Modulo and FiniteLattice objects as
            // set and vec.
            for (int i = 0; i < set.Count; i++)
            {
                Modulo[] inner_mv = new Modulo[set[0].Length];
                FiniteLattice[] inner_fl = new FiniteLattice[set[0].Length];

                for (int j = 0; j < set[0].Length; j++)
                {
                    inner_mv[j] = set[i][j].mem0;
                    inner_fl[j] = set[i][j].mem1;
                }
                modmatr.Add(inner_mv);
                flmatr.Add(inner_fl);
            }


            Modulo.modulo = 7;
            LinearCombination<Modulo> mod_lc = Modulo.LinearCombination(modmatr, modvec);
            // A combination of pairs exists only if both parts have one; otherwise the
            // multiplicands stay null.
            if (mod_lc.CombinationExists == false)
            {
                result.CombinationExists = false;
            }

            PreorderModel.getInstance.loadPreorder("FinL1");
            LinearCombination<FiniteLattice> fl_lc = FiniteLattice.LinearCombination(flmatr, flvec);
            if (fl_lc.CombinationExists == false)
            {
                result.CombinationExists = false;
            }

            if (result.CombinationExists == true)
            {
                // The i-th multiplicand pairs the i-th answer of each part.
                for (int i = 0; i < result.Multiplicands.Length; i++)
                {
                    result.Multiplicands[i] = new DP1(mod_lc.Multiplicands[i], fl_lc.Multiplicands[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Splits at '#' and checks the first piece with Modulo.allowedStrings and the second
        /// with FiniteLattice.allowedStrings, setting each global first as the constructor does.
        /// </summary>
        public static bool allowedStrings(string str)
        {
            string act = "";
            int len = str.Length; int count = -1;
            bool r = true;
            for (int i = 0; i < len; i++)
            {
                if (str[i] != '#') { act += str[i]; }
                if (str[i] == '#' || i == len - 1)
                {
                    Modulo.modulo = 7;
                    if (++count == 0) { r = Modulo.allowedStrings(act); }
                    PreorderModel.getInstance.loadPreorder("FinL1");
                    if (count == 1) { r = r && FiniteLattice.allowedStrings(act); }
                    act = "";
                }
            }
            return r;
        }
    }
}
