/*
 * Parses logic formulas over named feature variables into CUDD binary decision diagrams and uses
 * them as elements of a lattice. All instances share static state: dic maps each name to a CUDD
 * variable index, vars holds the CUDD variable set, and upgradeFeature flags variables by index.
 * Either initialiseVariables or initialise must run first, because they start CUDD and create
 * vars, which both parsing and variableIndex need. initialiseUpgradeFeatures must run after
 * initialiseVariables, because it sizes its array from dic. The operators then combine values:
 * join is Or, meet is And, division is implication passed through approximate, and ordering is
 * tested through meet. getFiniteLattice and LinearCombination build on these operators.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using PAT.Common.Classes.CUDDLib;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// A lattice element is one BDD in value; everything else about the lattice (variables, names,
    /// upgrade flags) is static and shared.
    /// </summary>
    [Serializable]
    class LatticeBasedOnBDD
    {
        /// <summary>
        /// Indexed by CUDD variable index; a true entry makes approximate collapse that variable's
        /// false branch into the meet with its true branch. variableIndex grows it as new variables
        /// appear.
        /// </summary>
        public static bool[] upgradeFeature;
        /// <summary>
        /// Indices are handed out in insertion order 0, 1, 2, …, so they equal vars.GetNumVars() at
        /// the moment each name is added.
        /// </summary>
        private static Dictionary<string, int> dic = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        public CUDDNode value;
        /// <summary>
        /// Shared by every instance for printing, and its variable count sets how many assignments
        /// getFiniteLattice enumerates.
        /// </summary>
        private static CUDDVars vars;
        /// <summary>
        /// Only One() reads this; it initialises five variables when neither initialise method has
        /// run.
        /// </summary>
        private static bool initialised = false;
        /// <summary>
        /// Returns the stored index for a known name; otherwise allocates the next index (the
        /// current variable count), adds that CUDD variable to vars and records the name. Example:
        /// with three variables and upgradeFeature of length 3, the array grows to length 4 with
        /// slot 3 false, and the name gets index 3.
        /// </summary>
        private static int variableIndex(String s)
        {
            if (dic.ContainsKey(s))
                return dic[s];
            else
            {
                // The growth check keeps upgradeFeature at least as long as the variable count, so
                // approximate can index it by any allocated variable.
                if (upgradeFeature == null)
                    upgradeFeature = new bool[1];
                else if(upgradeFeature.Count() <= vars.GetNumVars())
                {
                    bool[] temp = new bool[upgradeFeature.Count() + 1];
                    for (int i = 0; i < upgradeFeature.Count(); i++)
                        temp[i] = upgradeFeature[i];
                    temp[upgradeFeature.Count()] = false;
                    upgradeFeature = temp;
                }
                int index = vars.GetNumVars();
                Console.WriteLine(index);
                vars.AddVar(CUDD.Var(index));
                dic.Add(s, index);
                Console.WriteLine("Current dic: ");
                foreach (String i in dic.Keys)
                    Console.WriteLine(i);
                return index;
            }
        }
        public LatticeBasedOnBDD() { }
        /// <summary>
        /// Strips all spaces, splits on commas and starts a fresh CUDD and vars before registering
        /// each name. For example, "a, b ,c" becomes "a,b,c" and gets indices 0, 1 and 2. Returns
        /// false at the first name that is a reserved word or contains a parenthesis. Names before
        /// that one stay registered.
        /// </summary>
        public static bool initialiseVariables(String variables)
        {
            String trimmedVariables = variables.Replace(" ", "");
            String[] variablesList = trimmedVariables.Split(',');
            // check for syntax&semantical errors for e.g. "(", "not", "and"...
            initialised = true;
            // CUDD initialization.
            CUDD.InitialiseCUDD(256, 256, 262144, 0.1);
            vars = new CUDDVars();
            dic.Clear();
            for (int i = 0; i < variablesList.Length; i++)
            {
                // These words and parentheses are tokens of the formula parser, so a variable with
                // such a name could not be told apart in a formula.
                if (variablesList[i].ToLower().Equals("and") || variablesList[i].ToLower().Equals("or") || variablesList[i].ToLower().Equals("not") || variablesList[i].ToLower().Equals("true") || variablesList[i].ToLower().Equals("false") || variablesList[i].Contains("(") || variablesList[i].Contains(")"))
                    return false;
                variableIndex(variablesList[i]);
            }
            return true;
        }
        /// <summary>
        /// Replaces upgradeFeature with a new all-false array of dic's size, which drops any
        /// earlier flags. Each listed name must already be registered, or the method returns false.
        /// Flags set before the failing name remain. Example: with dic {a:0, b:1, c:2}, "b" gives
        /// [false, true, false].
        /// </summary>
        public static bool initialiseUpgradeFeatures(String upgradeFeatures)
        {
            upgradeFeature = new bool[dic.Count()];
            String trimmedUpgradeFeatures = upgradeFeatures.Replace(" ", "");
            String[] upgradeFeaturesList = trimmedUpgradeFeatures.Split(',');
            foreach (String s in upgradeFeaturesList)
            {
                if (!(dic.ContainsKey(s)))
                    return false;
                // The name is known at this point, so variableIndex only looks it up and allocates
                // nothing.
                upgradeFeature[variableIndex(s)] = true;
            }
            return true;
        }
        /// <summary>
        /// Shunting-style parser with two stacks whose top is index 0. operators holds "(", "and",
        /// "or", "not" and operand markers (the variable's own name), and booleanExpressions holds
        /// BDD nodes. A syntax error prints a message and returns early, leaving value null.
        /// </summary>
        public LatticeBasedOnBDD(String logicformula)
        {
            // Padding parentheses with spaces makes them separate tokens after the split, even in
            // "(a)" with no spaces.
            logicformula = logicformula.Replace("(", " ( ");
            logicformula = logicformula.Replace(")", " ) ");
            logicformula = logicformula.ToLower();
            Console.WriteLine(logicformula);
            // Collapsing runs of spaces lets a split on one space yield only tokens, apart from
            // possible empty first and last entries, which the loop skips.
            while (logicformula.Contains("  "))
                logicformula = logicformula.Replace("  ", " ");
            Console.WriteLine(logicformula);
            String[] splited = logicformula.Split(' ');
            List<String> operators = new List<String>();
            List<CUDDNode> booleanExpressions = new List<CUDDNode>();
            for (int k = 0; k < splited.Count();k++)
            {
                Console.WriteLine("stack content at iteration " + k + ": ");
                foreach (String i in operators)
                    Console.WriteLine(i);
                Console.WriteLine("booleanExpressions at iteration " + k + ": ");
                foreach (CUDDNode i in booleanExpressions)
                    CUDD.Print.PrintVector(i, vars);
                if (splited[k].Length == 0)
                    continue;
                if (splited[k].ToLower().Equals("true") || splited[k].ToLower().Equals("false"))
                {
                    // The constants are operands, so they go on to the operand branch below,
                    // which builds their nodes.
                }
                // "(" may only start the formula or follow an operator or another "("; after an
                // operand marker it is an error.
                if (splited[k].Equals("("))
                {
                    if (operators.Count == 0)
                        operators.Insert(0, "(");
                    else if (operators[0].Equals("or") || operators[0].Equals("and") || operators[0].Equals("not") || operators[0].Equals("("))
                        operators.Insert(0, "(");
                    else
                    {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": ( following neither and, nor or, nor not, nor (");
                        return;
                    }
                    continue;
                }
                // A "not" directly on top of another "not" pops it, so double negation cancels out
                // before any node is built.
                if (splited[k].ToLower().Equals("not"))
                {
                    if (operators.Count == 0 || operators[0].Equals("and") || operators[0].Equals("or") || operators[0].Equals("("))
                        operators.Insert(0, "not");
                    else if (operators[0].Equals("not"))
                        operators.RemoveAt(0);
                    else
                    {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": not following neither and, nor or, nor not, nor (");
                        return;
                    }
                    continue;
                }
                // "and" must follow an operand marker. It is only pushed here and is applied when
                // the next operand arrives, which gives it precedence over "or".
                if (splited[k].ToLower().Equals("and"))
                {
                    if (operators.Count == 0)
                    {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": and as the first symbol");
                        return;
                    }
                    else if (operators[0].Equals("and") || operators[0].Equals("or") || operators[0].Equals("(") || operators[0].Equals("not"))
                    {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": and following " + operators[0]);
                        return;
                    }
                    operators.Insert(0, "and");
                }
                else if (splited[k].ToLower().Equals("or"))
                {
                    if (operators.Count == 0)
                    {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": and as the first symbol");
                        return;
                    }
                    else if (operators[0].Equals("and") || operators[0].Equals("or") || operators[0].Equals("(") || operators[0].Equals("not"))
                    {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": or following " + operators[0]);
                        return;
                    }
                    // When the operand is alone or sits directly on "(", "or" is pushed and
                    // resolved later. Otherwise the top two expressions are merged with Or at
                    // once, and no new operator is pushed.
                    if (operators.Count == 1 || operators[1].Equals("("))
                        operators.Insert(0, "or");
                    else
                    {
                        operators.RemoveAt(0);
                        CUDDNode or = CUDD.Function.Or(booleanExpressions[0], booleanExpressions[1]);
                        booleanExpressions.RemoveAt(0);
                        booleanExpressions.RemoveAt(0);
                        booleanExpressions.Insert(0, or);
                    }
                }
                else if (splited[k].Equals(")"))
                {
                    // ")" needs an operand marker on top with at least one entry beneath it.
                    if (operators.Count <= 1)
                    {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": ) as the " + ((operators.Count == 0) ? "first" : "second") + " symbol");
                        return;
                    }
                    else if (operators[0].Equals("and") || operators[0].Equals("or") || operators[0].Equals("(") || operators[0].Equals("not"))
                    {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": ) following " + operators[0]);
                        return;
                    }
                    // Folds pending "or" operators inside the group until the group's "(" sits
                    // directly under the operand marker.
                    while (!operators[1].Equals("("))
                    {
                        if (operators[1].Equals("or"))
                        {
                            operators.RemoveAt(0);
                            operators.RemoveAt(0);
                            CUDDNode or = CUDD.Function.Or(booleanExpressions[0], booleanExpressions[1]);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.Insert(0, or);
                        }
                    }
                    // Removing "(" leaves the operand marker for the group's result on top. A
                    // "not" that preceded the group is applied to the whole group here.
                    if (operators[1].Equals("("))
                    {
                        operators.RemoveAt(1);
                        if (operators.Count > 1 && operators[1].Equals("not"))
                        {
                            CUDDNode not = CUDD.Function.Not(booleanExpressions[0]);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.Insert(0, not);
                            operators.RemoveAt(1);
                        }
                    }
                    // An "and" that preceded the group is folded now. Popping the marker and the
                    // "and" leaves the earlier operand's marker to stand for the combined node.
                    if (operators.Count > 1)
                    {
                        if (operators[1].Equals("and"))
                        {
                            operators.RemoveAt(0);
                            operators.RemoveAt(0);
                            CUDDNode and = CUDD.Function.And(booleanExpressions[0], booleanExpressions[1]);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.Insert(0, and);
                        }
                    }
                }
                else
                {
                    // Unknown names get a new variable index here, so formulas can introduce
                    // variables that were not registered at initialisation.
                    CUDDNode var = splited[k].Equals("true") ? CUDD.ONE : (splited[k].Equals("false") ? CUDD.ZERO : CUDD.Var(variableIndex(splited[k])));
                    CUDD.Ref(var);
                    // A pending "not" binds to this single variable only, and is popped once
                    // applied.
                    if (operators.Count > 0 && operators[0].Equals("not"))
                    {
                        Console.WriteLine("Not found, now compare newVar before and after negation: ");
                        operators.RemoveAt(0);
                        CUDD.Print.PrintVector(var, vars);
                        var = CUDD.Function.Not(var);
                        CUDD.Print.PrintVector(var, vars);
                    }
                    // At the start, after "(" or after "or", the operand is pushed together with
                    // its name as marker. "or" stays pending because it binds weaker than "and".
                    if (operators.Count == 0 || operators[0].Equals("(") || operators[0].Equals("or"))
                    {
                        booleanExpressions.Insert(0, var);
                        operators.Insert(0, splited[k]);
                    }
                    else if (operators[0].Equals("and"))
                    {
                        operators.RemoveAt(0);
                        CUDDNode and = CUDD.Function.And(booleanExpressions[0], var);
                        booleanExpressions.RemoveAt(0);
                        booleanExpressions.Insert(0, and);
                    }
                    else if (operators[0].Equals("or"))
                    {
                        if (operators.Count > 3 && operators[2].Equals("or"))
                        {
                            CUDDNode or = CUDD.Function.Or(booleanExpressions[0], booleanExpressions[1]);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.Insert(0, or);
                            operators.RemoveAt(1);
                            operators.RemoveAt(1);
                        }
                        operators.Insert(0, splited[k]);
                        booleanExpressions.Insert(0, CUDD.Var(variableIndex(splited[k])));
                    }
                    else
                    {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": Variable " + splited[k] + " following a variable");
                        return;
                    }
                }
            }
            Console.WriteLine("stack content after all iterations: ");
            foreach (String i in operators)
                Console.WriteLine(i);
            Console.WriteLine("booleanExpressions after all iterations: ");
            foreach (CUDDNode i in booleanExpressions)
                CUDD.Print.PrintVector(i, vars);
            // Folds the remaining binary operators found beneath the top marker until a single
            // marker remains. The finished formula is then the top node of booleanExpressions.
            while (operators.Count > 1)
            {
                Console.WriteLine("CleanUp " + operators.Count);
                if (operators[1].Equals("and"))
                {
                    CUDDNode and = CUDD.Function.And(booleanExpressions[0], booleanExpressions[1]);
                    booleanExpressions.RemoveAt(0);
                    booleanExpressions.RemoveAt(0);
                    booleanExpressions.Insert(0, and);
                    operators.RemoveAt(1);
                    operators.RemoveAt(1);
                }
                else if (operators[1].Equals("or"))
                {
                    CUDDNode or = CUDD.Function.Or(booleanExpressions[0], booleanExpressions[1]);
                    booleanExpressions.RemoveAt(0);
                    booleanExpressions.RemoveAt(0);
                    booleanExpressions.Insert(0, or);
                    operators.RemoveAt(1);
                    operators.RemoveAt(1);
                }
                else
                {
                    Console.WriteLine("Error in formating the logic formula " + logicformula + ": " + operators[1] + " left unresolved");
                    return;
                }
            }
            value = booleanExpressions[0];
        }
        /// <summary>
        /// Wraps the node without taking a new reference, so the node's existing reference now
        /// belongs to this element.
        /// </summary>
        public LatticeBasedOnBDD(CUDDNode value)
        {
            this.value = value;
        }
        /// <summary>
        /// Also replaces the static vars, which changes printing and getFiniteLattice for every
        /// instance.
        /// </summary>
        public LatticeBasedOnBDD(CUDDVars vars, CUDDNode value)
        {
            LatticeBasedOnBDD.vars = vars;
            this.value = value;
        }
        //Usage: Each FD is initialised with n as the number of variables
        //The value of n corresponds to a lattice of size 2^n
        public static void initialise(int numberOfVariables)
        {
            initialised = true;
            Console.WriteLine("Initialized");
            // CUDD initialization.
            CUDD.InitialiseCUDD(256, 256, 262144, 0.1);

            vars = new CUDDVars();
            for (int i = 0; i < numberOfVariables; i++)
            {
                vars.AddVar(CUDD.Var(i));
            }
            upgradeFeature = new bool[numberOfVariables];
        }
        /// <summary>
        /// The caller's array becomes the shared flag array itself, not a copy, so later changes
        /// the caller makes to it affect approximate.
        /// </summary>
        public static void initialise(int numberOfVariables, bool[] upgradeFeatures)
        {
            initialise(numberOfVariables);
            upgradeFeature = upgradeFeatures;
        }
        /// <summary>
        /// Rebuilds the BDD bottom-up. At each node on an upgrade variable, the false branch
        /// becomes then∧else, so the result never exceeds a, and switching that variable from false
        /// to true can only raise the value. Example: for ¬x0 with x0 upgradeable, then is ZERO and
        /// else is ONE, so the false branch becomes ZERO and the result is ZERO. Without the flag,
        /// the result stays ¬x0.
        /// </summary>
        public static CUDDNode approximate(CUDDNode a)
        {
            CUDD.Ref(a);
            if (a.IsConstant())
                return a;
            CUDDNode returnNode;
            CUDDNode then = approximate(a.GetThen());
            CUDDNode elseNode = approximate(a.GetElse());
            if (upgradeFeature[a.GetIndex()])
            {
                CUDD.Ref(then);
                returnNode = CUDD.Function.ITE(CUDD.Var(a.GetIndex()), then, CUDD.Function.And(then, elseNode));
            }
            else
                returnNode = CUDD.Function.ITE(CUDD.Var(a.GetIndex()), then, elseNode);
            return returnNode;
        }
        /// <summary>
        /// Same recursion, but every variable's false branch becomes then∨else. The result is at
        /// least a, and switching any variable from true to false never lowers it. Example: x0 has
        /// then ONE and else ZERO, so it becomes ONE.
        /// </summary>
        public static CUDDNode closeDown(CUDDNode a)
        {
            CUDD.Ref(a);
            if (a.IsConstant())
                return a;
            CUDDNode returnNode;
            CUDDNode then = closeDown(a.GetThen());
            CUDDNode elseNode = closeDown(a.GetElse());
            returnNode = CUDD.Function.ITE(CUDD.Var(a.GetIndex()), then, CUDD.Function.Or(then, elseNode));
            return returnNode;
        }
        /// <summary>
        /// Join is Or. Both operands are Ref'd first, because CUDD.Function calls use up a
        /// reference to their arguments, and a and b must stay usable afterwards.
        /// </summary>
        public static LatticeBasedOnBDD operator +(LatticeBasedOnBDD a, LatticeBasedOnBDD b)
        {
            CUDD.Ref(a.value);
            CUDD.Ref(b.value);
            LatticeBasedOnBDD c = new LatticeBasedOnBDD(CUDD.Function.Or(a.value, b.value));
            return c;
        }
        /// <summary>
        /// Meet is And, with the same extra references as join.
        /// </summary>
        public static LatticeBasedOnBDD operator *(LatticeBasedOnBDD a, LatticeBasedOnBDD b)
        {
            CUDD.Ref(a.value);
            CUDD.Ref(b.value);
            LatticeBasedOnBDD c = new LatticeBasedOnBDD(CUDD.Function.And(a.value, b.value));
            return c;
        }
        /// <summary>
        /// Computes b→a and then restricts it with approximate so that it respects upgrade
        /// features. Example: with a = ZERO and b = x0, the implication is ¬x0. With x0
        /// upgradeable, the result becomes ZERO.
        /// </summary>
        public static LatticeBasedOnBDD operator /(LatticeBasedOnBDD a, LatticeBasedOnBDD b)
        {
            CUDD.Ref(a.value);
            CUDD.Ref(b.value);
            LatticeBasedOnBDD c = new LatticeBasedOnBDD(approximate(CUDD.Function.Implies(b.value, a.value)));
            return c;
        }
        /// <summary>
        /// CUDD keeps one node per Boolean function, so comparing nodes tests whether the two
        /// formulas are logically equivalent.
        /// </summary>
        public static bool operator ==(LatticeBasedOnBDD a, LatticeBasedOnBDD b)
        {
            CUDD.Ref(a.value);
            CUDD.Ref(b.value);
            bool equal = (a.value == b.value);
            CUDD.Deref(a.value);
            CUDD.Deref(b.value);
            return equal;
        }
        public static bool operator !=(LatticeBasedOnBDD a, LatticeBasedOnBDD b)
        {
            return !(a == b);
        }
        /// <summary>
        /// The complement of the constant ONE gives the constant-false node, the lattice bottom.
        /// Unlike One, this does not initialise CUDD.
        /// </summary>
        public static LatticeBasedOnBDD Zero()
        {
            CUDDNode var = CUDD.Function.Not(CUDD.ONE);
            CUDD.Ref(var);
            return new LatticeBasedOnBDD(var);
        }
        /// <summary>
        /// The constant-true node, the lattice top.
        /// </summary>
        public static LatticeBasedOnBDD One()
        {
            if (!initialised) // set default number of variables to 5
                LatticeBasedOnBDD.initialise(5);
            CUDDNode var = CUDD.ONE;
            CUDD.Ref(var);
            return new LatticeBasedOnBDD(var);
        }
        /// <summary>
        /// a ≥ b exactly when a∧b equals b, that is, when b implies a. Example: a = x0∨x1 and b =
        /// x0 give a∧b = x0 = b, so the result is true.
        /// </summary>
        public static bool operator >=(LatticeBasedOnBDD a, LatticeBasedOnBDD b)
        {
            return ((a * b) == b);
        }
        public static bool operator <=(LatticeBasedOnBDD a, LatticeBasedOnBDD b)
        {
            return ((a * b) == a);
        }
        public void print()
        {
            CUDD.Print.PrintVector(value, vars);
        }
        public override String ToString()
        {
            return getFiniteLattice().ToString();
        }
        /// <summary>
        /// Point i is the assignment whose bit j is variable j's value. Each pair (i, i+2^j) with
        /// bit j clear in i adds one variable. Example: n = 2 gives (0,1), (0,2), (1,3) and (2,3).
        /// </summary>
        public static Preorder getPreorderForVariableNumber(int n)
        {
            Preorder p = new Preorder((int)Math.Pow(2, n));
            for (int i = 0; i < (int)Math.Pow(2, n); i++)
            {
                for (int j = 0; j < n; j++)
                    if ((i & (int)Math.Pow(2, j)) == 0)
                        p.addOrderPair(i, i + (int)Math.Pow(2, j));
            }
            return p;
        }
        /// <summary>
        /// Walks from the root to a leaf, taking the then-branch when the bit for the node's
        /// variable index is set in i. Any constant other than ZERO counts as true. Example: for
        /// x0∧¬x1 and i = 1, the walk goes then at x0 and else at x1, reaching ONE.
        /// </summary>
        private bool evaluate(int i)
        {
            CUDDNode node = this.value;
            while (!node.IsConstant())
            {
                if (((int)Math.Pow(2, node.GetIndex()) & i) != 0)
                    node = node.GetThen();
                else
                    node = node.GetElse();
            }
            if (node == CUDD.ZERO)
                return false;
            return true;
        }
        //This methods generates a finite lattice directly over all vectors
        //It evaluates all vectors. Expensive but uses no temporary BDD space
        public FiniteLattice getFiniteLattice()
        {
            // Bit i records the formula's value under assignment i, as evaluated by evaluate. The
            // count includes variables that formulas added through variableIndex.
            BitArray values = new BitArray((int)Math.Pow(2, vars.GetNumVars()));
            for (int i = 0; i < (int)Math.Pow(2, vars.GetNumVars()); i++)
                if (evaluate(i))
                    values[i] = true;
            return new FiniteLattice(values, getPreorderForVariableNumber(vars.GetNumVars()));
        }
        /// <summary>
        /// For each vector set[i], the multiplicand starts at One and is met with vec[j]/set[i][j]
        /// wherever set[i][j] is not below vec[j]. Every set[i] must have at least vec.Length
        /// entries.
        /// </summary>
        public static LinearCombination<LatticeBasedOnBDD> LinearCombination(List<LatticeBasedOnBDD[]> set, LatticeBasedOnBDD[] vec)
        {
            // Fields are assigned without new, which C# allows only for a struct, so
            // LinearCombination is a value type.
            LinearCombination<LatticeBasedOnBDD> l;
            l.CombinationExists = true;
            l.Multiplicands = new LatticeBasedOnBDD[set.Count()];
            for (int i = 0; i < l.Multiplicands.Length; i++)
            {
                l.Multiplicands[i] = One();
                for (int j = 0; j < vec.Length; j++)
                    if (!(set[i][j] <= vec[j]))
                        l.Multiplicands[i] *= ((vec[j] / set[i][j]));
            }
            // The combination exists only if, for every component j, vec[j] equals
            // Matrix.multiplyVectors applied to column j of set and the multiplicands.
            for (int j = 0; j < vec.Length; j++)
            {
                if (!(vec[j] == Matrix<LatticeBasedOnBDD>.multiplyVectors(Matrix<LatticeBasedOnBDD>.getColumn(set, j), l.Multiplicands)))
                    l.CombinationExists = false;
            }
            return l;
        }
        /// <summary>
        /// Console demonstration on three variables. initialise(3) leaves every upgrade flag false,
        /// so approximate reproduces its input function here. It waits for Enter at the ReadLine,
        /// and it ends by dereferencing vars and shutting CUDD down, so CUDD must be initialised
        /// again before any later use.
        /// </summary>
        public static void Test1()
        {
            Console.WriteLine("\nTest program for CUDD\n====================");
            initialise(3);
            CUDDNode ret;

            CUDDNode expr = CUDD.Function.And(CUDD.Function.And(CUDD.Function.Not(CUDD.Var(0)), CUDD.Var(1)),
                CUDD.Var(2));
            Console.WriteLine("c: ");
            CUDD.Print.PrintVector(expr, vars);
            CUDD.Print.PrintVector(approximate(expr), vars);
            CUDD.Print.PrintVector(expr, vars);

            CUDD.Print.PrintVector(closeDown(expr), vars);
            CUDD.Print.PrintVector(approximate(closeDown(expr)), vars);
            CUDD.Deref(expr);
            expr = CUDD.Function.And(CUDD.Function.And(CUDD.Function.Not(CUDD.Var(0)), CUDD.Function.Not(CUDD.Var(1))),
                CUDD.Function.Not(CUDD.Var(2)));
            Console.WriteLine("b: ");
            CUDD.Print.PrintVector(expr, vars);
            CUDD.Print.PrintVector(approximate(expr), vars);
            CUDD.Print.PrintVector(closeDown(expr), vars);
            CUDD.Print.PrintVector(approximate(closeDown(expr)), vars);
            CUDD.Deref(expr);
            ret = CUDD.Constant(1.5);
            Console.WriteLine("\nConstant(1.5)");
            CUDD.Print.PrintVector(ret, vars);
            CUDD.Deref(ret);
            ret = CUDD.Var(0);
            Console.WriteLine("\nVar(0)");
            CUDD.Print.PrintVector(ret, vars);
            CUDD.Deref(ret);
            CUDDNode a;
            CUDDNode b;
            CUDDNode c;
            a = CUDD.Var(0);
            b = CUDD.Var(2);
            Console.Write("\na: ");
            CUDD.Print.PrintVector(a, vars);
            Console.Write("b: ");
            CUDD.Print.PrintVector(b, vars);
            CUDD.Ref(a);
            c = CUDD.Function.Not(a);
            Console.WriteLine("\nNot(a)");
            CUDD.Print.PrintVector(c, vars);
            CUDD.Deref(c);
            CUDD.Ref(a);
            CUDD.Ref(b);
            c = CUDD.Function.Or(a, b);
            Console.WriteLine("\nOr(a, b)");
            CUDD.Print.PrintVector(c, vars);
            CUDD.Deref(c);
            CUDD.Ref(a);
            CUDD.Ref(b);
            c = CUDD.Function.And(a, b);
            Console.WriteLine("\nAnd(a, b)");
            CUDD.Print.PrintVector(c, vars);
            CUDD.Deref(c);
            CUDD.Ref(a);
            CUDD.Ref(b);
            c = CUDD.Function.Xor(a, b);
            Console.WriteLine("\nXor(a, b)");
            CUDD.Print.PrintVector(c, vars);
            CUDDNode d = approximate(c);
            CUDD.Print.PrintVector(d, vars);
            CUDD.Deref(c);
            CUDD.Ref(a);
            CUDD.Ref(b);

            c = CUDD.Function.Implies(CUDD.Function.Not(CUDD.Var(1)), CUDD.Function.Not(CUDD.Var(2)));
            Console.WriteLine("\nImplies(a, b)");
            CUDD.Print.PrintVector(c, vars);
            d = approximate(c);
            CUDD.Print.PrintVector(d, vars);
            CUDD.Deref(c);
            Console.ReadLine();

            CUDD.Deref(a);
            CUDD.Deref(b);

            a = CUDD.Create();
            a = CUDD.Matrix.SetVectorElement(a, vars, 0, 1);
            a = CUDD.Matrix.SetVectorElement(a, vars, 1, 2);
            a = CUDD.Matrix.SetVectorElement(a, vars, 2, 3);
            a = CUDD.Matrix.SetVectorElement(a, vars, 3, 4);
            b = CUDD.Create();
            b = CUDD.Matrix.SetVectorElement(b, vars, 0, 0);
            b = CUDD.Matrix.SetVectorElement(b, vars, 1, 2);
            b = CUDD.Matrix.SetVectorElement(b, vars, 2, 4);
            b = CUDD.Matrix.SetVectorElement(b, vars, 3, 6);
            Console.Write("\na: ");
            CUDD.Print.PrintVector(a, vars);
            Console.Write("b: ");
            CUDD.Print.PrintVector(b, vars);
            CUDD.Deref(a);
            CUDD.Deref(b);
            vars.Deref();
            CUDD.CloseDownCUDD();
            Console.WriteLine();
        }
    }
}
