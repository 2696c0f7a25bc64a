/*
 * Generates, through CodeDom, the members of a fraction class whose numerator mem0 and denominator
 * mem1 share one base type. generateField is the entry point: it appends a copy of the first
 * attribute and requires the base type count to match before it adds anything. It then adds
 * constructors, operators, One, Zero, text output and shortFraction to the inherited targetClass.
 * The constructors all replace a zero denominator with one. The componentwise + and - bodies call
 * the generated shortFraction, and the / body relies on the generated * operator.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.VisualBasic;
using System.Linq;


namespace Generator_2._0
{
    /// <summary>
    /// Works on the state inherited from Generator: targetClass receives every generated member,
    /// and basetypes holds the resolved types that are indexed in step with the attribute list.
    /// </summary>
    class FieldOfFractionGenerator:Generator
    {
        public FieldOfFractionGenerator(string classname,string t)
            :base( classname, t)
        {
        }
        /// <summary>
        /// Returns false and adds no constructors or operators when the type counts disagree.
        /// Otherwise it fills the class in a fixed sequence and returns true. The attribute list
        /// passed in is changed for the caller, because a second entry is appended to it.
        /// </summary>
        public bool generateField(List<String> attributes, Dictionary<String, String> methods)
        {
            // Computed from the list before the copy below is appended, and later handed to
            // extractMethodsStatements and addAllowedString.
            Dictionary<int, string> A = finiteSRInfo(attributes);
            // Duplicates the first base type so the denominator gets the same type as the
            // numerator, e.g. ["System.Int32"] becomes ["System.Int32", "System.Int32"] for mem0
            // and mem1.
            attributes.Add(attributes[0]);
            generateAttributes(attributes);

            // The counts must match because later code reads basetypes[h] and attributes[h] as the
            // same member.
            if (basetypes.Count == attributes.Count)
            {


                //generate empty constructor
                CodeConstructor cont = new CodeConstructor();
                // A parameterless constructor is required because the generated + and - bodies
                // start with new T() before they assign the result fields.
                cont.Attributes = MemberAttributes.Public;
                targetClass.Members.Add(cont);
                //generate copy constructor
                targetClass.Members.Add(addConstructorNewClassFOF(attributes, targetClass.Name));
                //generate constructor by elements of its basetypes
                targetClass.Members.Add(addConstructorByAttriFOF(attributes));
                //generate constructor by String
                targetClass.Members.Add(addStringConstructorFOF(attributes));

                // Reset for every entry, so a key that matches none of the names below leaves an
                // empty symbol.
                string operatorstr = "";
                CodeStatement[] statements;
                foreach (KeyValuePair<string, String> item in methods)
                {
                    // Every operator returns the fraction type except ==, which switches to
                    // System.Boolean.
                    string returntype = targetClass.Name;
                    operatorstr = "";
                    if (item.Key == "Addition")
                        operatorstr = "+";
                    if (item.Key == "==")
                    {
                        returntype = "System.Boolean";
                        operatorstr = "==";
                    }
                    if (item.Key == "Multiplication")
                        operatorstr = "*";
                    if (item.Key == "Subtraction")
                        operatorstr = "-";
                    if (item.Key == "Division")
                        operatorstr = "/";
                    // An entry whose text contains "Componentwise-Member" gets its body from the
                    // builder in this class. Any other entry is parsed by extractMethodsStatements
                    // together with the info in A.
                    if(item.Value.Contains("Componentwise-Member"))
                        statements = generateMethodComponentwiseFieldextension(operatorstr, attributes);
                    else
                        statements = (statements = extractMethodsStatements(item.Value, operatorstr, attributes,A));
                    // Each dictionary entry becomes one member named "operator " plus its symbol,
                    // so each key yields at most one operator.
                    targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator :" + operatorstr, "operator " + operatorstr,returntype, statements));
                }
                // != is not read from the methods dictionary; it is always added, and its body
                // negates the generated ==.
                statements = new CodeStatement[1];
                // The whole return statement is written as a raw name, so the text appears
                // verbatim in the output and only compiles if == was produced by the loop above.
                statements[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return !(a==b)"));
                targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : !=", "operator !=", "System.Boolean", statements));
                // Unary minus is added separately because the dictionary only names binary
                // operations.
                targetClass.Members.Add(minusTFOF(targetClass.Name, attributes));
                // One and Zero take their single return statement from getMethodFOF, built from
                // the base type names.
                targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the One Element:", "One", targetClass.Name, getMethodFOF(attributes, "One()")));
                targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the Zero Element:", "Zero", targetClass.Name, getMethodFOF(attributes, "Zero()")));
                targetClass.Members.Add(getToString(attributes));
                // Only the first base type matters here, since numerator and denominator share it
                // after the duplication above.
                Type ba = basetypes[0];
                // shortFraction must exist in the class because the componentwise + and - bodies
                // end by calling it.
                targetClass.Members.Add(addShortFraction(ba, attributes[0]));
                getGauss(attributes, targetClass);
                // Receives the same A that was computed before the attribute list was extended.
                targetClass.Members.Add(addAllowedString(attributes,A));
                return true;
            }
            // Reached when the type counts differ.
            return false;
        }


        //uebernimmt das kopieren
        public static CodeConstructor addConstructorNewClassFOF(List<String> attributes, string targetClass)
        {

            // Generated copy constructor: it takes another instance x and copies each mem field
            // from it.
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;

            // The parameter type is the class being generated, so this overload only copies
            // between instances of that class.
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "x"));
            // One assignment is produced per attribute, so mem0, mem1 and so on follow the
            // attribute order.
            for (int h = 0; h < attributes.Count(); h = h + 1)
            {
                CodeAssignStatement ret;
                // Int32 and Double fields are value types and are assigned directly from x.
                if (attributes[h] == "System.Int32" || attributes[h] == "System.Double")
                {
                    ret = new CodeAssignStatement(new CodeVariableReferenceExpression("this.mem" + h), new CodeVariableReferenceExpression("x.mem" + h));
                    constructor.Statements.Add(ret);
                }
                // Any other type is rebuilt through its own one-argument constructor, new
                // T(x.memh), so the copy does not reuse the member object. Type names containing
                // "Int" or "Double" never take this branch.
                if (!attributes[h].Contains("Int") && !attributes[h].Contains("Double"))
                {
                    // type aus den attributes von der klasse holen, bsp: ZZ32
                    Type t = getType(attributes[h]);
                    // das konstruktor aufruf generieren

                    CodeExpression createNewZ = new CodeObjectCreateExpression(new CodeTypeReference(t), new CodeVariableReferenceExpression("x.mem" + h));
                    // The target is emitted as the raw name "this.mem" plus the index.
                    ret = new CodeAssignStatement(new CodeVariableReferenceExpression("this.mem" + h), createNewZ);
                    constructor.Statements.Add(ret);
                }
                // The denominator check is added after mem1 has been assigned, so it inspects the
                // copied value. A copied 3/0 becomes 3/1 with primitive types, and 3/T.One()
                // otherwise.
                if (h == 1)
                {
                    // The default replacement is the literal 1, used when the denominator is Int32
                    // or Double.
                    ret = new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem" + h), new CodePrimitiveExpression(1));
                    if (attributes[h] == "System.Double" || attributes[h] == "System.Int32")
                        constructor.Statements.Add(addIF(ret, "this.mem1", "0", CodeBinaryOperatorType.IdentityEquality));
                    else {
                        // For other types the replacement is T.One(), and the test compares
                        // against T.Zero() instead of the literal 0.
                        ret = new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem" + h), new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression(attributes[h]), "One")));
                        constructor.Statements.Add(addIF(ret,new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem1"), new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression(attributes[h]), "Zero")), CodeBinaryOperatorType.IdentityEquality));

                    }

                }
            }
            // Every constructor from this class keeps the same rule: a denominator equal to zero
            // is stored as one.
            return constructor;
        }

        /// <summary>
        /// Builds the constructor that takes the parts in order, one parameter a0, a1, ... per
        /// attribute, typed by the attribute names.
        /// </summary>
        public static CodeConstructor addConstructorByAttriFOF(List<String> attributes)
        {

            CodeConstructor constructor = new CodeConstructor();
            // Public, so generated operators such as + and * can call new T(numerator,
            // denominator).
            constructor.Attributes = MemberAttributes.Public;



            // Each iteration adds the parameter and its assignment together, which keeps parameter
            // h paired with field memh.
            for (int h = 0; h < attributes.Count(); h = h + 1)
            {
                constructor.Parameters.Add(new CodeParameterDeclarationExpression(attributes[h], "a" + h));
                if (attributes[h] == "System.Int32" || attributes[h] == "System.Double")
                {


                    // Int32 and Double parameters are stored as they are.
                    constructor.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem" + h), new CodeVariableReferenceExpression("a" + h)));

                }
                // Other types are wrapped in new T(ah), so the field gets its own instance built
                // from the argument.
                if (!attributes[h].Contains("Int") && !attributes[h].Contains("Double"))
                {
                    // type aus den attributes von der klasse holen, bsp: ZZ32
                    Type t = getType(attributes[h]);
                    // das konstruktor aufruf generieren
                    CodeExpression createNewZ = new CodeObjectCreateExpression(new CodeTypeReference(t), new CodeVariableReferenceExpression("a" + h));
                    constructor.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem" + h), createNewZ));

                }
                // Guards the denominator: new T(2, 0) stores 2/1, and with a non-primitive base
                // type a zero denominator becomes T.One().
                if (h == 1)
                {
                    // Uses the literal 1 for Int32 and Double denominators.
                    CodeAssignStatement ret = new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem" + h), new CodePrimitiveExpression(1));
                    if (attributes[h] == "System.Double" || attributes[h] == "System.Int32")
                        constructor.Statements.Add(addIF(ret, "this.mem1", "0", CodeBinaryOperatorType.IdentityEquality));
                    else {
                        // Non-primitive denominators compare against T.Zero() and are replaced
                        // with T.One().
                        ret = new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem" + h), new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression(attributes[h]), "One")));
                        constructor.Statements.Add(addIF(ret, new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem1"), new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression(attributes[h]), "Zero")), CodeBinaryOperatorType.IdentityEquality));

                    }

                }
            }


            // The constructor holds one parameter per attribute, so a fraction gets exactly two.
            return constructor;
        }

        //uebernimmt das init von einem string z bsp: 2|2
        public CodeConstructor addStringConstructorFOF(List<String> attributes)
        {

            // Builds the constructor that parses a text such as "2|2" into the fields.
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;
            // String wird als eingabe uebernommen
            constructor.Attributes = MemberAttributes.Public;

            // The single parameter is named str; Constants.str below is passed to getSplit as the
            // text to split.
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "str"));


            //generiert die information, wie die eingabe gesplittet werden muss
            Type[] classtype = new Type[attributes.Count()];

            // Resolves each attribute name to a Type so the nested layout of the members can be
            // flattened next.
            for (int h=0; h < attributes.Count(); h = h + 1)
            {
                classtype[h] = getType(attributes[h]);
            }

            // getBaseTypeOrder fills arrayinput with the flattened sequence of types. Its length
            // is the number of pieces the generated code asks getSplit for.
            List<Type> arrayinput = new List<Type>();
            getBaseTypeOrder(classtype, 0, ref arrayinput);
            createInputInfo(arrayinput, null);


            // Records the positions of array types in the flattened sequence. These positions are
            // baked into the generated code as the info array.
            List<int> splitarrays = new List<int>();
            for (int rr = 0;rr< arrayinput.Count();rr=rr+1)
            {
                if (arrayinput[rr].IsArray)
                    splitarrays.Add(rr);
            }
            CodeVariableReferenceExpression info = new CodeVariableReferenceExpression("info");
            // The generated info array has one slot per array position found. It is zero-length
            // when no member is an array.
            CodeArrayCreateExpression ar = new CodeArrayCreateExpression(typeof(int), splitarrays.Count());


            CodeVariableDeclarationStatement info2 = new CodeVariableDeclarationStatement("System.Int32[]", "info", ar);
            constructor.Statements.Add(info2);

            // Fills info with constant indices, e.g. one array at flattened position 2 yields
            // info[0] = 2.
            for (int rr = 0; rr < splitarrays.Count(); rr = rr + 1)
            {
                CodeAssignStatement info3 = new CodeAssignStatement(new CodeArrayIndexerExpression((info), new CodePrimitiveExpression(rr)),
                                                          new CodePrimitiveExpression(splitarrays[rr]));


               // The assignments are added in order before the split call, so info is complete
               // when getSplit reads it.
               constructor.Statements.Add(info3);
            }




            // The generated split holds the text pieces; each mem field then consumes a run of
            // consecutive pieces starting at counter.
            constructor.Statements.Add(new CodeVariableDeclarationStatement(typeof(string[]), "split",
                              new CodeMethodInvokeExpression(
                                   null, "getSplit", Constants.str, new CodeVariableReferenceExpression("info"), new CodePrimitiveExpression(arrayinput.Count))));
            // counter is the index of the first piece not yet consumed and grows by each member's
            // piece count.
            int counter = 0;
            //generiert die klasse so wies der generator haben will
            for (int h = 0; h < attributes.Count(); h = h + 1)
            {
                // number is the piece count of the current member. A composite type uses its
                // private instance field count via getNumberofFields; Complex, Int32, Polynom
                // names and arrays count as one.
                int number = 0;

                // die infos werden gespeichert
                Type cl = basetypes[h];
                //wenn eine Klasse ein enthlat wird ein + as the nummer der elemente in der klasse dazu gerechnet
                //sonst wird nur 1 addiert
                // deren namen
                FieldInfo[] Field = cl.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                // Reads basetypes[h] while testing attributes[h], so both lists must describe the
                // same member at each index.
                if (Field.Count() > 0 && attributes[h] != "Complex" && attributes[h] != "System.Int32" && !attributes[h].Contains("Polynom") && !basetypes[h].IsArray)
                {
                    number = number + getNumberofFields(Field, number);
                }
                else
                    number = number + 1;

                // cunstructConcatenation supplies the default construction expression. The checks
                // below replace it for primitive types and Complex.
                CodeExpression conca = cunstructConcatenation(attributes[h], cl, counter, number, true);
                // ist super haesslich aber wird mit typecasts gemacht um die lesbarkeit zu verbessern

                if (cl == typeof(System.UInt32))
                    conca = new CodeMethodInvokeExpression(
                       new CodeTypeReferenceExpression("Convert"), "ToUInt32",
                       new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(counter)));
                // With two Int32 parts, "2|2" splits into two pieces; mem0 =
                // Convert.ToInt32(split[0]) and mem1 = Convert.ToInt32(split[1]), with counter
                // going 0, 1, 2.
                if (cl == typeof(System.Int32))

                    conca = new CodeMethodInvokeExpression(
                       new CodeTypeReferenceExpression("Convert"), "ToInt32",
                       new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(counter)));

                if (cl == typeof(System.Double))
                    conca = new CodeMethodInvokeExpression(
                     new CodeTypeReferenceExpression("Convert"), "ToDouble",
                     new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(counter)));
                // Complex is constructed directly from its single piece of text.
                if (attributes[h] == "Complex")
                    conca = new CodeObjectCreateExpression(new CodeTypeReference(attributes[h]), new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(counter)));
                // The assignment targets the bare name memh, without this.
                CodeStatement ret = new CodeAssignStatement(new CodeVariableReferenceExpression("mem" + h), conca);
                // counter advances only after the expression has used the old value, so the next
                // member starts right after this one's pieces.
                counter = counter + number;
                // The field assignments are added in attribute order, so the denominator is
                // already parsed when the check below runs.
                constructor.Statements.Add(ret);
            }

            // The parsed denominator is checked last: "5|0" yields 5/1.
            CodeAssignStatement retu = new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem1"), new CodePrimitiveExpression(1));
            // attributes[1] is read directly, so the list must have at least two entries, which
            // the duplication in generateField provides.
            if (attributes[1] == "System.Double" || attributes[1] == "System.Int32")
                constructor.Statements.Add(addIF(retu, "this.mem1", "0", CodeBinaryOperatorType.IdentityEquality));
            else
            {
                // Non-primitive denominators use T.Zero() for the test and T.One() for the
                // replacement.
                retu = new CodeAssignStatement(new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem1"), new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression(attributes[1]), "One")));
                constructor.Statements.Add(addIF(retu, new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "mem1"), new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression(attributes[1]), "Zero")), CodeBinaryOperatorType.IdentityEquality));
            }
            // The finished constructor holds the info setup, the split, one assignment per member
            // and the denominator guard.
            return constructor;
        }





        //generiert if elses fuer add
        public CodeStatement[] generateMethodComponentwiseFieldextension(string op, List<string> member)
        {


            // Returns the statements of a binary operator body with operands a and b; the array is
            // replaced in each branch below.
            CodeStatement[] content = new CodeStatement[member.Count];
            // left and right are the numerators a.mem0 and b.mem0; left2 and right2 are the
            // denominators a.mem1 and b.mem1.
            CodeFieldReferenceExpression left = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem0");
            CodeFieldReferenceExpression right = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem0");
            CodeFieldReferenceExpression left2 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem1");
            CodeFieldReferenceExpression right2 = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("b"), "mem1");


            // +, - and == share two leading zero-numerator tests before their general case.
            if (op == Convert.ToString('+') || op == Convert.ToString('-')|| op=="==")
            {
                // == fills three statements; + and - resize to six below.
                content = new CodeStatement[3];
                CodeStatement[] ret = new CodeStatement[1];
                // Z32 and EINS are the calls T.Zero() and T.One() on the first base type, used
                // when that type is not Int32 or Double.
                CodeMethodInvokeExpression Z32 = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(member[0]), "Zero");
                CodeMethodInvokeExpression EINS = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(member[0]), "One");
                // this is only for Z--wegen rueckgabertyp Z
                if (op == "==")
                    ret[0] = new CodeMethodReturnStatement(new CodePrimitiveExpression(true));
                else
                {
                    // For + and -, two zero numerators return the canonical zero, new T(0, 1) or
                    // new T(T.Zero(), T.One()).
                    content = new CodeStatement[6];
                    if (member[0] == "System.Int32" || member[0] == "System.Double")
                        ret[0] = new CodeMethodReturnStatement(new CodeObjectCreateExpression(targetClass.Name, new CodePrimitiveExpression(0), new CodePrimitiveExpression(1)));
                    else
                        ret[0] = new CodeMethodReturnStatement(new CodeObjectCreateExpression(targetClass.Name, Z32, EINS));
                }
                // First test: both numerators zero. == returns true at once, since both values are
                // zero whatever the denominators.
                if (member[0] == "System.Int32" || member[0] == "System.Double")
                    content[0] = addIF(ret, left, new CodePrimitiveExpression(0), right, new CodePrimitiveExpression(0), CodeBinaryOperatorType.IdentityEquality, CodeBinaryOperatorType.IdentityEquality, CodeBinaryOperatorType.BooleanAnd);
                else
                    content[0] = addIF(ret, left, Z32, right, Z32, CodeBinaryOperatorType.IdentityEquality, CodeBinaryOperatorType.IdentityEquality, CodeBinaryOperatorType.BooleanAnd);

                //this ist noetig um die eins rauszubekommen.
                ret = new CodeStatement[1];
                // if a oder b ist 0

                if (op == "==")
                    ret[0]=new CodeMethodReturnStatement(new CodePrimitiveExpression(false));
                else
                {
                    // Second test, reached when exactly one numerator is zero: the result is the
                    // other operand. If a is zero, + returns new T(b) and - returns new T(-b), so
                    // 0/1 - 3/4 gives -3/4; otherwise new T(a) is returned.
                    string rr = "b";
                    if (op == "-")
                        rr = "-b";
                    // Zzero selects the literal 0 or T.Zero() for the test on a.mem0, matching the
                    // base type.
                    CodeExpression Zzero = Z32;
                    if (member[0] == "System.Int32" || member[0] == "System.Double")
                        Zzero = new CodePrimitiveExpression(0);
                    ret[0] = addIfElse(new CodeMethodReturnStatement(new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodeVariableReferenceExpression(rr))),
                     new CodeMethodReturnStatement(new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodeVariableReferenceExpression("a"))), left, Zzero, CodeBinaryOperatorType.IdentityEquality);
                }
                // The or-combined test follows the and-combined one, so it only decides the case
                // of exactly one zero numerator. For == that case returns false.
                if (member[0] == "System.Int32" || member[0] == "System.Double")
                    content[1] = addIF(ret, left, new CodePrimitiveExpression(0), right, new CodePrimitiveExpression(0), CodeBinaryOperatorType.IdentityEquality, CodeBinaryOperatorType.IdentityEquality, CodeBinaryOperatorType.BooleanOr);
                else
                    content[1] = addIF(ret, left, Z32, right, Z32, CodeBinaryOperatorType.IdentityEquality, CodeBinaryOperatorType.IdentityEquality, CodeBinaryOperatorType.BooleanOr);

                //generische fuer die addition oder subtraktion
                //es gibt nur member mit solchen Eigentschaften

                //if left = right--> komponenten weise weil wir nur Z haben explizit----(geht auch implizit)
                //if left !=right --> kartesisch weil wir nur Z haben explizit-----(geht auch implizit)
                ret = new CodeStatement[1];
                // General equality: equal denominators compare the numerators directly, otherwise
                // cross products are compared. For 1/2 == 2/4, 1*4 = 4 and 2*2 = 4, so the result
                // is true.
                if (op == "==")
                {
                    ret[0] = new CodeMethodReturnStatement(new CodeBinaryOperatorExpression(left, CodeBinaryOperatorType.IdentityEquality, right));
                    CodeStatement[] ret6 = new CodeStatement[3];
                    // The declared names carry a leading space while the return reads ret1 and
                    // ret2, so the output depends on how the code provider writes these names.
                    ret6[0] = new CodeVariableDeclarationStatement(basetypes[0], " ret1", new CodeBinaryOperatorExpression(left, CodeBinaryOperatorType.Multiply, right2));
                    ret6[1] = new CodeVariableDeclarationStatement(basetypes[0], " ret2", new CodeBinaryOperatorExpression(left2, CodeBinaryOperatorType.Multiply, right));
                    ret6[2] = new CodeMethodReturnStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("ret1"), CodeBinaryOperatorType.IdentityEquality, new CodeVariableReferenceExpression("ret2")));
                    content[2] = addIfElse(ret, ret6, left2, right2, CodeBinaryOperatorType.IdentityEquality);
                }
                else
                {
                    // temp refers to the local ret that holds the result of + or -.
                    CodeVariableReferenceExpression temp = new CodeVariableReferenceExpression("ret");
                    // The same body serves both operators; only this operator type differs.
                    CodeBinaryOperatorType z = CodeBinaryOperatorType.Add;
                    if (op == "-")
                        z = CodeBinaryOperatorType.Subtract;
                    // The result starts as new T(), which needs the parameterless constructor
                    // added in generateField.
                    content[2] = new CodeVariableDeclarationStatement(new CodeTypeReference(targetClass.Name), "ret", new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name)));
                    // Equal denominators combine only the numerators: 1/4 + 1/4 gives 2/4.
                    ret[0] = new CodeAssignStatement(temp, new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodeBinaryOperatorExpression(left, z, right), left2));
                    // Different denominators use cross multiplication: 1/2 + 1/3 gives mem0 = 1*3
                    // + 1*2 = 5 and mem1 = 2*3 = 6, i.e. 5/6.
                    CodeStatement[] ret1_7 = new CodeStatement[2];
                    ret1_7[0] = new CodeAssignStatement(new CodeFieldReferenceExpression(temp, "mem0"),
                    new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(left, CodeBinaryOperatorType.Multiply, right2), z, new CodeBinaryOperatorExpression(right, CodeBinaryOperatorType.Multiply, left2)));
                    ret1_7[1] = new CodeAssignStatement(new CodeFieldReferenceExpression(temp, "mem1"),
                        new CodeBinaryOperatorExpression(left2, CodeBinaryOperatorType.Multiply, right2));
                    // The denominator test is written as raw text and compares a.mem1 with b.mem1.
                    content[3] = addIfElse(ret, ret1_7, "a.mem1", "b.mem1", CodeBinaryOperatorType.IdentityEquality);
                    // A zero numerator in the result, such as 1/2 - 2/4, is reset to the canonical
                    // zero 0/1 before reduction.
                    if (member[0] == "System.Int32" || member[0] == "System.Double")
                        content[4] = addIF(new CodeAssignStatement(temp, new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(0), new CodePrimitiveExpression(1))),
                               new CodeFieldReferenceExpression(temp, "mem0"), new CodePrimitiveExpression(0), CodeBinaryOperatorType.IdentityEquality);
                    else
                        content[4] = addIF(new CodeAssignStatement(temp, new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), Z32, EINS)),
                                                       new CodeFieldReferenceExpression(temp, "mem0"), Z32, CodeBinaryOperatorType.IdentityEquality);
                    // The result passes through the generated shortFraction, so 2/4 is returned as
                    // 1/2.
                    CodeMethodInvokeExpression ds = new CodeMethodInvokeExpression(null, "shortFraction", temp);
                    content[5] = new CodeMethodReturnStatement(ds);
                }
                // For +, - and == the filled array is returned here, so the later branches are not
                // reached.
                return content;
            }
            else
            if (op == Convert.ToString('*'))
            {
                // Multiplication multiplies numerators and denominators: 2/3 * 3/4 gives new T(6,
                // 12). The two-argument constructor guards a zero denominator.
                content = new CodeStatement[1];
                content[0] = new CodeMethodReturnStatement(new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodeBinaryOperatorExpression(left, CodeBinaryOperatorType.Multiply, right),
                                      new CodeBinaryOperatorExpression(left2, CodeBinaryOperatorType.Multiply, right2)));
                return content;
            }
            else
            if (op == Convert.ToString('/'))
            {
                // Division swaps b's parts into inverse and then multiplies a by it, so the
                // generated * operator must also exist.
                content = new CodeStatement[2];
                // inverses knoennen nur so hervorgebracht werden
                content[0] = new CodeVariableDeclarationStatement(new CodeTypeReference(targetClass.Name), "inverse", new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), (right2), (right)));
                // a / b is produced as a * new T(b.mem1, b.mem0): 1/2 / 3/4 gives 1/2 * 4/3 = 4/6.
                content[1] = new CodeMethodReturnStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("a"), CodeBinaryOperatorType.Multiply, new CodeVariableReferenceExpression("inverse")));

                return content;
            }
            return content;
        }


        //same as normal one but a extended
        protected static CodeMemberMethod minusTFOF(string name, List<string> attr)
        {
            // Builds unary minus: the body copies a into b through the copy constructor, negates
            // fields and returns b.
            CodeMemberMethod eq = new CodeMemberMethod();
            eq.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            eq.Name = "operator -";

            eq.ReturnType = new CodeTypeReference(name);
            // The copy is built first, so fields that are not negated keep a's values.
            eq.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(name), "a"));
            eq.Statements.Add(new CodeVariableDeclarationStatement(new
             CodeTypeReference(name), "b", new CodeObjectCreateExpression(new CodeTypeReference(name), new CodeVariableReferenceExpression("a"))));


            for (int h = 0; h < attr.Count(); h = h + 1)
            {
                // Array fields are negated element by element in a generated loop over
                // a.memh.Length.
                if (attr[h].Contains("[]"))
                {
                    eq.Statements.Add(addForLoop(new CodeFieldReferenceExpression(new CodeFieldReferenceExpression(Constants.a, "mem" + h), "Length"), "i",
                                           new CodeAssignStatement(new CodeArrayIndexerExpression(new CodeFieldReferenceExpression(Constants.b, "mem" + h), new CodeVariableReferenceExpression("i")),
                                           new CodeArrayIndexerExpression(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("-a"), "mem" + h), new CodeVariableReferenceExpression("i")))));
                }
                else
                {
                    // Other fields are assigned from the raw text "-a.mem" plus the index, which
                    // relies on unary minus for the base type.
                    eq.Statements.Add(new CodeAssignStatement(new CodeFieldReferenceExpression(Constants.b, "mem" + h),
                                          new CodeVariableReferenceExpression("-a.mem" + h)));
                }

                h = 2;
            }

            // b is returned, so the operand a is left unchanged by the generated operator.
            eq.Statements.Add(new CodeMethodReturnStatement(Constants.b));

            return eq;
        }


        // in abhaengigkeit eines nullen- und eins-elements werden alle getMethodFOFs von allen member geliefert
        // hier macht man vorher eine Fallunterscheidung für alle Möglichkeiten
        public CodeStatement[] getMethodFOF(List<string> member, String method)
        {
            // Produces a one-element body for One or Zero: the denominator is always one, and the
            // numerator is one or zero depending on method.
            CodeMethodReturnStatement ret = new CodeMethodReturnStatement();

            CodeStatement[] ret1 = new CodeStatement[1];
            // Each visited entry overwrites ret, so the statement built last is the one returned.
            for (int c = 0; c < member.Count(); c++)
            {
                switch (member[c])
                {
                    // Double gives new T(1, 1) for One and new T(0, 1) otherwise; any method text
                    // other than "One()" yields Zero.
                    case "System.Double":
                        if (method == "One()")
                            ret = new CodeMethodReturnStatement(new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(1), new CodePrimitiveExpression(1)));
                        else
                            ret = new CodeMethodReturnStatement(new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(0), new CodePrimitiveExpression(1)));
                        break;
                    // Int32 is treated like Double, with literal values.
                    case "System.Int32":
                        if (method == "One()")
                            ret = new CodeMethodReturnStatement(new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(1), new CodePrimitiveExpression(1)));
                        else
                            ret = new CodeMethodReturnStatement(new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name), new CodePrimitiveExpression(0), new CodePrimitiveExpression(1)));
                        break;
                    // Other types use T.One() and T.Zero() calls, e.g. One becomes new T(T.One(),
                    // T.One()).
                    default:
                        if (method == "One()")
                            ret = new CodeMethodReturnStatement(new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name),
                               new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(member[c]), "One"),
                               new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(member[c]), "One")));
                        else
                            ret = new CodeMethodReturnStatement(new CodeObjectCreateExpression(new CodeTypeReference(targetClass.Name),
                              new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(member[c]), "Zero"),
                              new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(member[c]), "One")));
                        break;

                }

                c++;

            }
            // Only a single statement is returned, wrapped in an array to fit
            // addNecessaryOperators.
            ret1[0] = ret;
            return ret1;
        }



        //hier wird eine Quelle verwendet, welche eine normalisieren Methode verwendet
        //die Linguistische Methode 
        //solange m,n eine primitive verkürzung
        //m=m/ggt(n,m)
        //n=n/ggt(n,m)
        // Der Algorythmus hier ist etwas differenter aber die selbe Idee.

        /// <summary>
        /// generiert die normalisierung
        /// </summary>
        public CodeMemberMethod addShortFraction(Type attr, String attr0)
        {
            //attr ist type attr0 ist string
            // die nullvalues werden gespeichert
            String nullfor = "";
            // vorbereitung fuer den null test
            switch (attr0)
            {
                // The zero text used in the tests: "0" for these primitive names, and otherwise
                // "<type>.Zero()", e.g. "ZZ32.Zero()".
                case "System.Int32":
                    nullfor = "0";
                    break;
                case "System.Double":
                    nullfor = "0";
                    break;
                case "System.UInt32":
                    nullfor = "0";
                    break;
                default:

                    
                    // nullfor is empty before this line, so the result is only the zero call.
                    nullfor = nullfor + attr0 + ".Zero()";
                    break;
            }

            // Generates static shortFraction(a), which divides numerator and denominator by their
            // greatest common divisor using the Euclidean algorithm.
            CodeMemberMethod eq = new CodeMemberMethod();
            eq.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            eq.Name = "shortFraction";

            // Takes and returns the fraction type; the + and - bodies pass their result through
            // it.
            eq.ReturnType = new CodeTypeReference(targetClass.Name);
            eq.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(targetClass.Name), "a"));

            // left and right name a.mem0 and a.mem1.
            CodeFieldReferenceExpression left = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem0");
            CodeFieldReferenceExpression right = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("a"), "mem1");

            // if erster test gibt return Zzero()
           

                  eq.Statements.Add(addIF(new CodeExpressionStatement(new CodeVariableReferenceExpression("return Zero()")), "a.mem0", nullfor, CodeBinaryOperatorType.IdentityEquality));
          

            // if erster test gibt return eins wenn gleich
           
                    eq.Statements.Add(addIF(new CodeExpressionStatement(new CodeVariableReferenceExpression("return One()")), "a.mem0", "a.mem1", CodeBinaryOperatorType.IdentityEquality));
            

            //deklaration einer variable vom namen ggt1 in a.mem1
            eq.Statements.Add(genDeclareInitExpression(attr, "ggt1", "a.mem1"));
            //deklaration einer variable vom namen ggt2 in a.mem0
            eq.Statements.Add(genDeclareInitExpression(attr, "ggt2", "a.mem0"));

            //schlechter if da das statement [] gefordert ist

            CodeStatement[] ret = new CodeStatement[2];
            // When the numerator is larger, the two seeds are swapped so ggt1 holds the larger
            // value and ggt2 the smaller.
            ret[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("ggt1= a.mem0"));
            ret[1] = new CodeExpressionStatement(new CodeVariableReferenceExpression("ggt2= a.mem1"));
            // The comparison requires > on the base type.
            eq.Statements.Add(addIF(ret, "a.mem0>a.mem1"));

            // deklaration von einer variable vom wert ab.m0 % a.m1
            eq.Statements.Add(genDeclareInitExpression(attr, "r", "ggt1 % ggt2"));

            //deklaration einer variable für die zwischenrechnungen
            eq.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression(attr0 + " rest")));

            //schlechter Quellcode, aber geht
            CodeSnippetStatement ret1 = new CodeSnippetStatement(
           "                       while (r != " + nullfor + ")\n" +
            "                        {\n" +
            "                              rest = ggt2 % r;\n" +
            "                              ggt2= r;\n" +
            "                              r = rest;\n" +
            "\n" +
            "                        }\n");

            // The loop keeps the invariant that the divisor of the pair equals the original one.
            // For 4/6: ggt1 = 6, ggt2 = 4, r = 2; then rest = 0, ggt2 = 2, r = 0, and the loop
            // stops with ggt2 = 2.
            eq.Statements.Add(ret1);
            // Letzeninformationen von ggt
            if (attr0 != "System.Int32" && attr0 != "System.Double" && attr0 != "System.UInt32")
                eq.Statements.Add(new CodeVariableReferenceExpression("ggt2 = ggt2.divideConstant();"));
            // Dividing both parts by ggt2 turns 4/6 into 2/3. A zero numerator never gets here
            // because the first test already returned Zero().
            eq.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression("a.mem0 = a.mem0 / ggt2")));
            // The denominator is divided by the same ggt2, so the fraction keeps its value.
            eq.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression("a.mem1 = a.mem1 / ggt2")));
            // The reduced fields are written into a, and a is returned.
            eq.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression("return a")));

            // The method returned here is added to the class by generateField.
            return eq;


        }
    }//class
}//namespace
