/*
 * Generates, through CodeDOM, the members of a linear monoid class on the inherited targetClass
 * from a list of attribute strings and a dictionary of method descriptions. generateLMono first
 * rewrites hyphenated attributes in place and records each one's underlying algebra by index. That
 * map is then passed to the statement extractors used for each member. A public parameterless
 * constructor is always added, and each dictionary key picks the constructor, Zero or One element,
 * operator or linear-combination method to append. getLargestSolution builds a complete static
 * LinearCombination method that uses none of the user's code.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;

namespace Generator_2._0
{
    /// <summary>
    /// Adds no state of its own; it works on the targetClass and basetypes kept by the base
    /// generator.
    /// </summary>
    class GeneratorLMonoid : Generator
    {
        /// <summary>
        /// Hands both arguments straight to the base constructor and does nothing else.
        /// </summary>
        public GeneratorLMonoid(String classname, String t) : base(classname, t)
        {}

        /// <summary>
        /// generates the members of the linear monoid class
        /// </summary>
        /// <param name="attributes"></param> storage for attributes
        /// <param name="methodcode"></param> storage for code inside the methods
        /// <returns> true if the generation was successful, fasle if it fails </returns>   
        public Boolean generateLMono(List<String> attributes, Dictionary<String, String> methodcode)
        {
            // Keyed by attribute index; attributes without a hyphen get no entry.
            Dictionary<int, String> underlyingAlgebra = new Dictionary<int, string>();

            for (int i = 0; i < attributes.Count; i++)
            {
                // The caller's list is changed in place. Example: "Modulo-Int" leaves "Modulo" at
                // that index and records "Int", while "X-Y" leaves "Y" and records "X". Only the
                // first two pieces of the split are read, and each index is visited once, so Add
                // never meets a duplicate key.
                if (attributes[i].Contains("-"))
                {
                    var arr = attributes[i].Split('-');

                    if (arr[0] == "Modulo")
                    {
                        attributes[i] = arr[0];
                        underlyingAlgebra.Add(i, arr[1]);
                    }
                    else
                    {
                        attributes[i] = arr[1];
                        underlyingAlgebra.Add(i, arr[0]);
                    }
                }
            }


            //generate Attributes for linear monoid class
            generateAttributes(attributes);

            // basetypes must hold one entry per attribute after generateAttributes; on a mismatch
            // the method returns before any constructor or method is added.
            if (!(basetypes.Count == attributes.Count))
                return false;

            // Add an empty Constructor that does not initalise the Modulo
            CodeConstructor constructor = new CodeConstructor();
            // Added whatever methodcode contains, so the class keeps a parameterless constructor
            // beside any parameterised ones chosen below.
            constructor.Attributes = MemberAttributes.Public;
            targetClass.Members.Add(constructor);

            //call generate methods from methodcode.Keys
            foreach (KeyValuePair<String, String> entry in methodcode)
            {
                // Each key selects one generator, and keys not named in a case are skipped without
                // error. Members are appended in the dictionary's enumeration order.
                switch (entry.Key)
                {
                    case "LinearCombi":
                    {
                        // A value mentioning "Largest" ignores the user's code and emits the fixed
                        // algorithm from getLargestSolution; this break leaves the whole switch,
                        // not only the if.
                        if (entry.Value.Contains("Largest"))
                        {
                            targetClass.Members.Add(getLargestSolution(attributes, targetClass));
                            break;
                        }

                        // Otherwise the user's code becomes the body of a method named
                        // LinearCombination that returns LinearCombination of this class.
                        var methodstatements = extractMethodsStatements(entry.Value , "LinearCombination", attributes, underlyingAlgebra);

                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "find linearcombination", "LinearCombination", "LinearCombination<" + targetClass.Name + ">", methodstatements));
                        break;
                    }
                    case "Constructor(Module)":
                        {
                            // For all three constructor keys, a value containing "Componentwise"
                            // selects a built-in generator. Any other value is treated as user
                            // code and passed through extractCode, with the key itself handed to
                            // addConstructor.
                            if (entry.Value.Contains("Componentwise"))
                            {
                                targetClass.Members.Add(Generator.addConstructorNewClass(attributes, targetClass.Name));
                            }
                            else
                            {
                                targetClass.Members.Add(addConstructor(targetClass.Name, entry.Key, extractCode(entry.Value), attributes));
                            }
                            break;
                        }
                    case "Constructor(attributes)":
                        {
                            if (entry.Value.Contains("Componentwise"))
                                targetClass.Members.Add(Generator.addConstructorByAttri(attributes));
                            else
                                targetClass.Members.Add(addConstructor(targetClass.Name, entry.Key, extractCode(entry.Value), attributes));
                            break;
                        }
                    case "Constructor(string)":
                        {
                            if (entry.Value.Contains("Componentwise"))
                                targetClass.Members.Add(generateStringConstructor(attributes, underlyingAlgebra));
                            else
                                targetClass.Members.Add(addConstructor(targetClass.Name, entry.Key, extractCode(entry.Value), attributes));
                            break;
                        }
                    // Zero and One ignore the entry's value; their bodies come from getMethod,
                    // built from the attributes and the underlying algebra map.
                    case "Zero":
                        {
                            //add methodbody
                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "Yields the Zero Element:", "Zero", targetClass.Name, getMethod(attributes, "Zero()", underlyingAlgebra)));
                            break;
                        }

                    case "One":
                        {
                            //addd methodcode
                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "Yields the One Element:", "One", targetClass.Name, getMethod(attributes, "One()", underlyingAlgebra)));
                            break;
                        }
                    // Addition, Multiplication and Division share one pattern: the value is parsed
                    // with the operator symbol and wrapped as an operator that returns the class
                    // type.
                    case "Addition":
                        {
                            var methodstatements = extractMethodsStatements(entry.Value, "+", attributes, underlyingAlgebra);

                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : +", "operator +", targetClass.Name, methodstatements));
                            break;
                        }

                    case "Multiplication":
                        {

                            var methodstatements = extractMethodsStatements(entry.Value, "*", attributes, underlyingAlgebra);

                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : *", "operator *", targetClass.Name, methodstatements));
                            break;
                        }
                    case "Division":
                        {
                            var methodstatements = extractMethodsStatements(entry.Value, "/", attributes, underlyingAlgebra);

                            //add methodbody
                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : /", "operator /", targetClass.Name, methodstatements));
                            break;
                        }
                    // Comparison operators return System.Boolean instead of the class type.
                    case "==":
                        {
                            var methodstatements = extractMethodsStatements(entry.Value, "==", attributes, underlyingAlgebra);

                            //add methodbody
                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : ==", "operator ==", "System.Boolean", methodstatements));
                            break;
                        }
                    // Only > comes from user code; <, <= and >= are then derived from > together
                    // with equality, so one ordering defines all four.
                    case ">":
                        {
                            var methodstatements = extractMethodsStatements(entry.Value, ">", attributes, underlyingAlgebra);

                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : >", "operator >", "System.Boolean", methodstatements));

                            CodeStatement[] s = new CodeStatement[1];
                            // Raw C# text is placed in a variable reference so CodeDOM prints it
                            // as written; the text relies on the operator parameters being named a
                            // and b. Example: with a=2 and b=5 under an ordering where 5>2, <
                            // yields true because b>a holds and a!=b.
                            s[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return ((b>a) && (a!=b))"));
                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : <", "operator <", "System.Boolean", s));

                            // <= holds when b>a or the two are equal; the array s is reused, with
                            // only element 0 replaced before each call.
                            s[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return ((b>a) || (a==b))"));
                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : <=", "operator <=", "System.Boolean", s));

                            // >= mirrors <= with the operands of > swapped.
                            s[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return ((a>b) || (a==b))"));
                            targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : >=", "operator >=", "System.Boolean", s));

                            break;
                        }
                }//end of switch
            }

            //inequality is always generated
            CodeStatement[] notransact2 = new CodeStatement[1];
            notransact2[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return !(a==b)"));
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : !=", "operator !=", "System.Boolean", notransact2));
            return true;
        }
        /// <summary>
        /// generate the same method as generate LinearCombi but bases on largest sol of equation
        /// </summary>
        public static CodeMemberMethod getLargestSolution(List<String> attributes, CodeTypeDeclaration targetClass)
        {
            

            //create expressions 
            CodeTypeReference lcReference = new CodeTypeReference("LinearCombination<" + targetClass.Name + ">");
            // Not a real variable: the generic type name serves as the call target, so the
            // invocations below print as static calls on Matrix of this class.
            CodeVariableReferenceExpression lcExp = new CodeVariableReferenceExpression("Matrix<" + targetClass.Name + ">");
            CodeTypeReference modulo = new CodeTypeReference(targetClass.Name);
            CodeVariableReferenceExpression result = new CodeVariableReferenceExpression("lc");
            CodeVariableReferenceExpression generatingSet = new CodeVariableReferenceExpression("set");
            CodeVariableReferenceExpression vec = new CodeVariableReferenceExpression("vec");
            // Builds set[j][i]: the set is indexed first by j, which runs over the multiplicands,
            // then by i, which runs over the length of vec.
            CodeArrayIndexerExpression setElement = new CodeArrayIndexerExpression(new CodeArrayIndexerExpression(generatingSet, new CodeVariableReferenceExpression("j")), new CodeVariableReferenceExpression("i"));
            CodeArrayIndexerExpression vecElement = new CodeArrayIndexerExpression(vec, new CodeVariableReferenceExpression("i"));
            CodeFieldReferenceExpression multiplicands = new CodeFieldReferenceExpression(result, "Multiplicands");
            CodeArrayIndexerExpression multiplicand = new CodeArrayIndexerExpression(multiplicands, new CodeVariableReferenceExpression("j"));

            //create method
            CodeMemberMethod method = new CodeMemberMethod();
            // The emitted method is public static LinearCombination(List<T[]> set, T[] vec), where
            // T is the target class name.
            method.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            method.Name = "LinearCombination";
            method.ReturnType = lcReference;
            method.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("List<" + targetClass.Name + "[]>"), "set"));
            method.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(targetClass.Name + "[]"), "vec"));
            // lc is declared without an initializer; its fields are assigned right after, starting
            // with CombinationExists = true.
            method.Statements.Add(new CodeVariableDeclarationStatement(lcReference, "lc"));
            method.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(result, "CombinationExists"), new CodePrimitiveExpression(true)));
            // One multiplicand per element of set, so Multiplicands.Length equals set.Count and
            // bounds the outer j loop.
            method.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(result, "Multiplicands"), new CodeArrayCreateExpression(modulo, new CodeFieldReferenceExpression(generatingSet, "Count"))));

            // create inner 2nd for-Loop
            CodeAssignStatement numerator = new CodeAssignStatement(multiplicand, new CodeBinaryOperatorExpression(multiplicand, CodeBinaryOperatorType.Multiply, new CodeBinaryOperatorExpression(vecElement, CodeBinaryOperatorType.Divide, setElement)));
            // The multiplication by vec[i]/set[j][i] sits in the false branch, so it runs only
            // when set[j][i] <= vec[i] does not hold.
            CodeBinaryOperatorExpression condition = new CodeBinaryOperatorExpression(setElement, CodeBinaryOperatorType.LessThanOrEqual, vecElement);
            CodeConditionStatement condition2 = new CodeConditionStatement(condition, new CodeStatement[] { new CodeCommentStatement("Do nothing, CodeDOM !-Expression not available or found") }, new CodeStatement[] { numerator });

            //add code in 2nd for-loop
            CodeStatement[] inner_loop = new CodeStatement[2];
            // Each multiplicand starts at One() and is multiplied by vec[i]/set[j][i] for every i
            // that fails the test; if every i passes, it stays One(). Example: with two components
            // where only i=1 fails, Multiplicands[j] ends as One() * (vec[1]/set[j][1]).
            inner_loop[0] = new CodeAssignStatement(multiplicand, new CodeVariableReferenceExpression("One()"));
            // The i loop is nested inside the j loop, so every component is scanned for one
            // multiplicand before the next multiplicand starts.
            inner_loop[1] = Generator.addForLoop(new CodeFieldReferenceExpression(vec, "Length"), "i", condition2);

            //add 2nd for-loop
            method.Statements.Add(Generator.addForLoopStatements(new CodeFieldReferenceExpression(multiplicands, "Length"), "j", 0, inner_loop));


            // create if-Statement
            CodeMethodInvokeExpression multiplyCheck = new CodeMethodInvokeExpression(lcExp, "multiplyVectors", 
                new CodeMethodInvokeExpression(lcExp, "getColumn", generatingSet, new CodeVariableReferenceExpression("i")), multiplicands);
            // Verification pass: for each i, vec[i] is compared by identity inequality with
            // multiplyVectors applied to column i of set and the multiplicands. Any mismatch sets
            // CombinationExists to false.
            CodeAssignStatement assignment = new CodeAssignStatement(new CodeFieldReferenceExpression(result, "CombinationExists"), new CodePrimitiveExpression(false));


            // add 3rd for-Loop
            method.Statements.Add(Generator.addForLoop(new CodeFieldReferenceExpression(vec, "Length"), "i",
                Generator.addIF(assignment, vecElement, multiplyCheck, CodeBinaryOperatorType.IdentityInequality)));

            // lc is returned whether or not the check passed, so callers must read
            // CombinationExists before relying on Multiplicands.
            method.Statements.Add(new CodeMethodReturnStatement(result));



            return method;
        }

      }// END OF GENERATOR LM CLASS
    
}
