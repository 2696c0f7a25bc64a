/*
 * Represents integers reduced by one shared static modulus and solves linear systems over them.
 * Each constructor reduces its input into 0..modulo-1, and the operators build their results
 * through those constructors, so every value follows whatever modulus is current when it is made.
 * LinearCombination chooses the route. For a prime modulus it eliminates on the transposed system
 * and undoes column swaps with a Permutation. Otherwise startHenselLifting factors the modulus,
 * solves each prime power with the recursive getSolutionsHL, and joins the parts by the Chinese
 * remainder theorem. Because these two methods rewrite the static modulo while they work, values
 * built during solving depend on the order of calls, and most other members are array helpers for
 * copying, scaling, swapping and comparing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Analysis_Part 
{    
    [Serializable]
    public partial class Modulo : TemplateForFields
    {
        /// <summary>
        /// The residue itself; the constructors keep it within 0..modulo-1 for the modulus current
        /// at construction, while getSolutionsHL also writes it directly.
        /// </summary>
        private int z;

        /// <summary>
        /// Creates zero without reading modulo, so the result is valid under any modulus.
        /// </summary>
        public Modulo()
        {
            this.z = 0;
        }

        /// <summary>
        /// Copies through a reduction by the current modulus, so a value made under a larger
        /// modulus becomes its residue under the present one; e.g. z = 7 copied while modulo is 3
        /// becomes 1. The array copy helpers rely on this.
        /// </summary>
        public Modulo(Modulo x)
        {
            this.z = x.z;
            this.z %= modulo;
            
            // C# % keeps the sign of the dividend, so a negative input leaves a remainder in
            // -(modulo-1)..-1 and one addition of modulo brings it into range; e.g. -7 % 3 = -1,
            // then -1 + 3 = 2.
            while (this.z < 0)
            {
                this.z += modulo;
            }
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException or OverflowException for text that is not a
        /// 32-bit integer; allowedStrings tests input this way.
        /// </summary>
        public Modulo(string x)
        {
            this.z = Convert.ToInt32(x);
            this.z %= modulo;
            
            while (this.z < 0)
            {
                this.z += modulo;
            }
        }

        public Modulo(int x)
        {
            this.z = x % modulo;
            
            while (this.z < 0)
            {
                this.z += modulo;
            }
        }

        

        /// <summary>
        /// Compares residues only; both operands must be non-null because z is read directly.
        /// </summary>
        public static bool operator != (Modulo c1, Modulo c2)
        {
            return !(c1.z == c2.z);
        }

        public static bool operator == (Modulo c1, Modulo c2)
        {
            return (c1.z == c2.z);
        }
        
        /// <summary>
        /// Adding modulo first keeps the dividend non-negative when c2 exceeds c1; e.g. with modulo
        /// 5, 1 - 3 gives (1 - 3 + 5) % 5 = 3.
        /// </summary>
        public static Modulo operator - (Modulo c1, Modulo c2)
        {
            return new Modulo((c1.z - c2.z + modulo)%modulo);
        }

        public static Modulo operator + (Modulo c1, Modulo c2)
        {
            return new Modulo((c1.z + c2.z)%modulo) ;
        }

        public static Modulo operator * (Modulo c1, Modulo c2)
        {
            return new Modulo((c1.z * c2.z) % modulo);
        }

        /// <summary>
        /// Multiplies by the inverse from getModInverse, so the quotient has meaning only where the
        /// divisor has an inverse under the current modulus.
        /// </summary>
        public static Modulo operator / (Modulo c1, Modulo c2)
        {
            return new Modulo(c1 * getModInverse(c2));
        }

        /// <summary>
        /// Extended Euclidean algorithm on the modulus and b.z: a and remb walk the remainder
        /// sequence while r and s carry the coefficient of b, and a negative coefficient is shifted
        /// up by one modulus. With modulo 7 and b = 3, the first pass only swaps (remb becomes 7, a
        /// becomes 3), then (s, r) go (1, -2) and (-2, 7), and the loop stops at remb 1. This gives
        /// s = -2 and a result of 5, since 3·5 = 15 ≡ 1 mod 7. For b.z of 1 the loop is skipped and
        /// 1 is returned.
        /// </summary>
        public static Modulo getModInverse(Modulo b)
        {
            int a = modulo;
            int r = 0;
            int s = 1;
            int q, t;
            int remb = b.z;
            while (remb > 1)
            {
                q = remb / a;
                t = a;
                a = remb % a;
                remb = t;
                t = r;
                r = s - q * r;
                s = t;
            }

            if (s > 0) return new Modulo(s);
            else return new Modulo(s + modulo);
        }

        

        public override string ToString()
        {
            return z.ToString();
        }



        /// <summary>
        /// One and Zero return fresh objects on each call; callers compare against them with ==,
        /// which looks only at residues.
        /// </summary>
        public static Modulo One()
        {
            return new Modulo(1);
        }

        public static Modulo Zero()
        {
            return new Modulo(0);
        }



        /// <summary>
        /// Repeated trial division: each pass finds the smallest divisor of what remains, or takes
        /// the remainder itself when none exists up to its square root. The primes list therefore
        /// comes out in non-decreasing order, and the second loop counts runs of equal primes into
        /// prime → exponent. For 12 the list is [2, 2, 3] and the result {2: 2, 3: 1}.
        /// </summary>
        public static Dictionary<int, int> getPrimeFactorization(int n)
        {
            int factor = 0;
            List<int> primes = new List<int>();
            Dictionary<int, int> pmaap = new Dictionary<int, int>();
            int remn = n;
            int cnt = 0;
            while (remn > 1)
            {
                int start = 2;
                bool find = false;
                // The test start*start <= remn stops at the square root; ending without a divisor
                // means remn is prime.
                while (start * start <= remn && !find)
                {
                    if (remn % start == 0)
                    {
                        find = true;
                        factor = start;
                        cnt++;
                    }
                    else
                    {
                        start++;
                        cnt = 0;
                    }
                }

                if (!find)
                {
                    factor = remn;
                }
                primes.Add(factor);
                remn /= factor;
            }

            // For n of 1 or less the loop above never runs, primes stays empty and reading
            // primes[0] throws ArgumentOutOfRangeException.
            factor = primes[0];
            cnt = 1;
            // A one-element list never enters the loop below, so its single entry is added here.
            // Otherwise each run is added when the prime changes, and the last run when i reaches
            // the final index.
            if (primes.Count == 1) pmaap.Add(factor, cnt);
            for (int i = 1; i < primes.Count; i++)
            {
                if (primes[i] == factor) cnt++;
                else
                {
                    pmaap.Add(factor, cnt);
                    factor = primes[i];
                    cnt = 1;
                }

                if (i == primes.Count - 1) pmaap.Add(factor, cnt);

            }

            return pmaap;
        }

        //returns a solution if the p | modulo 
        public static void getSolutionsHL(List<Modulo[]> A, Modulo[] b, List<Modulo[]> set, Modulo[] vec, int n, int start, int p, int exp, ref LinearCombination<Modulo> combination, ref List<LinearCombination<Modulo>> solutions, int h, ref LinearCombination<Modulo> lc, ref Permutation per)
        {

            // Recursive search. With n == 0 it eliminates mod p and counts free unknowns,
            // enumerating their values when there are some. With none it solves, lifts the
            // solution from mod p^h toward mod p^(h+1) and recurses on the scaled residual. h
            // counts lifted levels, lc holds the solution so far and combination the chosen free
            // values. The check on solutions.Count halts all work once one solution is stored.
            if (h < exp && solutions.Count == 0)
            {
                if (n == 0)
                {
                    // Set before copying so DeepRowListCopy and DeepArrayCopy already reduce every
                    // entry mod p.
                    modulo = p;

                    List<Modulo[]> newset = DeepRowListCopy(set);
                    Modulo[] newvec = DeepArrayCopy(vec);

                    DownwardElimination(newset, newvec, ref per);

                    int check = 0;

                    // Counts rows that are zero on both sides, since each such row leaves one
                    // unknown free. Setting j to the row length leaves the inner loop at the first
                    // nonzero entry, so n rises only when the last entry is reached and is zero.
                    // For such a row whose index is at or past the row length, n is lowered by one
                    // again.
                    n = 0;
                    for (int i = 0; i < newset.Count; i++)
                    {
                        check = 0;
                        if (newvec[i].z == 0)
                        {
                            for (int j = 0; j < newset[i].Length; j++)
                            {
                                if (newset[i][j].z != 0) j = newset[i].Length;
                                if (j == newset[i].Length - 1 && newset[i][j].z == 0) n++;
                            }
                            if (i >= newset[i].Length) n -= 1;
                        }
                        else
                        {
                            // Zero coefficients with a nonzero right side means no solution mod p,
                            // so the search fails at once.
                            for (int j = 0; j < newset[i].Length; j++)
                            {
                                if (newset[i][j].z != 0) check = 1;
                            }

                            if (check == 0)
                            {
                                lc.CombinationExists = false;
                                return;
                            }    
                        }
                    }

                    if (n == 0)
                    {

                        // With every unknown determined, back-substitution gives the solution mod
                        // p, and the column swaps recorded in per are undone on it.
                        LinearCombination<Modulo> newlc = UpwardElimination(newset, newvec);
                        per.ApplyTo(newlc.Multiplicands);
                        h++;
                        lc.CombinationExists = newlc.CombinationExists;

                        // r = p^(h-1) weights the new digit, so after the first level x becomes
                        // x_prev + p^(h-1)·y mod p^h; e.g. with p = 3, a first solution 2 and
                        // correction 1 give 2 + 3·1 = 5 mod 9.
                        int r = (int)Math.Pow((double)p, (double)(h - 1));


                        if (h - 1 > 0 && newlc.CombinationExists && h <= exp)
                        {
                            modulo = (int)Math.Pow((double)p, (double)(h));
                            MultiplyArray(newlc.Multiplicands, new Modulo(r));
                            AddArray(lc.Multiplicands, newlc.Multiplicands);
                            

                        }
                        else if (h <= exp)
                        {
                            // At the first level the solution mod p is taken as it is.
                            lc.Multiplicands = DeepArrayCopy(newlc.Multiplicands);
                        }

                        if (newlc.CombinationExists && h < exp)
                        {
                            // Under modulus p^(h+1) the residual b - A·x must be divisible by p^h
                            // for another digit to exist. Dividing each entry by p^h and
                            // multiplying back detects this. With p = 2 and h = 1, an entry 2
                            // gives 2/2 = 1 and 1·2 = 2, so it passes, while 3 gives 1·2 = 2 ≠ 3
                            // and the branch fails.
                            modulo = (int)Math.Pow((double)p, (double)(h + 1));
                            Modulo[] curmulti = MultiplyCopyList(A, lc.Multiplicands);
                            Modulo[] newvec2 = DeepArrayCopy(b);
                            

                            SubtractArray(newvec2, curmulti);
                            r = (int)Math.Pow((double)p, (double)(h));

                            Modulo[] comparearray = DeepArrayCopy(newvec2);

                            for (int i = 0; i < newvec2.Length; i++)
                            {
                                // The quotient is below p, so writing z directly leaves it in
                                // range for the mod-p elimination of the next level.
                                newvec2[i].z = newvec2[i].z / r;
                            }

                            Modulo[] controlarray = MultiplyCopyArray(newvec2, new Modulo(r));

                            bool eq = equals(comparearray, controlarray);

                            if (eq)
                            {
                                // The next level eliminates the original A afresh with the scaled
                                // residual as right side, so it needs a new permutation.
                                Permutation per2 = new Permutation();
                                getSolutionsHL(A, b, A, newvec2, n, Math.Min(A[0].Length - 1, b.Length - 1), p, exp, ref combination, ref solutions, h, ref lc, ref per2);
                            }
                            else
                            {
                                lc.CombinationExists = false;
                                return;
                            }
                        }
                        else if (h < exp)
                        {
                            lc.CombinationExists = false;
                            return;
                        }
                    }
                    else
                    {
                        // With free unknowns present, the reduced system goes to the enumeration
                        // branch, starting from the last index.
                        getSolutionsHL(A, b, newset, newvec, n, Math.Min(A[0].Length - 1, b.Length - 1), p, exp, ref combination, ref solutions, h, ref lc, ref per);
                    }
                }
                else
                {

                    // Enumeration starts at the last index, so the array of chosen values is
                    // allocated on that first call.
                    if (start == Math.Min(set[0].Length - 1, b.Length - 1))
                    {
                        combination.Multiplicands = new Modulo[Math.Min(set[0].Length, vec.Length)];
                    }

                    // While start is at or above this bound and not negative, each value 0..p-1 is
                    // tried at start before recursing to start - 1. aux and aux2 snapshot lc and
                    // the chosen values from start upward, and they are put back after a failed
                    // recursion so each trial begins from the same state.
                    if (start >= Math.Min(set[0].Count() - 1, b.Length - 1) - n && start > -1)
                    {
                        for (int i = 0; i < p; i++)
                        {
                            // Reset on every trial because the recursive call may leave the
                            // modulus at another power of p.
                            modulo = p;
                            if (h != 0) modulo = (int)Math.Pow(p, h);

                            LinearCombination<Modulo> aux = new LinearCombination<Modulo>(), aux2 = new LinearCombination<Modulo>();
                            aux.CombinationExists = lc.CombinationExists;

                            if (lc.Multiplicands != null) aux.Multiplicands = DeepArrayCopy(lc.Multiplicands);

                            combination.Multiplicands[start] = new Modulo(i);

                            if (combination.Multiplicands != null) aux2.Multiplicands = DeepArrayCopyHL(combination.Multiplicands, start, n);

                            getSolutionsHL(A, b, set, vec, n, start - 1, p, exp, ref combination, ref solutions, h, ref lc, ref per);

                            if (solutions.Count > 0)
                            {
                                return;
                            }

                            // DeepArrayCopyHL restores only indices from start upward; lower ones
                            // stay null and are chosen again by deeper calls.
                            if (aux2.Multiplicands != null) combination.Multiplicands = DeepArrayCopyHL(aux2.Multiplicands, start, n);
                            else
                            {
                                combination.Multiplicands = new Modulo[set[0].Count()];
                            }

                            if (aux.Multiplicands != null) lc.Multiplicands = DeepArrayCopy(aux.Multiplicands);
                            else
                            {
                                lc.Multiplicands = null;
                            }

                            lc.CombinationExists = aux.CombinationExists;

                        }

                    }
                    else
                    {
                        // Past the bound, each of the last n rows gets a 1 on its diagonal and its
                        // chosen value as right side, which fixes that unknown. Elimination then
                        // restarts with n = 0, and set and vec are changed in place here.
                        for (int i = Math.Min(set[0].Length - 1, b.Length - 1); i >= Math.Min(set[0].Length, b.Length) - n; i--)
                        {
                            set[i][i] = new Modulo(1);
                            vec[i] = combination.Multiplicands[i];
                        }
                        getSolutionsHL(A, b, set, vec, 0, Math.Min(A[0].Length - 1, b.Length - 1), p, exp, ref combination, ref solutions, h, ref lc, ref per);
                    }
                }

                
            }

            

            // Checked on the way out of every call: once exp levels are lifted and the combination
            // holds, a copy of lc is stored.
            if (h == exp && lc.CombinationExists)
            {
                LinearCombination<Modulo> newcomb = new LinearCombination<Modulo>();
                newcomb.CombinationExists = true;
                newcomb.Multiplicands = DeepArrayCopy(lc.Multiplicands);
                solutions.Add(newcomb);
            }
        }

        /// <summary>
        /// Copies entries from start to the end through the copy constructor and leaves lower
        /// indices null; e.g. length 4 and start 2 give [null, null, x2, x3].
        /// </summary>
        public static Modulo[] DeepArrayCopyHL(Modulo[] x, int start, int n)
        {
            Modulo[] newarray = new Modulo[x.Length]; 
            for (int i = x.Length-1; i >= start; i--) newarray[i] = new Modulo(x[i]);
            return newarray;
        }



        /// <summary>
        /// Same extended Euclidean steps as getModInverse, with m1 in place of b.z and M1 as
        /// modulus, but the coefficient is returned unnormalised and may be negative. With m1 = 3
        /// and M1 = 4, the coefficient is -1 when the remainder reaches 1, and 3·(-1) = -3 ≡ 1 mod
        /// 4.
        /// </summary>
        public static int crt_ggt(int m1, int M1)
        {
            int rem = M1;
            int r = 0;
            int s = 1;
            int q = 0, t = 0;
            int remn = m1;
            while (remn > 1)
            {
                q = remn / rem;
                t = rem;
                rem = remn % rem;
                remn = t;
                t = r;
                r = s - q * r;
                s = t;

            }

            return t;
        }

        public static LinearCombination<Modulo> startHenselLifting(List<Modulo[]> set, Modulo[] vec)
        {
            // The modulus is saved because getSolutionsHL overwrites the static field while each
            // prime power is solved.
            int cmod = modulo;
            LinearCombination<Modulo> lc = new LinearCombination<Modulo>();

            Dictionary<int, int> primepow = getPrimeFactorization(modulo);

            Dictionary<int, List<LinearCombination<Modulo>>> expsols = new Dictionary<int, List<LinearCombination<Modulo>>>();

            foreach(int x in primepow.Keys)
            {
                int prime = x;

                List <LinearCombination<Modulo>> solutions = new List<LinearCombination<Modulo>>();

                LinearCombination<Modulo> com = new LinearCombination<Modulo>();
                LinearCombination<Modulo> lc2 = new LinearCombination<Modulo>();
                

                // Set to the full prime power before copying, so the copies hold each entry
                // reduced mod p^e.
                modulo = (int)Math.Pow(prime, primepow[prime]);
                Permutation per = new Permutation();

                List<Modulo[]> turnedArray = Transpose(DeepRowListCopy(set));
                Modulo[] vecCopy = DeepArrayCopy(vec);

                // n = 0 and h = 0 make the search begin with elimination mod p, and com, lc2 and
                // per are fresh for each prime.
                getSolutionsHL(turnedArray, vecCopy, turnedArray, vecCopy, 0, 0, prime, primepow[prime], ref com, ref solutions, 0, ref lc2, ref per);

                // No solution modulo one prime power means none for the whole modulus.
                if (solutions.Count() == 0)
                {
                    lc.CombinationExists = false;

                    modulo = cmod;

                    return lc;
                }

                expsols.Add(prime, solutions);
            }

            // A single prime factor means the modulus is itself a prime power, so the lifted
            // solution needs no combining.
            if (primepow.Count() == 1)
            {
                foreach (int x in primepow.Keys)
                {
                    int p = x;
                    return expsols[p][0];
                }
            }

            modulo = cmod;

            // num[i] = (M/m_i)·inverse of M/m_i mod m_i is 1 mod its own prime power and 0 mod the
            // others. For modulus 12, the part for 4 is 3·(-1) = -3 ≡ 9 and the part for 3 is 4·1
            // = 4. Both loops walk the same unchanged dictionary, so num[i] lines up with its
            // prime below.
            int[] num = new int[primepow.Count];

            int i = 0;
            foreach(int x in primepow.Keys)
            {
                int prime = x;
                int midvar = cmod / (int)Math.Pow(prime, primepow[prime]);

                num[i] = crt_ggt(midvar, (int)Math.Pow(prime, primepow[prime])) * midvar;
                i++;
            }

            i = 0;
            foreach(int x in primepow.Keys)
            {
                int prime = x;

                if (lc.Multiplicands == null)
                {
                    // The first part starts the sum; later parts are added under the restored full
                    // modulus.
                    lc.Multiplicands = MultiplyCopyArray(expsols[prime][0].Multiplicands, new Modulo(num[i]));
                }
                else
                {
                    AddArray(lc.Multiplicands, MultiplyCopyArray(expsols[prime][0].Multiplicands, new Modulo(num[i])));
                }

                i++;
                
            }
            lc.CombinationExists = true;

            

            return lc;
        }

        public Dictionary<int, int> getPrimeFactors(int mod)
        {
            Dictionary<int, int> d = new Dictionary<int, int>();

            return d;
        }

        /// <summary>
        /// Finds coefficients x with the sum over j of x_j·set[j] equal to vec, where each array in
        /// set is one vector and transposing turns them into columns. A prime modulus makes every
        /// nonzero entry invertible, so plain elimination works. Other moduli go through
        /// startHenselLifting with the untransposed input, since it transposes by itself.
        /// </summary>
        public static LinearCombination<Modulo> LinearCombination(List<Modulo[]> set, Modulo[] vec)
        {
            List<Modulo[]> turned = Transpose(DeepRowListCopy(set));
            Permutation p = new Permutation();
            Modulo[] newvec = DeepArrayCopy(vec);
            LinearCombination<Modulo> lc;
            if (isPrime(modulo))
            {
                // Column swaps made during elimination are recorded in p and undone so
                // coefficients line up with the original vectors.
                DownwardElimination(turned, newvec, ref p);
                lc = UpwardElimination(turned, newvec);
                p.ApplyTo(lc.Multiplicands);
            }
            else
            {
                lc = startHenselLifting(set, vec);
            }
            return lc;
        }



        /// <summary>
        /// Elimination without division: row j becomes set[j][i]·row i − set[i][i]·row j, which
        /// clears column i; e.g. pivot 2 and entry 3 give 3·2 − 2·3 = 0. set and vec change in
        /// place, so copies are taken first and passed to trySolving.
        /// </summary>
        public static LinearCombination<Modulo> GaussEliminationWMI(List<Modulo[]> set, Modulo[] vec, Permutation p)
        {
            LinearCombination<Modulo> lcomb = new LinearCombination<Modulo>();
            lcomb.CombinationExists = true;

            List<Modulo[]> copyset = new List<Modulo[]>();
            for (int i = 0; i < set.Count(); i++)
            {
                copyset.Add(CopyArray(set[i]));
            }

            Modulo[] copyvec = CopyArray(vec);

            if (set.Count() == 0)
            {
                lcomb.CombinationExists = false;
                return lcomb;
            }

            // Bound by both dimensions so pivots stay on the diagonal of a matrix that may not be
            // square.
            for (int i = 0; i < set[0].Length && i < set.Count(); i++)
            {
                if (set[i][i] != Modulo.Zero())
                {
                    Modulo[] vecc1 = new Modulo[set[0].Length];
                    Modulo[] vecc2 = new Modulo[set[0].Length];

                    for (int j = i + 1; j < set.Count(); j++)
                    {
                        if (set[j][i] != Modulo.Zero())
                        {
                            for (int k = 0; k < set[0].Length; k++)
                            {
                                vecc1[k] = set[j][i] * set[i][k];
                                vecc2[k] = set[i][i] * set[j][k];
                                
                            }

                            vec[j] = vec[i] * set[j][i] - vec[j] * set[i][i];

                            set[j] = CopyArray(vecc1);
                            SubtractArray(set[j], vecc2);
                            
                        }
                    }
                }
                else
                {
                    // Scans rows from i down for a nonzero entry in columns i onward, and indk
                    // falls back to i when a row has none. A hit is brought to (i, i) by a row
                    // swap, which vec follows, and a column swap recorded in p. Passing i-- makes
                    // the loop redo column i with the new pivot.
                    int indj = i, indk = i;
                    for (; indj < set.Count() && set[indj][indk] == Modulo.Zero(); indj++)
                    {
                        indk = i;
                        while (indk < set[0].Length && set[indj][indk] == Modulo.Zero()) indk++;
                        if (indk == set[0].Length) indk = i;
                        if(set[indj][indk]!= Modulo.Zero())
                        {
                            break;
                        }
                    }

                    if (indj < set.Count() && set[indj][indk] != Modulo.Zero())
                    {
                        Semiring.swapListIndex<Modulo[]>(set, i, indj);
                        swapArrayIndex(vec, i, indj);
                        swapArrayIndexInList(set, i, indk);
                        p.AddIndexPair(i--, indk);
                    }


                }
            }

            lcomb.Multiplicands = new Modulo[set[0].Length];

            lcomb = trySolving(Math.Min(set[0].Length, vec.Length) - 1, lcomb, set, vec, p, copyset, copyvec);

            return lcomb;
        }

        /// <summary>
        /// gcd(a, b) equals gcd(b, a mod b) until b is 0; e.g. (12, 8) → (8, 4) → (4, 0) gives 4.
        /// </summary>
        public static int euklid(int a, int b)
        {
            if (b == 0) return a;
            else return euklid(b, a % b);
        }

        /// <summary>
        /// Same remainder recursion as euklid, guarded by b &gt; 0, so a b of zero or less returns
        /// a unchanged.
        /// </summary>
        public static int getGGT(int a, int b)
        {
            if (b > 0)
            {
                int rem = a % b;
                a = b;
                b = rem;
                a = getGGT(a, b);
            }

            return a;
        }

        /// <summary>
        /// Each element is rebuilt by the copy constructor, so the copy shares no objects with the
        /// input and is reduced by the modulus current at copy time.
        /// </summary>
        public static Modulo[] CopyArray(Modulo[] a)
        {
            Modulo[] newarray = new Modulo[a.Length];
            for (int i = 0; i < a.Length; i++) newarray[i] = new Modulo(a[i]);

            return newarray;
        }


        /// <summary>
        /// Row-by-row form of the same copy; rows may differ in length.
        /// </summary>
        public static List<Modulo[]> DeepRowListCopy(List<Modulo[]> set)
        {
            List<Modulo[]> newset = new List<Modulo[]>();

            for (int i = 0; i < set.Count(); i++)
            {
                Modulo[] vec = new Modulo[set[i].Length];
                for (int j = 0; j < set[i].Length; j++)
                {
                    vec[j] = new Modulo(set[i][j]);
                }
                newset.Add(vec);
            }

            return newset;
        }

        //copies an array deeply
        public static Modulo[] DeepArrayCopy(Modulo[] x)
        {
            Modulo[] newarray = new Modulo[x.Length];
            for (int i = 0; i < x.Length; i++) newarray[i] = new Modulo(x[i]);
            return newarray;
        }

        

        public static Modulo[] MultiplyCopyArray(Modulo[] a, Modulo b)
        {
            Modulo[] m = CopyArray(a);
            MultiplyArray(m, b);
            return m;
        }

        /// <summary>
        /// Works in place over a's length, so b must be at least as long; AddArray follows the same
        /// rule.
        /// </summary>
        public static void SubtractArray(Modulo[] a, Modulo[] b)
        {
            for (int i = 0; i < a.Length; i++) a[i] = a[i] - b[i];
        }

        public static void AddArray(Modulo[] a, Modulo[] b)
        {
            for (int i = 0; i < a.Length; i++) a[i] = a[i] + b[i];
        }

        public static void SubtractArray(Modulo[] a, Modulo b)
        {
            for (int i = 0; i < a.Length; i++) a[i] = a[i] - b;
        }

        public static void AddArray(Modulo[] a, Modulo b)
        {
            for (int i = 0; i < a.Length; i++) a[i] = a[i] + b;
        }

        /// <summary>
        /// Wrappers that fix Semiring's generic swap helpers to Modulo.
        /// </summary>
        public static void swapArrayIndex(Modulo[] a, int i, int j)
        {
            Semiring.swapArrayIndex<Modulo>(a, i, j);
        }

        public static void swapListIndex(List<Modulo> l, int i, int j)
        {
            Semiring.swapListIndex<Modulo>(l, i, j);
        }

        public static void swapArrayIndexInList(List<Modulo[]> l, int i, int j)
        {
            Semiring.swapArrayIndexInList<Modulo>(l, i, j);
        }

        /// <summary>
        /// The type parameter named Modulo shadows the class, so this works for any element type.
        /// Entries go into the new rows as they are, without copying, which is why callers pass
        /// DeepRowListCopy output. Width comes from the first row; e.g. two rows of length 3 become
        /// three rows of length 2.
        /// </summary>
        protected static List<Modulo[]> Transpose<Modulo>(List<Modulo[]> set)
        {
            List<Modulo[]> newset = new List<Modulo[]>();

            if (set.Count() == 0) return newset;

            for (int i = 0; i < set[0].Length; i++)
            {
                Modulo[] vec = new Modulo[set.Count()];
                for (int j = 0; j < set.Count(); j++) vec[j] = set[j][i];
                newset.Add(vec);
            }

            return newset;
        }

        /// <summary>
        /// Goes through the / operator, so each entry is multiplied by the inverse of b.
        /// </summary>
        public static void DivideArray(Modulo[] a, Modulo b)
        {
            for (int i = 0; i < a.Length; i++) a[i] = a[i] / b;
        }

        public static void MultiplyArray(Modulo[] a, Modulo b)
        {
            for (int i = 0; i < a.Length; i++) a[i] = a[i] * b;
        }



        /// <summary>
        /// Random vectors are filtered equation by equation, and recombine refills the pool from
        /// the survivors while keeping every equation already passed. lc is filled field by field
        /// without new, which the language allows only because LinearCombination is a struct.
        /// </summary>
        public static LinearCombination<Modulo> RandomLinearCombination(List<Modulo[]> set, Modulo[] vec)
        {
            LinearCombination<Modulo> lc;
            lc.CombinationExists = false;
            set = Transpose(DeepRowListCopy(set));
            lc.Multiplicands = new Modulo[set[0].Count()];
            int leng = set[0].Count();
            int t = 0;

            // At most five rounds, with t at 30, 60, 90, 120 and 150. n =
            // t·modulo²·ln(modulo·leng) is truncated; e.g. modulo 3, two unknowns and t = 30 give
            // 30·9·ln 6 ≈ 483.7, so 483 vectors.
            while (t < 145 && !lc.CombinationExists)
            {
                lc.CombinationExists = true;
                t += 30;
                int n = (int)(t * modulo * modulo * Math.Log(modulo * leng));

                List<Modulo[]> newsolution = new List<Modulo[]>();
                Random r = new Random();

                for (int i = 0; i < n; i++)
                {
                    Modulo[] tmp = new Modulo[leng];

                    for (int j = 0; j < set[0].Count(); j++)
                    {
                        tmp[j] = new Modulo(r.Next(modulo));
                    }

                    newsolution.Add(tmp);
                }

                int seta = set.Count();

                // Each pass keeps only vectors satisfying equation i. If none remain the round is
                // abandoned, and it returns at once only in the last round, where t is 150.
                for (int i = 0; i < vec.Count(); i++)
                {
                    List<int> toremove = new List<int>();

                    for (int j = 0; j < n; j++)
                    {
                        if (!checkVector(set[i], newsolution[j], vec[i].z))
                        {
                            toremove.Add(j);
                            if (toremove.Count() > n)
                            {
                                lc.CombinationExists = false;
                                if (t > 145) return lc;
                            }
                        }
                    }
                    List<Modulo[]> rem = new List<Modulo[]>();

                    for (int j = 0; j < n; j++)
                    {
                        if (!toremove.Contains(j)) rem.Add(newsolution[j]);
                    }

                    if (toremove.Count() < n && i < vec.Count())
                    {
                        newsolution = recombine(rem, n, leng);
                    }
                    else
                    {
                        i = vec.Count();
                        lc.CombinationExists = false;
                        if (t > 145) return lc;
                    }

                }

                // After the last equation every vector in the pool meets all equations, so any
                // random one serves as the answer.
                if (newsolution.Count() > 0) lc.Multiplicands = newsolution[r.Next(newsolution.Count())];
                else lc.CombinationExists = false;

            }
            

            return lc;
        }

        /// <summary>
        /// Residue products are summed in an int and reduced once at the end, so b must already lie
        /// in 0..modulo-1, as vec[i].z does.
        /// </summary>
        public static bool checkVector(Modulo[] vec1, Modulo[] vec2, int b)
        {
            int sum = 0;
            for (int i = 0; i < vec1.Count(); i++)
            {
                sum += (vec1[i] * vec2[i]).z;
            }

            if (sum % modulo == b) return true;
            return false;


        }

        /// <summary>
        /// Each of the N new vectors is the sum of modulo + 1 vectors drawn with replacement from
        /// list. Since modulo + 1 ≡ 1, solutions of a·x = b sum to (modulo+1)·b ≡ b; e.g. with
        /// modulo 3, four solutions give 4b ≡ b. list must not be empty.
        /// </summary>
        public static List<Modulo[]> recombine(List<Modulo[]> list, int N, int size)
        {
            List<Modulo[]> oldsol = list;
            List<Modulo[]> newsol = new List<Modulo[]>();
            Random r = new Random();


            for (int i = 0; i < N; i++)
            {
                Modulo[] cur = new Modulo[size];

                for (int j = 0; j < size; j++) cur[j] = new Modulo();

                for (int j = 0; j < modulo + 1; j++)
                {
                    int tmp = r.Next(oldsol.Count);
                    for (int k = 0; k < size; k++)
                    {
                        cur[k] = cur[k] + oldsol[tmp][k];
                    }
                }

                newsol.Add(cur);
            }

            return newsol;
        }


        private static bool equals(Modulo[] a, Modulo[] b)
        {
            if (b.Length != a.Length)return false;
            for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
            return true;
        }

        /// <summary>
        /// Trial division up to the floor of the square root, with 1 rejected explicitly; e.g. 9
        /// fails at 3, while 7 passes since only 2 is tried.
        /// </summary>
        public static bool isPrime(int number)
        {
            int top = (int)Math.Floor(Math.Sqrt(number));

            if (number == 1) return false;
            if (number == 2) return true;

            for (int i = 2; i <= top; i++)
            {
                if (number % i == 0) return false;
            }
            return true;
        }

        /// <summary>
        /// True when Convert.ToInt32 accepts the text; a null string converts to 0 and so also
        /// passes.
        /// </summary>
        public static bool allowedStrings(string s)
        {
            try
            {
                Convert.ToInt32(s);
                return true;
            } 
            catch (Exception)
            {
                return false;
            }
        }

        public static string inputSchema()
        {
            return "int next next int...\nPress Enter for next row";
        }

        /// <summary>
        /// Shared modulus for all values, by default 3. getSolutionsHL and startHenselLifting
        /// change it during solving, and startHenselLifting puts cmod back on its failure and
        /// multi-prime paths.
        /// </summary>
        public static int modulo = 3;
    }
}
