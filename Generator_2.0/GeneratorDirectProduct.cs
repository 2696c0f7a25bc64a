/*
 * Builds, through CodeDOM, the members of a generated class whose values hold one field per listed
 * semiring (mem0, mem1, …) and whose operations act on each field separately.
 * generateDirectProduct reads the finite-component settings, creates the fields, then adds
 * constructors, operators, One, Zero, ToString, a static LinearCombination and an allowed-string
 * member to targetClass. getDPMethodStatements turns one operation name into an ordered statement
 * array. In that array a setup statement goes in front of each finite component, so its stored
 * configuration is loaded before that component is used. Most statements are raw C# text wrapped
 * in CodeVariableReferenceExpression, so they are written out as given.
 */
namespace Generator_2._0
{
    using System.CodeDom;
    using System.Collections.Generic;
    using System.Linq;
    internal class GeneratorDirectProduct : Generator
    {
        public GeneratorDirectProduct(string classname, string t) : base(classname, t) { }

        /// <summary>
        /// Generates the direct product.
        /// </summary>
        /// <param name="semirings">The semirings.</param>
        /// <returns></returns>
        public bool generateDirectProduct(List<string> semirings)
        {
            // finite_SR maps a component's index in semirings to its stored configuration string.
            // Its Count adds one extra statement per finite component to every array sized below.
            Dictionary<int, string> finite_SR = finiteSRInfo(semirings);
            generateAttributes(semirings);
            // If basetypes does not end up with one entry per semiring, generation stops here and
            // returns false, before any constructor or operator is added.
            if (basetypes.Count != semirings.Count) return false;
            //constructors
            CodeConstructor myconstructor = new CodeConstructor();

            //Add a default Public Constructors
            myconstructor.Attributes = MemberAttributes.Public;

            // The default constructor is public and parameterless, with an empty body.
            targetClass.Members.Add(myconstructor);
            CodeConstructor myconstructo2 = Generator.addConstructorByAttri(semirings);

            targetClass.Members.Add(myconstructo2);

            CodeConstructor myconstructo3 = Generator.addConstructorNewClass(semirings, targetClass.Name);
            targetClass.Members.Add(myconstructo3);

            // The string constructor also receives finite_SR, so it knows which components carry a
            // stored configuration.
            CodeConstructor myconstructo4 = generateStringConstructor(semirings, finite_SR);
            targetClass.Members.Add(myconstructo4);

            // Each operator array is sized semirings.Count + 1 + finite_SR.Count: one statement
            // per component, one setup line per finite component, and the final return. Two
            // components with one of them finite give 4 slots.
            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operators +", "operator +", targetClass.Name, getDPMethodStatements("+", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "", "", "", "")));

            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operators *", "operator *", targetClass.Name, getDPMethodStatements("*", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "", "", "", "")));

            // For == the last four arguments are the text pieces. Each component yields
            // "if(a.memK!=b.memK)return false" and the last slot holds "return true", so the first
            // differing component ends the comparison.
            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operators ==", "operator ==", "System.Boolean", getDPMethodStatements("==", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "return true", "if(a.mem", "!=b.mem", ")return false")));

            CodeStatement[] myStatements = new CodeStatement[1];
            // != is defined by negating ==, so it needs no per-component statements or setup
            // lines.
            CodeExpressionStatement expr3 = new CodeExpressionStatement(new CodeVariableReferenceExpression("return !(a==b)"));
            myStatements[0] = expr3;

            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operators !=", "operator !=", "System.Boolean", myStatements));

            myStatements = new CodeStatement[semirings.Count + 1 + finite_SR.Count];
            // One builds each component through that type's own static One() and passes the
            // results to the constructor in field order; Zero below works the same way.
            myStatements = getDPMethodStatements("One", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "", "", "", "");
            targetClass.Members.Add(Generator.addNecessaryOperators("", "Yields the One elements", "One", targetClass.Name, myStatements));

            myStatements = getDPMethodStatements("Zero", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "", "", "", "");
            targetClass.Members.Add(Generator.addNecessaryOperators("", "Yields the Zero elements", "Zero", targetClass.Name, myStatements));

            // ToString starts with update 1 because slot 0 holds the declaration of ret. Component
            // K therefore sits at slot K+1 before any finite setup lines shift it further.
            myStatements = getDPMethodStatements("ToString", semirings.Count + 1 + finite_SR.Count, 1, semirings, finite_SR, "", "", "", "");
            targetClass.Members.Add(Generator.addNecessaryOperators("System.String", "returns the string representation", "ToString", "System.String", myStatements));
            //LC
            #region LC
            CodeMemberMethod mycodeMethod = new CodeMemberMethod();
            mycodeMethod.Comments.Add(new CodeCommentStatement("Check whether a linear combination exists, working componentwise"));
            // LinearCombination is emitted as a public static method that takes a list of vectors,
            // set, and a target vector, vec, all of the generated type.
            mycodeMethod.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            mycodeMethod.Name = "LinearCombination";
            mycodeMethod.ReturnType = new CodeTypeReference("LinearCombination<" + targetClass.Name + ">");
            mycodeMethod.Parameters.Add(new CodeParameterDeclarationExpression("List<" + targetClass.Name + "[]> ", "set"));
            mycodeMethod.Parameters.Add(new CodeParameterDeclarationExpression(targetClass.Name + "[]", "vec"));

            CodeVariableDeclarationStatement expr = new CodeVariableDeclarationStatement("LinearCombination<" + targetClass.Name + ">", "lc");
            mycodeMethod.Statements.Add(expr);

            // lc starts out as existing; any component whose own check fails turns it false later.
            CodeVariableReferenceExpression expr2 = new CodeVariableReferenceExpression("lc.CombinationExists = true");
            CodeVariableReferenceExpression expr4 = new CodeVariableReferenceExpression("lc.Multiplicands = new " + targetClass.Name + "[set.Count]");

            mycodeMethod.Statements.Add(expr2);
            mycodeMethod.Statements.Add(expr4);
            // For each component K the generated code declares vecK and setK. They hold the K-th
            // field of every element, so that component type's own LinearCombination can be called
            // on them.
            for (int i = 0; i < semirings.Count; i++)
            {
                CodeExpressionStatement expr5 = new CodeExpressionStatement(new CodeVariableReferenceExpression(semirings[i] + " [] vec" + i + " = new " + semirings[i] + "[vec.Length]"));
                mycodeMethod.Statements.Add(expr5);

                CodeExpressionStatement expr6 = new CodeExpressionStatement(new CodeVariableReferenceExpression("List<" + semirings[i] + "[]> set" + i + " = new List<" + semirings[i] + "[]>()"));
                mycodeMethod.Statements.Add(expr6);
            }
            CodeStatement[] expr9 = new CodeStatement[semirings.Count];
            for (int i = 0; i < semirings.Count; i++)
            {
                CodeExpressionStatement expr7 = new CodeExpressionStatement(new CodeVariableReferenceExpression("vec" + i + " [i] = vec[i].mem" + i));
                expr9[i] = expr7;
            }
            // Fills vecK[i] with vec[i].memK for every position i of vec.
            mycodeMethod.Statements.Add(Generator.addForLoopStatements("vec.Length", "i", 0, expr9));

            // The loop over set holds Count declarations of tK, then the inner j loop, then Count
            // Add calls. With two components the five slots are t0, t1, the j loop, set0.Add(t0)
            // and set1.Add(t1).
            CodeStatement[] expr10 = new CodeStatement[semirings.Count * 2 + 1];
            for (int i = 0; i < semirings.Count; i++)
            {
                // Every tK is sized by set[0].Length, so the generated code takes all vectors in
                // set to have the length of the first one.
                CodeExpressionStatement expr11 = new CodeExpressionStatement(new CodeVariableReferenceExpression(semirings[i] + " [] t" + i + " = new " + semirings[i] + "[set[0].Length]"));
                expr10[i] = expr11;
            }
            CodeStatement[] expr14 = new CodeStatement[semirings.Count];
            for (int i = 0; i < semirings.Count; i++)
            {
                CodeExpressionStatement expr12 = new CodeExpressionStatement(new CodeVariableReferenceExpression("t" + i + " [j] = set[i][j].mem" + i));
                expr14[i] = expr12;
            }
            CodeIterationStatement expr13 = Generator.addForLoopStatements("set[0].Length", "j", 0, expr14);
            expr10[semirings.Count] = expr13;
            // i runs over the last Count slots, and i - semirings.Count - 1 maps them back to
            // components 0, 1, and so on.
            for (int i = semirings.Count + 1; i < semirings.Count * 2 + 1; i++)
            {
                CodeExpressionStatement expr12 = new CodeExpressionStatement(new CodeVariableReferenceExpression("set" + (i - semirings.Count - 1) + ".Add(t" + (i - semirings.Count - 1) + ")"));
                expr10[i] = expr12;
            }
            CodeIterationStatement expr15 = Generator.addForLoopStatements("set.Count", "i", 0, expr10);
            mycodeMethod.Statements.Add(expr15);
            // expr16 accumulates the constructor call that rebuilds multiplicand i of the
            // generated class from each component's multiplicand i, separated by commas.
            string expr16 = "lc.Multiplicands[i]= new " + targetClass.Name + "(";
            for (int i = 0; i < semirings.Count; i++)
            {
                // A finite component gets its configuration statement right before its own
                // LinearCombination call. This way shared settings such as Modulo.modulo, or the
                // loaded preorder or BDD, match this component even when an earlier component
                // changed them.
                if (finite_SR.Keys.Contains(i))
                {
                    string s = "";

                    if (semirings[i] == "Modulo") s = "Modulo.modulo =" + finite_SR[i];
                    if (semirings[i] == "FiniteLattice") s = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    if (semirings[i] == "LatticeBasedOnBDD") s = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i] + "\")";

                    CodeExpressionStatement exprfs = new CodeExpressionStatement(new CodeVariableReferenceExpression(s));

                    mycodeMethod.Statements.Add(exprfs);
                }
                CodeExpressionStatement expr17 = new CodeExpressionStatement(new CodeVariableReferenceExpression("LinearCombination<" + semirings[i] + "> lc" + i + "= " + semirings[i] + ".LinearCombination(set" + i + ",vec" + i + ")"));
                // Any failing component makes the whole combination fail; nothing sets
                // lc.CombinationExists back to true afterwards.
                CodeExpressionStatement expr18 = new CodeExpressionStatement(new CodeVariableReferenceExpression("if(! lc" + i + ".CombinationExists) lc.CombinationExists = false"));
                mycodeMethod.Statements.Add(expr17);
                mycodeMethod.Statements.Add(expr18);
                // The last component closes the constructor call with ")" instead of a comma.
                if (i != semirings.Count - 1) expr16 += "lc" + i + ".Multiplicands[i],"; else expr16 += "lc" + i + ".Multiplicands[i])";
            }
            CodeStatement[] expr19 = new CodeStatement[1];
            expr19[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression(expr16));
            CodeIterationStatement expr20 = Generator.addForLoopStatements("lc.Multiplicands.Length", "i", 0, expr19);
            CodeVariableReferenceExpression expr22 = new CodeVariableReferenceExpression("lc.CombinationExists");
            // Multiplicands are filled only when every component found a combination; otherwise
            // the returned array keeps its default entries.
            CodeConditionStatement expr23 = new CodeConditionStatement(expr22, new CodeStatement[] { expr20 });
            mycodeMethod.Statements.Add(expr23);
            CodeExpressionStatement expr177 = new CodeExpressionStatement(new CodeVariableReferenceExpression("return lc"));
            mycodeMethod.Statements.Add(expr177);
            targetClass.Members.Add(mycodeMethod);
            // addAllowedString also receives finite_SR. The method returns true whenever it gets
            // this far.
            targetClass.Members.Add(addAllowedString(semirings, finite_SR));
            return true;
            #endregion
        }

        /// <summary>
        /// Gets the statements.
        /// </summary>
        /// <param name="op">The operator.</param>
        /// <param name="stsize">The statement size.</param>
        /// <param name="update">The update.</param>
        /// <param name="attributes">The attributes.</param>
        /// <param name="finite_SR">The index of finite semiring.</param>
        /// <param name="expr1">The first expression.</param>
        /// <param name="expr2a">The expression2a.</param>
        /// <param name="expr2b">The expression2b.</param>
        /// <param name="expr2c">The expression2c.</param>
        /// <returns></returns>
        public CodeStatement[] getDPMethodStatements(string op, int stsize, int update, List<string> attributes, Dictionary<int, string> finite_SR, string expr1, string expr2a, string expr2b, string expr2c)
        {
            // Slot index i and component index i - update are kept apart. A finite component first
            // takes a slot for its setup statement. Then i and update both advance, so the
            // component's own statement lands in the next slot with the same component index.
            CodeStatement[] myStatements = new CodeStatement[stsize];
            // For +, *, One and Zero this collects the sK names in order and ends with ")" at the
            // last component.
            string return_statement = "return new " + targetClass.Name + "(";
            if (op == "ToString")
            {
                return_statement = "string ret =\"\"";
                // ToString needs one slot more than the operators: the ret declaration, one slot
                // per component, one per finite setup and the final return. stsize is not used on
                // this path.
                myStatements = new CodeStatement[attributes.Count + 2 + finite_SR.Count];
                myStatements[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression(return_statement));
                return_statement = "return ret+=";
                // Trace with components A and B, neither finite. At i=1 the code writes ret0 and
                // appends "ret0+\",\"". At i=2 it writes ret1 and, since this is the last slot,
                // appends "+ret1". The result is return ret+=ret0+","+ret1.
                for (int i = 1; i < attributes.Count + finite_SR.Count + 1; i++)
                {
                    if (finite_SR.Keys.Contains(i - update))
                    {
                        string s = "";
                        if (attributes[i - update] == "Modulo") s = "Modulo.modulo =" + finite_SR[i - update];
                        if (attributes[i - update] == "FiniteLattice") s = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i - update] + "\")";
                        if (attributes[i - update] == "LatticeBasedOnBDD") s = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i - update] + "\")";
                        CodeExpressionStatement exprfs = new CodeExpressionStatement(new CodeVariableReferenceExpression(s));
                        myStatements[i] = exprfs;
                        i++; update++;
                    }
                    myStatements[i] = new CodeExpressionStatement(new CodeVariableReferenceExpression("string ret" + (i - update) + "= mem" + (i - update) + ".ToString()"));
                    if (i - update == 0) return_statement += "ret" + (i - update) + (i < attributes.Count + finite_SR.Count ? "+\",\"" : "");
                    else if (i < attributes.Count + finite_SR.Count) return_statement += "+ret" + (i - update) + "+\",\"";
                    if (i == attributes.Count + finite_SR.Count && i - update != 0)
                        return_statement += "+ret" + (i - update);
                }
                CodeExpressionStatement expr2 = new CodeExpressionStatement(new CodeVariableReferenceExpression(return_statement));
                // The return always takes the last slot, after all component statements and setup
                // lines.
                myStatements[attributes.Count + 1 + finite_SR.Count] = expr2;
            }
            else
            {
                // Trace for + with components Modulo and B, Modulo finite. At i=0 slot 0 gets
                // "Modulo.modulo =" plus its stored setting, then i=1 and update=1 write "Modulo
                // s0= a.mem0+ b.mem0". At i=2 slot 2 gets "B s1= a.mem1+ b.mem1" and the return
                // closes with "s1)", and that return goes into slot 3.
                for (int i = 0; i < attributes.Count + finite_SR.Count; i++)
                {
                    // The key is checked by component index, not slot index. After update++ the
                    // next i maps to the next component, so each setup line is emitted once.
                    if (finite_SR.Keys.Contains(i - update))
                    {
                        string s = "";
                        if (attributes[i - update] == "Modulo") s = "Modulo.modulo =" + finite_SR[i - update];
                        if (attributes[i - update] == "FiniteLattice") s = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i - update] + "\")";
                        if (attributes[i - update] == "LatticeBasedOnBDD") s = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i - update] + "\")";
                        CodeExpressionStatement exprfs = new CodeExpressionStatement(new CodeVariableReferenceExpression(s));
                        myStatements[i] = exprfs;
                        i++; update++;
                    }
                    // For == the statement is the caller's three pieces with the component index
                    // inserted between them.
                    if (op == "==") myStatements[i] = new CodeExpressionStatement(new CodeVariableReferenceExpression(expr2a + (i - update) + expr2b + (i - update) + expr2c));
                    if (op == "+" || op == "*")
                    {
                        // op is pasted between the two fields, so memK is combined with the
                        // operator defined by component K's type.
                        myStatements[i] = new CodeExpressionStatement(new CodeVariableReferenceExpression(attributes[i - update] + " s" + (i - update) + "= a.mem" + (i - update) + op + " b.mem" + (i - update)));
                        if (i - update != attributes.Count - 1) return_statement += "s" + (i - update) + ","; else return_statement += "s" + (i - update) + ")";
                    }

                    if (op == "One" || op == "Zero")
                    {

                        // One and Zero call the static method of the same name on the component's
                        // type.
                        myStatements[i] = new CodeExpressionStatement(new CodeVariableReferenceExpression(attributes[i - update] + " s" + (i - update) + "= " + attributes[i - update] + "." + op + "()"));
                        if (i - update != attributes.Count - 1) return_statement += "s" + (i - update) + ","; else return_statement += "s" + (i - update) + ")";
                    }
                }

                // The closing slot holds the caller's expr1 for ==, and the built return statement
                // for +, *, One and Zero.
                if (op == "==") myStatements[attributes.Count + finite_SR.Count] = new CodeExpressionStatement(new CodeVariableReferenceExpression(expr1));
                if (op == "+" || op == "*" || op == "One" || op == "Zero") myStatements[attributes.Count + finite_SR.Count] = new CodeExpressionStatement(new CodeVariableReferenceExpression(return_statement));

            }
            return myStatements;
        }
    }
}
