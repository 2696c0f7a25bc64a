/*
 * Generates, through CodeDOM, a number type whose values are a + b·√n. It has two Rational parts,
 * mem0 and mem1, and a static double mem2 that holds √n. generateSR is the entry point: it adds
 * the fields and constructors, then the operators, Zero, One, ToString and the inherited helper
 * members to targetClass in one pass. Each generateX method returns a statement array that
 * addNecessaryOperators wraps into an operator. Those statements refer to the two operands by the
 * names a and b, so every body depends on those parameter names.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;

namespace Generator_2._0
{
    /// <summary>
    /// for Field-Types with invariant (a,sqrt n) e.g ({1, R-ring , {Rsqrt 5})
    /// </summary>
    class GeneratorFieldSqrt:Generator
    {
        /// <summary>
        /// Both arguments go unchanged to the base Generator; all members are added later by
        /// generateSR.
        /// </summary>
        public GeneratorFieldSqrt(string classname, string t):base(classname, t)
        {

        }

        /// <summary>
        /// ({1, R-ring , {Rsqrt 5})
        /// </summary>
        public void generateSR(int sqrt_base)
        {
            // Both parts are typed by the name "Rational" instead of a Type object, so the
            // generated code needs a type of that name in scope when it is compiled.
            CodeMemberField fieldOfA = new CodeMemberField();
            fieldOfA.Attributes = MemberAttributes.Private;
            fieldOfA.Name = "mem0";
            fieldOfA.Type = new CodeTypeReference("Rational");
            this.targetClass.Members.Add(fieldOfA);
            CodeMemberField fieldOfB = new CodeMemberField();
            fieldOfB.Attributes = MemberAttributes.Private;
            fieldOfB.Name = "mem1";
            fieldOfB.Type = new CodeTypeReference("Rational");
            targetClass.Members.Add(fieldOfB);
            // The static, final mem2 is computed once per generated class, so every instance
            // shares the same n; the arithmetic bodies below use the integer literal sqrt_base
            // instead, and only ToString reads mem2.
            CodeMemberField sqrtbase = new CodeMemberField();
            sqrtbase.Attributes = MemberAttributes.Static | MemberAttributes.Private | MemberAttributes.Final;
            sqrtbase.Name = "mem2";
            sqrtbase.Type = new CodeTypeReference(typeof(System.Double));
            // Math is referenced through a variable expression, so the call is written out as the
            // plain text Math.Sqrt(sqrt_base) and resolves through the generated file's using
            // directives.
            CodeExpression exp = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("Math"), "Sqrt", new CodeExpression[] { new CodePrimitiveExpression(sqrt_base) });
            sqrtbase.InitExpression = exp;
            targetClass.Members.Add(sqrtbase);

            // basetypes gets one entry per part, in the same order as mem0 and mem1.
            basetypes = new List<Type>();
            basetypes.Add(getType("Rational"));
            basetypes.Add(getType("Rational"));

            // An explicit public parameterless constructor is added along with the ones the
            // helpers below produce.
            CodeConstructor c = new CodeConstructor();
            c.Attributes = MemberAttributes.Public;
            this.targetClass.Members.Add(c);

            List<string> param = new List<string>();

            // The two entries in param match mem0 and mem1 in order, and each constructor helper
            // receives this list.
            param.Add("Rational");
            param.Add("Rational");
            targetClass.Members.Add(addConstructorNewClass(param, targetClass.Name));
            targetClass.Members.Add(addConstructorByAttri(param));
            targetClass.Members.Add(generateStringConstructor(param, new Dictionary<int, string>()));

            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : +", "operator +", targetClass.Name,
                                        generateAddition()));

            // sqrt_base is passed in because the product folds the √n·√n term into a rational
            // multiple of n.
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : *", "operator *", targetClass.Name,
                                        generateMul(sqrt_base)));

            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : ==", "operator ==", "System.Boolean",
                                        generateEqual()));
            // The body is one raw snippet written out verbatim, so != always returns the negation
            // of the generated ==.
            CodeStatement[] neqstat = new CodeStatement[1] {
                new CodeExpressionStatement(new CodeVariableReferenceExpression("return !(a==b)"))};
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : !=", "operator !=", "System.Boolean",
                                        neqstat));

            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : -", "operator -", targetClass.Name,
                                        generateSubtraction()));


            // Division also needs n, because the inverse of the divisor is built from its norm c²
            // − d²n.
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : /", "operator /", targetClass.Name,
                                        generateDiv(sqrt_base)));
            // Removing the second entry leaves param with one "Rational" until the Add below
            // restores it; the Zero, One and ToString steps in between do not take param.
            param.RemoveAt(1);
       

            // getMethod returns the body for Zero only when the name is exactly "Zero"; One takes
            // the other branch.
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the Zero Element:", "Zero", targetClass.Name,
                                        this.getMethod("Zero")));
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the One Element:", "One", targetClass.Name,
                                        this.getMethod("One")));
            targetClass.Members.Add(this.getToString());
            // From here on, getGauss and addAllowedString receive two "Rational" entries again,
            // the same as the constructors did.
            param.Add("Rational");
            getGauss(param, targetClass);
            this.targetClass.Members.Add(addAllowedString(param,new Dictionary<int,string>()));
        }




        /// <summary>
        /// Builds ret = new T(a.mem0 + b.mem0, a.mem1 + b.mem1); return ret;. The parts add
        /// separately, so (1 + 2√5) + (3 + 4√5) gives 4 + 6√5.
        /// </summary>
        public CodeStatement[] generateAddition()
        {

            CodeFieldReferenceExpression aaa = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem0");
            CodeFieldReferenceExpression aab = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem1");
            CodeFieldReferenceExpression aba = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem0");
            CodeFieldReferenceExpression abb = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem1");
            CodeStatement[] ret =  new CodeStatement[2];
            // The two arguments are passed in field order, so the generated class must have a
            // constructor taking (Rational, Rational).
            CodeObjectCreateExpression voce = new CodeObjectCreateExpression(   this.targetClass.Name,new CodeBinaryOperatorExpression(aaa,CodeBinaryOperatorType.Add,aba),
                                                                               new CodeBinaryOperatorExpression( aab, CodeBinaryOperatorType.Add, abb) );
            ret[0] = new CodeVariableDeclarationStatement(this.targetClass.Name, "ret",voce );
                                                                               
            ret[1]=new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ret")) ;
            return ret;

        }

        /// <summary>
        /// Mirrors generateAddition with Subtract on each part, so the result is a − b part by
        /// part, for example (1 + 2√5) − (3 + 4√5) = −2 − 2√5.
        /// </summary>
        public CodeStatement[] generateSubtraction()
        {
            CodeFieldReferenceExpression aaa = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem0");
            CodeFieldReferenceExpression aab = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem1");
            CodeFieldReferenceExpression aba = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem0");
            CodeFieldReferenceExpression abb = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem1");
            CodeStatement[] ret = new CodeStatement[2];
            CodeObjectCreateExpression voce = new CodeObjectCreateExpression(this.targetClass.Name,
                                                                                new CodeBinaryOperatorExpression(aaa, CodeBinaryOperatorType.Subtract, aba),
                                                                               new CodeBinaryOperatorExpression(aab, CodeBinaryOperatorType.Subtract, abb));
            ret[0] = new CodeVariableDeclarationStatement(this.targetClass.Name, "ret", voce);

            ret[1] = new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ret"));
            return ret;
        }

        /// <summary>
        /// Expands (a0 + a1√n)(b0 + b1√n) into (a0·b0 + a1·b1·n) + (a0·b1 + a1·b0)√n. value is
        /// written as an integer literal, so Rational × int must compile in the generated code.
        /// </summary>
        public CodeStatement[] generateMul(int value)
        {
            CodeFieldReferenceExpression aaa0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem0");
            CodeFieldReferenceExpression aab0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem1");
            CodeFieldReferenceExpression abb0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem0");
            CodeFieldReferenceExpression bbb0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem1");
           
            //a*b, z.B R={a+bsqrtn,c+dsqrtn) a*b =(Rationalxa*Rationalyc) +(Rationalxb*Rationalyd)n + (Rationalxa*Rationalyd+RationalxbRationalyc)sqrtn
            CodeStatement[] ret = new CodeStatement[2];
            CodeBinaryOperatorExpression optr1 = new CodeBinaryOperatorExpression(aaa0, CodeBinaryOperatorType.Multiply, abb0);
            // This is the √n·√n term, which becomes rational. For n = 5 with a = 1 + 2√5 and b = 3
            // + 4√5 it gives 2·4·5 = 40, and with 1·3 the rational part is 43.
            CodeBinaryOperatorExpression optr2 = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(aab0, CodeBinaryOperatorType.Multiply
                                                                                                                    , bbb0), CodeBinaryOperatorType.Multiply
                                                                                                                    , new CodePrimitiveExpression(value));
            // optr3 and optr4 are the cross terms and form the √n part. In the same example they
            // give 1·4 + 2·3 = 10, so the product is 43 + 10√5.
            CodeBinaryOperatorExpression optr3 = new CodeBinaryOperatorExpression(aaa0, CodeBinaryOperatorType.Multiply, bbb0);
            CodeBinaryOperatorExpression optr4 = new CodeBinaryOperatorExpression(aab0, CodeBinaryOperatorType.Multiply, abb0);
            CodeObjectCreateExpression voce = new CodeObjectCreateExpression(this.targetClass.Name, new CodeBinaryOperatorExpression(optr1,CodeBinaryOperatorType.Add,optr2),
                                                            new CodeBinaryOperatorExpression(optr3, CodeBinaryOperatorType.Add, optr4));
            ret[0] = new CodeVariableDeclarationStatement(this.targetClass.Name, "ret", voce);
            ret[1] = new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ret"));
            return ret;
        }

        /// <summary>
        /// Computes a / b as a · b⁻¹, where for b = c + d√n the inverse is c/(c² − d²n) − d/(c² −
        /// d²n)·√n. The denominator is zero when c and d are both zero.
        /// </summary>
        public CodeStatement[] generateDiv(int value)
        {

            CodeTypeReference resultvar = new CodeTypeReference("Rational");
            CodeTypeReference returntype = new CodeTypeReference(targetClass.Name);
            CodeFieldReferenceExpression aaa0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem0");
            CodeFieldReferenceExpression aab0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem1");
            CodeFieldReferenceExpression abb0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem0");
            CodeFieldReferenceExpression bbb0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem1");
            //a/b, z.B R={a+bsqrtn,c+dsqrtn) a*1/b =  {a+bsqrtn} / {c+dsqrtn}            
            CodeStatement[] ret = new CodeStatement[4];
            // u = c² and v = d²·n are built once and reused in both quotients, so the denominator
            // u − v shows up twice in the generated text.
            CodeBinaryOperatorExpression u = new CodeBinaryOperatorExpression(abb0, CodeBinaryOperatorType.Multiply, abb0);
            CodeBinaryOperatorExpression v = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(bbb0, 
                                CodeBinaryOperatorType.Multiply, bbb0), 
                                CodeBinaryOperatorType.Multiply, new CodePrimitiveExpression(value));
            // The target is the raw name "-b", so the output reads -b.mem1, which C# parses as
            // -(b.mem1) and which gives the negated second part of the inverse.
            CodeFieldReferenceExpression optr4 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("-b"), "mem1");
            CodeVariableDeclarationStatement rational_a = new CodeVariableDeclarationStatement(
                resultvar,
                "rat_a",
                new CodeBinaryOperatorExpression(//a-b²n/a²-b²n
                    abb0,
                    CodeBinaryOperatorType.Divide,
                    new CodeBinaryOperatorExpression(
                        u,
                        CodeBinaryOperatorType.Subtract,
                        v)));
            CodeVariableDeclarationStatement rational_b = new CodeVariableDeclarationStatement(
                resultvar,
                "rat_b",
                new CodeBinaryOperatorExpression(//-b-b²n/a²-b²n
                    optr4,
                    CodeBinaryOperatorType.Divide,
                    new CodeBinaryOperatorExpression(
                        u,
                        CodeBinaryOperatorType.Subtract,
                        v)));

            ret[0] = rational_a;
            ret[1] = rational_b;
            // Worked example with n = 5 and b = 3 + 4√5: u = 9, v = 80, u − v = −71, and the
            // inverse is (−3/71, 4/71). Multiplying back gives (−9 + 80)/71 = 1 with a √5 part of
            // 0.
            ret[2] = new CodeVariableDeclarationStatement(returntype,"inverse",new CodeObjectCreateExpression(returntype,
                                                            new CodeVariableReferenceExpression("rat_a"),
                                                            new CodeVariableReferenceExpression("rat_b")));
            // a * inverse uses the generated operator *, and its result goes to a constructor with
            // one argument of the generated type, so that constructor has to exist.
            ret[3] = new CodeMethodReturnStatement(
                        new CodeObjectCreateExpression(returntype,
                        new CodeBinaryOperatorExpression(                        
                            new CodeVariableReferenceExpression("a"),
                            CodeBinaryOperatorType.Multiply,
                            new CodeVariableReferenceExpression("inverse")))
                            );
            return ret;
        }





        /// <summary>
        /// Methods for Necessary Operators
        /// </summary>
        public CodeStatement[] generateEqual()
        {
            // The body is return a.mem0 == b.mem0 && a.mem1 == b.mem1;. Two values are equal only
            // when both parts match, with each part compared by the == of Rational.
            CodeStatement[] ret = new CodeStatement[1];


            CodeFieldReferenceExpression aaa0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem0");
            CodeFieldReferenceExpression bbb0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem0");
            CodeBinaryOperatorExpression ident1 = new CodeBinaryOperatorExpression(aaa0, CodeBinaryOperatorType.IdentityEquality, bbb0);
            CodeFieldReferenceExpression aab0 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem1");
            CodeFieldReferenceExpression bbb1 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem1");
            CodeBinaryOperatorExpression ident2 = new CodeBinaryOperatorExpression(aab0, CodeBinaryOperatorType.IdentityEquality, bbb1);


            ret[0] = new CodeMethodReturnStatement(

                new CodeBinaryOperatorExpression(ident1, CodeBinaryOperatorType.BooleanAnd, ident2)

                );


            return ret;
        }

        /// <summary>
        /// Builds the body of Zero or One from the static Zero() and One() methods that Rational
        /// has to provide. Zero gives (0, 0). Any other name gives (1, 0), that is 1 + 0·√n.
        /// </summary>
        public CodeStatement[] getMethod(string name)
        {
            CodeTypeReference returntype = new CodeTypeReference(targetClass.Name);
            CodeVariableReferenceExpression resultvar = new CodeVariableReferenceExpression("Rational");
            CodeStatement[] ret = new CodeStatement[2];
            // The comparison is an exact, case-sensitive string match, so "zero" would get the One
            // body.
            if (name == "Zero")
                ret[0] =
        new CodeVariableDeclarationStatement(new CodeTypeReference(targetClass.Name), "ret",
        new CodeObjectCreateExpression(
        returntype,

        new CodeMethodInvokeExpression(resultvar, "Zero"),
        new CodeMethodInvokeExpression(resultvar, "Zero")
        ));
            else ret[0] = new CodeVariableDeclarationStatement(new CodeTypeReference(targetClass.Name), "ret",
                new CodeObjectCreateExpression(
                returntype,

                new CodeMethodInvokeExpression(resultvar, "One"),
                new CodeMethodInvokeExpression(resultvar, "Zero")
                ));

            ret[1] = new CodeMethodReturnStatement(new CodeVariableReferenceExpression("ret"));
            return ret;
        }

        /// <summary>
        /// Adds a public override of ToString whose single return statement is a raw text snippet
        /// written out verbatim.
        /// </summary>
        public CodeMemberMethod getToString()
        {

            CodeMemberMethod toString = new CodeMemberMethod();
            toString.Comments.Add(new CodeCommentStatement("ToString()"));
            toString.Attributes = MemberAttributes.Public | MemberAttributes.Override;
            toString.Name = "ToString";
            toString.ReturnType = new CodeTypeReference(typeof(System.String));
            // Math.Pow(mem2, 2) recovers n from the stored root as a double. For n = 4, mem2 is
            // exactly 2, so the output ends in *sqrt(4), following the text of mem0, a "+", and
            // the text of mem1.
            toString.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression("mem0.ToString()+ \"+\" + mem1.ToString()+ \"*\"+\"sqrt(\" +Math.Pow(mem2,2)+\")\"")));
            return toString;
        }
    }
}
