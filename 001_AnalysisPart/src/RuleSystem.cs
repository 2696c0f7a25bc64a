/*
 * Holds an ordered list of Rule<T> and pushes a Vectoroflmelements<T> through it, either for one
 * round or repeatedly until a round leaves the vector unchanged. In an "at once" pass every rule
 * reads the same snapshot. In a "one after another" pass each rule reads the vector already
 * updated by the earlier rules. Static builders fill the list either with every index pair or with
 * random rules. Reflection helpers compare the factors of two rules' sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Analysis_Part
{
     public class RuleSystem<T> where T : class
    {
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
        /// An out-of-range index throws ArgumentOutOfRangeException.
        /// </summary>
        public Rule<T> Get(int i)
        {
            return rules[i];
        }
        /// <summary>
        /// Later rules shift down one index, so stored indices become stale.
        /// </summary>
        public void Delete(int i)
        {
            rules.RemoveAt(i);
        }
        public int n()
        {
            return rules.Count();
        }




        /// <summary>
        /// Matches with the == operator of Rule&lt;T&gt;, so the result depends on how
        /// Rule&lt;T&gt; defines equality.
        /// </summary>
        public bool Contains(Rule<T> r)
        {
            for (int i = 0; i < rules.Count; i++)
            {
                if (rules[i] == r)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Adds n*n rules, one per ordered pair (i, j). For n = 2 the order is (0,0), (0,1), (1,0),
        /// (1,1).
        /// </summary>
        public static RuleSystem<T> SimulationInitialisation(int n)
        {
            RuleSystem<T> newsystem = new RuleSystem<T>();
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                    newsystem.Add(new Rule<T>(new Vectoroflmelements<T>(n, i,Matrix<T>.One()), new Vectoroflmelements<T>(n, j,Matrix<T>.One())));
            }
            return newsystem;
        }
        /// <summary>
        /// n is passed to each Rule&lt;T&gt;.Random call, while m is the number of rules.
        /// </summary>
        public static RuleSystem<T> Random(int n, int m)
        {
            RuleSystem<T> NewRuleSystem = new RuleSystem<T>();
            for (int i = 0; i < m; i++)
            {
                NewRuleSystem.Add(Rule<T>.Random(n));
            }
            return NewRuleSystem;

        }
          /// <summary>
          /// Starts at T.One() and keeps the smallest Right[i]*mult/Left[i], so the result never
          /// exceeds One. T must expose a public static parameterless One method, or GetMethod
          /// returns null and Invoke throws.
          /// </summary>
          private T mini(Rule<T> rule1, Rule<T> rule2, T mult)
        {
            
            T min = (T) typeof(T).GetMethod("One").Invoke(null, null);
            for (int i = 0; i < rule1.n(); i++)
            {
                if ((rule1.Right.get(i) as dynamic) * mult / rule2.Left.get(i) < min)
                {
                    min =(T) ((rule1.Right.get(i) as dynamic) * mult / rule2.Left.get(i));
                }

            }
            return min;
        }

        /// <summary>
        /// Returns the largest ratio above Zero that is not exactly One. For ratios 2, 1 and 0.5 it
        /// returns 2, and if no ratio qualifies it returns Zero.
        /// </summary>
        private T maxi(Rule<T> rule1, Rule<T> rule2, int k)
        {
            T max = (T)typeof(T).GetMethod("Zero").Invoke(null, null);
            for (int i = 0; i < rule1.n(); i++)
            {
                dynamic nominator = (rule1.Right.get(k) as dynamic) * rule2.Left.get(i);
                dynamic denominator = (rule1.Right.get(i) as dynamic) * rule2.Right.get(k);
                dynamic division = nominator / denominator;
                if (division > max && division != (typeof(T).GetMethod("One").Invoke(null, null) as dynamic))
                {
                    max = (T)division;
                }
            }

            return max;
        }
          /// <summary>
          /// Covers every ordered pair of rules and uses rules[0].n() as the size for all of them.
          /// </summary>
          public void printSuspectedMultiplicands()
        {
            for (int l = 0; l < rules.Count(); l++)
            {
                for (int j = 0; j < rules.Count(); j++)
                {

                    for (int i = 0; i < rules[0].n(); i++)
                    {
                        for (int k = 0; k < rules[0].n(); k++)
                        {
                            Console.WriteLine(((rules[l].Right.get(i) as dynamic) * rules[j].Left.get(k) / ((rules[l].Right.get(k) as dynamic) * rules[j].Right.get(i))).ToString());
                        }
                        Console.WriteLine("Maxi:" + maxi(rules[l], rules[j], i));
                    }

                }
            }
        }
        /// <summary>
        /// Every rule reads the same input v, so the order of the list does not change which
        /// vectors are added.
        /// </summary>
        public Vectoroflmelements<T> ApplyAtOnceOneRound(Vectoroflmelements<T> v)
        {
            Vectoroflmelements<T> tmp = v + v;
            for (int i = 0; i < n(); i++)
            {
                tmp += rules[i].apply(v);
            }
            return tmp;
        }
        /// <summary>
        /// Each rule reads x after the previous rules have changed it, so reordering the list can
        /// change the result.
        /// </summary>
        public Vectoroflmelements<T> ApplyOneAfterAnotherOneRound(Vectoroflmelements<T> v)
        {
            Vectoroflmelements<T> x = v + v;
            for (int i = 0; i < n(); i++)
            {
                x = x + rules[i].apply(x);
            }
            return x;
        }
        public Vectoroflmelements<T> ApplyAtOnce(Vectoroflmelements<T> v)
        {
            Vectoroflmelements<T> x = v + v;
            
            

            Vectoroflmelements<T> tmp;

            // tmp freezes this round's start. The loop ends once the round's additions leave x
            // equal to tmp under the type's != operator, and it does not stop otherwise.
            do
            {
                tmp = x + x;
                for (int i = 0; i < n(); i++)
                {
                    x = x + rules[i].apply(tmp);
                   
                }
               
               
            } while (x != tmp);
            return x;
        }
        public int ApplyAtOnceCounting(Vectoroflmelements<T> v)
        {
            int counter = 0;
            Vectoroflmelements<T> x = v + v;
            
            Vectoroflmelements<T> tmp;

            do
            {
                tmp = x + x;
                for (int i = 0; i < n(); i++)
                {
                    x = x + rules[i].apply(tmp);

                }

                // Counts rounds, including the last one, which changes nothing.
                counter += 1;

            } while (x != tmp);
            return counter;
        }

        public Vectoroflmelements<T> ApplyOneAfterAnother(Vectoroflmelements<T> v)
        {
            Vectoroflmelements<T> x = v + v;
            Vectoroflmelements<T> tmp;

            do
            {
                tmp = x + x;
                for (int i = 0; i < n(); i++)
                {
                    // Unlike ApplyAtOnce, each rule reads the x just updated in the same round.
                    x = x + rules[i].apply(x);
                }


            } while (x != tmp);


            return x;
        }
        public override string ToString()
        {
            // An empty system gives "[]", and otherwise rules are joined as "[a, b, c]".
            if (n() == 0)
                return "[]";
            string s = "[";
            for (int i = 0; i < n() - 1; i++)
                s += rules[i].ToString() + ", ";
            return s+rules[n()-1].ToString()+"]";
        }
     
     
      

        
    }
}
