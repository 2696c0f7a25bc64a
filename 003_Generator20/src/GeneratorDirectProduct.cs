using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.CSharp;

namespace Generator_2._0
{
    class GeneratorDirectProduct : Generator
    {

        /// <summary>
        /// Initialises new instance of GeneratorDirectProduct class
        /// </summary>
        /// <param name="classname">name of the class to be generated</param>
        /// <param name="t">Either OSLO or CSharp to determine the language to be generate into</param>
        public GeneratorDirectProduct(string classname, string t) : base(classname, t) { }

        /// <summary>
        /// Generates the functionality necessary to support the operations of the DirectProduct Semiring
        /// </summary>
        /// <param name="semirings">The semirings to create the direct product of</param>
        public void generateDirectProduct(List<string> semirings)
        {
            // The keys are component indices into semirings. Each value is the text used to select
            // that component's finite variant in the generated code.
            Dictionary<int, string> finite_SR = finiteSRInfo(semirings);    // extract semirings with finite representations
            generateAttributes(semirings);                                  // generates the backing field and getter properties for each element

            // generate the constructors for the class
            // first the default constructor
            CodeConstructor con0 = new CodeConstructor();
            con0.Attributes = MemberAttributes.Public;
            targetClass.Members.Add(con0);

            // next generate a constructor that takes in each element as a typed parameter (e.g BDD bdd, BitString bstr, etc..)
            CodeConstructor con1 = addConstructorByAttri(semirings);
            targetClass.Members.Add(con1);

            // next generate a constructor that takes in each element as a createPard method parameter (i.e "<semiring> createParam()")
            CodeConstructor con2 = addConstructorNewClass(semirings, targetClass.Name);
            targetClass.Members.Add(con2);

            // next generate a constructor that takes in each element as a string representation (e.g BinaryInt "four"  or BitString "100")
            CodeConstructor con3 = generateStringConstructor(semirings, finite_SR);
            targetClass.Members.Add(con3);

            // generate the interface methods of the semirings (Plus, Times, One, Zero)
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operators +", "operator +", targetClass.Name, getDPMethodStatements("+", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "", "", "", "")));
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operators *", "operator *", targetClass.Name, getDPMethodStatements("*", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "", "", "", "")));
            // operator == needs to be compared componentwise, so have to do some special handling for it
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operators ==", "operator ==", "System.Boolean", getDPMethodStatements("==", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "return true", "if(a.mem", "!=b.mem", ")return false")));
            CodeStatement[] states = new CodeStatement[1];
            // A CodeVariableReferenceExpression is emitted verbatim, so arbitrary source text can
            // be injected as a statement. The generator relies on this throughout.
            states[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return !(a==b)"));
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operators !=", "operator !=", "System.Boolean", states));
            states = new CodeStatement[semirings.Count + 1 + finite_SR.Count];
            states = getDPMethodStatements("One", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "", "", "", "");
            targetClass.Members.Add(addNecessaryOperators("", "Yields the One elements", "One", targetClass.Name, states));
            states = getDPMethodStatements("Zero", semirings.Count + 1 + finite_SR.Count, 0, semirings, finite_SR, "", "", "", "");
            targetClass.Members.Add(addNecessaryOperators("", "Yields the Zero elements", "Zero", targetClass.Name, states));
            // The update value of 1 reserves slot 0 for the declaration of the ret string. Output
            // slot i then maps to component i-1.
            states = getDPMethodStatements("ToString", semirings.Count + 1 + finite_SR.Count, 1, semirings, finite_SR, "", "", "", "");
            targetClass.Members.Add(addNecessaryOperators("System.String", "returns the string representation", "ToString", "System.String", states));


            // generate code for the LinearCombination method

            CodeMemberMethod methodLc = new CodeMemberMethod();
            // adding a comment above the method
            methodLc.Comments.Add(new CodeCommentStatement("Check whether a linear combination exists, working componentwise"));
            // The generated method splits every vector into per-component arrays. It solves each
            // component with that semiring's own LinearCombination and then zips the multiplicands
            // back into product elements.
            methodLc.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            methodLc.Name = "LinearCombination";
            methodLc.ReturnType = new CodeTypeReference("LinearCombination<" + targetClass.Name + ">");

            // Set up the parameters (List<SemiringX[]> set, SemiringX[] vec
            methodLc.Parameters.Add(new CodeParameterDeclarationExpression("List<" + targetClass.Name + "[]> ", "set"));
            methodLc.Parameters.Add(new CodeParameterDeclarationExpression(targetClass.Name + "[]", "vec"));

            // Setting up the "return" type, we "declare" a new Linear Combination data structure that we will set values in
            CodeVariableDeclarationStatement returnSt = new CodeVariableDeclarationStatement("LinearCombination<" + targetClass.Name + ">", "lc");
            methodLc.Statements.Add(returnSt);


            //seting up the body of the method
            //Setting lc.CombinationExists=true, and defining the amount of multiplicands in the solution (we call them things a and t)

            CodeVariableReferenceExpression combExist = new CodeVariableReferenceExpression("lc.CombinationExists = true");
            // There is one multiplicand per vector in set, so the generated code fills
            // lc.Multiplicands only up to set.Count.
            CodeVariableReferenceExpression multiArraySize = new CodeVariableReferenceExpression("lc.Multiplicands = new " + targetClass.Name + "[set.Count]");
            methodLc.Statements.Add(combExist);
            methodLc.Statements.Add(multiArraySize);

            // Need to prepare set[i][j], so working with DP semirings will have us initialize 2n arrays with a's and t's

            for (int i = 0; i < semirings.Count; i++)
            {
                CodeExpressionStatement initVec = new CodeExpressionStatement(
                    new CodeVariableReferenceExpression(semirings[i] + " [] vec" + i + " = new " + semirings[i] + "[vec.Length]")); // semiring[] veci = new semiring[vec.Length]
                methodLc.Statements.Add(initVec);

                CodeExpressionStatement initMultiArray = new CodeExpressionStatement(
                    new CodeVariableReferenceExpression("List<" + semirings[i] + "[]> set" + i + " = new List<" + semirings[i] + "[]>()")); // List<semiring[]> seti = new List<semiring[]>;
                methodLc.Statements.Add(initMultiArray);
            }

            // two nested forloops, with i iterating over the "attributes" of each vector and j over the actual vectors
            // writing to semiring[] veci[i] the attribute i of the element vec[i]
            CodeStatement[] sts = new CodeStatement[semirings.Count];
            for (int i = 0; i < semirings.Count; i++)
            {
                CodeExpressionStatement assignNode = new CodeExpressionStatement(new CodeVariableReferenceExpression("vec" + i + " [i] = vec[i].mem" + i));
                sts[i] = assignNode;
            }
            // The generated loop copies component i of every entry of vec into vecI, giving one
            // plain array per component semiring.
            methodLc.Statements.Add(addForLoopStatements("vec.Length", "i", 0, sts));

            // This part does the actual populating of the array we use to generate our input that we pass to each semiring A in the direct product

            //first declaration of the backing fields of the multiarray
            CodeStatement[] outer_for = new CodeStatement[semirings.Count * 2 + 1];
            for (int i = 0; i < semirings.Count; i++)
            {
                CodeExpressionStatement init1 = new CodeExpressionStatement(
                    new CodeVariableReferenceExpression(semirings[i] + " [] t" + i + " = new " + semirings[i] + "[set[0].Length]"));
                outer_for[i] = init1;
            }

            // writing the code in the inner loop of the outer loop
            sts = new CodeStatement[semirings.Count];
            for (int i = 0; i < semirings.Count; i++)
            {
                CodeExpressionStatement init1 = new CodeExpressionStatement(
                    new CodeVariableReferenceExpression("t" + i + " [j] = set[i][j].mem" + i));
                sts[i] = init1;
            }

            // The inner generated loop over j copies component K of each entry of set[i] into tK.
            CodeIterationStatement outer_1 = addForLoopStatements("set[0].Length", "j", 0, sts);

            //first add the code the loop on top of the previous loop
            outer_for[semirings.Count] = outer_1;
            //next we add the loops below (We both initialize the backing fields, and also run a for later that writes into the multiarrays)
            for (int i = semirings.Count + 1; i < (semirings.Count * 2 + 1); i++)
            {
                CodeExpressionStatement init1 = new CodeExpressionStatement(
                    new CodeVariableReferenceExpression("set" + (i - semirings.Count - 1) + ".Add(t" + (i - semirings.Count - 1) + ")"));
                outer_for[i] = init1;
            }

            // The outer loop runs once per vector in set. Because the t arrays are declared inside
            // it, every vector gets fresh arrays rather than sharing one buffer.
            CodeIterationStatement final = addForLoopStatements("set.Count", "i", 0, outer_for); // end the three loops with this for loop
            methodLc.Statements.Add(final);


            // constructing strings such that we generate the call responsible for invoking the functionality in the right semiring,
            // and subsequently store the multiplicand(s) in the multiarray 
            string multi = "lc.Multiplicands[i]= new " + targetClass.Name + "(";
            for (int i = 0; i < semirings.Count; i++)
            {
                // The finite variant has to be selected before this component's LinearCombination
                // runs in the generated code. It is emitted immediately before that call.
                if (finite_SR.Keys.Contains(i))
                {
                    // if an attribute semiring has a finite semiring representation, it requires this for setting the
                    // variant that we are in, if this is not set, we encounter "semiring not initialized" exceptions
                    string c = "";
                    if (semirings[i] == "Modulo")
                    {
                        c = "Modulo.modulo =" + finite_SR[i];
                    }
                    if (semirings[i] == "FiniteLattice")
                    {
                        c = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    }
                    CodeExpressionStatement find = new CodeExpressionStatement(
                        new CodeVariableReferenceExpression(c));
                    methodLc.Statements.Add(find);
                }


                // Invoking LinearCombination<semiring> lci = semiring.LinearCombination(seti,veci), for each semiring
                CodeExpressionStatement lcmethod = new CodeExpressionStatement(
                    new CodeVariableReferenceExpression("LinearCombination<" + semirings[i] + "> lc" + i + "= " +
                    semirings[i] + ".LinearCombination(set" + i + ",vec" + i + ")"));

                // in case semiring "A" has no solution, we have to store the result in the return set accordingly
                CodeExpressionStatement ret_as_false = new CodeExpressionStatement(
                    new CodeVariableReferenceExpression("if(! lc" + i + ".CombinationExists) lc.CombinationExists = false"));
                methodLc.Statements.Add(lcmethod);
                methodLc.Statements.Add(ret_as_false);
                // add the pair (A,B) as the i'th multiplicand  (i.e ,z_i)
                if (i != semirings.Count - 1)
                {
                    // Every component except the last adds its multiplicand followed by a comma.
                    // The last one closes the constructor call, so the argument order follows the
                    // order of semirings.
                    multi += "lc" + i + ".Multiplicands[i],";
                }
                else
                {
                    multi += "lc" + i + ".Multiplicands[i])";
                }
            }
            CodeStatement[] states1 = new CodeStatement[1];
            states1[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression(multi));
            CodeIterationStatement loop = addForLoopStatements("lc.Multiplicands.Length", "i", 0, states1);
            // The multiplicands are only assembled when every component found a combination.
            // Otherwise the array stays allocated but unfilled.
            CodeExpression expr = new CodeVariableReferenceExpression("lc.CombinationExists");
            CodeStatement[] st = new CodeStatement[1];
            st[0] = loop;
            CodeConditionStatement ret = new CodeConditionStatement(
                    expr, st);
            methodLc.Statements.Add(ret);
            CodeExpressionStatement loop1 = new CodeExpressionStatement(
                    new CodeVariableReferenceExpression("return lc"));
            methodLc.Statements.Add(loop1);
            targetClass.Members.Add(methodLc);
            // The allowed-string member is built from the same component list and finite map as
            // the string constructor.
            targetClass.Members.Add(addAllowedString(semirings, finite_SR));
        }

        /// <summary>
        /// Generates the function implementation of addition ("+"), multiplication ("*"), equality ("=="), One, Zero
        /// and ToString method calls, adapted to the direct product semiring
        /// </summary>
        public CodeStatement[] getDPMethodStatements(string op, int stsize, int update, List<string> attributes, Dictionary<int, string> finite_SR, string expr1, string expr2a, string expr2b, string expr2c)
        {
            // Output slot i and component index differ by update. update counts the slots already
            // taken by variant-selecting statements, plus 1 for ToString. For components [A,
            // Modulo, B] with finite key 1, the slots are: 0 A, 1 select Modulo, 2 Modulo, 3 B, 4
            // return.
            CodeStatement[] states = new CodeStatement[stsize];
            string ret = "return new " + targetClass.Name + "(";
            if (op == "ToString")
            {
                ret = "string ret =\"\"";
                // The size is the declaration, one statement per component, one per finite
                // component, and the return.
                states = new CodeStatement[attributes.Count + 2 + finite_SR.Count];
                states[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression(ret));
                ret = "return ret+=";
                for (int i = 1; i < (attributes.Count + finite_SR.Count + 1); i++)
                {
                    // When component i-update is finite, the selector takes the current slot, and
                    // both i and update advance. The component statement then lands in the next
                    // slot while still addressing the same component.
                    if (finite_SR.Keys.Contains(i - update))
                    {
                        string fin = "";
                        // Only Modulo and FiniteLattice produce a selector. Any other finite name
                        // leaves fin empty, and an empty statement is emitted.
                        if (attributes[i - update] == "Modulo")
                        {
                            fin = "Modulo.modulo =" + finite_SR[i - update];
                        }
                        if (attributes[i - update] == "FiniteLattice")
                        {
                            fin = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i - update] + "\")";
                        }
                        CodeExpressionStatement find = new CodeExpressionStatement(
                            new CodeVariableReferenceExpression(fin));
                        states[i] = find;
                        i++;
                        update++;
                    }
                    states[i] = new CodeExpressionStatement(new CodeVariableReferenceExpression("string ret"
                        + (i - update) + "= mem" + (i - update) + ".ToString()"));
                    // The first component starts the concatenation with no leading "+". Middle
                    // components are framed by "+" and ",", and the last one gets no trailing
                    // comma.
                    if ((i - update) == 0)
                    {
                        ret += "ret" + (i - update) + "+\",\"";
                    }
                    else if (i < (attributes.Count + finite_SR.Count))
                    {
                        ret += "+ret" + (i - update) + "+\",\"";
                    }
                    // The last slot index equals attributes.Count + finite_SR.Count, which marks
                    // the final component.
                    if (i == (attributes.Count + finite_SR.Count))
                    {
                        ret += "+ret" + (i - update);
                    }
                }
                // The return lands in the slot after the last component. Slot 0 holds the
                // declaration, which shifts the return one position further than in the branch
                // below.
                states[attributes.Count + 1 + finite_SR.Count] = new CodeExpressionStatement(new CodeVariableReferenceExpression(ret));
                return states;
            }
            // The loop bound covers component slots plus selector slots. The return is written
            // separately into the slot just past this range.
            for (int i = 0; i < (attributes.Count + finite_SR.Count); i++)
            {
                if (finite_SR.Keys.Contains(i - update))
                {
                    string fin = "";
                    if (attributes[i - update] == "Modulo")
                    {
                        fin = "Modulo.modulo =" + finite_SR[i - update];
                    }
                    if (attributes[i - update] == "FiniteLattice")
                    {
                        fin = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i - update] + "\")";
                    }
                    CodeExpressionStatement find = new CodeExpressionStatement(
                        new CodeVariableReferenceExpression(fin));
                    states[i] = find;
                    i++;
                    update++;
                }
                if (op == "==")
                {
                    // The fragments are pasted around the component index, giving for example
                    // "if(a.mem2!=b.mem2)return false".
                    states[i] = new CodeExpressionStatement(new CodeVariableReferenceExpression(expr2a + (i - update) + expr2b + (i - update) + expr2c));
                }
                if (op == "+" || op == "*")
                {
                    // Each component is combined with its own operator into a local sK, and the
                    // locals are passed to the product constructor in component order.
                    states[i] = new CodeExpressionStatement(new CodeVariableReferenceExpression(attributes[i - update] + " s" + (i - update) +
                        "= a.mem" + (i - update) + op + " b.mem" + (i - update)));
                    // The constructor call is closed only after the last component.
                    if ((i - update) != (attributes.Count - 1))
                    {
                        ret += "s" + (i - update) + ",";
                    }
                    else
                    {
                        ret += "s" + (i - update) + ")";
                    }
                }
                if (op == "One" || op == "Zero")
                {
                    // The static One() or Zero() of each component type yields that component's
                    // identity.
                    states[i] = new CodeExpressionStatement(new CodeVariableReferenceExpression(attributes[i - update] + " s" + (i - update) +
                        "= " + attributes[i - update] + "." + op + "()"));

                    if ((i - update) != (attributes.Count - 1))
                    {
                        ret += "s" + (i - update) + ",";
                    }
                    else
                    {
                        ret += "s" + (i - update) + ")";
                    }
                }
            }
            if (op == "==")
            {
                // Reaching this statement means every component compared equal.
                states[attributes.Count + finite_SR.Count] = new CodeExpressionStatement(new CodeVariableReferenceExpression(expr1));

            }
            // ToString returned earlier, so this branch covers only the operators that build a new
            // product element.
            if (op == "+" || op == "*" || op == "One" || op == "Zero")
            {
                states[attributes.Count + finite_SR.Count] = new CodeExpressionStatement(new CodeVariableReferenceExpression(ret));
            }
            return states;
        }
    }
}
