/*
 * Holds an ordered list of Rule<T> objects and applies them to a Vectoroflmelements<T>, either
 * once or repeatedly until the vector stops changing. It also builds rule sets and prints ratios
 * between the components of pairs of rules. Arithmetic on T goes through dynamic. The constants
 * One and Zero are looked up by reflection, so T must expose public static parameterless methods
 * with those names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WindowsFormsApplication1
{
  public  class RuleSystem<T>where T: class
    {
        /// <summary>
        /// Insertion order matters: the sequential apply methods feed each rule the output of the
        /// rules before it.
        /// </summary>
        List<Rule<T>> rules;

        public RuleSystem()
        {
            rules = new List<Rule<T>>();
        }
        public void Add(Rule<T> rule)
        {
            rules.Add(rule);
        }
        /// <summary>
        /// An index outside 0..n()-1 makes the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public  Rule<T> Get(int i)
        {
            return rules[i];
        }
        public void Delete(int i)
        {
            rules.RemoveAt(i);
        }
        public int n()
        {
            return rules.Count();
        }

        public bool Contains(Rule<T> r)
        {
            // Compares with ==, which is reference equality unless Rule<T> defines its own
            // operator.
            for (int i = 0; i < rules.Count; i++)
            {
                if (rules[i] == r)
                {
                    return true;
                }
            }
            return false;
        }

        public static RuleSystem<T> SimulationInitialisation(int n)
        {
            RuleSystem<T> res = new RuleSystem<T>();

            // Builds n*n rules, one for every (i, j) pair in row order; n = 2 yields (0,0), (0,1),
            // (1,0), (1,1).
            for (int i = 0; i <n; i++)
            {
                for (int j = 0; j <n; j++)
                {
                    res.Add(new Rule<T>(new Vectoroflmelements<T>(n, i, Matrix<T>.One()), new Vectoroflmelements<T>(n, j, Matrix<T>.One())));
                }
            }

            return res;
        }

        //Sets of random rules

        public static RuleSystem<T> Random(int n, int m)
        {
            RuleSystem<T> res = new RuleSystem<T>();

            // A value of m at or below zero gives an empty system.
            for (int i = 0; i < m; i++)
            {
                res.Add(Rule<T>.Random(n));
            }

            return res;
        }

        T mini(Rule<T> rule1,Rule<T> rule2, T mult)//for a set of rules
        {
            // If T has no public static One method, GetMethod returns null and Invoke throws.
            T res = (dynamic)typeof(T).GetMethod("One").Invoke(null, null);
            // The loop bound comes from rule1 alone, so rule2.Left must have at least as many
            // components. Because the result starts at One, it never exceeds One. For ratios 3 and
            // 0.5 it returns 0.5, and if every ratio is 1 or more it returns One.
            for(int i=0;i< rule1.n(); i++)
            {
                if ((dynamic)rule1.Right.get(i) * mult / rule2.Left.get(i) < res)
                {
                    res = (dynamic)rule1.Right.get(i) * mult / rule2.Left.get(i);
                }
            }
            return res;
        }
        T maxi(Rule<T> rule1, Rule<T> rule2, int k)//for a set of rules
        {
            T res = (dynamic)typeof(T).GetMethod("Zero").Invoke(null, null);
            for (int i = 0; i < rule1.n(); i++)
            {
                // Keeps the largest cross ratio but skips values equal to One. If no ratio is both
                // above Zero and different from One, it returns Zero.
                if ((dynamic)rule1.Right.get(k) * rule2.Left.get(i) / ((dynamic)rule1.Right.get(i) * rule2.Right.get(k)) > res && (dynamic)rule1.Right.get(k) * rule2.Left.get(i) / ((dynamic)rule1.Right.get(i) * rule2.Right.get(k)) != (dynamic)typeof(T).GetMethod("One").Invoke(null, null))
                {
                    res = (dynamic)rule1.Right.get(k) * rule2.Left.get(i) / ((dynamic)rule1.Right.get(i) * rule2.Right.get(k));
                }
            }
            return res;
        }


        public void printSuspectedMultiplicands()
        {
            // Covers every ordered pair of rules, including a rule paired with itself. With r
            // rules of length d, this prints r*r*d*(d+1) lines.
            for (int i1 = 0; i1 < rules.Count(); i1++)
                for (int i2 = 0; i2 < rules.Count(); i2++)
                    for (int j = 0; j < rules[0].n(); j++)
                    {
                        for (int w = 0; w < rules[0].n(); w++)
                        {
                            Console.WriteLine(((dynamic)rules[i1].Right.get(j) * rules[i2].Left.get(w) / ((dynamic)rules[i1].Right.get(w) * rules[i2].Right.get(j))).ToString());
                        }
                        Console.WriteLine("Maxi:" + maxi(rules[i1], rules[i2], j));
                    }
        }

        public Vectoroflmelements<T> ApplyAtOnceOneRound(Vectoroflmelements<T> v)
        {
            Vectoroflmelements<T> res =v+v;//we use the fact that <v,u> is symmetrical

            // Every rule receives the original v, so the order of the rules does not change the
            // inputs they see.
            for (int i = 0; i < n(); i++)
            {
                res += rules[i].apply(v);
            }

            return res;// we do not need to normalize with this function
        }

        public Vectoroflmelements<T> ApplyOneAfterAnotherOneRound(Vectoroflmelements<T> v)
        {
            Vectoroflmelements<T> res = v + v;//we use the fact that <v,u> is symmetrical

            for (int i = 0; i < n(); i++)
            {
                // Each rule receives res, which already includes the earlier rules' contributions,
                // so the order of the rules changes the result.
                res += rules[i].apply(res);
            }

            return res;// we do not need to normalize with this function
        }

        public Vectoroflmelements<T> ApplyAtOnce(Vectoroflmelements<T> v)
        {
            Vectoroflmelements<T> new_v = v + v;//we use the fact that <v,u> is symmetrical
            Vectoroflmelements<T> old_v;
            // The loop repeats until the != operator of Vectoroflmelements<T> reports no change.
            // If that never happens, the loop does not end.
            do
            {
                old_v = new_v + new_v;
                for (int i = 0; i < n(); i++)
                {
                    // Every rule reads the same snapshot, old_v, taken at the start of the round.
                    new_v += rules[i].apply(old_v);
                }
            } while (new_v != old_v);
            
                return new_v;
       }

        public int ApplyAtOnceCounting(Vectoroflmelements<T> v)
        {
            int k = 0;
            Vectoroflmelements<T> new_v = v + v;//we use the fact that <v,u> is symmetrical
            Vectoroflmelements<T> old_v;
            do
            {
                old_v = new_v + new_v;
                for (int i = 0; i < n(); i++)
                {
                    new_v += rules[i].apply(old_v);
                }
                k++;//display the number of time we have applied rule sytem 1,....,n_of_rules to a vector v till reaching a pro-eigenvector
            } while (new_v != old_v);
            // Because this is a do-while loop, the count is at least 1.
            return k;
        }

        public Vectoroflmelements<T> ApplyOneAfterAnother(Vectoroflmelements<T> v)
        {
            Vectoroflmelements<T> new_v = v + v;//we use the fact that <v,u> is symmetrical
            Vectoroflmelements<T> old_v;
            do
            {
                old_v = new_v + new_v;
                for (int i = 0; i < n(); i++)
                {
                    // Unlike ApplyAtOnce, each rule here sees new_v as already updated by the
                    // rules before it.
                    new_v += rules[i].apply(new_v);
                }
                Vectoroflmelements<T> normalized = new Vectoroflmelements<T>();
                for (int i = 0; i < new_v.n(); i++)
                {
                    normalized.Add((dynamic)old_v.get(i) / (dynamic)new_v.get(i));
                }
            } while (new_v != old_v);
            return new_v;
       }


        //ToString methods
        public override string ToString()
        {
            // An empty system gives "[]", and two rules a and b give "[a, b]".
            if (n() == 0) return "[]";
            string res = "[";
            for (int i = 0; i < n()-1; i++)
            {
                res += rules[i].ToString() + ", ";
            }
            return res + rules[n() - 1].ToString()+ "]";
        }
    }
}
