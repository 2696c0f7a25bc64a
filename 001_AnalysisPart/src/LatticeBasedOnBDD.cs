/*
 * Holds one set of feature configurations as a BDD in value, while the variable manager, the
 * name-to-index map and the upgrade flags are static and shared by every instance. A setup call
 * (initialiseVariables, initialise or, implicitly, One) must run before any variable is created.
 * initialiseUpgradeFeatures, or initialise with flags, must run before approximate or the /
 * operator read those flags. The formula constructor splits a string into tokens and folds them
 * with an operator stack and an expression stack into one BDD, registering unseen names through
 * variableIndex. The operators give join, meet, residual and order tests, and getFiniteLattice
 * enumerates every configuration as a bitmask to build an explicit lattice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using PAT.Common.Classes.CUDDLib;


namespace Analysis_Part {
    /// <summary>
    /// Each instance stores only its own BDD; all variable bookkeeping lives in the static fields
    /// below, so a new setup call changes the variables that existing instances are printed and
    /// evaluated against.
    /// </summary>
    [System.Serializable]
    class LatticeBasedOnBDD {
        /// <summary>
        /// One flag per BDD variable index; approximate reads upgradeFeature[index] for every node
        /// it visits, so the array must be longer than the largest index in use.
        /// </summary>
        public static bool[] upgradeFeature;
        /// <summary>
        /// The configuration set; it stays null when the formula constructor stops on a syntax
        /// error.
        /// </summary>
        public CUDDNode value;
        /// <summary>
        /// Variable set shared by all instances; variableIndex takes its count as the next free
        /// index, and printing and getFiniteLattice size their output from it.
        /// </summary>
        static CUDDVars vars;
        /// <summary>
        /// Maps feature names to BDD variable indices; variableIndex fills it and BDDToString reads
        /// it to turn indices back into names.
        /// </summary>
        static Dictionary<string, int> dic = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Set by the setup methods; One checks it so that a first call without setup still gets a
        /// working manager.
        /// </summary>
        static bool initialised = false;

        /// <summary>
        /// Returns the index of a known name, otherwise allocates the next variable, whose index is
        /// the current variable count, so names get 0, 1, 2, ... in first-seen order. Example: with
        /// a and b registered, a new name c gets index 2. vars must already exist, so a setup
        /// method has to run first.
        /// </summary>
        private static int variableIndex(string s) {
            if (dic.ContainsKey(s)) {
                return dic[s];
            }
            else {
                //handle variables of upgrade features
                if (upgradeFeature == null) {
                    // A missing flag array starts with a single false entry.
                    upgradeFeature = new bool[1];
                }
                else {
                    // Grows the flag array by one when it has no slot yet for the index about to
                    // be assigned. Example: with 2 variables and 2 flags the array grows to 3, so
                    // the new index 2 gets a false flag; earlier flags are copied across and a new
                    // feature never starts as an upgrade.
                    if (((int)(upgradeFeature.Count())) <= (vars.GetNumVars())) {
                        //make upgradeFeature bigger by the number of one new variable:
                        bool[] tmp = new bool[((int)(upgradeFeature.Count())) + 1];
                        for (int i = 0; i < ((int)(upgradeFeature.Count())); i++) {
                            tmp[i] = upgradeFeature[i];
                        }
                        tmp[upgradeFeature.Count()] = false;
                        upgradeFeature = tmp;
                    };
                };
                //handle variables of CUDD:
                int num = vars.GetNumVars();
                Console.WriteLine(num);
                // The variable is added to vars before the name is recorded, so the next call sees
                // the incremented count.
                vars.AddVar(CUDD.Var(num));
                dic.Add(s, num);
                Console.WriteLine("Current dic: ");
                foreach (var entry in dic.Keys) Console.WriteLine(entry);
                return num;
            }
        }

        public LatticeBasedOnBDD() {
        }

        /// <summary>
        /// This method initialises the BDD environment to hold the given variables can also recognise not in variables
        /// </summary>
        public static bool initialiseVariables(string variables) {

            // Spaces are removed first, so a list like "a, b ,c" yields the names a, b and c.
            string tmp = variables.Replace(" ", "");
            string[] words = tmp.Split(',');
            initialised = true;

            // Starts a fresh CUDD manager and an empty variable set, then gives the listed names
            // indices in list order.
            CUDD.InitialiseCUDD(256, 256, 262144, 0.1);
            vars = new CUDDVars();
            dic.Clear();
            foreach (var word in words) {
                // Keywords and brackets are what the formula parser treats specially, so such a
                // name rejects the whole list. Names before the rejected word have already been
                // registered and stay registered.
                if (word.ToLower().Equals("-") ||
                    word.ToLower().Equals("and") ||
                    word.ToLower().Equals("or") ||
                    word.ToLower().Equals("not") ||
                    word.ToLower().Equals("true") ||
                    word.ToLower().Equals("false") ||
                    word.Contains("(") ||
                    word.Contains(")")){

                    return false;
                }
                // Called only for its side effect of allocating the variable.
                variableIndex(word);
            }
            return true;
        }

        /// <summary>
        /// This method initialises the BDD environment to let the given variables be UpgradeFeatures, else all vars non_upgrades
        /// All features that aren't named in the given Variables lists are set to false.
        /// This is used to indicate whether it's a update (after id1 upgrade) or not (before id1 upgrade)
        /// </summary>
        public static bool initialiseUpgradeFeatures(string upgradeFeatures) {
            try {
                //all is by default zero
                upgradeFeature = new bool[(dic.Count())];
                // An empty list leaves every flag false, so approximate keeps all variables as
                // they are.
                if (upgradeFeatures == "") return true;
                //give upgrade back to variables in upgradeFeatures (while removing absence sym) and calculate index of all upgraded variables
                string tmp = upgradeFeatures.Replace(" ", "");
                string[] words = tmp.Split(',');
                foreach (var word in words) {
                    // Names are matched exactly against the registered keys; an unknown name
                    // returns false, and the flags already set for earlier names stay in place.
                    if (!dic.ContainsKey(word)) return false;
                    // variableIndex only looks the name up here, since it was just checked to
                    // exist.
                    upgradeFeature[variableIndex(word)] = true;
                }
            }
            catch {

            }
            // Also reached when the block throws, because the empty catch swallows the exception;
            // only an unknown name makes the method return false.
            return true;
        }

        /// <summary>
        /// Builds the BDD of a formula over feature names with and, or, not and brackets. Both
        /// lists are stacks with the top at index 0: stack holds operators, brackets and the name
        /// of the latest operand, booleanExpressions holds the partial BDDs. An and is applied as
        /// soon as its right operand is complete, while an or stays pending and is folded later,
        /// which gives and the higher precedence. Example: "a and not b" pushes a, and, not; b is
        /// negated and ANDed with a at once, so value = a ∧ ¬b.
        /// </summary>
        public LatticeBasedOnBDD(string logicformula) {
            //this constructor takes a logic formula such as (QO and not IS) or (IS and not QO) and transforms it into a BDD
            //things are only allowed to come in exactly that similar order, but it is so easy to produce those

            //returns for every error an odd lattice with a special word as value

            //format the formula
            logicformula = logicformula.Replace("(", " ( ");
            // Padding brackets makes them separate tokens; the lowercasing below makes keywords
            // case-insensitive and registers names in lowercase.
            logicformula = logicformula.Replace(")", " ) ");
            logicformula = logicformula.ToLower();
            Console.WriteLine(logicformula);
            while (logicformula.Contains("  ")) logicformula = logicformula.Replace("  ", " ");
            Console.WriteLine(logicformula);
            // After the collapsing loop only a leading or trailing space can still produce an
            // empty token, which the loop below skips.
            var formulaArray = logicformula.Split(' ');

            //data structures for the stack computation
            List<string> stack = new List<string>();
            List<CUDDNode> booleanExpressions = new List<CUDDNode>();      //boolean stack

            for (int i=0; i < formulaArray.Count(); i++){
                
                Console.WriteLine("stack content at iteration " + i + ": ");
                foreach (string s in stack) {
                    Console.WriteLine(s);
                }
                Console.WriteLine("booleanExpressions at iteration " + i + ": ");
                foreach (var mm in booleanExpressions) {
                    CUDD.Print.PrintVector(mm, vars);
                }
               
                //empty symbol in the string caused by multiple spaces
                if (formulaArray[i].Length == 0){
                }
                //symbol '('
                else if (formulaArray[i].Equals("(")) {
                    // An opening bracket may begin the formula or follow an operator or another
                    // bracket; directly after an operand it is a syntax error.
                    if (stack.Count == 0) {
                        stack.Insert(0, "(");
                    }
                    else if (stack[0].Equals("or") || stack[0].Equals("and") || stack[0].Equals("not") || stack[0].Equals("(")) {
                        stack.Insert(0, "(");
                    }
                    else {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": ( following neither and, nor or, nor not, nor (");
                        return;
                    }
                }
                //symbol 'not'
                else if (formulaArray[i].ToLower().Equals("not")){
                    // A not on top of another not cancels both, so "not not a" reads as a.
                    if (stack.Count == 0 || stack[0].Equals("and") || stack[0].Equals("or") || stack[0].Equals("(")) {
                        //not in not is irrelevant
                        stack.Insert(0, "not");
                    }
                    else if (stack[0].Equals("not")){
                        //delete not
                        stack.RemoveAt(0);
                    }
                    else {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": not following neither and, nor or, nor not, nor (");
                        return;
                    }
                }
                //symbol 'and'
                else if (formulaArray[i].ToLower().Equals("and")){
                    // and needs a completed operand on top; here it is only pushed and is applied
                    // once its right operand arrives.
                    if (stack.Count == 0){
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": and as the first symbol");
                        return;
                    }
                    else if (stack[0].Equals("and") || stack[0].Equals("or") || stack[0].Equals("(") || stack[0].Equals("not")){
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": and following "+stack[0]);
                        return;
                    }
                    else stack.Insert(0, "and");
                }
                //symbol 'or'
                else if (formulaArray[i].ToLower().Equals("or")) {
                    if (stack.Count == 0) {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": and as the first symbol");
                        return;
                    }
                    else if (stack[0].Equals("and") || stack[0].Equals("or") || stack[0].Equals("(") || stack[0].Equals("not")) {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": or following " + stack[0]);
                        return;
                    } else if(stack.Count == 1 || stack[1].Equals("(")){
                        stack.Insert(0, "or");
                    }
                    else{ //just a separator here maybe some optimisation
                        // Otherwise the top operand name is dropped and the top two BDDs are ORed
                        // into one, put back on top, instead of pushing another or.
                        stack.RemoveAt(0);
                        CUDDNode a = CUDD.Function.Or(booleanExpressions[0], booleanExpressions[1]);
                        booleanExpressions.RemoveAt(0);
                        booleanExpressions.RemoveAt(0);
                        booleanExpressions.Insert(0, a);
                    }
                }


                //symbol ')'
                else if (formulaArray[i].Equals(")")) {
                    //'(' must be the second symbol on the stack
                    if (stack.Count <= 1) {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": ) as the "+(stack.Count == 0 ? "first" : "second")+" symbol");
                        return;
                    }
                    // A closing bracket must follow a completed operand.
                    if (stack[0].Equals("and") || stack[0].Equals("or") || stack[0].Equals("(") || stack[0].Equals("not")) {
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": ) following " + stack[0]);
                        return;
                    }

                    //create boolean expression until we have bracket on the second step:
                    while (!stack[1].Equals("(")){
                        // Each pending or inside the group takes the top two BDDs and removes the
                        // operand name and the or, until the group's "(" lies directly under the
                        // top operand.
                        if (stack[1].Equals("or")){
                            stack.RemoveAt(0);
                            stack.RemoveAt(0);
                            CUDDNode a = CUDD.Function.Or(booleanExpressions[0], booleanExpressions[1]);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.Insert(0, a);
                        }
                    }
                    //bracket on second step was found
                    if (stack[1].Equals("(")){
                        // Dropping the bracket leaves the group's result as a single operand on
                        // top.
                        stack.RemoveAt(1); 
                        //if there is a negation on top of the stack we add that negation to the current expression, since it belongs to it
                        if ( stack.Count > 1 && stack[1].Equals("not")){
                            // A not written before the bracket applies to the whole group, so "not
                            // (a or b)" becomes ¬(a ∨ b).
                            CUDDNode a = CUDD.Function.Not(booleanExpressions[0]);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.Insert(0, a);
                            stack.RemoveAt(1);
                        }
                    }

                    //let the clause in front of the expressions update the current expression
                    if (stack.Count > 1){
                        // An and waiting before the group now has its right operand, so the
                        // group's BDD is ANDed with the one before it; "a and (b or c)" yields a ∧
                        // (b ∨ c).
                        if (stack[1].Equals("and")) {
                            stack.RemoveAt(0);
                            stack.RemoveAt(0);
                            CUDDNode a = CUDD.Function.And(booleanExpressions[0], booleanExpressions[1]);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.RemoveAt(0);
                            booleanExpressions.Insert(0, a);
                        }
                    }

                }

                //else case for a variable
                else {
                    
                    CUDDNode newVar;

                    // The constants true and false are operands too. Unknown names are registered
                    // on the fly, extending the shared variable set.
                    newVar = formulaArray[i].Equals("true") ? CUDD.ONE : (formulaArray[i].Equals("false") ? CUDD.ZERO : CUDD.Var(variableIndex(formulaArray[i])));

                    CUDD.Ref(newVar);

                    
                    // A pending not binds only to this single name.
                    if (stack.Count > 0 && stack[0].Equals("not")) {
                        Console.WriteLine("Not found, now compare newVar before and after negation: ");
                        stack.RemoveAt(0);
                        CUDD.Print.PrintVector(newVar, vars);
                        newVar = CUDD.Function.Not(newVar);
                        CUDD.Print.PrintVector(newVar, vars);
                    }


                    //if we have a bracket or or in front we just push the current expression on the stack
                    if (stack.Count == 0 || stack[0].Equals("(") || stack[0].Equals("or")){
                        // At the start, after a bracket or after an or, the BDD is pushed together
                        // with its name, which the later checks use to tell an operand from an
                        // operator.
                        booleanExpressions.Insert(0, newVar);
                        stack.Insert(0, formulaArray[i]);
                    }
                    //we have to and the current expression with the expression in front on the stack
                    else if (stack[0].Equals("and")){
                        // A pending and is applied at once and replaces the previous BDD with the
                        // conjunction; the earlier operand name stays on top, so the pair still
                        // counts as one operand.
                        stack.RemoveAt(0);
                        CUDDNode a = CUDD.Function.And(booleanExpressions[0], newVar);
                        booleanExpressions.RemoveAt(0);
                        booleanExpressions.Insert(0, a);
                    }
                    //like in the clause of the "or" symbol we have to simplify the logic expression to speed up the stack computation 
                    //this is because every time we put an or on the stack we memorize the current top expression there
                    else if (stack[0].Equals("or")){
                        if(stack.Count > 3 && stack[2].Equals("or")){
                            CUDDNode a = CUDD.Function.Or(booleanExpressions[0], booleanExpressions[1]);
                            booleanExpressions.RemoveAt(0); booleanExpressions.RemoveAt(0);
                            booleanExpressions.Insert(0,a);
                            stack.RemoveAt(1); stack.RemoveAt(1);
                        }
                        stack.Insert(0, formulaArray[i]);
                        booleanExpressions.Insert(0, CUDD.Var(variableIndex(formulaArray[i])));
                    }
                    //so only as many variables in the boolean Expressions as things in stack with false syntax
                    else{
                        Console.WriteLine("Error in formating the logic formula " + logicformula + ": Variable "+formulaArray[i]+" following a variable");
                        return;
                    }
                }
            }

            Console.WriteLine("stack content after all iterations: ");
            foreach (string s in stack){
                Console.WriteLine(s);
            }

            Console.WriteLine("booleanExpressions after all iterations: ");
            foreach (var mm in booleanExpressions){
                CUDD.Print.PrintVector(mm, vars);
            }
            
            // Folds the operators still pending at the end, from the top down: each pass combines
            // the top two BDDs and removes the operator and the operand name beneath it. Example:
            // for "a or b" the stack [b, or, a] becomes [b] and the BDD becomes b ∨ a.
            while (stack.Count > 1){
                Console.WriteLine("CleanUp " + stack.Count);

                if(stack[1].Equals("and")){
                    CUDDNode a = CUDD.Function.And(booleanExpressions[0], booleanExpressions[1]);
                    booleanExpressions.RemoveAt(0);
                    booleanExpressions.RemoveAt(0);
                    booleanExpressions.Insert(0, a);
                    stack.RemoveAt(1);
                    stack.RemoveAt(1);
                }
                else if(stack[1].Equals("or")){
                    CUDDNode a = CUDD.Function.Or(booleanExpressions[0], booleanExpressions[1]);
                    booleanExpressions.RemoveAt(0);
                    booleanExpressions.RemoveAt(0);
                    booleanExpressions.Insert(0, a);
                    stack.RemoveAt(1);
                    stack.RemoveAt(1);
                }else{
                    // Any other entry, such as an unclosed bracket, ends the clean-up.
                    break;
                }
            }

            // The top BDD is the result; a formula without any operand leaves the list empty, and
            // this index access throws.
            value = booleanExpressions[0];
        }

        /// <summary>
        /// Wraps an existing node without adding a reference; the operators return their results
        /// through it.
        /// </summary>
        public LatticeBasedOnBDD(CUDDNode value) : base() {
            this.value = value;
        }

        /// <summary>
        /// Replaces the variable set for all instances, not just this one.
        /// </summary>
        public LatticeBasedOnBDD(CUDDVars vars, CUDDNode value){
            LatticeBasedOnBDD.vars = vars;
            this.value = value;
        }


        /// <summary>
        /// Starts a fresh manager with variables 0 to numberOfVariables-1 and all upgrade flags
        /// false; no names go into dic, so BDDToString prints these variables without names.
        /// </summary>
        public static void initialise(int numberOfVariables) { //zwei arrays initialisieren
            initialised = true;
            Console.WriteLine("Initialized");
            CUDD.InitialiseCUDD(256, 256, 262144, 0.1);
            vars = new CUDDVars();

            for (int i = 0; i < numberOfVariables; i++)
                vars.AddVar(CUDD.Var(i));
            upgradeFeature = new bool[numberOfVariables];
            
        }

        public static void initialise(int numberOfVariables, bool[] upgradeFeatures){
            initialise(numberOfVariables);
            // Keeps the caller's array itself, so later changes the caller makes to it are seen by
            // approximate; its length must cover every variable index.
            upgradeFeature = upgradeFeatures;
        }

        /// <summary>
        /// Weakens a set bottom-up for upgrade features: at a node of an upgrade variable the else
        /// branch (feature absent) becomes then ∧ else, so a configuration without the feature
        /// stays only if it also holds with the feature. Other variables keep both branches, and
        /// the result always implies the input. Example: for an upgrade feature x, approximate(¬x)
        /// has then 0 and else 1, giving ITE(x, 0, 0) = 0, while approximate(x) stays x.
        /// </summary>
        public static CUDDNode approximate(CUDDNode a){
            CUDD.Ref(a);
            if (a.IsConstant()){
                return a;
            }
            CUDDNode res;
            CUDDNode then = approximate(a.GetThen());
            CUDDNode elze = approximate(a.GetElse());
            if (upgradeFeature[a.GetIndex()]) {
                CUDD.Ref(then);
                res = CUDD.Function.ITE(CUDD.Var(a.GetIndex()), then, CUDD.Function.And(then, elze));
            }
            else  res = CUDD.Function.ITE(CUDD.Var(a.GetIndex()), then, elze);
            return res;
        }

        /// <summary>
        /// Closes a set downward over every variable: at each node the else branch becomes then ∨
        /// else, so removing any feature from an included configuration keeps it included, and the
        /// result always contains the input. Example: for ¬x0 ∧ x1 ∧ x2 the x1 and x2 levels
        /// collapse to 1 and the result is ¬x0.
        /// </summary>
        public static CUDDNode closeDown(CUDDNode a) {
            CUDD.Ref(a);
            if (a.IsConstant()) {
                return a;
            }
            CUDDNode res;
            CUDDNode then = closeDown(a.GetThen());
            CUDDNode elze = closeDown(a.GetElse());
            res = CUDD.Function.ITE(CUDD.Var(a.GetIndex()), then, CUDD.Function.Or(then, elze));
            return res;
        }


        /// <summary>
        /// Join: the union of the two configuration sets.
        /// </summary>
        public static LatticeBasedOnBDD operator +(LatticeBasedOnBDD a, LatticeBasedOnBDD b) {
            CUDD.Ref(a.value);
            CUDD.Ref(b.value);
            return new LatticeBasedOnBDD(CUDD.Function.Or(a.value, b.value));
        }

        /// <summary>
        /// Meet: the intersection of the two configuration sets.
        /// </summary>
        public static LatticeBasedOnBDD operator *(LatticeBasedOnBDD a, LatticeBasedOnBDD b) {
            CUDD.Ref(a.value);
            CUDD.Ref(b.value);
            return new LatticeBasedOnBDD(CUDD.Function.And(a.value, b.value));
        }

        /// <summary>
        /// Residual: forms b → a and passes it through approximate, so the result met with b always
        /// lies within a. Example with an upgrade feature x: a = ¬x, b = One gives ¬x, which
        /// approximate turns into 0.
        /// </summary>
        public static LatticeBasedOnBDD operator /(LatticeBasedOnBDD a, LatticeBasedOnBDD b) {
            CUDD.Ref(a.value);
            CUDD.Ref(b.value);
            return new LatticeBasedOnBDD(approximate(CUDD.Function.Implies(b.value, a.value)));
        }

        /// <summary>
        /// Two lattices are equal when their stored nodes compare equal; &gt;= and &lt;= rely on
        /// this test.
        /// </summary>
        public static bool operator ==(LatticeBasedOnBDD a, LatticeBasedOnBDD b) {
            CUDD.Ref(a.value);
            CUDD.Ref(b.value);
            bool equal = (a.value == b.value);
            CUDD.Deref(a.value);
            CUDD.Deref(b.value);
            return equal;
        }
        public static bool operator !=(LatticeBasedOnBDD a, LatticeBasedOnBDD b) {
            return !(a == b);
        }
        public static LatticeBasedOnBDD Zero() {
            // The false constant is made by negating ONE.
            CUDDNode zero = CUDD.Function.Not(CUDD.ONE);
            CUDD.Ref(zero);
            return new LatticeBasedOnBDD(zero);
        }
        public static LatticeBasedOnBDD One(){
            // Without prior setup a manager with five unnamed variables is created first, which
            // fixes the shared variable set.
            if (!initialised) initialise(5);
            CUDDNode one = CUDD.ONE;
            CUDD.Ref(one);
            return new LatticeBasedOnBDD(one);
        }

        /// <summary>
        /// b is below a when meeting with a leaves b unchanged, i.e. every configuration of b is in
        /// a. Example: a = x, b = x ∧ y gives a * b = b, so a &gt;= b.
        /// </summary>
        public static bool operator >=(LatticeBasedOnBDD a, LatticeBasedOnBDD b) {
            return a * b == b;
        }

        /// <summary>
        /// Mirror of &gt;=: a is below b when a * b equals a.
        /// </summary>
        public static bool operator <=(LatticeBasedOnBDD a, LatticeBasedOnBDD b){
            return a * b == a;
        }

        public static bool operator >(LatticeBasedOnBDD a, LatticeBasedOnBDD b) {
            return a >= b && a != b;
        }

        public static bool operator <(LatticeBasedOnBDD a, LatticeBasedOnBDD b) {
            return a <= b && a != b;
        }

        public void print(){
            CUDD.Print.PrintVector(value, vars);
        }

        /// <summary>
        /// Renders a BDD as nested if-then-else text, naming each node's variable through dic.
        /// Example: the variable x gives "if x then (1) else (0)"; an index with no name in dic
        /// leaves the name blank.
        /// </summary>
        public string BDDToString(CUDDNode value){
            if (value.Equals(CUDD.ONE)) return "1";
            else if (value.Equals(CUDD.Function.Not(CUDD.ONE))) return "0";

            // Constants other than 0 and 1 are named by looking their index up in dic, and
            // rendered empty if none matches.
            if (value.IsConstant()){
                foreach (var key in dic.Keys){
                    if (value.GetIndex() == dic[key])
                        return key;
                }
                return "";
            }
            else{
                string result = "if ";
                foreach (var key in dic.Keys){
                    if (value.GetIndex() == dic[key])
                        result += key;
                }
                result += " then (" + BDDToString(value.GetThen()) + ") else (" + BDDToString(value.GetElse()) + ")";
                return result;
            }
        }

        public override string ToString(){
            return BDDToString(value);
        }


        /// <summary>
        /// Builds the order for n features: element i is a bitmask with bit j set when feature j is
        /// present, and each pair links i to the configuration that adds one absent feature j.
        /// Example for n = 2: pairs (0,1), (0,2), (1,3), (2,3) over 4 elements.
        /// </summary>
        public static Preorder getPreorderForVariableNumber(int n){
            Preorder preorder = new Preorder((int)Math.Pow(2, n));
            for (int i = 0; i < Math.Pow(2, n); i++){
                for (int j = 0; j < n; j++)
                    if ((i & (int)Math.Pow(2, j)) == 0)
                        preorder.addOrderPair(i, i + (int)Math.Pow(2, j));
            }
            return preorder;
        }

        /// <summary>
        /// Decides whether configuration i is in the set by walking from the root, with bit k of i
        /// giving variable k. Example: i = 5 sets variables 0 and 2 true. Any terminal other than
        /// ZERO counts as a member.
        /// </summary>
        private bool evaluate(int i) {
            CUDDNode n = value;
            while (!n.IsConstant()) {
                if (((int)Math.Pow(2, n.GetIndex()) & i) != 0) n = n.GetThen();
                else n = n.GetElse();
            }
            if (n == CUDD.ZERO) return false;
            else return true;
        }

        public FiniteLattice getFiniteLattice() {
            // Tabulates membership for all 2^v configurations, v being the shared variable count,
            // so time and memory double per variable and the int conversion keeps v at 30 or
            // below. Bit i and preorder element i describe the same configuration.
            BitArray bits = new BitArray( (int)Math.Pow(2, vars.GetNumVars()) );
            for (int i = 0; i < (int)Math.Pow(2, vars.GetNumVars()); i++)
                if (evaluate(i)) bits[i] = true;
            return new FiniteLattice(bits, getPreorderForVariableNumber(vars.GetNumVars()));
        }

        /// <summary>
        /// For each vector set[i], the multiplicand starts at One and is met with vec[j]/set[i][j]
        /// wherever set[i][j] is not below vec[j]. Every set[i] must have at least vec.Length
        /// entries.
        /// </summary>
        public static LinearCombination<LatticeBasedOnBDD> LinearCombination(List<LatticeBasedOnBDD[]> set, LatticeBasedOnBDD[] vec) {
            // Fields are assigned without new, which C# allows only for a struct, so
            // LinearCombination is a value type.
            LinearCombination<LatticeBasedOnBDD> l;
            l.CombinationExists = true;
            l.Multiplicands = new LatticeBasedOnBDD[set.Count()];
            for (int i = 0; i < l.Multiplicands.Length; i++) {
                l.Multiplicands[i] = One();
                for (int j = 0; j < vec.Length; j++)
                    if (!(set[i][j] <= vec[j]))
                        l.Multiplicands[i] *= ((vec[j] / set[i][j]));
            }
            // The combination exists only if, for every component j, vec[j] equals
            // Matrix.multiplyVectors applied to column j of set and the multiplicands.
            for (int j = 0; j < vec.Length; j++) {
                if (!(vec[j] == Matrix<LatticeBasedOnBDD>.multiplyVectors(Matrix<LatticeBasedOnBDD>.getColumn(set, j), l.Multiplicands)))
                    l.CombinationExists = false;
            }
            return l;
        }

        /// <summary>
        /// Console demonstration: resets the manager to three variables with no upgrade flags,
        /// prints sample BDDs with approximate and closeDown, and waits for a line of input before
        /// the vector part.
        /// </summary>
        public static void Test1(){
            Console.WriteLine("\nTest program for CUDD\n====================");
            initialise(3);
            CUDDNode a, b, c;
            c = CUDD.Function.And(
                CUDD.Function.And(CUDD.Function.Not(CUDD.Var(0)),
            CUDD.Var(1)), CUDD.Var(2));
            Console.WriteLine("c: ");
            CUDD.Print.PrintVector(c, vars);
            // With no upgrade flags approximate rebuilds the same function, so c prints unchanged.
            CUDD.Print.PrintVector(approximate(c), vars);
            CUDD.Print.PrintVector(c, vars);
            // c holds only the configuration with variables 1 and 2 present and 0 absent; its
            // downward closure is every configuration without variable 0, i.e. ¬x0.
            CUDD.Print.PrintVector(closeDown(c), vars);
            CUDD.Print.PrintVector(approximate(closeDown(c)), vars);
            CUDD.Deref(c);
            b = CUDD.Function.And(CUDD.Function.And(CUDD.Function.Not(CUDD.Var(0)),
                CUDD.Function.Not(CUDD.Var(1))), CUDD.Function.Not(CUDD.Var(2)));
            Console.WriteLine("b: ");
            CUDD.Print.PrintVector(b, vars);
            CUDD.Print.PrintVector(approximate(b), vars);
            // b holds only the configuration with no feature, which has nothing below it, so
            // closeDown leaves it unchanged.
            CUDD.Print.PrintVector(closeDown(b), vars);
            CUDD.Print.PrintVector(approximate(closeDown(b)), vars);
            CUDD.Deref(b);
            // A terminal other than 0 or 1, printed as a constant vector.
            a = CUDD.Constant(1.5);
            Console.WriteLine("\nConstant(1.5)");
            CUDD.Print.PrintVector(a, vars);
            CUDD.Deref(a);
            a = CUDD.Var(0);
            Console.WriteLine("\nVar(0)");
            CUDD.Print.PrintVector(a, vars);
            CUDD.Deref(a);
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
            CUDD.Ref(a); CUDD.Ref(b);
            c = CUDD.Function.Or(a, b);
            Console.WriteLine("\nOr(a, b)");
            CUDD.Print.PrintVector(c, vars);
            CUDD.Deref(c);
            CUDD.Ref(a); CUDD.Ref(b);
            c = CUDD.Function.And(a, b);
            Console.WriteLine("\nAnd(a, b)");
            CUDD.Print.PrintVector(c, vars);
            CUDD.Deref(c);
            CUDD.Ref(a); CUDD.Ref(b);
            c = CUDD.Function.Xor(a, b);
            Console.WriteLine("\nXor(a, b)");
            CUDD.Print.PrintVector(c, vars);
            CUDD.Print.PrintVector(approximate(c), vars);
            CUDD.Deref(c);
            CUDD.Ref(a); CUDD.Ref(b);
            c = CUDD.Function.Implies(CUDD.Function.Not(CUDD.Var(1)), CUDD.Function.Not(CUDD.Var(2)));
            Console.WriteLine("\nImplies(a, b)");
            CUDD.Print.PrintVector(c, vars);
            CUDD.Print.PrintVector(approximate(c), vars);
            CUDD.Deref(c);
            Console.ReadLine();
            CUDD.Deref(a);  CUDD.Deref(b);
            // Builds two vectors over the three variables by setting entries 0 to 3 one at a time.
            a = CUDD.Create();
            a = CUDD.Matrix.SetVectorElement(a, vars, 0, 1);
            a = CUDD.Matrix.SetVectorElement(a, vars,  1, 2);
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
            // Releases the variable set, then closes the manager that initialise(3) opened.
            vars.Deref();
            CUDD.CloseDownCUDD();
            Console.WriteLine();
        }
    }
}
