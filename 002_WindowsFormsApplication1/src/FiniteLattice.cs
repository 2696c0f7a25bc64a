/*
 * Models elements of a finite lattice as bit sets over the elements of a preorder. All instances
 * share that preorder through one static field, so a constructor taking a Preorder must run before
 * any other constructor, Zero or One is used. Join and meet are bitwise union and intersection,
 * while residuation and the repair routines approximate and closeDown restore down-closure after
 * bitwise work. The string constructor builds a set from comma-separated names and then, through
 * callCheckingInput, lets the user choose between closing it downward or shrinking it.
 * LinearCombination uses residuals to pick candidate coefficients and then checks them against the
 * target vector.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System;

namespace Analysis_Part
{
    [Serializable]
    public class FiniteLattice
    {
        /// <summary>
        /// Shared by every instance; bit i of a downset stands for the element at index i of
        /// preorder.names and preorder.predecessors.
        /// </summary>
        public static Preorder preorder;

        private BitArray downset;
        public FiniteLattice(BitArray downset, Preorder preorder)
        {
            FiniteLattice.preorder = preorder;
            this.downset = downset;

        }
        public FiniteLattice(BitArray downset)
        {
            this.downset = downset;
        }

        public FiniteLattice(Preorder preorder)
        {
            FiniteLattice.preorder = preorder;
            this.downset = new BitArray(preorder.n);
        }

        public FiniteLattice(FiniteLattice x)
        {
            this.downset = new BitArray(preorder.n);
            this.downset = new BitArray(x.downset);
        }

        public FiniteLattice()
        {
            downset = new BitArray(preorder.n);
        }

        public FiniteLattice(string input)
        {
            downset = new BitArray(preorder.n);

            // Any input containing a plus sign yields the top element, with all bits set; input
            // containing a minus sign and no plus stays empty, the bottom element.
            if (input == "+" || input.Contains("+"))
            {
                downset = new BitArray(preorder.n).Not();
            }
            else
            {
                if (!input.Contains('-'))
                {
                    // Names are matched exactly, with no trimming, so "a,b" selects a and b but
                    // the entry " b" in "a, b" matches nothing; unknown names are ignored.
                    string[] separators = input.Split(',');

                    for (int l = 0; l < separators.Count(); l++)
                    {
                        for (int m = 0; m < preorder.names.Count<string>(); m++)
                        {
                            if (preorder.names[m] == separators[l])
                            {
                                putIntoSet(m);
                            }
                        }
                    }
                }
            }
            // Runs last so the prompt sees the set exactly as parsed.
            callCheckingInput(input);
        }

        /// <summary>
        /// put, take and flip change a single bit and do not keep the set down-closed; callers
        /// repair it with closeDown or approximate where needed.
        /// </summary>
        public void putIntoSet(int i)
        {
            this.downset[i] = true;
        }

        public void takeOutOfSet(int i)
        {
            this.downset[i] = false;
        }

        public void flipBit(int i)
        {
            this.downset[i] = !this.downset[i];
        }

        /// <summary>
        /// Bottom: the empty down-set, sized from the shared preorder.
        /// </summary>
        public static FiniteLattice Zero()
        {
            return new FiniteLattice(new BitArray(preorder.n));
        }

        public static FiniteLattice One()
        {
            BitArray bits = new BitArray(preorder.n);
            return new FiniteLattice((bits.Not()));
        }
        

        /// <summary>
        /// Join is union of the bit sets. BitArray.Or and And change their receiver, so c1's bits
        /// are copied first to leave both operands unchanged.
        /// </summary>
        public static FiniteLattice operator +(FiniteLattice c1, FiniteLattice c2)
        {
            BitArray result = new BitArray(new BitArray (c1.downset));
            return new FiniteLattice(result.Or(c2.downset));
        }

        /// <summary>
        /// Meet is intersection, with the same copying as join.
        /// </summary>
        public static FiniteLattice operator *(FiniteLattice c1, FiniteLattice c2)
        {
            BitArray result = new BitArray(new BitArray (c1.downset));
            return new FiniteLattice(result.And(c2.downset));
        }

        /// <summary>
        /// Returns true when every predecessor j of i lies in the set and, for each j not yet
        /// flagged, its own predecessors pass the same check recursively; checkFlag marks visited
        /// elements so each is walked at most once per approximate call.
        /// </summary>
        private bool recursiveApproximationCheck(BitArray checkFlag, int i)
        {
            foreach (int j in preorder.predecessors[i])
            {
                if (this.downset[j] == false)
                {
                    return false;
                }
                else
                {
                    if ((checkFlag[j] == false) && (!this.recursiveApproximationCheck(checkFlag, j)))
                    {
                        checkFlag[j] = true;
                        this.downset[j] = false;
                        return (false);
                    }
                    else
                    {
                        checkFlag[j] = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Shrinks the set by clearing each element whose check fails, scanning indices in
        /// ascending order with one shared visited mask. Example: predecessors of b are {a} and the
        /// set is {b}; a is missing, so b is cleared and the result is empty.
        /// </summary>
        public void approximate()
        {
            BitArray processed = new BitArray(preorder.n);
            for (int i = 0; i < preorder.n; i++)
            {
                if (processed[i] == false)
                {
                    if (!this.recursiveApproximationCheck(processed, i))
                    {
                        this.downset[i] = false;
                    }
                    processed[i] = true;
                }
            }
        }

        /// <summary>
        /// Adds i and, depth-first, every predecessor reachable from it; a flagged predecessor is
        /// skipped because its chain was already added.
        /// </summary>
        private void recursiveDownClosure(BitArray checkFlag, int i)
        {
            foreach (int j in preorder.predecessors[i])
            {
                if (checkFlag[j] == false)
                {
                    recursiveDownClosure(checkFlag, j);
                }

                checkFlag[j] = true;
            }
            this.downset[i] = true;
            return;
        }

        /// <summary>
        /// Grows the set to include every predecessor chain of its members. Example: predecessors
        /// of b are {a} and the set is {b}; recursion adds a, giving {a,b}.
        /// </summary>
        public void closeDown()
        {
            BitArray processed = new BitArray(preorder.n);
            for (int i = 0; i < preorder.n; i++)
            {
                if (processed[i] == false)
                {
                    if (this.downset[i])
                    {
                        recursiveDownClosure(processed, i);
                    }
                }
            }
        }

        /// <summary>
        /// Residual c1 / c2: bitwise (not c2) or c1, then approximate trims it to a down-set.
        /// Example with a below b, c1 = {}, c2 = {a}: the bitwise step gives {b}, and b's
        /// predecessor a is missing, so the result is {}.
        /// </summary>
        public static FiniteLattice operator /(FiniteLattice c1, FiniteLattice c2)
        {
            // If bit (of c1's down-set) is switched on, keep it, otherwise use the negated bit of c2's down-set
            FiniteLattice c3 = new FiniteLattice(
                new BitArray(c2.downset)
                .Not()
                .Or(c1.downset));

            c3.approximate();
            return c3;
        }


        public static bool operator !=(FiniteLattice c1, FiniteLattice c2)
        {
            return !(c1 == c2);
        }

        /// <summary>
        /// Compares the first preorder.n bits only.
        /// </summary>
        public static bool operator ==(FiniteLattice c1, FiniteLattice c2)
        {
            for (int i = 0; i < preorder.n; i++)
            {
                if (c1.downset[i] != c2.downset[i])
                {
                    return (false);
                }
            }
            return (true);
        }

        // Calculates whether down-set c1 is contained in down-set c2
        public static bool operator <=(FiniteLattice c1, FiniteLattice c2)
        {
            for (int i = 0; i < preorder.n; i++)
            {
                if (c1.downset[i] == true && c2.downset[i] == false)
                {
                    return (false);
                }
            }
            return (true);
        }

        // Calculates whether down-set c2 is contained in down-set c1
        public static bool operator >=(FiniteLattice c1, FiniteLattice c2)
        {
            for (int i = 0; i < preorder.n; i++)
            {
                if (c1.downset[i] == false && c2.downset[i] == true)
                {
                    return (false);
                }
            }
            return (true);
        }

        public static bool operator >(FiniteLattice c1, FiniteLattice c2)
        {
            return c1 >= c2 && c1 != c2;
        }

        public static bool operator <(FiniteLattice c1, FiniteLattice c2)
        {
            return c1 <= c2 && c1 != c2;
        }

        /// <summary>
        /// Lists member names in index order, e.g. {a,c}. The do loop finds and writes the first
        /// member without a leading comma and leaves firstPointer just past it; with no members it
        /// runs to the end and the result is {}.
        /// </summary>
        public override string ToString()
        {
            string str = "{";
            int firstPointer = 0;
            do
            {
                if (this.downset[firstPointer++])
                {
                    str += preorder.names[firstPointer - 1];
                    break;
                }
            } while (firstPointer < preorder.n);

            for (int j = firstPointer; j < preorder.n; j++)
            {
                if (this.downset[j])
                {
                    str += "," + preorder.names[j];
                }
            }
            return (str + "}");
        }


        /// <summary>
        /// For each row set[i], the coefficient starts at top and is met with the residual vec[j] /
        /// set[i][j] at each coordinate where set[i][j] is not already below vec[j]; the skipped
        /// coordinates need no narrowing. Example: set[i][j] = {a}, vec[j] = {}, with a below b:
        /// the residual is {}, so the coefficient becomes bottom.
        /// </summary>
        public static LinearCombination<FiniteLattice> LinearCombination(List<FiniteLattice[]> set, FiniteLattice[] vec)
        {
            // LinearCombination<T> is a struct here, so its fields are assigned without new.
            LinearCombination<FiniteLattice> lc;
            lc.CombinationExists = true;
            lc.Multiplicands = new FiniteLattice[set.Count()];

            for (int i = 0; i < lc.Multiplicands.Length; i++)
            {
                lc.Multiplicands[i] = One();

                for (int j = 0; j < vec.Length; j++)
                {
                    if (!(set[i][j] <= vec[j]))
                    {
                        lc.Multiplicands[i] = lc.Multiplicands[i] * (vec[j] / set[i][j]);
                    }
                }
            }
            // The coefficients are candidates only. A coordinate whose column i, combined with
            // them through multiplyVectors, differs from vec[i] marks the combination as not
            // existing, while the coefficients are still returned.
            for (int i = 0; i < vec.Length; i++)
            {
                if (vec[i] != Matrix<FiniteLattice>.multiplyVectors(Matrix<FiniteLattice>.getColumn(set, i), lc.Multiplicands))
                {
                    lc.CombinationExists = false;
                }
            }
            return lc;
        }

        /// <summary>
        /// Finds the first member with a predecessor outside the set and asks the user once: Yes
        /// closes the set downward by adding missing elements, No approximates by removing members.
        /// </summary>
        private void callCheckingInput(string str)
        {
            for (int i = 0; i < downset.Length; i++)
            {
                if (downset[i])
                {
                    for (int j = 0; j < preorder.predecessors[i].Count; j++)
                    {
                        if (!(downset[preorder.predecessors[i][j]]))
                        {
                            DialogResult result1 = MessageBox.Show(
                                "Please select the next top(yes) or bottom(no) element\n of your unvalid input:" + str,
                                "Invalid Input!", MessageBoxButtons.YesNo);
                            if (result1 == DialogResult.Yes)
                            {
                                this.closeDown();
                            }
                            else if (result1 == DialogResult.No)
                            {
                                this.approximate();
                            }
                            // Setting both counters to their last values ends both loops after one
                            // answer, since the repair changes the whole set.
                            j = preorder.predecessors[i].Count;
                            i = downset.Length - 1;
                        }
                    }
                }
            }
        }

        public static bool allowedStrings(string s)
        {
            return true;
        }
    }
}
