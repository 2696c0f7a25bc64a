/*
 * Builds, through CodeDOM, the members of a generated class. The members are fields from an
 * attribute list, a public parameterless constructor, and one member for each recognised entry of
 * a method-code dictionary: constructors, Zero and One, arithmetic and comparison operators, and a
 * LinearCombination method. generateLMono first strips dash tags from attributes and records each
 * tag under the attribute's index. It then calls the base generateAttributes before adding other
 * members, and passes the same attribute list and tag map to the constructor and operator
 * builders. For a "Largest" linear-combination request it uses getLargestSolution, which assembles
 * a static method that scales each candidate vector and then checks whether the scaled vectors
 * reproduce a target vector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace Generator_2._0
{
    /// <summary>
    /// Holds no state of its own; every member is written into targetClass, inherited from
    /// Generator.
    /// </summary>
    class GeneratorLMonoid : Generator
    {
        public GeneratorLMonoid(string classname, string t) : base(classname, t) { }

        /// <summary>
        /// Changes the caller's attributes list in place. Members are added in the dictionary's
        /// enumeration order, and keys matching no case are skipped without error.
        /// </summary>
        public void generateLMono(List<string> attributes, Dictionary<string, string> methodcode)
        {
            //Copy Set in order to save the additional Information 
            Dictionary<int, string> module = new Dictionary<int, string>();
            string[] split;

            for (int i = 0; i < attributes.Count; i++)
            {
                // Only entries containing '-' carry a tag, and module is keyed by list index so
                // later builders can pair a tag with the attribute at the same position.
                if (attributes[i].Contains('-'))
                {
                    split = attributes[i].Split('-');
                    // Example: "Modulo-7" leaves "Modulo" as the attribute and stores "7" at its
                    // index, while any other "a-b" keeps b and stores a. Parts after the second
                    // are dropped.
                    if (split[0] == "Modulo")
                    {
                        attributes[i] = split[0];
                        module.Add(i, split[1]);
                    }
                    else
                    {
                        attributes[i] = split[1];
                        module.Add(i, split[0]);
                    }
                }
            }

            // Receives the stripped names, so no dash-tagged text reaches it.
            generateAttributes(attributes);

            // This constructor is added whatever constructor entries methodcode holds.
            CodeConstructor cons = new CodeConstructor();
            cons.Attributes = MemberAttributes.Public;
            targetClass.Members.Add(cons);

            foreach (KeyValuePair<string, string> var in methodcode)
            {
                switch (var.Key)
                {
                    //LinearCombination
                    case "LinearCombi":

                        // When the value mentions "Largest", its text is not used as code, and
                        // this break leaves the switch so the generic LinearCombination below is
                        // not added too.
                        if (var.Value.Contains("Largest"))
                        {
                            targetClass.Members.Add(getLargestSolution(attributes, targetClass));
                            break;
                        }

                        // Otherwise the body comes from the value's text, and the return type is
                        // LinearCombination<T>, with T being the generated class name.
                        CodeStatement[] state = extractMethodsStatements(var.Value, "LinearCombination", attributes, module);
                        targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "find linearcombination", "LinearCombination", "LinearCombination<" + targetClass.Name + ">", state));

                        break;

                    case "Constructor(Module)":

                        // "Componentwise" selects a constructor built from the attribute list, and
                        // any other value is passed through extractCode as the constructor's own
                        // code.
                        if (var.Value.Contains("Componentwise"))
                        {
                            targetClass.Members.Add(Generator.addConstructorNewClass(attributes, targetClass.Name));
                        }
                        else
                        { targetClass.Members.Add(addConstructor(targetClass.Name, var.Key, extractCode(var.Value), attributes)); }

                        break;

                    case "Constructor(attributes)":
                        if (var.Value.Contains("Componentwise"))
                        {
                            targetClass.Members.Add(Generator.addConstructorByAttri(attributes));
                        }
                        else
                        {
                            targetClass.Members.Add(addConstructor(targetClass.Name, var.Key, extractCode(var.Value), attributes));
                        }

                        break;

                    case "Constructor(string)":
                        if (var.Value.Contains("Componentwise"))
                        {
                            // Unlike the other componentwise constructors, this one also receives
                            // the module tag map.
                            targetClass.Members.Add(generateStringConstructor(attributes, module));
                        }
                        else
                        {
                            targetClass.Members.Add(addConstructor(targetClass.Name, var.Key, extractCode(var.Value), attributes));
                        }

                        break;

                    case "Zero":
                        // Zero and One ignore the dictionary value; their bodies come from
                        // getMethod using only the attribute list.
                        targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "Yields the Zero Element:", "Zero", targetClass.Name, getMethod(attributes, "Zero()")));
                        break;

                    case "One":
                        targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "Yields the One Element:", "One", targetClass.Name, getMethod(attributes, "One()")));
                        break;

                    case "Addition":
                        CodeStatement[] add = extractMethodsStatements(var.Value, "+", attributes, module);
                        targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : +", "operator +", targetClass.Name, add));
                        break;

                    case "Multiplication":
                        CodeStatement[] mult = extractMethodsStatements(var.Value, "*", attributes, module);
                        targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : *", "operator *", targetClass.Name, mult));
                        break;

                    case "Division":
                        CodeStatement[] div = extractMethodsStatements(var.Value, "/", attributes, module);
                        targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : /", "operator /", targetClass.Name, div));
                        break;

                    case "==":
                        CodeStatement[] equ = extractMethodsStatements(var.Value, "==", attributes, module);
                        // Comparison operators return System.Boolean rather than the class type.
                        targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : ==", "operator ==", "System.Boolean", equ));
                        break;

                    case ">":

                        CodeStatement[] big = extractMethodsStatements(var.Value, ">", attributes, module);
                        targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : >", "operator >", "System.Boolean", big));

                        // The < operator is never read from methodcode; it is only emitted when a
                        // ">" entry exists, and it is defined as not greater and not equal.
                        CodeStatement[] state1 = new CodeStatement[1];
                        // Wrapping raw text in a variable reference makes CodeDOM write it
                        // verbatim; the text refers to operands a and b. Example with integers
                        // a=3, b=5: !(3>5) && 3!=5 gives true.
                        state1[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return (!(a>b) && (a!=b))"));

                        targetClass.Members.Add(Generator.addNecessaryOperators(targetClass.Name, "necessary operator : <", "operator <", "System.Boolean", state1));
                        break;

                }
            }
        }

        /// <summary>
        /// find the largest solution for linear Combination
        /// </summary>
        public static CodeMemberMethod getLargestSolution(List<string> attributes, CodeTypeDeclaration targetClass)
        {
            // Types are named by strings so the emitted code uses LinearCombination and Matrix
            // specialised to the generated class.
            CodeTypeReference lc = new CodeTypeReference("LinearCombination<" + targetClass.Name + ">");
            // Used as the target of the static calls multiplyVectors and getColumn below.
            CodeVariableReferenceExpression matrix = new CodeVariableReferenceExpression("Matrix<" + targetClass.Name + ">");
            CodeTypeReference Rtype = new CodeTypeReference(targetClass.Name);

            CodeVariableReferenceExpression lcM = new CodeVariableReferenceExpression("lc");
            CodeVariableReferenceExpression set = new CodeVariableReferenceExpression("set");
            CodeVariableReferenceExpression elements = new CodeVariableReferenceExpression("vec");

            // Indexed as set[j][i]: component i of vector j. This is the element that is compared
            // against vec[i].
            CodeArrayIndexerExpression VecElement = new CodeArrayIndexerExpression(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("set"),
                    new CodeVariableReferenceExpression("j")),
                    new CodeVariableReferenceExpression("i"));

            CodeArrayIndexerExpression VecDivisor = new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("vec"),
                            new CodeVariableReferenceExpression("i"));
            CodeFieldReferenceExpression Divisor = new CodeFieldReferenceExpression(lcM, "Multiplicands");

            // lc.Multiplicands[j] is the factor applied to vector j of set.
            CodeArrayIndexerExpression LCDivisor = new CodeArrayIndexerExpression(Divisor, new CodeVariableReferenceExpression("j"));

            // Emitted signature: public static LinearCombination<T> LinearCombination(List<T[]>
            // set, T[] vec).
            CodeMemberMethod method = new CodeMemberMethod()
            {
                Attributes = MemberAttributes.Public | MemberAttributes.Static,
                Name = "LinearCombination",
                ReturnType = lc
            };

            method.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference("List<" + targetClass.Name + "[]>"), "set"));
            method.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(targetClass.Name + "[]"), "vec"));


            //LinearCombination
            method.Statements.Add(new CodeVariableDeclarationStatement(lc, "lc"));
            // CombinationExists starts true and is only cleared by the final check loop.
            method.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(lcM, "CombinationExists"), new CodePrimitiveExpression(true)));

            // Allocates one factor per vector in set; Count is emitted as a method call, Count().
            method.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(lcM, "Multiplicands"),
            new CodeArrayCreateExpression(Rtype, new CodeMethodInvokeExpression(set, "Count"))));

            // When set[j][i] exceeds vec[i], the factor is multiplied by vec[i]/set[j][i], and
            // this repeats for every such component. Example with rational T, set[j]={4,2},
            // vec={2,2}: the factor starts at 1, i=0 gives 1*(2/4)=1/2, and at i=1 the test 2>2
            // fails, so it stays 1/2.
            CodeAssignStatement assign = new CodeAssignStatement(LCDivisor, new CodeBinaryOperatorExpression(LCDivisor, CodeBinaryOperatorType.Multiply, new CodeBinaryOperatorExpression(VecDivisor, CodeBinaryOperatorType.Divide, VecElement)));
            CodeBinaryOperatorExpression cond1 = new CodeBinaryOperatorExpression(VecElement, CodeBinaryOperatorType.GreaterThan, VecDivisor);
            CodeConditionStatement cond2 = new CodeConditionStatement(cond1, assign);

            CodeStatement[] statements = new CodeStatement[2];
            // One() is invoked on the generated type inside a static method in the emitted code.
            statements[0] = new CodeAssignStatement(LCDivisor, new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(Rtype), "One"));
            statements[1] = addForLoop(new CodeFieldReferenceExpression(elements, "Length"), "i", cond2);

            // Multiplicands.Length equals set.Count from the allocation above, so j visits each
            // vector once.
            method.Statements.Add(addForLoopStatements(new CodeFieldReferenceExpression(Divisor, "Length"), "j", 0, statements));

            // Component i of the combination is formed by passing getColumn(set, i) and the
            // factors to multiplyVectors.
            CodeMethodInvokeExpression mult = new CodeMethodInvokeExpression(matrix, "multiplyVectors", new CodeMethodInvokeExpression(matrix, "getColumn",
                new CodeExpression[] {set, new CodeVariableReferenceExpression("i")}), Divisor);

            // Any component where vec[i] differs from that product sets CombinationExists to
            // false, and the loop keeps running over the remaining components.
            CodeAssignStatement DontExist = new CodeAssignStatement(new CodeFieldReferenceExpression(lcM, "CombinationExists"), new CodePrimitiveExpression(false));
            // The check runs over every i of vec.
            method.Statements.Add(addForLoop(new CodeFieldReferenceExpression(elements, "Length"), "i", addIF(DontExist, VecDivisor, mult, CodeBinaryOperatorType.IdentityInequality)));
            // The factors are returned even when no exact combination was found, so callers must
            // read CombinationExists.
            method.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression(lcM.VariableName)));

            return method;
        }

    }
}
