    /*
     * Generates, through CodeDom, a field-of-fractions class over one user-chosen base type, with
     * the numerator in mem0 and the denominator in mem1. generateField is the entry point: it
     * appends the first component type to the caller's attribute list and hands that extended list
     * to the constructor, operator, One/Zero, negation and shortFraction builders. It adds each
     * returned member to the shared targetClass inherited from Generator. Several builders also
     * read basetypes from the base class, indexed in step with the attribute list. The copy,
     * component and string constructors each emit a guard that replaces a zero denominator with 1
     * or the base type's One(). The emitted addition, subtraction and equality code
     * cross-multiplies denominators rather than reducing fractions.
     */
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.CodeDom;
    using System.Reflection;

namespace Generator_2._0
{
    /// <summary>
    /// The emitted code names the generated fields mem0, mem1, ... and the operator operands a and
    /// b, so those names must match the fields and parameters produced through the Generator base
    /// class.
    /// </summary>
    class FieldOfFractionGenerator : Generator
    {
        /// <summary>
        /// Passes both arguments straight to Generator; this class keeps no fields of its own, so
        /// targetClass and basetypes used below live in the base class.
        /// </summary>
        public FieldOfFractionGenerator(string classname, string t):base(classname,t)
        {

           

        }

        /// <summary>
        /// this method will generate the constuctors and necessary basic fieldelements of a fieldextension
        /// </summary>
        /// <param name="attributes">are the members given by the user (e.g double,double)</param>
        /// <param name="methods">methods are the signatures of the basic operation given by the user, with the statements according to the underlying field</param>
        public void generateField(List<string> attributes, Dictionary<string, string> methods)
        {

            // sr_infos is computed before the first type is appended, so it describes only the
            // types the user entered; the same dictionary later goes to extractMethodsStatements
            // and addAllowedString.
            Dictionary<int, string> sr_infos = finiteSRInfo(attributes);

            // The first component type is appended again, so the one type the user gives (the
            // panel lists it as "mem0 & mem1") becomes numerator and denominator.
            attributes.Add(attributes[0]);
            // The builders below address the fields as mem0, mem1, ... by position in this
            // extended list, so this call and those builders must receive the same list.
            generateAttributes(attributes);
            // A parameterless constructor is required because the emitted addition and subtraction
            // bodies begin with "new T()" before filling in ret.
            CodeConstructor emptyc = new CodeConstructor();
            emptyc.Attributes = MemberAttributes.Public;
            targetClass.Members.Add(emptyc);

            // The copy constructor backs the "new T(a)", "new T(b)" and "new T(-b)" that the
            // emitted operators and unary minus create, and the component constructor backs every
            // "new T(x, y)" they emit.
            targetClass.Members.Add(addConstructorNewClassFOF(attributes, targetClass.Name));
            targetClass.Members.Add(addConstructorByAttriFOF(attributes));
            targetClass.Members.Add(addStringConstructorFOF(attributes));

            CodeStatement[] return_method_expr;
            string operator1, ret;
            // Each entry maps a user operation name to its body text; the key picks the C#
            // operator symbol, and the value decides whether the body is generated componentwise
            // or taken from the user's statements.
            foreach (KeyValuePair<string, string> pair in methods)
            {
                // Reset for every entry: the return type defaults to the generated class itself
                // and the symbol to empty until a known key matches.
                operator1 = targetClass.Name;
                ret = "";
                if (pair.Key == "Addition")
                { ret = "+"; }
                // Among the keys checked, equality is the only operation whose generated operator
                // returns System.Boolean rather than a new fraction.
                if (pair.Key == "==")
                {
                    operator1 = "System.Boolean";
                    ret = "==";
                }
                if (pair.Key == "Multiplication")
                { ret = "*"; }
                if (pair.Key == "Subtraction")
                { ret = "-"; }
                if (pair.Key == "Division")
                { ret = "/"; }

                //if componentwise ops are provided, it will generate this ops componentwise, else, extrace the method statements and generate the members

                if (pair.Value.Contains("Componentwise-Member"))
                {
                    return_method_expr = generateMethodComponentwiseFieldextension(ret, attributes);
                }
                else
                {
                    return_method_expr = extractMethodsStatements(pair.Value, ret, attributes, sr_infos);
                }
               
                // The member is named "operator " plus the symbol, e.g. "operator +", with
                // operator1 as its return type and the statements chosen above as its body.
                targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator :" + ret, "operator " + ret, operator1, return_method_expr));
            }

            //add the rest needed operators, such as !=, 1 , 0 and a toString method

            return_method_expr = new CodeStatement[1];
            // Inequality is emitted as text that negates the generated ==, so it depends on the
            // equality operator produced in the loop above.
            return_method_expr[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return !(a==b)"));
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : !=", "operator !=", "System.Boolean", return_method_expr));

            // Adds unary minus, which negates only the numerator of a copy of its operand (see
            // minusTFOF).
            targetClass.Members.Add(minusTFOF(targetClass.Name, attributes));

            // One and Zero become members of the generated class; the generated shortFraction body
            // calls them by name when the numerator is zero or equals the denominator.
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the One Element:", "One", targetClass.Name, getMethodFOF(attributes, "One()")));
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the Zero Element:", "Zero", targetClass.Name, getMethodFOF(attributes, "Zero()")));
            targetClass.Members.Add(getToString(attributes));


            //special part of the fraction generator to add shortFraction and Gauss method
            Type t = basetypes[0];
            
            
            // basetypes[0] supplies the Type for the gcd work variables, while attributes[0]
            // supplies the type name for the zero text and the rest variable.
            targetClass.Members.Add(addShortFraction(t, attributes[0])); // an attribute of a FoF must have the same type
            // getGauss receives targetClass directly instead of returning a member for this method
            // to add.
            getGauss(attributes, targetClass);
            // addAllowedString gets the same sr_infos that was computed from the user's types
            // before the list was extended.
            targetClass.Members.Add(addAllowedString(attributes, sr_infos));
        }

        /// <summary>
        /// this construcor is needed for creation of new class instances of the same type, it copies all attributes and return the result elementwise
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="targetClass"></param>
        /// <returns></returns>
        public static CodeConstructor addConstructorNewClassFOF(List<string> attributes, string targetClass)
        {
            // Emits a copy constructor T(T x) that rebuilds each component from x and then applies
            // the zero-denominator guard.
            CodeConstructor constructorNewClassFOF = new CodeConstructor();
            constructorNewClassFOF.Attributes = MemberAttributes.Public;

            constructorNewClassFOF.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "x"));


            // attributes must hold at least two entries for the denominator guard at i == 1 to be
            // emitted; generateField ensures this by appending the first type.
            for (int i = 0; i < attributes.Count(); i++)
            {
                CodeAssignStatement assign;
                // Int32, Double and UInt32 are value types, so a plain field assignment already
                // gives this instance its own value.
                if (attributes[i] == "System.Int32" || attributes[i] == "System.Double" || attributes[i] == "System.UInt32")
                {
                    assign = new CodeAssignStatement(new CodeVariableReferenceExpression("this.mem" + i),
                        new CodeVariableReferenceExpression("x.mem" + i));
                    constructorNewClassFOF.Statements.Add(assign);
                }

                // Any other type name without "Int" or "Double" is rebuilt with "new T(x.memi)",
                // so the emitted code needs T to have a constructor taking one T, and getType must
                // resolve the name.
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double"))
                {
                    Type t = getType(attributes[i]);
                    CodeTypeReference type3 = new CodeTypeReference(t);
                    CodeExpression expr;
                    expr = new CodeObjectCreateExpression(type3, new CodeVariableReferenceExpression("x.mem" + i));


                    assign = new CodeAssignStatement(new CodeVariableReferenceExpression("this.mem" + i), expr);
                    constructorNewClassFOF.Statements.Add(assign);
                }
                // The guard is added while handling index 1, after mem1 has been assigned, so it
                // tests the copied denominator.
                if (i == 1)

                //test if the zero and one element are the same of the new one. one must be be not Zero
                {
                    assign = new CodeAssignStatement(
                   new CodeFieldReferenceExpression(
                        new CodeThisReferenceExpression(), "mem" + i), new CodePrimitiveExpression(1));

                    // For primitive denominators the emitted check is "if (this.mem1 == 0)
                    // this.mem1 = 1", e.g. copying 5/0 yields 5/1.
                    if (attributes[i] == "System.Double" || attributes[i] == "System.Int32" || attributes[i] == "System.UInt32")
                    {
                        constructorNewClassFOF.Statements.Add(addIF(
                         assign, "this.mem1", "0", CodeBinaryOperatorType.IdentityEquality));
                    }
                    else
                    {
                        // For other types the literal 1 becomes a call to the type's static One()
                        // and the comparison is against its static Zero(), so the base type must
                        // expose both and an == that compares values.
                        assign = new CodeAssignStatement(
                         new CodeFieldReferenceExpression(
                              new CodeThisReferenceExpression(), "mem" + i),
                         new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(
                                                  new CodeVariableReferenceExpression(attributes[i]), "One")));
                        constructorNewClassFOF.Statements.Add(addIF(
                         assign, new CodeFieldReferenceExpression(
                              new CodeThisReferenceExpression(), "mem1"),
                         new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(
                                                  new CodeVariableReferenceExpression(attributes[i]), "Zero")),
                                                  CodeBinaryOperatorType.IdentityEquality));
                    }
                }
            }


            return constructorNewClassFOF;
        }

        /// <summary>
        /// this construcor is needed for datatype creation. it creates a new datatype instance with the signatures given by the user
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public static CodeConstructor addConstructorByAttriFOF(List<string> attributes)
        {
            // Emits T(a0, a1, ...) with one parameter per entry of attributes, in the same order
            // as the fields mem0, mem1, ...
            CodeConstructor constructorAttr = new CodeConstructor();
            constructorAttr.Attributes = MemberAttributes.Public;

            for (int i = 0; i < attributes.Count(); i++)
            {
                constructorAttr.Parameters.Add(new CodeParameterDeclarationExpression(attributes[i], "a" + i));
                if (attributes[i] == "System.Int32" || attributes[i] == "System.Double" || attributes[i] == "System.UInt32")
                {
                    constructorAttr.Statements.Add(new CodeAssignStatement(
                         new CodeFieldReferenceExpression(
                              new CodeThisReferenceExpression(), "mem" + i),
                         new CodeVariableReferenceExpression("a" + i)));
                }

                // Only types whose names contain neither "Int" nor "Double" are wrapped in a
                // constructor call; System.UInt32 is assigned directly above.
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double"))
                {
                    // Non-primitive arguments are passed through T's one-argument constructor, so
                    // the field receives the object built from ai rather than ai itself.
                    Type t = getType(attributes[i]);
                    CodeTypeReference type3 = new CodeTypeReference(t);
                    CodeExpression expr;
                    expr = new CodeObjectCreateExpression(type3, new CodeVariableReferenceExpression("a" + i));
                    constructorAttr.Statements.Add(new CodeAssignStatement(
                         new CodeFieldReferenceExpression(
                              new CodeThisReferenceExpression(), "mem" + i),
                              expr));
                }
                // Same zero-denominator guard as in the copy constructor, e.g. new T(3, 0) for a
                // double fraction ends as 3/1.
                if (i == 1)
                {
                    CodeAssignStatement assign = new CodeAssignStatement(
                   new CodeFieldReferenceExpression(
                        new CodeThisReferenceExpression(), "mem" + i), new CodePrimitiveExpression(1));

                    if (attributes[i] == "System.Double" || attributes[i] == "System.Int32" || attributes[i] == "System.UInt32")
                    {
                        constructorAttr.Statements.Add(addIF(
                         assign, "this.mem1", "0", CodeBinaryOperatorType.IdentityEquality));
                    }
                    else
                    {
                        assign = new CodeAssignStatement(
                         new CodeFieldReferenceExpression(
                              new CodeThisReferenceExpression(), "mem" + i),
                         new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(
                                                  new CodeVariableReferenceExpression(attributes[i]), "One")));
                        constructorAttr.Statements.Add(addIF(
                         assign, new CodeFieldReferenceExpression(
                              new CodeThisReferenceExpression(), "mem1"),
                         new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(
                                                  new CodeVariableReferenceExpression(attributes[i]), "Zero")),
                                                  CodeBinaryOperatorType.IdentityEquality));
                    }
                }
            }

            return constructorAttr;
        }

        /// <summary>
        /// builds the constructor for element creation with a string and a givenseperator. e.g geting "Complex(20,3)" will generate a new Complex instance with mem0=20, mem1=3
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public CodeConstructor addStringConstructorFOF(List<string> attributes)
        {
            // Emits T(string str): the generated body splits str and converts consecutive parts
            // into mem0, mem1, ... in order.
            CodeConstructor constructorStr = new CodeConstructor();
            constructorStr.Attributes = MemberAttributes.Public;
            constructorStr.Attributes = MemberAttributes.Public;

            constructorStr.Parameters.Add(new CodeParameterDeclarationExpression(typeof(System.String), "str"));

            // ba holds the resolved Type of each attribute; getBaseTypeOrder fills baselist from
            // it starting at index 0, and baselist.Count becomes the part count passed to the
            // generated getSplit call. createInputInfo receives the same baselist.
            Type[] ba = new Type[attributes.Count()];
            for (int i = 0; i < attributes.Count(); i++)
            {
                ba[i] = getType(attributes[i]);
            }

            List<Type> baselist = new List<Type>();
            getBaseTypeOrder(ba, 0, ref baselist);
            createInputInfo(baselist);

            // The first emitted statement is "string[] split = getSplit(str, new int[0], n)", with
            // n fixed now from baselist.Count; every later statement reads its component text from
            // split.
            constructorStr.Statements.Add(new CodeVariableDeclarationStatement(typeof(string[]), "split",
                (new CodeMethodInvokeExpression(null, "getSplit",
                  new CodeExpression[] { Constants.str, new CodeVariableReferenceExpression("new int[0]"), new CodePrimitiveExpression(baselist.Count) })))
                );

            // wert is the index in split where the current component's text begins; it advances by
            // the number of parts each component uses.
            int wert = 0;

            for (int i = 0; i < attributes.Count(); i++)
            {
                // tmp is the number of split parts the current component uses: one when its type
                // has no non-public instance fields, is named Complex or System.Int32, contains
                // Polynom, or is an array; otherwise whatever getNumberofFields returns for those
                // fields starting from zero.
                int tmp = 0;
                // basetypes is indexed with the same i as attributes, so it must hold at least as
                // many entries as the extended list.
                Type type = basetypes[i];
                FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

                if (fields.Count() != 0 && attributes[i] != "Complex" && attributes[i] != "System.Int32" && !attributes[i].Contains("Polynom") && !basetypes[i].IsArray)
                {
                    tmp += getNumberofFields(fields, tmp);
                }
                else { tmp++; }
                
                // cunstructConcatenation supplies the default conversion from the parts starting
                // at wert; the checks below replace it for uint, int, double and Complex, each of
                // which reads only split[wert].
                CodeExpression expr = cunstructConcatenation(attributes[i], type, wert, tmp, true);

                //trys to convert the istring into the given datatype types
                if (type == typeof(uint)) //correct casting for unsigned int, x need to be unsigned 
                {
                    expr = (new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToUInt32", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(wert))));

                }
                if (type == typeof(System.Int32)) //correct casting for signed int
                {
                    expr = (new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToInt32", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(wert))));
                }
                if (type == typeof(double))
                {
                    expr = (new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToDouble", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(wert))));
                }

                // The Complex check runs last, so for an attribute named exactly "Complex" the
                // emitted code is "new Complex(split[wert])", whatever the earlier checks chose.
                if (attributes[i] == "Complex")
                {
                    CodeTypeReference type1 = new CodeTypeReference(attributes[i]);
                    //if input datatype is complex, Complex(x) will be calles with x=split[wert]
                    expr = new CodeObjectCreateExpression(type1, new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(wert)));
                }



                CodeStatement stm = new CodeAssignStatement(new CodeVariableReferenceExpression("mem" + i), expr);

                // wert advances only after expr is built, so the index baked into expr is the
                // component's first part.
                wert += tmp;

                constructorStr.Statements.Add(stm);
            }

            //test if the zero and one element are the same of the new one. one must be be not Zero
            CodeAssignStatement assign1 = new CodeAssignStatement(
                  new CodeFieldReferenceExpression(
                       new CodeThisReferenceExpression(), "mem1"), new CodePrimitiveExpression(1));
            // The guard after the loop fixes only the denominator and reads attributes[1], so the
            // list needs at least two entries; System.Double and System.Int32 are compared with 0,
            // other names with their Zero() and replaced with One().
            if (attributes[1] == "System.Double" || attributes[1] == "System.Int32")
            {
                constructorStr.Statements.Add(addIF(
                 assign1, "this.mem1", "0", CodeBinaryOperatorType.IdentityEquality));
            }
            else
            {
                assign1 = new CodeAssignStatement(
              new CodeFieldReferenceExpression(
                   new CodeThisReferenceExpression(), "mem1"),
              new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(
                                       new CodeVariableReferenceExpression(attributes[1]), "One")));
                constructorStr.Statements.Add(addIF(
                 assign1, new CodeFieldReferenceExpression(
                      new CodeThisReferenceExpression(), "mem1"),
                 new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(
                                          new CodeVariableReferenceExpression(attributes[1]), "Zero")),
                                          CodeBinaryOperatorType.IdentityEquality));
            }

            return constructorStr;

        }

        /// <summary>
        /// if the user want ops componentwise, this method will componentwise the given op
        /// </summary>
        /// <param name="op"></param>
        /// <param name="member"></param>
        /// <returns></returns>

        public CodeStatement[] generateMethodComponentwiseFieldextension(string op, List<string> member)
        {
            // expr starts sized by the member count, but each handled operator replaces it with an
            // array of its own length: 3 for ==, 6 for + and -, 1 for * and 2 for /.
            CodeStatement[] expr = new CodeStatement[member.Count];
            // These four references stand for a.mem0, b.mem0, a.mem1 and b.mem1 in the emitted
            // body, i.e. the numerators and denominators of operands a and b.
            CodeFieldReferenceExpression fromX1 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("a"), "mem0");
            CodeFieldReferenceExpression fromY1 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem0");
            CodeFieldReferenceExpression fromX2 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("a"), "mem1");
            CodeFieldReferenceExpression fromY2 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem1");


            // +, - and == share two early-exit tests on zero numerators before the general
            // formula.
            if (op == "+" || op == "-" || op == "==")
            {
                expr = new CodeStatement[3];
                CodeStatement[] left2 = new CodeStatement[1];
                // Zero and One are emitted as static calls on the first component type and are
                // used only in the branches for types other than Int32 and Double.
                CodeMethodInvokeExpression Zero = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression(member[0]),
                                         "Zero");
                CodeMethodInvokeExpression One = new CodeMethodInvokeExpression(
                     new CodeTypeReferenceExpression(member[0]),
                                           "One");
                // Two fractions whose numerators are both zero are equal whatever their
                // denominators, so equality's first test returns true.
                if (op == "==")
                {

                    left2[0] = new CodeMethodReturnStatement(new CodePrimitiveExpression(true));

                }
                else
                {

                    // Addition and subtraction need six statements; when both numerators are zero
                    // they return the canonical zero, 0/1 or Zero()/One().
                    expr = new CodeStatement[6];

                    if (member[0] == "System.Int32" || member[0] == "System.Double")
                    {
                        left2[0] = new CodeMethodReturnStatement(
                                new CodeObjectCreateExpression(
                                   targetClass.Name,
                                        new CodePrimitiveExpression(0),
                                        new CodePrimitiveExpression(1)));
                    }
                    else
                    {
                        left2[0] = new CodeMethodReturnStatement(
                                    new CodeObjectCreateExpression(
                                    targetClass.Name,
                                    Zero, One));
                    }

                }

                //tests for 0

                if (member[0] == "System.Int32" || member[0] == "System.Double")
                {
                    // expr[0] emits "if (a.mem0 == 0 && b.mem0 == 0)" around the chosen early
                    // return.
                    expr[0] = Generator.addIF(left2, fromX1,
                        new CodePrimitiveExpression(0), fromY1,
                        new CodePrimitiveExpression(0),
                        CodeBinaryOperatorType.IdentityEquality,
                        CodeBinaryOperatorType.IdentityEquality,
                        CodeBinaryOperatorType.BooleanAnd);


                }
                else
                {
                    expr[0] = Generator.addIF(left2, fromX1, Zero, fromY1, Zero,
                       CodeBinaryOperatorType.IdentityEquality,
                       CodeBinaryOperatorType.IdentityEquality,
                       CodeBinaryOperatorType.BooleanAnd);
                }




                // The second test is reached only when the numerators are not both zero, so at
                // most one operand is zero here.
                left2 = new CodeStatement[1];
                if (op == "==")
                {

                    // With exactly one zero numerator the fractions cannot be equal, so == returns
                    // false.
                    left2[0] = new CodeMethodReturnStatement(new CodePrimitiveExpression(false));
                }
                else
                {

                    // For + and -, if a is zero the result is b or -b built through the copy
                    // constructor; otherwise b is zero and the result is a copy of a. "-b" is
                    // emitted as text and relies on the unary minus from minusTFOF.
                    string opp = "b";
                    if (op == "-")
                    {
                        opp = "-b";
                    }
                    // tmp is the zero that a.mem0 is compared with: the literal 0 for Int32 and
                    // Double, otherwise the type's Zero() call.
                    CodeExpression tmp = Zero;
                    if (member[0] == "System.Int32" || member[0] == "System.Double")
                    {
                        tmp = new CodePrimitiveExpression(0);
                    }


                    left2[0] = addIfElse(new CodeMethodReturnStatement(
                        new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name),
                        new CodeVariableReferenceExpression(opp))),
                        new CodeMethodReturnStatement(
                        new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name),
                        new CodeVariableReferenceExpression("a"))), fromX1, tmp, CodeBinaryOperatorType.IdentityEquality);



                }

                if (member[0] == "System.Int32" || member[0] == "System.Double")
                {

                    // expr[1] wraps this in "if (a.mem0 == 0 || b.mem0 == 0)".
                    expr[1] = Generator.addIF(left2, fromX1,
                        new CodePrimitiveExpression(0), fromY1,
                        new CodePrimitiveExpression(0),
                        CodeBinaryOperatorType.IdentityEquality,
                        CodeBinaryOperatorType.IdentityEquality,
                        CodeBinaryOperatorType.BooleanOr);
                }
                else
                {
                    expr[1] = Generator.addIF(left2, fromX1, Zero, fromY1, Zero,
                                   CodeBinaryOperatorType.IdentityEquality,
                                   CodeBinaryOperatorType.IdentityEquality,
                                   CodeBinaryOperatorType.BooleanOr);

                }


                left2 = new CodeStatement[2];
                CodeStatement[] right2 = new CodeStatement[1];

                if (op == "==")
                {

                    // With equal denominators, comparing numerators decides, e.g. 2/5 and 3/5 give
                    // false.
                    right2[0] = new CodeMethodReturnStatement(new CodeBinaryOperatorExpression(fromX1, CodeBinaryOperatorType.IdentityEquality, fromY1));
                    // With different denominators the emitted code cross-multiplies: 1/2 and 2/4
                    // give ret1 = 1*4 = 4 and ret2 = 2*2 = 4, so they count as equal without
                    // reducing either fraction.
                    CodeStatement[] left3 = new CodeStatement[3];
                    left3[0] = new CodeVariableDeclarationStatement(basetypes[0], " ret1",
                        new CodeBinaryOperatorExpression(fromX1, CodeBinaryOperatorType.Multiply, fromY2));
                    left3[1] = new CodeVariableDeclarationStatement(basetypes[0], " ret2",
                        new CodeBinaryOperatorExpression(fromX2, CodeBinaryOperatorType.Multiply, fromY1));
                    left3[2] = (new CodeMethodReturnStatement(
                            new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("ret1"), CodeBinaryOperatorType.IdentityEquality, new CodeVariableReferenceExpression("ret2"))));


                    // expr[2] emits "if (a.mem1 == b.mem1) {...} else {...}" to choose between the
                    // two comparisons.
                    expr[2] = addIfElse(right2, left3, fromX2, fromY2, CodeBinaryOperatorType.IdentityEquality);


                }
                else
                {
                    CodeVariableReferenceExpression retexpr = new CodeVariableReferenceExpression("ret");

                    CodeBinaryOperatorType op1 = CodeBinaryOperatorType.Add;
                    if (op == "-")
                    {
                        op1 = CodeBinaryOperatorType.Subtract;
                    }

                    // ret is first built with the parameterless constructor, then either replaced
                    // or filled field by field below.
                    expr[2] = new CodeVariableDeclarationStatement(new CodeTypeReference(targetClass.Name), "ret",
                        new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name)));

                    // Same denominator: only the numerators are combined, e.g. 1/4 - 3/4 gives new
                    // T(1 - 3, 4) = -2/4.
                    right2[0] = new CodeAssignStatement(retexpr, new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodeBinaryOperatorExpression(fromX1, op1, fromY1), fromX2));


                    CodeStatement[] left3 = new CodeStatement[2];
                    // Different denominators: mem0 = a.mem0*b.mem1 op b.mem0*a.mem1 and mem1 =
                    // a.mem1*b.mem1, e.g. 1/2 + 1/3 gives 3 + 2 = 5 over 6; the result is not
                    // reduced.
                    left3[0] = new CodeAssignStatement(new CodeFieldReferenceExpression(retexpr, "mem0"),
                        new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(fromX1, CodeBinaryOperatorType.Multiply, fromY2), op1, new CodeBinaryOperatorExpression(fromY1, CodeBinaryOperatorType.Multiply, fromX2)));
                    left3[1] = new CodeAssignStatement(new CodeFieldReferenceExpression(retexpr, "mem1"),
                        new CodeBinaryOperatorExpression(fromX2, CodeBinaryOperatorType.Multiply, fromY2));

                    expr[3] = addIfElse(right2, left3, "a.mem1", "b.mem1", CodeBinaryOperatorType.IdentityEquality);

                    // A zero numerator in the result, e.g. 1/4 - 1/4 = 0/4, is replaced by the
                    // canonical 0/1 or Zero()/One(), so every zero result has the same
                    // denominator.
                    if (member[0] == "System.Int32" || member[0] == "System.Double")
                    {
                        expr[4] = addIF(new CodeAssignStatement(retexpr,
                        new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(0), new CodePrimitiveExpression(1))),
                        new CodeFieldReferenceExpression(retexpr, "mem0"),
                        new CodePrimitiveExpression(0),
                        CodeBinaryOperatorType.IdentityEquality);
                    }
                    else
                    {
                        expr[4] = addIF(new CodeAssignStatement(retexpr,
                         new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), Zero, One)),
                         new CodeFieldReferenceExpression(retexpr, "mem0"),
                         Zero,
                         CodeBinaryOperatorType.IdentityEquality);
                    }

                    expr[5] = new CodeMethodReturnStatement(retexpr);

                }
                return expr;
            }
            else if (op == "*")
            {
                // Multiplication multiplies numerators and denominators directly, e.g. 2/3 * 3/4
                // gives 6/12 with no reduction.
                expr = new CodeStatement[1];
                expr[0] = (new CodeMethodReturnStatement(
                    new CodeObjectCreateExpression(
                           targetClass.Name, new CodeExpression[]{new CodeBinaryOperatorExpression(fromX1,
               CodeBinaryOperatorType.Multiply,
               fromY1),
               new CodeBinaryOperatorExpression(fromX2,
               CodeBinaryOperatorType.Multiply,
               fromY2)})));

            }
            else if (op == "/")
            {
                // Division puts b's denominator and numerator into inverse in swapped order, then
                // relies on the generated operator * for a * inverse, e.g. 1/2 / 3/4 becomes 1/2 *
                // 4/3 = 4/6.
                expr = new CodeStatement[2];
                expr[0] = new CodeVariableDeclarationStatement(new CodeTypeReference(targetClass.Name), "inverse",
                        new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), fromY2, fromY1));
                expr[1] = new CodeMethodReturnStatement(
                    new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("a"), CodeBinaryOperatorType.Multiply, new CodeVariableReferenceExpression("inverse")));
                return expr;

            }
            return expr;
        }

        /// <summary>
        /// minusT is only needed in FoF, it builds -x with given signatures
        /// </summary>
        /// <param name="name"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        protected static CodeMemberMethod minusTFOF(string name, List<string> attr)
        {
            // Emits static "operator -(T a)": copies a into b with the copy constructor,
            // overwrites components of b with negated components of a, and returns b.
            CodeMemberMethod mm = new CodeMemberMethod();
            mm.Attributes = MemberAttributes.Public | MemberAttributes.Final | MemberAttributes.Static;
            mm.Name = "operator -";
            mm.ReturnType = new CodeTypeReference(name);
            mm.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(name), "a"));


            CodeExpression[] param = new CodeExpression[1];
            param[0] = new CodeVariableReferenceExpression("a");

            mm.Statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference(name), "b", new CodeObjectCreateExpression(new CodeTypeReference(name), param)));


            //array fields are negated elementwise
            for (int i = 0; i < attr.Count(); i = 2, i++)
            {

                // The loop's iterator runs "i = 2" and then "i++", so after the first pass i is 3;
                // with the usual two-entry list only index 0, the numerator, is negated and the
                // denominator keeps its copied value, e.g. -(3/4) = -3/4.
                if (attr[i].Contains("[]"))
                {

                    // Array components are negated element by element in an emitted loop over
                    // a.memi.Length; the text "-a" followed by .memi[i] forms "-a.memi[i]", which
                    // C# reads as the negation of the element.
                    mm.Statements.Add(Generator.addForLoop(
                        new CodeFieldReferenceExpression(new CodeFieldReferenceExpression(
                                                Constants.a, "mem" + i), "Length"),
                        "i",
                        new CodeAssignStatement(
                          new CodeArrayIndexerExpression(new CodeFieldReferenceExpression(Constants.b, "mem" + i),
                                                      new CodeVariableReferenceExpression("i")),
                          new CodeArrayIndexerExpression(new CodeFieldReferenceExpression(
                                                 new CodeVariableReferenceExpression("-a"), "mem" + i), new CodeVariableReferenceExpression("i")))));

                }
                else
                {
                    // Scalar components get "b.memi = -a.memi" in the same way.
                    mm.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(
                                                Constants.b, "mem" + i),
                                                new CodeFieldReferenceExpression(
                                                 new CodeVariableReferenceExpression("-a"), "mem" + i)));
                }


            }
            mm.Statements.Add(new CodeMethodReturnStatement(Constants.b));



            return mm;
        }

        /// <summary>
        /// this method evaluates the member/member base type and constructs a new item of this type 
        /// with according return value, e.g One element for rational numbers i ,1/1
        /// </summary>
        /// <param name="member">middle list contains the type of a member, e.g double,2d</param>
        /// <param name="method">the method, one or zero element</param>
        /// <returns></returns>
        public CodeStatement[] getMethodFOF(List<string> member, string method)
        {

            // retstm is overwritten at each visited index, so with three or more entries index 2
            // is visited too and its return replaces the first one.
            CodeMethodReturnStatement retstm = new CodeMethodReturnStatement();
            CodeStatement[] retstms = new CodeStatement[1];

            // The loop steps by two, so with numerator and denominator it looks at index 0, the
            // numerator type.
            for (int i = 0; i < member.Count(); i++, i++)
            {
                // for easy cases where the baseinstance is double or int, there is no need for noise
                switch (member[i])
                {

                    // Double and Int32 bases get literal arguments: One is new T(1, 1) and Zero is
                    // new T(0, 1), so zero keeps a non-zero denominator.
                    case "System.Double":

                        if (method == "One()")
                        {
                            retstm = new CodeMethodReturnStatement(new CodeObjectCreateExpression(
                            new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(1), new CodePrimitiveExpression(1)));
                        }

                        else
                        {
                            retstm = new CodeMethodReturnStatement(new CodeObjectCreateExpression(
                            new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(0), new CodePrimitiveExpression(1)));
                        }
                        break;
                    case "System.Int32":
                        if (method == "One()")
                        {
                            retstm = new CodeMethodReturnStatement(new CodeObjectCreateExpression(
                             new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(1), new CodePrimitiveExpression(1)));
                        }

                        else
                        {
                            retstm = new CodeMethodReturnStatement(new CodeObjectCreateExpression(
                            new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(0), new CodePrimitiveExpression(1)));
                        }
                        break;
                    // Any other base type gets calls to its static One() and Zero(): One is new
                    // T(One(), One()) and Zero is new T(Zero(), One()) on that type.
                    default:
                        if (method == "One()")
                        {
                            retstm = new CodeMethodReturnStatement(new CodeObjectCreateExpression(
                             new CodeTypeReference(targetClass.Name), new CodeMethodInvokeExpression(
                             new CodeTypeReferenceExpression(member[i]), "One"),
                             new CodeMethodInvokeExpression(
                             new CodeTypeReferenceExpression(member[i]), "One")));
                        }

                        else
                        {
                            retstm = new CodeMethodReturnStatement(new CodeObjectCreateExpression(
                            new CodeTypeReference(targetClass.Name), new CodeMethodInvokeExpression(
                            new CodeTypeReferenceExpression(member[i]), "Zero"),
                            new CodeMethodInvokeExpression(
                            new CodeTypeReferenceExpression(member[i]), "One")));
                        }
                        break;
                }
            }
            retstms[0] = retstm;
            return retstms;
        }

        /// <summary>
        /// builds shortFraction, which reduces a fraction by the greatest common divisor of numerator and denominator
        /// </summary>
        /// <param name="attr"></param>
        /// <param name="attr0"></param>
        /// <returns></returns>
        public CodeMemberMethod addShortFraction(Type attr, string attr0)
        {
            // attr00 is the text of the base type's zero spliced into the emitted comparisons: "0"
            // for the three primitive names, otherwise the type name followed by ".Zero()".
            string attr00 = "";
            switch (attr0)
            {
                case "System.Int32":
                    attr00 = "0";
                    break;
                case "System.Double":
                    attr00 = "0";
                    break;
                case "System.UInt32":
                    attr00 = "0";
                    break;
                default:
                    attr00 = attr00 + attr0 + ".Zero()";
                    break;
            }

            // The body of shortFraction is assembled mostly from text statements, so its names and
            // syntax are checked only when the generated class is compiled.
            CodeMemberMethod gauss = new CodeMemberMethod();
            gauss.Attributes = MemberAttributes.Public | MemberAttributes.Final | MemberAttributes.Static;
            gauss.Name = "shortFraction";
            gauss.ReturnType = new CodeTypeReference(targetClass.Name);

            gauss.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(targetClass.Name), "a"));

            // A zero numerator returns the generated Zero() at once; otherwise ggt2 would start as
            // 0 and the first remainder ggt1 % ggt2 would divide by zero.
            CodeStatement ifReturnZero = addIF(
                    new CodeExpressionStatement(new CodeVariableReferenceExpression("return Zero()")),
                    "a.mem0", attr00,
                    CodeBinaryOperatorType.IdentityEquality);

            gauss.Statements.Add(ifReturnZero);

            // Equal numerator and denominator, e.g. 4/4, return the generated One() directly.
            CodeStatement ifReturnOne=addIF(
                new CodeExpressionStatement(new CodeVariableReferenceExpression("return One()")),
                "a.mem0", "a.mem1",
                CodeBinaryOperatorType.IdentityEquality);

            gauss.Statements.Add(ifReturnOne);


           // ggt1 starts as the denominator and ggt2 as the numerator; the following if swaps them
           // when the numerator is larger, so ggt1 holds the larger value and ggt2 the smaller.
           gauss.Statements.Add(genDeclareInitExpression(attr, "ggt1", "a.mem1"));
           gauss.Statements.Add(genDeclareInitExpression(attr, "ggt2", "a.mem0"));
            CodeStatement[] elsestm = new CodeStatement[] {
                    new CodeExpressionStatement(
                        new CodeVariableReferenceExpression("ggt1= a.mem0")), 
                    new CodeExpressionStatement(
                        new CodeVariableReferenceExpression("ggt2= a.mem1")) 
            };

           gauss.Statements.Add(addIF(elsestm,"a.mem0>a.mem1"));

   
            // r = ggt1 % ggt2 is the first Euclid remainder; rest is declared with the attribute
            // type name for use inside the loop.
            gauss.Statements.Add(genDeclareInitExpression(attr, "r", "ggt1 % ggt2"));
            gauss.Statements.Add(new CodeExpressionStatement(
                                      new CodeVariableReferenceExpression(attr0+" rest")));

            // The loop replaces (ggt2, r) with (r, ggt2 % r) until the remainder is zero, leaving
            // the gcd in ggt2. For 6/8: ggt1 = 8, ggt2 = 6, r = 2; then rest = 6 % 2 = 0, ggt2 =
            // 2, r = 0, and the loop ends.
            CodeSnippetStatement whileloop = new CodeSnippetStatement(
                                     "                       while (r != " + attr00 + ")\n" +
                                     "                        {\n" +
                                     "                              rest = ggt2 % r;\n" +
                                     "                              ggt2= r;\n" +
                                     "                              r = rest;\n" +
                                     "\n" +
                                     "                        }\n");
            gauss.Statements.Add(whileloop);
            // Both components are divided by ggt2 and a is returned, so 6/8 becomes 3/4; the
            // emitted code writes the result into a's own fields.
            gauss.Statements.Add(new CodeExpressionStatement(
                                     new CodeVariableReferenceExpression("a.mem0 = a.mem0 / ggt2")));
            gauss.Statements.Add(new CodeExpressionStatement(
                          new CodeVariableReferenceExpression("a.mem1 = a.mem1 / ggt2")));
            gauss.Statements.Add(new CodeExpressionStatement(
                                     new CodeVariableReferenceExpression("return a")));
            return gauss;
        }



    }
}
