/*
 * Implements integers modulo one shared static modulus, and uses them to find coefficients x with
 * Σ x_j·v_j ≡ b over Z_m, where the vectors v_j arrive as rows of a list. Every constructor and
 * operator reduces against the value the static field holds at that moment, so solvers that
 * reassign it change the meaning of all later arithmetic and copies. LinearCombination transposes
 * the input and runs DownwardElimination then UpwardElimination when the modulus is prime.
 * Otherwise startHenselLifting factors the modulus, lifts a solution mod p up to mod p^e for each
 * prime power through getSolutionsHL, and joins the parts with CRT weights. GaussEliminationWMI
 * with trySolving, and RandomLinearCombination, are further solving routes built on the same array
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Analysis_Part
{
    /// <summary>
    /// Holds one residue in z. The constructors keep it in [0, modulo) by taking the C# remainder
    /// and then adding modulo while it is negative, because % keeps the sign of the dividend.
    /// </summary>
    [Serializable]
    public class Modulo : TemplateForFields
    {
        /// <summary>
        /// Shared by every instance and every operator. getSolutionsHL and startHenselLifting
        /// reassign it, and a value made under one modulus is only reduced again when it passes
        /// through a constructor.
        /// </summary>
        public static int modulo=3; 
        /// <summary>
        /// Residue value, kept in [0, modulo) by every constructor; getSolutionsHL also writes it
        /// directly when it divides the residual.
        /// </summary>
        private int z;
        // Constructors
        public Modulo()
        {
            z = 0;
        }
        /// <summary>
        /// Copying reduces again under the current modulus: a value 7 made with modulo 9 becomes 1
        /// when copied after modulo is set to 3. The copy helpers below rely on this to shrink
        /// entries when the modulus is lowered.
        /// </summary>
        public Modulo(Modulo x)
        {
            z = x.z;
            z %= modulo;
            while (z < 0)
            {
                z += modulo;
            }
        }
        public Modulo(String x)
        {
            // Convert.ToInt32 throws on text that is not an integer; allowedStrings performs the
            // same parse as a check.
            z = Convert.ToInt32(x);
            z %= modulo;
            while (z < 0)
            {
                z += modulo;
            }
        }
        public Modulo(int x)
        {
            // Example with modulo 3 and x = -7: -7 % 3 is -1, and one pass of the loop gives -1 +
            // 3 = 2.
            z = x % modulo;
            while (z < 0)
            {
                z += modulo;
            }
        }
        /// <summary>
        /// Operationen
        /// </summary>
        
        public static bool operator !=(Modulo c1, Modulo c2)
        {
            return !(c1.z == c2.z);
        }

        /// <summary>
        /// Only the residues are compared, so two values built under different moduli count as
        /// equal whenever their z match.
        /// </summary>
        public static bool operator ==(Modulo c1, Modulo c2)
        {
            return c1.z == c2.z;
        }

        /// <summary>
        /// Adding modulo before the remainder keeps the difference non-negative; the int
        /// constructor would also lift a negative result.
        /// </summary>
        public static Modulo operator -(Modulo c1, Modulo c2)
        {
            return new Modulo((c1.z - c2.z + modulo) % modulo);
        }

        public static Modulo operator +(Modulo c1, Modulo c2)
        {
            return new Modulo((c1.z + c2.z) % modulo);
        }

        public static Modulo operator *(Modulo c1, Modulo c2)
        {
            return new Modulo((c1.z * c2.z) % modulo);
        }

        public static Modulo operator /(Modulo c1, Modulo c2)
        {
            // Division is multiplication by the result of getModInverse. That result is a real
            // inverse only when c2.z and modulo share no factor, which is why trySolving tests
            // getGGT before it divides.
            return new Modulo(c1 * getModInverse(c2));
        }

        /// <summary>
        /// Extended Euclid on (b.z, modulo) that tracks only the coefficient of b. Example with
        /// modulo 7 and b = 3: (a, m0, x1) runs through (3,7,1), (7,3,0), (3,1,1), (1,0,-2). x1 =
        /// -2 is not positive, so 5 is returned, and 3·5 = 15 ≡ 1 mod 7.
        /// </summary>
        public static Modulo getModInverse(Modulo b)
        {
            int m0 = modulo, x0 = 0, x1 = 1, q,t;
            int a = b.z;

            // On the first pass q is 0 because b.z < modulo, so that pass only swaps a and m0.
            while (a > 1)
            {
                q = a / m0;
                t = m0;
                m0 = a % m0;
                a = t;
                t = x0;
                x0 = x1 - q * x0;
                x1 = t;
            }

            // A negative coefficient is moved up by one modulo; the int constructor reduces it
            // further if needed.
            if (x1 > 0) return new Modulo(x1);
            else return new Modulo(x1 + modulo);
        }

        /// <summary>
        /// Override Funktionen der Klasse Object
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            return z.ToString();
        }


        /// <summary>
        /// Modulo Klasse spezifische Funktionen
        /// </summary>
        /// <returns></returns>
        public static Modulo One()
        {
            return new Modulo(1);
        }

        public static Modulo Zero()
        {
            return new Modulo(0);
        }
        /// <summary>
        /// Trial division. Each pass takes the smallest divisor h with h·h ≤ modHelp, or modHelp
        /// itself when there is none, so fac lists the prime factors in non-decreasing order with
        /// equal primes next to each other. The second part counts those runs into prime →
        /// exponent. Example n = 12: fac becomes [2, 2, 3] and the result is {2:2, 3:1}. n must be
        /// at least 2, because fac[0] is read without a check.
        /// </summary>
        public static Dictionary<int,int> getPrimeFactorization(int n){
            int v = 0,exp = 0;
            List<int> fac = new List<int>();
            Dictionary<int, int> primokeys = new Dictionary<int, int>();
            int modHelp = n;
            
            while (modHelp > 1)
            {
                // Restarting at 2 on every pass makes the first divisor found the smallest one,
                // and the smallest divisor above 1 is always prime.
                int h = 2;
                bool finish = false;
                while (h * h <= modHelp && !finish)
                {
                    if (modHelp % h == 0)
                    {
                        finish = true;
                        
                        v = h;exp++;
                    }
                    else
                    {
                        h = h + 1;exp = 0;
                    }
                }
                if (!finish)
                {
                    //wenn keine Primfaktorzerlegung von n mit kleineren Primzahlen exisitiert, dann ist modHelp Prim
                    //d.h. in diesem Fall muss der case v = modHelp mit dem neu zu bestimmendem modHelp implementiert werden.
                    v = modHelp;
                    
                }
                fac.Add(v);
                // v is at least 2, so modHelp strictly shrinks and the outer loop reaches 1.
                modHelp /= v;
            }

            //bestimme Primkeys
            v = fac[0]; exp = 1;
            if (fac.Count == 1) primokeys.Add(v, exp);
            
            // Groups runs of equal factors. If fac holds a single factor (n prime), this loop
            // never runs and that factor is added above.
            for (int i = 1; i < fac.Count; i++)
            {                                                   
                if (fac[i] == v) exp++;
                else                                                                       //definiere primokeys potenz v^exp       
                {
                    primokeys.Add(v, exp);
                    v = fac[i]; exp = 1;
                }
                // The last run has no later differing factor to flush it, so it is added once the
                // final index is reached.
                if (i == fac.Count - 1) primokeys.Add(v, exp);
            }
            return primokeys;

        }


        /// <summary>
        /// Recursive Hensel lifting for one prime power p^exp. A and b are the full transposed
        /// system; set and vec are the system currently being solved mod p. n counts the free
        /// variables left, start is the free index being enumerated, and h is the number of base-p
        /// digits already held in lc. Each level solves mod p and adds the digit times p^(h-1) into
        /// lc. It then forms (b − A·lc)/p^h under modulus p^(h+1) as the next right-hand side and
        /// recurses. Free variables are tried with every value 0..p-1.
        /// </summary>
        public static void getSolutionsHL(List<Modulo[]> A, Modulo[] b, List<Modulo[]> set, Modulo[] vec, int n, int start, int p , int exp,  ref LinearCombination<Modulo> combination, ref List<LinearCombination<Modulo>> solutions, int h, ref LinearCombination<Modulo> lc,  ref Permutation per)
        {
            // Once one solution has been stored, every pending branch does no further work, so
            // only the first complete lift is kept.
            if (h < exp && solutions.Count==0)
            {
                if (n == 0)
                {
                    // The current system is solved mod p, and the copies taken after this
                    // assignment reduce every entry of set and vec mod p.
                    modulo = p;
                    List<Modulo[]> A2 = DeepRowListCopy(set);
                    Modulo[] b2 = DeepArrayCopy(vec);
                    DownwardElimination(A2, b2, ref per);
                    int count = 0;
                    n = 0;
                    // Counts rows that eliminated to all zeros with a zero right side; each one
                    // stands for a free variable. A row index at or past the column count is taken
                    // off again, because no unknown sits at that index.
                    for (int i = 0; i < A2.Count; i++)
                    {
                        count = 0;
                        if (b2[i].z == 0)
                        {
                            for (int j = 0; j < A2[i].Length; j++)
                            {
                                // Setting j to the length ends the scan early and also keeps the
                                // last-column test from counting this row.
                                if (A2[i][j].z != 0) j = A2[i].Length;
                                if (j == A2[i].Length - 1 && A2[i][j].z == 0) n++;
                            }
                            if (i >= A2[i].Length) n--;
                        }
                        else
                        {
                            for (int j = 0; j < A2[i].Length; j++)
                            {
                                if (A2[i][j].z != 0) count = 1;
                            }
                            // An all-zero row with a non-zero right side means 0 ≡ b mod p, so
                            // this level has no solution and the branch gives up.
                            if (count == 0) { lc.CombinationExists = false;  return; }
                        }

                    }
                    // With no free variables the reduced system has a single solution mod p. It is
                    // read off by back substitution and returned to the input order through per.
                    if (n == 0)
                    {
                        LinearCombination<Modulo> lc2 = UpwardElimination(A2, b2);
                        per.ApplyTo(lc2.Multiplicands);
                        h++;
                        lc.CombinationExists = lc2.CombinationExists;
                        // z = p^(h-1) is the weight of the digit just found: 1 at h = 1 and p at h
                        // = 2.
                        int z = (int)Math.Pow(p, h - 1);
                        if ((h - 1 > 0) && lc2.CombinationExists && !(h > exp)) // h > 1, da man die kombi für p^0 in p^1 nicht aufaddieren muss
                        {
                            // Example with p = 3 and h = 2: modulo becomes 9 and lc gains 3·lc2,
                            // so the digits accumulate as x0 + 3·x1.
                            modulo =   (int)Math.Pow(p, h);
                            Modulo[] vec2 = MultiplyCopyArray(lc2.Multiplicands, new Modulo(z));
                            AddArray(lc.Multiplicands, vec2);
                        }
                        else if(!(h > exp)  ) lc.Multiplicands  = DeepArrayCopy(lc2.Multiplicands);
                        
                        if (lc2.CombinationExists && h < exp)                            // Erstelle neue Matrix und neuen Vektor für das nächste Set
                        {

                                // The residual b − A·lc is taken modulo p^(h+1), and it must be
                                // divisible by p^h for a next digit to exist.
                                modulo = (int)Math.Pow(p, h + 1);
                                Modulo[] multcheck = MultiplyCopyList(A, lc.Multiplicands);
                                Modulo[] vec2 = DeepArrayCopy(b);
                                SubtractArray(vec2, multcheck);
                                z = (int)Math.Pow(p, h);
              
                                Modulo[] vec4 = DeepArrayCopy(vec2);
                                for (int i = 0; i < vec2.Length; i++)
                                {
                                    // Integer division writes z directly and skips reduction. The
                                    // quotient stays below p because the residual is below
                                    // p^(h+1).
                                    vec2[i].z = vec2[i].z / z;
                                }
                                Modulo[] vec3 = MultiplyCopyArray(vec2, new Modulo(z));
                                // Multiplying back and comparing tests divisibility. Example with
                                // p = 3, h = 1 and modulo 9: a residual of 6 gives 2, and 2·3 = 6
                                // matches; a residual of 4 gives 1, and 3 ≠ 4, so the lift fails.
                                bool theycan = equals(vec4, vec3);
                           if (theycan)
                           {
                               // A fresh permutation is used because the next level eliminates the
                               // full A again from the start.
                               Permutation per2 = new Permutation();
                               getSolutionsHL(A, b, A, vec2, n, (int)Math.Min(A[0].Length - 1, b.Length - 1), p, exp, ref combination, ref solutions, h, ref lc, ref per2);
                               
                           }
                           else { 
                               lc.CombinationExists = false;
                               return;
                           }
                        }
                        else if(h<exp){lc.CombinationExists = false;return; }
                    }
                    else
                    {
                        // Free variables remain, so the eliminated A2 and b2 become the working
                        // system, and enumeration starts at the highest index, min(columns, rows)
                        // − 1.
                        getSolutionsHL(A, b, A2, b2, n, (int)Math.Min(A[0].Length - 1, b.Length - 1), p, exp, ref combination, ref solutions, h, ref lc,  ref per);
                    }
                }
                else
                {
                    // At the top index a new candidate array is allocated for this round of
                    // enumeration.
                    if (start == (int)Math.Min(set[0].Length - 1, b.Length - 1)) combination.Multiplicands = new Modulo[Math.Min(set[0].Length, vec.Length)];
                        
                    // Positions counting down from the top index are filled depth-first, each with
                    // every value 0..p-1 in turn.
                    if (start >= Math.Min(set[0].Count()  - 1, b.Length  - 1) - n && start > -1)
                    {
                        for (int i = 0; i < p; i++)
                        {
                            modulo = p;
                            // The modulus is set again on every try because the recursive call
                            // changes it; for h > 0 it is p^h.
                            if (h != 0) modulo = (int)Math.Pow(p, h);
                            LinearCombination<Modulo> lc3 = new LinearCombination<Modulo>();
                            LinearCombination<Modulo> tempComb = new LinearCombination<Modulo>();
                            
                            //Kopie für lc erstellen
                            lc3.CombinationExists = lc.CombinationExists;
                            // lc and combination are saved before each recursive try and restored
                            // after it, so a failed branch leaves no partial digits behind.
                            if (lc.Multiplicands != null)lc3.Multiplicands = DeepArrayCopy(lc.Multiplicands);
                               
                            // eine neu Kombi probieren
                            combination.Multiplicands[start] = new Modulo(i);
                            // Only positions from start upward are saved; these are the values
                            // chosen so far.
                            if(combination.Multiplicands != null) tempComb.Multiplicands = DeepArrayCopyHL(combination.Multiplicands, start, n);
                            getSolutionsHL(A, b, set, vec, n, start -1, p, exp, ref combination, ref solutions, h, ref lc,  ref per);
                            // The first complete solution ends the search at every level.
                            if (solutions.Count > 0) { return; }

                            // combination wieder zurück setzen, falls es funktioniert hat
                            if (tempComb.Multiplicands != null) combination.Multiplicands = DeepArrayCopyHL(tempComb.Multiplicands, start, n);
                            else
                            {
                                combination.Multiplicands =new Modulo[set[0].Count()];
                            }

                            // lc mit den Kopien zurück setzen
                            if (lc3.Multiplicands != null) lc.Multiplicands = DeepArrayCopy(lc3.Multiplicands);
                            else { lc.Multiplicands = null; }
                            lc.CombinationExists = lc3.CombinationExists;
                        }
                    }
                    else
                    {//falls hier start überflüßig breit, erstelle neue matrix und vektor
                        // Each chosen free value is fixed as an equation: the diagonal of row i
                        // becomes 1 and its right side becomes the chosen value. The system is
                        // then solved again with n = 0.
                        for (int i = Math.Min(set[0].Length - 1, b.Length - 1); i >= Math.Min(set[0].Length, b.Length) - n; i--)
                        {
                            set[i][i] = new Modulo(1);
                            vec[i] = combination.Multiplicands[i];
                        }                     
                        getSolutionsHL(A, b, set, vec, 0, (int)Math.Min(A[0].Length - 1, b.Length - 1), p, exp, ref combination, ref solutions, h, ref lc,  ref per);
                    }
                }
            }
            // A copy is stored so that later restores of lc cannot alter the saved solution.
            if (h == exp && lc.CombinationExists)
            {
                LinearCombination<Modulo> lc2 = new LinearCombination<Modulo>();
                lc2.CombinationExists = true;
                lc2.Multiplicands = DeepArrayCopy(lc.Multiplicands);
                solutions.Add(lc2);
            }
        }
    
       /// <summary>
       /// Copies positions start through the end; lower slots stay null, matching positions not yet
       /// chosen by the enumeration.
       /// </summary>
       public static Modulo[] DeepArrayCopyHL(Modulo[] x,int start, int n)
        {
            Modulo[] tmp = new Modulo[x.Length];
            for (int i = x.Length - 1; i >= start; i--) tmp[i] = new Modulo(x[i]);
            return tmp;


        }

        /// <summary>
        /// Extended Euclid that returns the inverse of m1 modulo M1 without normalizing it; after
        /// the last pass t equals x1. Example m1 = 3, M1 = 4: the result is −1, since 3·(−1) ≡ 1
        /// mod 4.
        /// </summary>
        public static int crt_ggt(int m1, int M1)
        {
            int m0 = M1, x0 = 0, x1 = 1, q = 0, t = 0;
            
            while (m1 > 1)
            {
                q = m1 / m0;
                t = m0;
                m0 = m1 % m0;
                m1 = t;
                t = x0;
                x0 = x1 - q * x0;
                x1 = t;
            }

            return t;
        }

        /// <summary>
        /// Die Funktion "startHenselLifting" berchenet für jedes Potnzprimieleemnt p^exp der Moduloprimfaktorzerlegung die
        /// Lösungen x,y,z,... des linearen Gelichungssystems durch testen aller möglicher Vektoren, die unter einander überprüft
        /// werden. Anschließend werden die Teillösungen von quer addiert und mit dem crt quotienten multipliziert. Sollte die Lösung
        /// nicht existieren, wird die Funktion terminiert.
        /// </summary>
        /// <param name="set"></param>
        /// <param name="vec"></param>
        /// <returns></returns>
        public  static LinearCombination<Modulo> startHenselLifting(List<Modulo[]> set, Modulo[] vec)
        {
            // The caller's modulus is saved because each prime power below reassigns the static
            // field.
            int tmpModulo = modulo;
            LinearCombination<Modulo> result = new LinearCombination<Modulo>();
            Dictionary<int, int> primokey = getPrimeFactorization(modulo);
            Dictionary<int, List<LinearCombination<Modulo>>> dictLC = new Dictionary<int, List<LinearCombination<Modulo>>>();
            foreach (int i in primokey.Keys)
            {
                List<LinearCombination<Modulo>> tmp = new List<LinearCombination<Modulo>>();
                  
                LinearCombination<Modulo> combination = new LinearCombination<Modulo>();
                LinearCombination<Modulo> lc = new LinearCombination<Modulo>();
                Permutation per = new Permutation();
                // All lifting for this prime runs with p^e as the target modulus.
                modulo = (int)Math.Pow(i, primokey[i]);
                // Transposing makes each input vector a column; the deep copy leaves the caller's
                // rows untouched.
                List<Modulo[]> mat = Transpose<Modulo>(DeepRowListCopy(set));
                Modulo[] vec2 = DeepArrayCopy(vec);
                // Starts with no free variables, no lifted digits (h = 0) and an empty
                // permutation.
                getSolutionsHL(mat , vec2, mat, vec2, 0, 0, i, primokey[i],ref combination, ref tmp, 0, ref lc, ref per);
                // If one prime power has no solution, the whole system has none mod modulo.
                if (tmp.Count()== 0){ 
                    result.CombinationExists = false;
                    modulo = tmpModulo;
                    return result;
                }
                dictLC.Add(i, tmp);
                
            }
            // A single prime power needs no CRT step, so the first solution found for it is
            // returned directly.
            if (primokey.Count() == 1) {
                foreach (int a in primokey.Keys) {
                    return dictLC[a][0];
                }
            }
            
            modulo = tmpModulo;
            int[] crt = new int[primokey.Count];
            int u = 0;
            // Both loops walk primokey.Keys of the same unchanged dictionary, so crt[u] lines up
            // with its prime in the second loop.
            foreach (int i in primokey.Keys)
            {
               
                int M0 = modulo / (int)(Math.Pow(i, primokey[i]));
                // The weight is ≡ 1 mod p^e and ≡ 0 mod every other prime power. Example with
                // modulo 12: for 2² the weight is 3·crt_ggt(3, 4) = −3, which becomes 9 as a
                // Modulo; for 3 it is 4·crt_ggt(4, 3) = 4·1 = 4. Check: 9 ≡ 1 mod 4 and 9 ≡ 0 mod
                // 3, while 4 ≡ 0 mod 4 and 4 ≡ 1 mod 3.
                crt[u] = crt_ggt(M0, (int)(Math.Pow(i,primokey[i]))) *M0;
                u++;
            }

            u = 0;
            foreach (int i in primokey.Keys)
            {

                // The combined answer is Σ weight·solution mod modulo, using the first solution
                // found for each prime.
                if (result.Multiplicands == null){ result.Multiplicands = MultiplyCopyArray(dictLC[i][0].Multiplicands, new Modulo(crt[u])); }
                else
                {
                    AddArray(result.Multiplicands, MultiplyCopyArray(dictLC[i][0].Multiplicands, new Modulo(crt[u])));
                }
                u++;
            }
            result.CombinationExists = true;
            
            return result;
        }

        public Dictionary<int, int> getPrimeFactors(int mod)
        {
        	Dictionary<int, int> result = new Dictionary<int, int>();
        	return result;
		}

        /// <summary>
        /// Matrix-vector product A·b under the current modulus. Every row needs at least one entry,
        /// and no row may be longer than b.
        /// </summary>
        public static Modulo[] MultiplyCopyList(List<Modulo[]> a, Modulo[] b)
        {
            Modulo[] c = new Modulo[a.Count];
            for (int i = 0; i < a.Count; i++)
            {
                c[i] = a[i][0] * b[0];
                for (int j = 1; j < a[i].Length; j++)
                {
                    c[i] += a[i][j] * b[j];
                }
            }
            return c;
        }

        /// <summary>
        /// Calculutes one solution of a system of linear equations Ax = b and b are varible.
        /// </summary>
       public static LinearCombination<Modulo> LinearCombination(List<Modulo[]> set, Modulo[] vec)
        {
            // Transposing turns the input vectors into columns, so a solution x satisfies Σ
            // x_j·set[j] ≡ vec.
            List<Modulo[]> M_T = Transpose<Modulo>(DeepRowListCopy(set));
            Permutation p = new Permutation();
            Modulo[] b_copy = DeepArrayCopy(vec);
            LinearCombination<Modulo> tmp;
            // Gaussian division needs every non-zero pivot to be invertible, which a prime modulus
            // guarantees; other moduli go through Hensel lifting and CRT.
            if (isPrime(modulo)) {
                DownwardElimination(M_T, b_copy, ref p);
                tmp = UpwardElimination(M_T, b_copy);
                // Undoes the column swaps made during elimination, so the entries follow the input
                // order.
                p.ApplyTo(tmp.Multiplicands);
            }
            else
            {
                // Receives the untransposed input, because startHenselLifting transposes it
                // itself.
                tmp = startHenselLifting(set, vec);
            }

            return tmp;
        }

        /// <summary>
        /// Elimination without division: row j becomes set[j][i]·row i − set[i][i]·row j, which
        /// clears column i without inverting the pivot. Example with modulo 6, pivot 2 and entry 3:
        /// 3·2 − 2·3 = 0. set and vec are changed in place. The clones taken first let trySolving
        /// check a candidate against the original system.
        /// </summary>
        public static LinearCombination<Modulo> GaussEliminationWMI(List<Modulo[]> set, Modulo[] vec, Permutation p)
        {
            LinearCombination<Modulo> result = new LinearCombination<Modulo>();
            result.CombinationExists = true;
            List<Modulo[]> set_clone = new List<Modulo[]>();
            for (int i = 0; i < set.Count(); i++) {
                set_clone.Add(CopyArray(set[i]));
            }

            Modulo[] vec_clone = CopyArray(vec); 
            // An empty system is reported as having no solution.
            if (set.Count() == 0) {
                result.CombinationExists = false;
                return result;
            }
            for (int i = 0; i < set[0].Length && i < set.Count(); i++)
            {
                // Zero() builds a new zero, and != compares residues only.
                if (set[i][i] != Zero())
                {
                    Modulo[] tmp = new Modulo[set[0].Length];
                    Modulo[] tmp2 = new Modulo[set[0].Length];
                    for (int j = i + 1; j < set.Count(); j++)
                    {
                        if (set[j][i] != Zero())
                        {
                            for (int k = 0; k < set[0].Length; k++)
                            {
                                tmp[k] = set[j][i] * set[i][k];      // pivot Zeile * Zeilenkoeffizient
                                tmp2[k] = set[i][i] * set[j][k];      // Zeile * pivotkoeffizient
                            }
                            // The right side gets the same cross-multiplied combination as the
                            // row, so the equation stays consistent.
                            vec[j] = vec[i] * set[j][i] - vec[j] * set[i][i];
                            // tmp is copied because tmp and tmp2 are reused for the next row.
                            set[j] = CopyArray(tmp);
                            SubtractArray(set[j], tmp2);
                        }
                    }
                }
                else  // falls element in diagonalposition eine 0 ist wird gesucht, ob es in same Spalte ein element / 0 exisitert, falls ja tausch zeilen und wenn dabei spaltenpivot neu bestimmen (i-1)
                {
                    int i2 = i;
                    int j = i;
                    j = i;
                    // Scans from row i downward for the first row with a non-zero entry at some
                    // column ≥ i; i2 ends at that column.
                    for (; j < set.Count() && set[j][i2] == Zero(); j++)
                    {
                        i2 = i;
                        while (i2 < set[0].Length && set[j][i2] == Zero())
                        {
                            i2++;
                        }
                        if (i2 == set[0].Length) i2 = i;
                        if (set[j][i2] != Zero())
                        {
                            break;
                        }
                    }
                    if (j < set.Count() && set[j][i2] != Zero())
                    {
                        // swap M.bj
                        Semiring.swapListIndex(set, i, j);
                        swapArrayIndex(vec, i, j);
                        // vertausche spalte i to spalte i2
                        swapArrayIndexInList(set, i, i2);
                        // i-- makes the loop handle index i again with the swapped-in pivot; the
                        // recorded pair lets trySolving undo the column swap.
                        p.AddIndexPair(i--, i2);
                    }
                }
            }
            
            result.Multiplicands = new Modulo[set[0].Length];
            // Back substitution starts at the last diagonal index that has both a row and a
            // column.
            result = trySolving(Semiring.min(set[0].Length,vec.Length)-1, result, set, vec, p, set_clone, vec_clone);
            return result;
        }

        /// <summary>
        /// Back substitution that accepts non-unit pivots. At index start it finds every x with
        /// set[start][start]·x ≡ vec[start]. Each x is substituted into the rows above on copies,
        /// and the call recurses downward. It returns the first branch that reaches start &lt; 0
        /// and passes the check against s and check.
        /// </summary>
        public static LinearCombination<Modulo> trySolving(int start, LinearCombination<Modulo> lc, List<Modulo[]> set, Modulo[] vec, Permutation p, List<Modulo[]> s, Modulo[] check)
        {
            // At start < 0 a full candidate exists. Rows past the column count must have a zero
            // right side; the candidate is then permuted back and checked row by row against the
            // original system.
            if (start < 0 && lc.CombinationExists)
            {
                // prüfe noch probe des gausses, da evtl falsche zeilen permutiert worden sind:
                for (int i = set[0].Length; i < vec.Length; i++) if (vec[i] != Zero()) lc.CombinationExists = false;
                // Unknowns that have no row keep the value zero.
                for (int i = vec.Length; i < set[0].Length; i++) lc.Multiplicands[i] = Zero();
                // The values before the permutation are saved so a failed check can restore them,
                // letting the caller go on trying candidates in the eliminated order.
                Modulo[] oldMul = new Modulo[lc.Multiplicands.Length];
                for (int i = 0; i < lc.Multiplicands.Length; i++) oldMul[i] = new Modulo(lc.Multiplicands[i]);
                if (lc.CombinationExists)
                {
                    p.ApplyTo(lc.Multiplicands);
                   
                    for (int i = 0; i < s.Count(); i++)
                    {
                        Modulo tmp = new Modulo();
                        for (int j = 0; j < s[i].Count(); j++)
                        {
                            tmp += s[i][j] * lc.Multiplicands[j];
                        }
                        if (tmp != check[i]) lc.CombinationExists = false;
                        if (!lc.CombinationExists)
                        {
                            for (int k = 0; k < lc.Multiplicands.Length; k++) lc.Multiplicands[k] = new Modulo(oldMul[k]);
                            // Setting i to the count ends the check at the first row that does not
                            // match.
                            i = s.Count();
                        }

                    }
                }
                }
            else if (start < set[0].Length && start > -1)
            {
                int s0 = start;
                // A zero pivot with a non-zero right side cannot be met by any x.
                if (vec[s0] != Zero() && set[s0][s0] == Zero()) { lc.CombinationExists = false; return lc; }
                List<Modulo> divergierendeKoef = new List<Modulo>();
                // A pivot coprime to the modulus has exactly one solution, found by division.
                // Example with modulo 6, pivot 5 and right side 4: 5⁻¹ = 5, so x = 4·5 = 20 ≡ 2,
                // and 5·2 = 10 ≡ 4.
                if (getGGT(modulo, set[s0][s0].z) == 1 && set[s0][s0].z != 0)
                {
                    Modulo kandidat = vec[s0]/ set[s0][s0];
                    if (kandidat * set[s0][s0] == vec[s0])
                    {
                        lc.CombinationExists = true;
                        divergierendeKoef.Add(new Modulo(kandidat));
                    }
                }
                else
                {
                    // Otherwise every residue is tried. Example with modulo 6, pivot 2 and right
                    // side 4: x = 2 and x = 5 both work. A zero pivot with a zero right side
                    // accepts every residue.
                    for (int i = 0; i < modulo; i++)
                    {
                        if (set[s0][s0] * new Modulo(i) == vec[s0])
                        {
                            lc.CombinationExists = true;
                            divergierendeKoef.Add(new Modulo(i));
                        }
                    }
                }
                if (divergierendeKoef.Count() == 0) { lc.CombinationExists = false; return lc; }

               // Call recursion
                for (int i = 0; i < divergierendeKoef.Count(); i++)
                {
                    lc.CombinationExists = true;                                                       // vorbereitung
                    lc.Multiplicands[start] = divergierendeKoef[i];
                    if (s0 > 0) {  // Falls s0 == 0 dann raushpringen, Kombination ist komplett da lc keine Multiplicands mehr besitzt
                        List<Modulo[]> tmpset = new List<Modulo[]>();                                // Übergabe matrix und vector, addiere spalte s0 welche bestimmt worden ist.
                        for (int j = 0; j < set.Count(); j++) { tmpset.Add(CopyArray(set[j])); }
                        Modulo[] tmpvec = CopyArray(vec);
                        for (int j = s0 - 1; j > -1; j--)
                        {
                            tmpset[j][s0] *= divergierendeKoef[i]; // kleinere zeilen modifizieren
                            // The known term moves to the right side and its coefficient is
                            // cleared, so the rows above no longer depend on x_start.
                            tmpvec[j] -= tmpset[j][s0];
                            tmpset[j][s0] = new Modulo(0);

                        }
                        lc = trySolving(s0 - 1, lc, tmpset, tmpvec, p, s, check);
                        // The first success is returned; otherwise the next candidate is tried.
                        if (lc.CombinationExists) return lc;
                        }
                    else {lc = trySolving(s0 - 1, lc, set, vec, p, s, check);
                        if (lc.CombinationExists) return lc;
                    }
                   
                    }
            }
            return lc;

        }

        /// <summary>
        /// Recursive Euclid; euklid(a, 0) returns a.
        /// </summary>
        public static int euklid(int a, int b)
        {
            if (b == 0)  return a;
            return (euklid(b, a % b));
        }

        /// <summary>
        /// Same gcd computed recursively. Example: getGGT(6, 4) → (4, 2) → (2, 0) = 2. For b ≤ 0, a
        /// is returned unchanged.
        /// </summary>
        public static int getGGT(int a, int b)
        {
            if (b > 0)
            {
                int tmp = a % b;
                a = b;
                b = tmp;
                a = getGGT(a, b);
            }
            return a;
        }

        /// <summary>
        /// Kopiert die Struktur einer Module.type loeschd die Referenz in Variable c 
        /// </summary>
        public static Modulo[] CopyArray(Modulo[] a)
        {
            // Each entry is rebuilt through the copy constructor, so it is reduced under the
            // current modulus and shares no Modulo object with a.
            Modulo[] c = new Modulo[a.Length];
            for (int i = 0; i < a.Length; i++) c[i] = new Modulo(a[i]);
            return c;
        }

        /// <summary>
        /// Row-by-row form of the same copy; every entry becomes a new object reduced under the
        /// current modulus.
        /// </summary>
        public static List<Modulo[]> DeepRowListCopy(List<Modulo[]> set)
        {
            List<Modulo[]> Set = new List<Modulo[]>();
            for (int i=0; i< set.Count();i++) {
                Modulo[] tmp = new Modulo[set[i].Length];
                for (int j = 0; j < set[i].Length; j++) {
                    tmp[j] = new Modulo(set[i][j]);
                }
                Set.Add(tmp);
            }
            return Set;
        }


        public static Modulo[] DeepArrayCopy(Modulo[] x)
        {
            Modulo[] tmp = new Modulo[x.Length];
            for (int i = 0; i < x.Length; i++) tmp[i] = new Modulo(x[i]);
            return tmp;


        }

        /// <summary>
        /// Kopiert die Struktur einer Module.Type array  in array a und multipliziert diese mit einer Module.Type  b und loescht die Referenz
        /// </summary>
        public static Modulo[] MultiplyCopyArray(Modulo[] a, Modulo b)
        {
            Modulo[] c = CopyArray(a);
            MultiplyArray(c, b);
            return c;
        }

        /// <summary>
        /// subtrahiert array b von array a Member für Member
        /// </summary>

        public static void SubtractArray(Modulo[] a, Modulo[] b)
        {
            // Each slot receives a new object from the operator, so objects that other arrays also
            // hold stay unchanged.
            for (int i = 0; i < a.Length; i++) a[i] -= b[i];
        }

        public static void AddArray(Modulo[] a, Modulo[] b)
        {
            for (int i = 0; i < a.Length; i++) a[i] += b[i];
        }

        /// <summary>
        /// subtrahiert von jedem Member aus dem array a die Variable b
        /// </summary>
        public static void SubtractArray(Modulo[] a, Modulo b)
        {
            for (int i = 0; i < a.Length; i++) a[i] -= b;
        }

        public static void AddArray(Modulo[] a, Modulo b)
        {
            for (int i = 0; i < a.Length; i++) a[i] += b;
        }

        /// <summary>
        /// weste Element an der i-ter und j-Indexposition im array a
        /// </summary>
        /// <param name="a"></param>
        /// <param name="i"></param>
        /// <param name="j"></param>
        public static void swapArrayIndex(Modulo[] a, int i, int j)
        {
            Semiring.swapArrayIndex(a, i, j);
        }

        /// <summary>
        /// tausche Element an der Position i und j in der Liste l
        /// </summary>
        /// <param name="l"></param>
        /// <param name="i"></param>
        /// <param name="j"></param>
        public static void swapListIndex(List<Modulo> l, int i, int j)
        {
            Semiring.swapListIndex(l, i, j);
        }

        /// <summary>
        /// tausche Element in Array Liste mit anderen Arrays in Position i und j
        /// </summary>
        /// <param name="l"></param>
        /// <param name="i"></param>
        /// <param name="j"></param>
        public static void swapArrayIndexInList(List<Modulo[]> l, int i, int j)
        {
            Semiring.swapArrayIndexInList(l, i, j);
        }
        /// <summary>
        /// Die Funktion DownwardElimination berechnet mithilfde des Gaußalgorimuss das Inkonsistenzkriterium für die Funktion UpwardElimination
        /// Über eine Permutation kann die Struktur der Arrays zurückverwandelt werden
        /// </summary>
        /// <param name="set"></param>
        /// <param name="vec"></param>
        /// <param name="p"></param>
        public static void DownwardElimination(List<Modulo[]> set, Modulo[] vec, ref Permutation p)
        {
            // Forward elimination to unit pivots. The pivot row and its right side are divided by
            // the pivot, then multiples of the pivot row are subtracted from the rows below. This
            // needs every non-zero pivot to be invertible, as with a prime modulus at call time.
            // Zero pivots use the same row and column swap search as GaussEliminationWMI, and the
            // column swaps are recorded in p.
            if (set.Count == 0) return;
            for (int i = 0; i < set[0].Length && i < set.Count(); i++)
            {
                if (set[i][i] != Zero())
                {
                    vec[i] /= set[i][i];
                    // The pivot object is passed in once, and /= puts a new object into each slot,
                    // so the divisor keeps the pivot's value even after the slot that held it is
                    // replaced.
                    DivideArray(set[i], set[i][i]);
                    for (int j = i + 1; j < set.Count(); j++)
                    {
                        // vec[i] has already been normalized, so row j's right side drops by its
                        // column-i coefficient times vec[i].
                        vec[j] -= vec[i] * set[j][i];
                        SubtractArray(set[j], MultiplyCopyArray(set[i], set[j][i]));
                    }
                }
                else  // falls element in diagonalposition eine 0 ist wird gesucht, ob es in same Spalte ein element / 0 exisitert, falls ja tausch zeilen und wenn dabei spaltenpivot neu bestimmen (i-1)
                {
                    int i2 = i;
                    int j = i;
                    j = i;
                    for (; j < set.Count() && set[j][i2] == Zero(); j++)
                    {
                        i2 = i;
                        while (i2 < set[0].Length && set[j][i2] == Zero())
                        {
                            i2++;
                        }
                        if (i2 == set[0].Length) i2 = i;
                        if (set[j][i2] != Zero())
                        {
                            break;
                        }
                    }
                    if (j < set.Count() && set[j][i2] != Zero())
                    {
                        // swap M.bj
                        Semiring.swapListIndex(set, i, j);
                        swapArrayIndex(vec, i, j);
                        // vertausche spalte i to spalte i2
                        swapArrayIndexInList(set, i, i2);
                        p.AddIndexPair(i--, i2);
                    }
                }
            }
        }
        /// <summary>
        /// UpwardElimination folgt der DonwardElimination und invertiert bzw Transponiert die Arrays wieder zurück.
        /// Falls d nicht 0 ist, dann ist die Lösung leer anderss angegeben nicht lösbar.
        /// </summary>
        /// <param name="set"></param>
        /// <param name="vec"></param>
        /// <returns></returns>
        public static LinearCombination<Modulo> UpwardElimination(List<Modulo[]> set, Modulo[] vec)
        {
            // Back substitution on the unit-diagonal output of DownwardElimination. Going from the
            // last diagonal index upward, each row is subtracted from the rows above it, so vec[i]
            // ends up as x_i.
            LinearCombination<Modulo> result = new LinearCombination<Modulo>();
            result.CombinationExists = true;
            if (set.Count() == 0) { result.CombinationExists = false; return result; }
            result.Multiplicands = new Modulo[set[0].Count()];
            for (int i = Semiring.min(set[0].Length, vec.Length) - 1; i > -1; i--)
            {
                // A zero pivot with a non-zero right side marks the system inconsistent; with a
                // zero right side, x_i stays 0 as one particular solution.
                if (vec[i] != Zero() && set[i][i] == Zero()) result.CombinationExists = false;
                for (int j = i - 1; j > -1; j--)
                {
                    vec[j] -= vec[i] * set[j][i];
                    SubtractArray(set[j], MultiplyCopyArray(set[i], set[j][i]));
                }
                result.Multiplicands[i] = vec[i];
            }
            // Equations past the column count must have reduced to 0 ≡ 0.
            for (int i = set[0].Length; i < vec.Length; i++) if (vec[i] != Zero()) result.CombinationExists = false;
            for (int i = vec.Length; i < set[0].Length; i++) result.Multiplicands[i] = Zero();
            return result;
        }

        /// <summary>
        /// The type parameter is named Modulo and hides the class name inside this method. Entries
        /// are assigned rather than copied, so the result shares objects with the input; the
        /// callers in this class pass a DeepRowListCopy first.
        /// </summary>
        protected static List<Modulo[]> Transpose<Modulo>(List<Modulo[]> set)
        {
            List<Modulo[]> Mtransposed = new List<Modulo[]>();
            if (set.Count() == 0) return Mtransposed;
            for (int i = 0; i < set[0].Length; i++)
            {
                Modulo[] tmp = new Modulo[set.Count()];
                for (int j = 0; j < set.Count(); j++) tmp[j] = set[j][i];
                Mtransposed.Add(tmp);
            }
            return Mtransposed;
        }

        public static void DivideArray(Modulo[] a, Modulo b)
        {
            for (int i = 0; i < a.Length; i++) a[i] /= b;
        }

        public static void MultiplyArray(Modulo[] a, Modulo b)
        {
            for (int i = 0; i < a.Length; i++) a[i] *= b;
        }


        /// <summary>
        /// calculutes one solution of a system of linear equations Ax = b and b are varible.
        /// </summary>
        public static LinearCombination<Modulo> RandomLinearCombination(List<Modulo[]> set, Modulo[] vec)
        {
            // Randomized search. It draws N random vectors, keeps those that meet the first
            // equation, recombines the survivors into N new vectors, and repeats this for each
            // equation; a survivor of the last step is returned. At most five rounds run, with ex0
            // = 30, 60, 90, 120 and 150, and N grows with ex0.
            LinearCombination<Modulo> result = new LinearCombination<Modulo>();
            result.CombinationExists = false;
            set = Transpose<Modulo>(DeepRowListCopy(set));
            result.Multiplicands = new Modulo[set[0].Count()];
            
            int n = set[0].Count();
            int ex0 = 0;
            while (ex0 <145 && result.CombinationExists == false)
            {
                result.CombinationExists = true;
                ex0 += 30;
                // Example with modulo 3, n = 2 and ex0 = 30: 30·9·ln 6 ≈ 483.8, so N = 483.
                int N = (int)(ex0 * modulo * modulo * Math.Log(modulo * n, Math.E)); // losbare Impl
                
                List<Modulo[]> vecset = new List<Modulo[]>();
                Random random = new Random();
                for (int i = 0; i < N; i++)
                {
                    Modulo[] tmp = new Modulo[n];
                    for (int j = 0; j < set[0].Count(); j++)
                    {
                        tmp[j] = new Modulo(random.Next(modulo));
                    }
                    vecset.Add(tmp);
                }
                int origCount;
                origCount = set.Count();
                // Equation i is set[i]·x ≡ vec[i]; vectors that fail it are dropped.
                for (int i = 0; i < vec.Count(); i++)
                {
                    List<int> del = new List<int>();
                    for (int j = 0; j < N; j++)
                    {
                        if (!checkVector(set[i], vecset[j], vec[i].z))
                        {
                            del.Add(j); // bei einer lösbaren Instanz kann man dieser if Verschachtelung auch mit ins for Loop nehmen.
                            if (del.Count() > N)
                            {
                                result.CombinationExists = false;
                                if (ex0 > 145)
                                {
                                    return result;
                                }
                            }
                        }
                    }
                    List<Modulo[]> tmpvec = new List<Modulo[]>();
                    for (int j = 0; j < N; j++)
                    {
                        if (!del.Contains(j)) tmpvec.Add(vecset[j]);
                    }
                    // Survivors are recombined. If none remain, the round is marked as failed, and
                    // in the fifth round (ex0 = 150) the result is returned at once.
                    if (del.Count() < N && i < vec.Count())
                    {
                        vecset = recombine(tmpvec, N, n);
                    }
                    else
                    {
                        i = vec.Count();
                        result.CombinationExists = false;
                        if (ex0 > 145)
                        {
                            return result;
                        }
                    }
                }
                // The returned array is the survivor itself, not a copy.
                if (vecset.Count() > 0) result.Multiplicands = vecset[random.Next(vecset.Count())];
                else result.CombinationExists = false;
            }
            return result;
        }
        /// <summary>
        ///	Die Funktion "checkVector" überprüft die Gentechnik Elemente A(s) und Wahrscheinlichkeitselemete Vecmult auf die Korrektheit nach Skalar des Ziel vectors.
        /// </summary>
        public static bool checkVector(Modulo[] vec1, Modulo[] vec2, int b)
        {
            // Dot product in which each term is reduced first and the int sum is reduced at the
            // end. b is compared as a residue, so it must already lie in [0, modulo).
            int tmpChild = 0;
            for (int i = 0; i < vec1.Count(); i++)
            {
                tmpChild += ((vec1[i] * vec2[i]).z);
            }
            if (tmpChild % modulo == b) return true;
            return false;
        }
        /// <summary>
        /// Die Funktion "recombine" Rekombiniert willkürlich die Vektoren aus dem gentechnologischem Verfahren.
        /// </summary>
        public static List<Modulo[]> recombine(List<Modulo[]> list, int N, int size)
        {
            // Each new vector is the sum of modulo+1 survivors drawn with repetition. If every
            // survivor x has a·x ≡ c for some equation, the sum gives (modulo+1)·c ≡ c, so every
            // equation already passed still holds. Example with modulo 3: four survivors sum to 4c
            // ≡ c. The list must not be empty, which the caller checks.
            List<Modulo[]> oldlist = list;
            List<Modulo[]> newlist = new List<Modulo[]>();
            Random random = new Random();
            
            for (int i = 0; i < N; i++)
            {
                Modulo[] tmp = new Modulo[size];
                for (int j = 0; j < size; j++) tmp[j] = new Modulo();
                for (int j = 0; j < modulo+1  ; j++)
                {
                    int k = random.Next(oldlist.Count());
                    for (int l = 0; l < size; l++)
                    {
                        tmp[l] = tmp[l] + oldlist[k][l];
                    }
                }
                newlist.Add(tmp);
            }
            return newlist;
        }

        static private bool equals(Modulo[] a, Modulo[] b)
        {
            // Arrays of different length are unequal; otherwise the residues are compared position
            // by position.
            if (b.Length != a.Length) return false;
            for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
            return true;
        }

        /// <summary>
        /// Die Funktion "isPrime" bestimmt ob eine gewisse Ganzzahl prim ist oder nicht.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static bool isPrime(int number)
        {
            // Trial division up to ⌊√number⌋. Example: 9 gives x = 3 and fails at j = 3, while 7
            // gives x = 2 and passes.
            int x = (int)(Math.Floor(Math.Sqrt(number)));
            if (number== 1) return false;
            if (number == 2) return true;
            for (int j = 2; j <= x; j++)
            {
                if (number % j == 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Lexikalisch interpretierbare Sprache
        /// </summary>
        public static bool allowedStrings(string s)
        {
            // Accepts exactly the strings that Convert.ToInt32 parses, the same parse the string
            // constructor uses.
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
            // Describes the expected input: integers separated by spaces, with Enter starting the
            // next row.
            return "int emptyspace next int...\nPress Enter for next row";
        }

    }
}
