/*
 * Emits, through CodeDOM, a class whose values have the form mem0 + mem1·√sqrt_base, with both
 * parts of type TestRational and the root also kept as a double in mem2. generateSR is the only
 * method that adds members to the inherited targetClass: it declares the fields and constructors,
 * then asks each generate method for a statement array and passes it to the inherited
 * addNecessaryOperators to become an operator or static method. The generate methods only build
 * trees that name a, b, mem0 and mem1 as text. The emitted bodies therefore compile only where
 * generateSR has declared those fields and the enclosing operator has parameters called a and b.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace Generator_2._0
{
    /// <summary>
    /// Builds numbers of the form p + q·√n over TestRational; the only state it writes, targetClass
    /// and basetypes, comes from Generator.
    /// </summary>
    class GeneratorFieldSqrt : Generator
    {
        /// <summary>
        /// Adds nothing of its own. generateSR calls targetClass.Members.Add straight away, so
        /// targetClass must already exist once this base constructor has run.
        /// </summary>
        public GeneratorFieldSqrt(String classname, String t) : base(classname, t) { }


        /*
         * GeneratesClass with sqrt_base
         * nested filds effects allmost each methode!
         */
        public void generateSR(int sqrt_base)
        {
            //generates nested Fields
            CodeMemberField codeMemField01 = new CodeMemberField();
            codeMemField01.Attributes = MemberAttributes.Public;
            // mem0 is the rational part. Every generated body refers to it by this literal name,
            // so a rename here must be repeated in each generate method and in ToString.
            codeMemField01.Name = "mem0";
            codeMemField01.Type = new CodeTypeReference("TestRational");
            targetClass.Members.Add(codeMemField01);

            CodeMemberField codeMemField02 = new CodeMemberField();
            codeMemField02.Attributes = MemberAttributes.Public;
            // mem1 is the coefficient of the root, so the value is mem0 + mem1·√sqrt_base.
            codeMemField02.Name = "mem1";
            codeMemField02.Type = new CodeTypeReference("TestRational");
            targetClass.Members.Add(codeMemField02);

            CodeMemberField codeMemField1 = new CodeMemberField();
            
            codeMemField1.Attributes = MemberAttributes.Public;
            codeMemField1.Name = "mem2";
            codeMemField1.Type = new CodeTypeReference("System.Double");
            // mem2 is only a double approximation and only ToString reads it; the exact operators
            // never touch it. The initializer prints as Math.Sqrt with the base as a literal, for
            // example about 1.4142 for base 2. A negative base gives NaN.
            codeMemField1.InitExpression =
                new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("Math"), "Sqrt", new CodePrimitiveExpression(sqrt_base));
            targetClass.Members.Add(codeMemField1);

            // The list is replaced rather than appended to, so each generateSR call leaves exactly
            // two TestRational entries, in the same order as mem0 and mem1.
            basetypes = new List<Type>();
            basetypes.Add(getType("TestRational"));
            basetypes.Add(getType("TestRational"));
            
            //
            // contructors by Attribute for each nested element
            //

            CodeConstructor codeConstructor2 = new CodeConstructor();
            // Public parameterless constructor with an empty body, so mem0 and mem1 keep their
            // default values.
            codeConstructor2.Attributes = MemberAttributes.Public;
            targetClass.Members.Add(codeConstructor2);

            // Names the part types in field order, mem0 then mem1, for the constructor helpers
            // that follow.
            List<String> tmpList = new List<string>();
            tmpList.Add("TestRational");
            tmpList.Add("TestRational");

            targetClass.Members.Add(addConstructorNewClass(tmpList, targetClass.Name));
            targetClass.Members.Add(addConstructorByAttri(tmpList));
            targetClass.Members.Add(generateStringConstructor(tmpList, new Dictionary<int, String> { }));

            //
            // Operators
            //

            // Addition
            targetClass.Members.Add(addNecessaryOperators(
                targetClass.Name,
                "necessary operator : +",
                "operator +",
                targetClass.Name,
                generateAddition()
                ));

            // Multiplication
            targetClass.Members.Add(addNecessaryOperators(
                targetClass.Name,
                "necessary operator : *",
                "operator *",
                targetClass.Name,
                generateMul(sqrt_base)
                ));

            // Equal
            targetClass.Members.Add(addNecessaryOperators(
                targetClass.Name,
                "necessary operator : ==",
                "operator ==",
                "System.Boolean",
                generateEqual()
                ));

            // Not Equal = !Equal
            targetClass.Members.Add(addNecessaryOperators(
                targetClass.Name,
                "necessary operator : !=",
                "operator !=",
                "System.Boolean",
                new CodeStatement[] { new CodeExpressionStatement(new CodeVariableReferenceExpression("return !(a==b)")) }
                ));

            // Subtraction
            targetClass.Members.Add(addNecessaryOperators(
                targetClass.Name,
                "necessary operator : -",
                "operator -",
                targetClass.Name,
                generateSubtraction()
                ));

            // Divide
            targetClass.Members.Add(addNecessaryOperators(
                targetClass.Name,
                "necessary operator : /",
                "operator /",
                targetClass.Name,
                generateDiv(sqrt_base)
                ));

            // Each operator above passes its body to addNecessaryOperators. The != body alone is a
            // raw text node, return !(a==b), so it always gives the opposite of ==. tmpList is not
            // passed to the Zero, One or ToString members, and the Add before getGauss brings it
            // back to two TestRational entries.
            tmpList.RemoveAt(1);
            // zero
            targetClass.Members.Add(addNecessaryOperators(
                targetClass.Name,
                "Yields the Zero Element:",
                "Zero",
                targetClass.Name,
                getMethod("Zero")
                ));

            // One
            targetClass.Members.Add(addNecessaryOperators(
                targetClass.Name,
                "Yields the One Element:",
                "One",
                targetClass.Name,
                getMethod("One")
                ));

            //ToString() 
            targetClass.Members.Add(getToString());

            //Gauss
            tmpList.Add("TestRational");
            // Unlike the other helpers, getGauss receives targetClass itself, and its return value
            // is not added here.
            getGauss(tmpList, targetClass);

            // allowedString
            targetClass.Members.Add(addAllowedString(tmpList, new Dictionary<int, String> { }));
        }


        /* 
         * generates Addition   = Operator +
         * { return new {0} (a.{1} + b.{1}, a.{2} + b.{2});} 
         * 
         */
        public CodeStatement[] generateAddition()
        {
            
                // One field reference is built for each part of each operand. a is the left
                // operand, b the right.
                CodeFieldReferenceExpression codeFieldReferenceExpression = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("a"), "mem0");
                CodeFieldReferenceExpression codeFieldReferenceExpression1 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("a"), "mem1");
                CodeFieldReferenceExpression codeFieldReferenceExpression2 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem0");
                CodeFieldReferenceExpression codeFieldReferenceExpression3 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem1");
                // Emits ret = new T(a.mem0 + b.mem0, a.mem1 + b.mem1); return ret; with each part
                // added on its own because rational and root terms never mix. Example: (1+2√3) +
                // (4−√3) gives mem0 5 and mem1 1.
                CodeStatement[] statements = new CodeStatement[2] {
                    new CodeVariableDeclarationStatement(targetClass.Name, "ret",
                        new CodeObjectCreateExpression(targetClass.Name,
                        new CodeExpression[2] {
                            new CodeBinaryOperatorExpression(codeFieldReferenceExpression, CodeBinaryOperatorType.Add , codeFieldReferenceExpression2), 
                            new CodeBinaryOperatorExpression(codeFieldReferenceExpression1, CodeBinaryOperatorType.Add , codeFieldReferenceExpression3)
                        }
                        )),
                    new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ret")),
                };
            

            return statements;
        }


        /* 
         * generates subtraction operator - 
         *  {return new {0}(a.{1}  - b{1}, a.{2}  - b.{2});} 
         * 
         */
        public CodeStatement[] generateSubtraction()
        {
                CodeFieldReferenceExpression codeFieldReferenceExpression = new CodeFieldReferenceExpression(
                   new CodeVariableReferenceExpression("a"), "mem0");
                CodeFieldReferenceExpression codeFieldReferenceExpression1 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("a"), "mem1");
                CodeFieldReferenceExpression codeFieldReferenceExpression2 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem0");
                CodeFieldReferenceExpression codeFieldReferenceExpression3 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem1");
                // Same shape as addition but with Subtract, always a minus b. Example: (5+√3) −
                // (4−√3) gives mem0 1 and mem1 2.
                CodeStatement[] statements = new CodeStatement[2] {
                    new CodeVariableDeclarationStatement(targetClass.Name, "ret",
                        new CodeObjectCreateExpression(targetClass.Name,
                            new CodeExpression[2] { new CodeBinaryOperatorExpression(codeFieldReferenceExpression,
                            CodeBinaryOperatorType.Subtract, codeFieldReferenceExpression2),
                            new CodeBinaryOperatorExpression(codeFieldReferenceExpression1,
                            CodeBinaryOperatorType.Subtract, codeFieldReferenceExpression3) })), 
                    new CodeMethodReturnStatement( new CodeVariableReferenceExpression("ret"))
                };
            

            return statements;
        }


        /* 
         * generates Multiplikation operator *
         * {
         *  return new {0}(a.{1} * b.{1} + a.{2} * b.{2} * {3} , a.{1} * b.{2} + a.{2} * b.{1});
         * } 
         */
        public CodeStatement[] generateMul(int value)
        {
                CodeFieldReferenceExpression mem0OfA = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("a"), "mem0");
                CodeFieldReferenceExpression mem1OfA = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("a"), "mem1");
                CodeFieldReferenceExpression mem0OfB = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem0");
                CodeFieldReferenceExpression mem1OfB = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem1");
                // First half of the rational part, a.mem0·b.mem0.
                CodeBinaryOperatorExpression newMem0 = new CodeBinaryOperatorExpression(
                    mem0OfA, CodeBinaryOperatorType.Multiply, mem0OfB);
                // Second half of the rational part, a.mem1·b.mem1·base, because √n·√n = n. The
                // base is written into the output as a literal, so the generated class is fixed to
                // the sqrt_base it was built with.
                CodeBinaryOperatorExpression newMem1 = new CodeBinaryOperatorExpression(
                    new CodeBinaryOperatorExpression(mem1OfA, CodeBinaryOperatorType.Multiply, mem1OfB),
                    CodeBinaryOperatorType.Multiply, new CodePrimitiveExpression(value));
                // The two cross terms, a.mem0·b.mem1 and a.mem1·b.mem0, add up to the new root
                // coefficient.
                CodeBinaryOperatorExpression newMem2 = new CodeBinaryOperatorExpression(
                    mem0OfA, CodeBinaryOperatorType.Multiply, mem1OfB);
                CodeBinaryOperatorExpression newMem3 = new CodeBinaryOperatorExpression(
                    mem1OfA, CodeBinaryOperatorType.Multiply, mem0OfB);
            

                // Worked example for base 2: (1+√2)·(1+√2) gives mem0 = 1·1 + 1·1·2 = 3 and mem1 =
                // 1·1 + 1·1 = 2, which is 3+2√2.
                CodeStatement[] statements = new CodeStatement[2] {
                    new CodeVariableDeclarationStatement(targetClass.Name, "ret", 
                        new CodeObjectCreateExpression(targetClass.Name,
                            new CodeExpression[2] {
                                new CodeBinaryOperatorExpression(newMem0, CodeBinaryOperatorType.Add, newMem1),
                                new CodeBinaryOperatorExpression(newMem2, CodeBinaryOperatorType.Add, newMem3)
                            } )),
                    new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ret"))
                };
            

            return statements;
        }


        /* 
         * generates Div-Operator /
         * {
         *      {0} rat_a = b.{1} / (b.{1} * b.{1} - b.{2}*b.{2}* {3});
         *      {0} rat_b = -b.{2} / (b.{1} * b.{1} - b.{2}*b.{2}* {3});
         *      {0} inverse = new {0}( rat_a,rat_b);
         *      return new {0}(a * inverse);
         * }
         */
        public CodeStatement[] generateDiv(int value)
        {
                // inverse and the returned object use the generated class type, while rat_a and
                // rat_b are plain TestRational values.
                CodeTypeReference codeTypeReference2 = new CodeTypeReference(targetClass.Name);
                CodeTypeReference ratType = new CodeTypeReference("TestRational");

                CodeFieldReferenceExpression mem0OfB = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem0");
                CodeFieldReferenceExpression mem1OfB = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("b"), "mem1");
                // rest0 − rest1 is b.mem0² − base·b.mem1², the divisor for both parts of the
                // inverse. It is zero when b is zero, and what happens then depends on
                // TestRational division. The same node objects go into both declarations, so the
                // output computes the divisor twice.
                CodeBinaryOperatorExpression rest0 = new CodeBinaryOperatorExpression(
                    mem0OfB, CodeBinaryOperatorType.Multiply, mem0OfB);
                CodeBinaryOperatorExpression rest1 = new CodeBinaryOperatorExpression(
                    new CodeBinaryOperatorExpression(mem1OfB, CodeBinaryOperatorType.Multiply, mem1OfB),
                    CodeBinaryOperatorType.Multiply, new CodePrimitiveExpression(value));
                // The variable name "-b" is written into the text as it stands, so this node
                // prints as -b.mem1, the negated root coefficient of b.
                CodeFieldReferenceExpression codeFieldReferenceExpression4 = new CodeFieldReferenceExpression(
                    new CodeVariableReferenceExpression("-b"), "mem1");

                // rat_a = b.mem0 / (b.mem0² − base·b.mem1²).
                CodeVariableDeclarationStatement codeVarDecl1
                    = new CodeVariableDeclarationStatement(ratType, "rat_a", new CodeBinaryOperatorExpression(mem0OfB,
                            CodeBinaryOperatorType.Divide, new CodeBinaryOperatorExpression(
                                rest0,
                                CodeBinaryOperatorType.Subtract, rest1)));
                
                // rat_b = −b.mem1 divided by the same amount. Because (b0 + b1√n)(b0 − b1√n) = b0²
                // − n·b1², the pair (rat_a, rat_b) is 1/b.
                CodeVariableDeclarationStatement codeVarDecl2 
                    = new CodeVariableDeclarationStatement(ratType, "rat_b", new CodeBinaryOperatorExpression(codeFieldReferenceExpression4,
                                CodeBinaryOperatorType.Divide, new CodeBinaryOperatorExpression(rest0, CodeBinaryOperatorType.Subtract, rest1)));
                
                // The last statement multiplies a by inverse with the generated * operator and
                // passes the product to a one-argument constructor call. Example for base 2 with b
                // = 1+√2: the divisor is 1 − 2 = −1, so inverse is −1+√2, and (1+√2)(−1+√2) = 1.
                CodeStatement[] statements = new CodeStatement[4] {
                    codeVarDecl1,
                    codeVarDecl2,
                    new CodeVariableDeclarationStatement(codeTypeReference2, "inverse", new CodeObjectCreateExpression(codeTypeReference2, new CodeExpression[2] {
                        new CodeVariableReferenceExpression("rat_a"),
                        new CodeVariableReferenceExpression("rat_b")
                        })),
                    new CodeMethodReturnStatement(new CodeObjectCreateExpression(codeTypeReference2, new CodeExpression[1] {
                        new CodeBinaryOperatorExpression(
                            new CodeVariableReferenceExpression("a"),
                            CodeBinaryOperatorType.Multiply,
                            new CodeVariableReferenceExpression("inverse")
                            )
                        }))
                };
            

            return statements;
        }


        /* 
         * generates Equal-Operator
         * {
         *  return (a.mem0 == b.mem0 && a.mem1 == b.mem1);
         * }
         */
        public CodeStatement[] generateEqual()
        {
            // IdentityEquality prints as == in C#, so each part comparison uses whatever == means
            // for TestRational. Both parts must match for true, and mem2 is never compared.
            CodeStatement[] statements = new CodeStatement[1] {
                new CodeMethodReturnStatement(new CodeBinaryOperatorExpression(
                    new CodeBinaryOperatorExpression(
                        new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem0"),
                        CodeBinaryOperatorType.IdentityEquality,
                        new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem0")), 
                    CodeBinaryOperatorType.BooleanAnd,
                    new CodeBinaryOperatorExpression(
                        new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem1"),
                        CodeBinaryOperatorType.IdentityEquality,
                        new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem1"))))
            };

            return statements;
        }

        /* 
         * generates Method-method
         * to use for ZERO and ONE
         */
        public CodeStatement[] getMethod(String name)
        {

            CodeTypeReference codeTypeReference = new CodeTypeReference(targetClass.Name);
            // A variable reference named TestRational, so the calls print as TestRational.Zero()
            // and TestRational.One(), which look like static calls on that type.
            CodeVariableReferenceExpression mainRat = new CodeVariableReferenceExpression("TestRational");
            CodeStatement[] statements = new CodeStatement[2];

            // Only the exact string "Zero" selects zero. Any other name, "One" included, falls
            // through to the one branch.
            if (name == "Zero")
            {                
                // Zero is (Zero, Zero), meaning 0 + 0·√n.
                statements[0] = new CodeVariableDeclarationStatement(
                    new CodeTypeReference(targetClass.Name), "ret",
                    new CodeObjectCreateExpression(codeTypeReference,
                    new CodeExpression[]
                    {
                        new CodeMethodInvokeExpression(mainRat, "Zero"),
                        new CodeMethodInvokeExpression(mainRat, "Zero"),
                    }));
            }
            else
            {
                // One is (One, Zero), meaning 1 + 0·√n, so the root coefficient stays zero.
                statements[0] = new CodeVariableDeclarationStatement(
                    new CodeTypeReference(targetClass.Name), "ret",
                    new CodeObjectCreateExpression(codeTypeReference,
                    new CodeExpression[]
                    {
                        new CodeMethodInvokeExpression(mainRat, "One"),
                        new CodeMethodInvokeExpression(mainRat, "Zero"),
                    }));
            }

            // Both branches end with this same return of ret, which is why only slot 0 depends on
            // the name.
            statements[1] = new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ret"));
            return statements;
        }

        /* 
         * generates ToString-method
         * returns: 
         * mem0.ToString() + (mem1 * mem2).ToString()
         */
        public CodeMemberMethod getToString()
        {
            CodeMemberMethod ToString = new CodeMemberMethod();
            ToString.Comments.Add(new CodeCommentStatement("ToString()"));
            // Override, so the emitted method replaces object.ToString for the generated class.
            ToString.Attributes = MemberAttributes.Public | MemberAttributes.Override;
            ToString.Name = "ToString";
            ToString.ReturnType = new CodeTypeReference(typeof(string));
            // First piece is the text of the rational part alone.
            CodeMethodInvokeExpression mem0 = new CodeMethodInvokeExpression(
               new CodeVariableReferenceExpression("mem0"), "ToString");


            // This output concatenates two strings and uses mem0, mem1 and the floating mem2.
            CodeMethodInvokeExpression mem0AndMem1 = new CodeMethodInvokeExpression(
               new CodeBinaryOperatorExpression(
                new CodeVariableReferenceExpression("mem1"), CodeBinaryOperatorType.Multiply,
                new CodeVariableReferenceExpression("mem2")), "ToString");
            // The two pieces are joined with no separator or plus sign. For 3+2√2 the text of 3 is
            // followed directly by the text of 2 times 1.4142..., an approximation of the root
            // term rather than an exact form.
            ToString.Statements.Add(new CodeMethodReturnStatement(
                new CodeBinaryOperatorExpression(mem0, CodeBinaryOperatorType.Add, mem0AndMem1)));

            // The method is returned, not added; generateSR puts it into targetClass.
            return ToString;
        }
    }
}
