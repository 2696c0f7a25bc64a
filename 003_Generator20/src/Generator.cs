/*
 * Builds C# source for one new class with CodeDOM and writes it to a .cs file named after that
 * class. The constructor sets up the compile unit, the WindowsFormsApplication1 namespace with its
 * imports, and a public serializable class with its base type. generateSR then fills the class. It
 * first strips finite-structure tags from the attribute list, then generateAttributes creates the
 * fields mem0, mem1, … and the basetypes list, which many later helpers index in step with the
 * attribute list, so it has to run first. Each member comes either from a componentwise generator
 * or from user text embedded through extractCode, and GenerateCSharpCode prints the finished unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WindowsFormsApplication1;
using System.Reflection.Emit;

namespace Generator_2._0
{
    class Generator
    {
        /// <summary>
        /// Root of the CodeDOM tree. It holds exactly one namespace, and GenerateCSharpCode prints
        /// everything reachable from it.
        /// </summary>
        protected CodeCompileUnit targetUnit;
        /// <summary>
        /// The class being generated. Every constructor, operator and helper built in this type
        /// ends up in its Members collection, so member order in the output is the order of the Add
        /// calls.
        /// </summary>
        protected CodeTypeDeclaration targetClass;
        /// <summary>
        /// The WindowsFormsApplication1 namespace that wraps targetClass. Its import list decides
        /// which short names (List, Convert, and so on) the generated code can use without
        /// qualification.
        /// </summary>
        protected CodeNamespace samples;
        /// <summary>
        /// A relative file name (class name plus ".cs"), so the file is written into whatever the
        /// current working directory is when GenerateCSharpCode runs.
        /// </summary>
        protected string outputFileName;
        protected string classname;
        /// <summary>
        /// Runtime types of the generated fields, in attribute order, so basetypes[i] describes
        /// field mem{i}. It is null until generateAttributes runs, and every helper that tests
        /// basetypes[i].IsArray assumes it has one entry per attribute.
        /// </summary>
        protected List<Type> basetypes;

        /// <summary>
        /// Creates the skeleton only; no fields or methods exist until generateSR runs. The
        /// parameter t names the base class of the generated class, and the empty string selects
        /// Parser.
        /// </summary>
        public Generator(string classname,string t)
        {
            this.classname = classname;
            this.outputFileName = classname + ".cs";

            // The imports added below appear as using directives at the top of the generated file,
            // ahead of the class.
            this.targetUnit = new CodeCompileUnit();
            this.samples = new CodeNamespace("WindowsFormsApplication1");
            this.samples.Imports.Add(new CodeNamespaceImport("System"));
            this.samples.Imports.Add(new CodeNamespaceImport("System.Collections.Generic"));
            this.samples.Imports.Add(new CodeNamespaceImport("System.Linq"));
            this.samples.Imports.Add(new CodeNamespaceImport("System.Text"));
            this.samples.Imports.Add(new CodeNamespaceImport("Microsoft.VisualBasic"));

            //Declare the class
            this.targetClass = new CodeTypeDeclaration(classname);
            // Adds the serializable attribute to the generated class through its full name, so no
            // extra import is needed for it.
            CodeAttributeDeclaration codeAttributeSer = new CodeAttributeDeclaration("System.Serializable");
            this.targetClass.CustomAttributes.Add(codeAttributeSer);
            // Only the exact empty string triggers the fallback. Any other text is passed through
            // as the base type reference.
            if (t != "")
            {
                this.targetClass.BaseTypes.Add(new CodeTypeReference(t));
            }
            else
            this.targetClass.BaseTypes.Add(new CodeTypeReference("Parser")); //Set base class
            // IsClass makes CodeDOM emit "class" rather than struct, interface or enum.
            // TypeAttributes.Public below then makes that class public.
            this.targetClass.IsClass = true;
            
            this.targetClass.TypeAttributes = TypeAttributes.Public;
            // The class is attached to the namespace, and the namespace to the unit, before any
            // member exists. Members added later through targetClass still appear in the output
            // because the same objects are referenced.
            samples.Types.Add(targetClass);
            this.targetUnit.Namespaces.Add(this.samples);           
        }

        /// <summary>
        /// Splits tagged attributes of the form "Modulo-&lt;value&gt;" or
        /// "&lt;name&gt;-FiniteLattice" into a plain type name and a parameter. The result maps
        /// each attribute index to its parameter text.
        /// </summary>
        public Dictionary<int, string> finiteSRInfo(List<string> attributes)
        {
            // Keys are attribute positions, so later generators can test
            // finite_SR.Keys.Contains(i) while walking the attributes by index.
            Dictionary<int, string> ret = new Dictionary<int, string>();
            for (int i = 0; i < attributes.Count; i++) {
                // Only entries containing a hyphen are candidates. Plain type names such as
                // "System.Double" are skipped and get no entry.
                if (attributes[i].Contains("-")){

                    try
                    {
                        // Split on '-' always yields at least two parts here, because the string
                        // is known to contain a hyphen. Parts beyond the second are ignored, so
                        // "Modulo-5-x" records "5".
                        string[] a = attributes[i].Split('-');
                        // For example, "Modulo-7" becomes attributes[i] = "Modulo" with ret[i] =
                        // "7". The caller's list is changed in place, which later name comparisons
                        // rely on.
                        if (a[0] == "Modulo")
                        {
                            attributes[i] = a[0];
                            ret.Add(i, a[1]);
                        }
                        else if (a[1] == "FiniteLattice")
                        {
                            // For example, "lattice1-FiniteLattice" becomes attributes[i] =
                            // "FiniteLattice" with ret[i] = "lattice1". A hyphenated entry that
                            // matches neither pattern is left unchanged and not recorded.
                            attributes[i] = a[1];
                            ret.Add(i, a[0]);
                        }
                    }
                    catch (Exception) { }
                }
            }
            // Indices are visited once each, so no key can be added twice. The catch below
            // therefore only shields the split and index logic.
            return ret;
        }
        /// <summary>
        /// Fills targetClass from the user's choices. methodcode maps a member kind ("Addition",
        /// "Constructor(string)", and so on) to either a generator keyword or user-written code.
        /// optional lists extra methods by name, and info gives each optional method its parameter
        /// list and return type.
        /// </summary>
        public void generateSR(List<string> attributes, Dictionary<string,string> methodcode, Dictionary<string, string> optional, Dictionary<string, List<string>> info)
        {
            // This must run before generateAttributes, because it rewrites "Modulo-7" to "Modulo".
            // The type switch and getType then see a plain type name.
            Dictionary<int, string> finite_SR = finiteSRInfo(attributes);

            // Normalises the attribute names in place (for example "int" becomes "System.Int32")
            // and fills basetypes. Every branch below compares against these normalised names.
            generateAttributes(attributes);

            // A public parameterless constructor is added unconditionally. The generated + and *
            // bodies start with "new ClassName()", which needs it.
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;
            targetClass.Members.Add(constructor);
            foreach (var code in methodcode)
            {                
                // Keys not listed here are ignored. "Subtraction" is still read later to decide
                // whether the array minus helper is emitted.
                switch (code.Key)
                {
                    case "LinearCombi":
                        // The "Gauss" and "Largest" tests are independent, so a value containing
                        // both words adds both groups of methods.
                        if (code.Value.Contains("Gauss"))
                        {
                            getGauss(attributes, targetClass);
                        }
                        if (code.Value.Contains("Largest"))
                            targetClass.Members.Add(GeneratorLMonoid.getLargestSolution(attributes,targetClass));
                        else if (code.Value == "Write code")
                        {
                            // Only reached when the value is exactly "Write code".
                            // extractMethodsStatements then wraps that text as a snippet, and
                            // addNecessaryOperators gives the method the (set, vec) parameter
                            // shape used for "LinearCombination".
                            CodeStatement[] lc = extractMethodsStatements(code.Value, "LinearCombination", attributes, finite_SR);
                            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "find linearcombination", "LinearCombination", "LinearCombination<" + targetClass.Name + ">", lc));
                        }
                        break;
                    // Module constructor: "Componentwise" yields a member-by-member copy
                    // constructor taking x. Any other value is user code placed in a constructor
                    // with the same single parameter.
                    case "Constructor(Module)":
                        {
                            if (code.Value.Contains("Componentwise"))
                            {
                                targetClass.Members.Add(addConstructorNewClass(attributes, targetClass.Name));
                            }
                            else
                                targetClass.Members.Add(addConstructor(targetClass.Name, code.Key, extractCode(code.Value), attributes));
                        } break;
                    // Attribute constructor: one parameter per field, named a0, a1, …. The Zero
                    // and One bodies from getMethod call this constructor shape.
                    case "Constructor(attributes)":
                        {
                            if (code.Value.Contains("Componentwise"))
                            {
                                targetClass.Members.Add(addConstructorByAttri(attributes));
                            }
                            else
                                targetClass.Members.Add(addConstructor(targetClass.Name, code.Key, extractCode(code.Value), attributes));
                        } break;
                    // String constructor: the componentwise variant also adds the static
                    // inputSchema method as a side effect of generateStringConstructor.
                    case "Constructor(string)":
                        {
                            if (code.Value.Contains("Componentwise"))
                            {
                                targetClass.Members.Add(generateStringConstructor(attributes,finite_SR));
                            }
                            else
                                targetClass.Members.Add(addConstructor(targetClass.Name, code.Key, extractCode(code.Value), attributes));
                        } break;
                    case "Zero":
                        // Zero and One become static methods with no parameters, because
                        // addNecessaryOperators skips parameters for those two names.
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the Zero Element:", "Zero", targetClass.Name, getMethod(attributes, "Zero()")));
                        break;
                    case "One":
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the One Element:", "One", targetClass.Name, getMethod(attributes, "One()")));
                        break;
                    case "Addition":
                        // For "Componentwise-Member" the body is generated from the fields. Any
                        // other value is embedded verbatim as one indented snippet statement.
                        CodeStatement[] statements1 = extractMethodsStatements(code.Value, "+", attributes,finite_SR);
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : +", "operator +", targetClass.Name, statements1));
                        break; 
                    case "Multiplication":
                        CodeStatement[] statements2 = extractMethodsStatements(code.Value, "*",attributes,finite_SR);
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : *", "operator *", targetClass.Name, statements2));
                        break;
                    case "Subtraction":
                        CodeStatement[] statements3 = extractMethodsStatements(code.Value, "-",attributes,finite_SR);
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : -", "operator -", targetClass.Name, statements3));
                        break;
                    case "Division":
                        CodeStatement[] statements4 = extractMethodsStatements(code.Value, "/",attributes,finite_SR);
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : /", "operator /", targetClass.Name, statements4));
                        break;
                    // C# requires > and < to be declared as a pair, so "<" is derived here as
                    // "neither greater nor equal". It therefore depends on the == operator of the
                    // same class.
                    case ">":
                        CodeStatement[] statements5 = extractMethodsStatements(code.Value, ">",attributes,finite_SR);
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : >", "operator >", "System.Boolean", statements5));
                        CodeStatement[] statements6 = new CodeStatement[1];
                        // The whole return statement is carried as the name of a variable
                        // reference. CodeDOM prints that name verbatim followed by a semicolon,
                        // giving "return (!(a>b) && !(a==b));".
                        statements6[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return (!(a>b) && !(a==b))"));
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : <", "operator <", "System.Boolean", statements6));
                        break;
                    case "==":
                        CodeStatement[] statements7 = extractMethodsStatements(code.Value, "==",attributes,finite_SR);
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : ==", "operator ==", "System.Boolean", statements7));
                        break;
                }
            }
            // != is added whatever the user chose, because C# requires it whenever == is declared.
            // It is defined as the negation of ==.
            CodeStatement[] numStatement = new CodeStatement[1];
            numStatement[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return !(a==b)"));
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : !=", "operator !=", "System.Boolean", numStatement));

            // ToString is always generated from the fields, regardless of methodcode.
            targetClass.Members.Add(getToString(attributes));

            //array helpers
            List<string> temp = new List<string>();
            // Collects the distinct array type names among the fields. Two fields of the same
            // array type then share one set of helpers instead of producing duplicate method
            // definitions.
            for (int i = 0; i < basetypes.Count(); i++)
            {
                if (basetypes[i].IsArray)
                {
                    if (!temp.Contains(basetypes[i].Name))
                    {
                        temp.Add(basetypes[i].Name);
                    }
                }
            }
            // For each collected array type, emits the static helpers that the generated operators
            // and constructors call by name. The element type name is taken by dropping the last
            // two characters of the attribute, so "System.Double[]" gives "System.Double".
            for (int i = 0; i < temp.Count(); i++)
            {
                // The minus helper is emitted only when subtraction was requested. ifZeroCut and
                // equals are emitted in every case, because constructors, operators and == call
                // them.
                if(methodcode.Keys.Contains("Subtraction"))
                targetClass.Members.Add(minus(attributes[i].Substring(0,attributes[i].Length-2)));
                targetClass.Members.Add(ifZeroCut(attributes[i].Substring(0, attributes[i].Length-2)));
                targetClass.Members.Add(equals(attributes[i]));
            }
            //optional methods
            foreach (var code in optional)
            {
                // info[name][0] is the comma-separated parameter type list and info[name][1] the
                // return type. A name in optional with no info entry, or an info list shorter than
                // two, throws.
                targetClass.Members.Add (getOptionalMethod(code.Key,code.Value,info[code.Key][0],info[code.Key][1]));
            }

            // The methodcode indexer throws KeyNotFoundException when "Constructor(string)" was
            // never chosen, so that key is a precondition of generateSR. The validator is skipped
            // only when the string constructor is user-written.
            if (methodcode["Constructor(string)"] != "Write code")
            targetClass.Members.Add(addAllowedString(attributes,finite_SR));

        }

        /// <summary>
        /// Creates one private field per attribute and rebuilds basetypes from scratch. The
        /// attribute list is rewritten to framework type names along the way, so later comparisons
        /// against "System.Int32" and similar names match.
        /// </summary>
        protected void generateAttributes(List<string> member)
        {
            this.basetypes = new List<Type>();
            for (int i = 0; i < member.Count(); i++)
            {
                CodeMemberField field = new CodeMemberField();
                field.Attributes = MemberAttributes.Private;
                // The name pattern mem{i} is the only link between an attribute position and its
                // field. Every generated body refers to fields by this text, so renaming it here
                // breaks all of them.
                field.Name = "mem" + i;
                string t = member[i];
                Type ty;
                // The C# keywords int, uint, double, double[] and int[] map directly to framework
                // types, because getType resolves names through Type.GetType and the loaded
                // executable, which do not accept keywords.
                switch (t)
                {
                    case "int":
                        ty = typeof(int);
                        member[i] = "System.Int32";
                        break;
                    case "uint":
                        ty = typeof(uint);
                        member[i] = "System.UInt32";
                        break;
                    case "double":
                        ty = typeof(double); member[i] = "System.Double";
                        break;
                    case "double[]": ty = typeof(double[]); member[i] = "System.Double[]"; break;
                    case "int[]": ty = typeof(int[]); member[i] = "System.Int32[]"; break;
                    default:
                        // Any other name, such as "Complex" or "Polynom<double>", is resolved by
                        // getType and left unchanged in the attribute list.
                        ty = getType(t);
                        break;
                }
                try
                {
                    // If the type could not be resolved, ty is null and creating the type
                    // reference throws. A message box appears, and neither the field nor a
                    // basetypes entry is added for that attribute.
                    field.Type = new CodeTypeReference(ty);
                    targetClass.Members.Add(field);
                    this.basetypes.Add(ty);
                }
                catch { MessageBox.Show("Member type is wrong!"); }
            }
        }
         /// <summary>
         /// Resolves a type name to a runtime Type. Framework names resolve through Type.GetType.
         /// Other names are looked up in the WindowsFormsApplication1 executable, and
         /// Polynom&lt;…&gt; names get special handling. The result is null when nothing matches.
         /// </summary>
         public static Type getType(string attr)
         {
             // Type.GetType succeeds for full framework names like "System.Int32" or
             // "System.Int32[]", and returns null for names without a namespace such as "Complex".
             Type t = Type.GetType((attr));
             // The executable is located by climbing three directories above the current directory
             // and descending into its bin\debug folder. The bytes are read on every call, even
             // when Type.GetType already succeeded, so a missing file throws regardless of the
             // name asked for.
             byte[] values = File.ReadAllBytes(Directory.GetParent(Directory.GetParent(Directory.GetParent(Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + @"\WindowsFormsApplication1\WindowsFormsApplication1\" + @"bin\debug\WindowsFormsApplication1.exe");
             // Loading from a byte array creates a separate copy of the assembly on each call.
             // Types found through different calls are distinct Type objects, though their Name
             // values agree.
             Assembly assembly = Assembly.Load(values);
             if (attr.Contains("Polynom"))
             {
                 // For "Polynom<Complex>" the split gives "Polynom" and "Complex>". Dropping the
                 // last character then yields "Complex" as the coefficient type name.
                 string[] parts = attr.Split('<');
                 if(parts[1].Substring(0,parts[1].Length-1)!="double")
                 {
                     // Non-double coefficient types are looked up in the loaded executable under
                     // the WindowsFormsApplication1 namespace, then used to close the Polynom<>
                     // generic definition.
                     string type = "WindowsFormsApplication1." + parts[1].Substring(0, parts[1].Length - 1);
                     Type tt = assembly.GetType(type);
                     t = typeof(Polynom<>).MakeGenericType(new Type[] { tt });
                 }
                 else
                 t = typeof(Polynom<>).MakeGenericType(new Type[] { typeof(double) });
             }
             else if (t == null)
             {
                 // Names that Type.GetType could not resolve are retried with the
                 // WindowsFormsApplication1 prefix, for example "Complex" becomes
                 // "WindowsFormsApplication1.Complex".
                 t = assembly.GetType("WindowsFormsApplication1." + attr);
             }           
             return t;
         }

    /// constructor /// 
        public CodeConstructor addConstructor(string targetClass, string c, CodeStatement st, List<string> attributes)
        {
            // Builds a public constructor whose parameters follow the kind c, then appends the
            // user statement st last. The user code therefore runs after any field assignments
            // generated for "Constructor(attributes)".
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;

            
            if (c == "Constructor(Module)")
            {
                // The module constructor takes a single parameter x of the generated class itself.
                constructor.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "x"));
            }
            if (c == "Constructor(attributes)")
            {
                for (int i = 0; i < attributes.Count(); i++)
                {
                    // Parameter a{i} takes the attribute's type name as written (already
                    // normalised), so its position matches field mem{i}.
                    constructor.Parameters.Add(new CodeParameterDeclarationExpression(attributes[i], "a" + i));
                    CodeAssignStatement assignStatement2 = new CodeAssignStatement(new CodeVariableReferenceExpression("this.mem" + i), new CodeVariableReferenceExpression("a" + i));
                    constructor.Statements.Add(assignStatement2);
                    // Array fields are trimmed right after assignment so that trailing zero
                    // entries never stay stored. The ifZeroCut helper is emitted by generateSR for
                    // every array type.
                    if (basetypes[i].IsArray)
                    {
                        // Statements.Add on an expression wraps it in an expression statement. The
                        // raw text "this.memN= ifZeroCut(this.memN)" is therefore printed verbatim
                        // with a semicolon.
                        constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= ifZeroCut(this.mem" + i + ")"));
                    }
                }
            }
            if (c == "Constructor(string)")
            {
                constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "str"));
            }
            // st is the user's code already indented by extractCode.
            constructor.Statements.Add(st);
            return constructor;
        }
        /// <summary>
        /// Generates a copy constructor taking x of the generated class. Each field is copied
        /// according to its normalised type name: Int32 or Double by plain assignment, other
        /// scalars through their own copy constructor, and arrays element by element into a new
        /// array that is then trimmed.
        /// </summary>
        public static CodeConstructor addConstructorNewClass(List<string> attributes, string targetClass)
        {
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "x"));

            for (int i = 0; i < attributes.Count(); i++)
            {
                // Only the exact names "System.Int32" and "System.Double" are copied by value
                // here.
                if (attributes[i] == "System.Int32" || attributes[i] == "System.Double")
                {
                    CodeVariableReferenceExpression assignStatement2 = new CodeVariableReferenceExpression("this.mem" + i + "= x.mem" + i);
                    constructor.Statements.Add(assignStatement2);
                }
                // Names containing none of "Int", "Double" or "[" are treated as class types with
                // a constructor taking an instance of themselves. For example "Complex" emits
                // "this.mem0= new Complex( x.mem0)".
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double") && !attributes[i].Contains("["))
                {
                    CodeVariableReferenceExpression assignStatement2 = new CodeVariableReferenceExpression("this.mem" + i + "= new " + attributes[i] + "( x.mem" + i + ")");
                    constructor.Statements.Add(assignStatement2);
                }
                if (attributes[i] == "System.Double[]" || attributes[i] == "System.Int32[]")
                {
                    // The C# keyword is used for the array element type in the emitted text, so
                    // "System.Double[]" produces "new double[x.memN.Length]".
                    string temp = "int";
                    if (attributes[i] == "System.Double[]")
                        temp = "double";

                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= new " + temp + "[x.mem" + i + ".Length]"));
                    CodeVariableReferenceExpression assignStatement2 = new CodeVariableReferenceExpression("this.mem" + i + "[i] = x.mem" + i + "[i]");
                    // The loop variable is declared inside each generated for statement, so
                    // several fields can each use i without clashing.
                    constructor.Statements.Add(addForLoop("x.mem" + i + ".Length", "i", assignStatement2));
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= ifZeroCut(this.mem" + i + ")"));
                }
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double") && attributes[i].Contains("["))
                {
                    // Object arrays get a fresh array of the element type, and every element is
                    // copied through the element's copy constructor. The new array therefore
                    // shares no element objects with x.
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= new " + attributes[i].Substring(0, attributes[i].Length - 2) + "[x.mem" + i + ".Length]"));
                    CodeVariableReferenceExpression assignStatement2 = new CodeVariableReferenceExpression("this.mem" + i + "[i] = new " + attributes[i].Substring(0, attributes[i].Length - 2) + "(x.mem" + i + "[i])");
                    constructor.Statements.Add(addForLoop("x.mem" + i + ".Length", "i", assignStatement2));
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= ifZeroCut(this.mem" + i + ")"));
                }

            }
            return constructor;
        }
        /// <summary>
        /// Generates the componentwise attribute constructor: parameters a0, a1, … with the field
        /// types, assigned by category like the copy constructor. Every array field, primitive or
        /// object, is trimmed with ifZeroCut at the end of its own block.
        /// </summary>
        public static CodeConstructor addConstructorByAttri(List<string> attributes)
        {
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;

            for (int i = 0; i < attributes.Count(); i++)
            {
                // Parameters are declared for every attribute, including ones that no assignment
                // block below handles.
                constructor.Parameters.Add(new CodeParameterDeclarationExpression(attributes[i], "a" + i));

                if (attributes[i] == "System.Int32" || attributes[i] == "System.Double")
                {
                    CodeVariableReferenceExpression assignStatement2 = new CodeVariableReferenceExpression("this.mem" + i + "= a" + i);
                    constructor.Statements.Add(assignStatement2);
                }
                // For example, an attribute "Complex" emits "this.mem1= new Complex( a1)", so the
                // field holds a copy rather than the caller's object.
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double") && !attributes[i].Contains("["))
                {
                    CodeVariableReferenceExpression assignStatement2 = new CodeVariableReferenceExpression("this.mem" + i + "= new " + attributes[i] + "( a" + i + ")");
                    constructor.Statements.Add(assignStatement2);
                }
                if (attributes[i] == "System.Double[]" || attributes[i] == "System.Int32[]")
                {
                    string temp = "int";
                    if (attributes[i] == "System.Double[]")
                        temp = "double";
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= new " + temp + "[a" + i + ".Length]"));
                    CodeVariableReferenceExpression assignStatement2 = new CodeVariableReferenceExpression("this.mem" + i + "[i] = new " + attributes[i].Substring(0, attributes[i].Length - 2) + "(x.mem" + i + "[i])");
                    // This overload takes the step operator explicitly. Passing Add makes the loop
                    // count up by one, like the other overload.
                    constructor.Statements.Add(addForLoop("a" + i + ".Length", "i", new CodeExpressionStatement(assignStatement2), CodeBinaryOperatorType.Add));
                }
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double") && attributes[i].Contains("["))
                {
                    // Object arrays get a new array of the parameter's length, filled with
                    // references to the parameter's elements.
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= new " + attributes[i].Substring(0, attributes[i].Length - 2) + "[a" + i + ".Length]"));
                    CodeVariableReferenceExpression assignStatement2 = new CodeVariableReferenceExpression("this.mem" + i + "[i] = a" + i + "[i]");
                    constructor.Statements.Add(addForLoop("a" + i + ".Length", "i", assignStatement2));
                }
                // Runs for every array attribute after its fill loop, because both array blocks
                // above need the trimming.
                if (attributes[i].Contains("["))
                {
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= ifZeroCut(this.mem" + i + ")"));
                }
            }           
            return constructor;
        }

        /// <summary>
        /// Generates a constructor that parses one string into all fields. The emitted code splits
        /// str into pieces with getSplit, then each field consumes a run of consecutive pieces
        /// starting at tempcounter. As side effects, this method also emits inputSchema and
        /// resolves every attribute type through getType.
        /// </summary>
        public CodeConstructor generateStringConstructor(List<string> member, Dictionary<int, string> finite_SR)
        {
            CodeConstructor constructor = new CodeConstructor();
            constructor.Attributes = MemberAttributes.Public;
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "str"));
            
            Type[] memberTypes = new Type[member.Count()];
            
            for (int i = 0; i < member.Count(); i++)
            {
                // Each call reloads the executable through getType, so this costs one file read
                // per attribute.
                memberTypes[i] = getType(member[i]);
            }
            List<Type> members = new List<Type>();
            // Flattens the field types into leaf types. Composite classes are replaced by their
            // own field types, recursively, while arrays, int, uint, double, Complex and
            // FiniteLattice stay as leaves. The order of this list is the order of the pieces
            // expected in the input string.
            getBaseTypeOrder(memberTypes, 0, ref members);
            // inputSchema describes the same flattened order, so the text shown to the user
            // matches what the parser expects.
            createInputInfo(members);

            List<int> arraylocation = new List<int>();
            // Records the position of each array leaf in the flattened list. For example, leaves
            // [Double, Complex, Int32[]] give positions [2].
            for(int i=0; i<members.Count();i++){
                if (members[i].IsArray)
                {
                    arraylocation.Add(i);
                }
            }

            //// code generation
            CodeVariableReferenceExpression info =new CodeVariableReferenceExpression("info");
            // The generated method declares "int[] info" with one slot per array leaf and fills it
            // with those positions as constants. getSplit then receives where the bracketed array
            // pieces occur.
            CodeArrayCreateExpression infoLength = new CodeArrayCreateExpression(typeof(int), arraylocation.Count());
            CodeVariableDeclarationStatement infoDec = new CodeVariableDeclarationStatement("System.Int32[]","info",infoLength);
            constructor.Statements.Add(infoDec);
            for(int i=0; i<arraylocation.Count(); i++)
            {
                CodeAssignStatement assign=new CodeAssignStatement(new CodeArrayIndexerExpression(info ,new CodePrimitiveExpression(i)),new CodePrimitiveExpression(arraylocation.ElementAt(i)));
                constructor.Statements.Add(assign);
            }
            
            //get constructor string array with correct informations
            constructor.Statements.Add(new CodeVariableDeclarationStatement(typeof(string[]),"split",new CodeMethodInvokeExpression(null,"getSplit",Constants.str,new CodeVariableReferenceExpression("info"),new CodePrimitiveExpression(members.Count)))); 
            
            //cast values to needed structure
            int tempcounter = 0;
            // The loop walks the attributes, not the flattened leaves. tempcounter bridges the two
            // by counting how many pieces each attribute used.
            for (int i = 0; i < member.Count(); i++)
            {
                // For a tagged attribute, a setup statement is emitted before that field is
                // parsed. "Modulo-7" emits "Modulo.modulo =7", and a lattice tag emits a
                // PreorderModel loadPreorder call with the stored name.
                if (finite_SR.Keys.Contains(i))
                {
                    string finite = "";

                    if (member[i]=="Modulo")
                    {
                        finite = "Modulo.modulo ="+finite_SR[i];
                    }
                    if (member[i] == "FiniteLattice")
                    {
                        finite = "PreorderModel.getInstance.loadPreorder(\""+finite_SR[i]+"\")";
                    }
                    constructor.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression(finite)));
                }
                int field = 0;
                // Framework names resolve directly. Only the other names fall back to getType and
                // reload the executable.
                Type tmember = Type.GetType(member[i]);
                if (tmember == null)
                {
                    tmember = getType(member[i]);
                }
                FieldInfo[] fields = tmember.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                // The piece count per field comes from its non-public instance fields. Fields
                // whose type is named Complex or FiniteLattice, and types without such fields,
                // count as one piece.
                if (fields.Count() > 0 && !(basetypes[i].Name == "Complex" || basetypes[i].Name == "FiniteLattice"))
                {
                    field += getNumberofFields(fields, field);
                }else
                    field++;
                // For composite types this yields "new T(split[s]+','+…)" over the field's pieces.
                // For int, uint, double, Complex and arrays it yields an empty placeholder that
                // the branches below or the array code replace.
                CodeExpression conExp = cunstructConcatenation(member[i], tmember, tempcounter, field, true);
                //if non CLS and non array convert type
                if (tmember == typeof(uint))
                {
                    CodeTypeReferenceExpression convert = new CodeTypeReferenceExpression("Convert");
                    string method = "ToUInt32";
                    conExp = new CodeMethodInvokeExpression(convert, method, new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)));

                }
                if (tmember == typeof(int))
                {
                    CodeTypeReferenceExpression convert = new CodeTypeReferenceExpression("Convert");
                    string method = "ToInt32";
                    conExp = new CodeMethodInvokeExpression(convert, method, new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)));
                }
                if (tmember == typeof(double))
                {
                    CodeTypeReferenceExpression convert = new CodeTypeReferenceExpression("Convert");
                    string method = "ToDouble";
                    conExp = new CodeMethodInvokeExpression(convert, method, new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)));
                }
                // Complex is built from a single piece through its string constructor, whatever
                // its own field count.
                if (member[i] =="Complex")
                {
                    CodeTypeReference com = new CodeTypeReference(member[i]);
                    conExp = new CodeObjectCreateExpression(com, new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)));
                }

                // This default assignment "memN = conExp" is replaced by a loop in the array
                // branches below.
                CodeStatement st = new CodeAssignStatement(new CodeVariableReferenceExpression("mem" + i),conExp);
                // Array pieces arrive as bracketed text. Substring(1, Length - 2) removes the
                // first and last character, so "[1,2,3]" becomes "1,2,3".
                if (member[i].Contains("["))
                {
                    if (!(member[i].Contains("Double") || member[i].Contains("Int") || member[i].Contains("UInt")))
                    {
                        // Object arrays are split by getArraySplit into a List<string> of flat
                        // values. Every element of the array is built from a fixed number of
                        // consecutive values.
                        constructor.Statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference("List<string>"),"values"+i,new CodeObjectCreateExpression(new CodeTypeReference("List<string>")))); 
                        CodeBinaryOperatorExpression cboe = new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression( new CodeArrayIndexerExpression(Constants.split,new CodePrimitiveExpression(tempcounter)),"Length"),CodeBinaryOperatorType.Subtract,new CodePrimitiveExpression(2));
                        CodeMethodInvokeExpression fill = new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(Constants.split,new CodePrimitiveExpression(tempcounter)),"Substring",Constants.one,cboe);
                        
                        // The ref keyword is carried inside the variable name text, so the
                        // argument prints as "ref valuesN".
                        constructor.Statements.Add(new CodeMethodInvokeExpression(null, "getArraySplit",fill, new CodeVariableReferenceExpression("ref values"+i)));

                        // The array length is values.Count divided by the per-element piece count,
                        // using integer division in the generated code. For example, 6 values with
                        // 2 pieces per element give 3 elements.
                        CodeAssignStatement as1 = new CodeAssignStatement(new CodeVariableReferenceExpression("mem" + i), new CodeArrayCreateExpression(member[i].Substring(0, member[i].Length - 2), new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values"+i),"Count"),CodeBinaryOperatorType.Divide,new CodePrimitiveExpression( getNumberofFields(getType(member[i].Substring(0, member[i].Length - 2)).GetFields(BindingFlags.Instance | BindingFlags.NonPublic),0))) ));
                        constructor.Statements.Add(as1);

                        //for(int i...){
                        // mem0[index]=new Type(values[i]+','+...);
                        CodeVariableReferenceExpression index =new CodeVariableReferenceExpression("index"+i);
                        int length=getNumberofFields(getType(member[i].Substring(0, member[i].Length - 2)).GetFields(BindingFlags.Instance | BindingFlags.NonPublic),0);
                        string createValues = "values" + i + "[i]";
                        // Joins the element's pieces with commas in generated code, so 3 pieces
                        // give "valuesN[i]+','+valuesN[i+1]+','+valuesN[i+2]" as the element
                        // constructor argument.
                        for (int j = 1; j < length; j++)
                        {
                            createValues += ("+','+values" + i + "[i+" + j + "]");
                        }
                        CodeObjectCreateExpression conExpBlock = new CodeObjectCreateExpression(new CodeTypeReference(member[i].Substring(0, member[i].Length - 2)), new CodeVariableReferenceExpression(createValues));
                        CodeAssignStatement assignValue = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(field)));
                        CodeAssignStatement assignArray = new CodeAssignStatement(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("mem" + i), new CodeVariableReferenceExpression("index" + i)), conExpBlock);
                        // The loop body assigns the element at indexN, then moves i forward by
                        // field on top of the loop's own increment, then advances indexN by one.
                        CodeStatement[] codeBlock = new CodeStatement[3] { assignArray, assignValue, new CodeAssignStatement(index, new CodeBinaryOperatorExpression(index, CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))) };
                        constructor.Statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference("System.Int32"), "index" + i, new CodePrimitiveExpression(0)));
                        st = addForLoopStatements(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values"+i),"Count"), "i", new CodePrimitiveExpression(0), codeBlock);
                    }
                    else
                    {
                        CodeFieldReferenceExpression lengthValues = new CodeFieldReferenceExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)), "Length");
                        // Primitive arrays: the brackets are stripped, then the values are split
                        // on commas. For example "[1.5,2]" gives the strings "1.5" and "2", and
                        // the field is created with that many slots.
                        CodeVariableDeclarationStatement split_array = new CodeVariableDeclarationStatement(typeof(string), "split_array" + i, new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)), "Substring", new CodePrimitiveExpression(1), new CodeBinaryOperatorExpression(lengthValues, CodeBinaryOperatorType.Subtract, new CodePrimitiveExpression(2))));
                        constructor.Statements.Add(split_array);
                        CodeVariableDeclarationStatement varColectList = new CodeVariableDeclarationStatement(typeof(string[]), "values" + i, new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("split_array" + i), "Split", new CodePrimitiveExpression(',')));
                        constructor.Statements.Add(varColectList);

                        //-set mem_i[i]
                        CodeVariableReferenceExpression mem = new CodeVariableReferenceExpression("mem" + i);
                        CodeFieldReferenceExpression size = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Length");
                        constructor.Statements.Add(new CodeAssignStatement(mem, new CodeArrayCreateExpression(member[i], size)));

                        CodeMethodInvokeExpression cmie = null;
                        // These tests run in sequence and the last match wins. "System.UInt32[]"
                        // contains both "Int32" and "UInt32", so it ends up with ToUInt32.
                        if (member[i].Contains("Double"))
                        {
                            cmie = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToDouble", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values" + i), new CodeVariableReferenceExpression("i")));
                        }
                        if (member[i].Contains("Int32"))
                        {
                            cmie = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToInt32", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values" + i), new CodeVariableReferenceExpression("i")));
                        }
                        if (member[i].Contains("UInt32"))
                        {
                            cmie = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToUInt32", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values" + i), new CodeVariableReferenceExpression("i")));
                        }
                        // With no matching element type, cmie stays null and the default
                        // assignment statement is kept.
                        if (cmie != null)
                        {
                            st = addForLoop(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Length"), "i", new CodeAssignStatement(new CodeArrayIndexerExpression(mem, new CodeVariableReferenceExpression("i")), cmie));
                        }
                    }

                }
                // The next field starts right after this one's pieces. For example, if field 0
                // used 1 piece and field 1 used 3, field 2 starts at split[4].
                tempcounter += field;

                constructor.Statements.Add(st);
            }
            return constructor;
        }
        //if !array create CodeExpression var which call constructor of needed type(string t with string s) with arrayparameter method).Parameter should be of return type 
        public CodeExpression cunstructConcatenation(string member, Type t, int start, int field, bool constr)
        {
            // Builds, for a composite member, source text joining split pieces start to start +
            // field - 1 with commas. constr selects a constructor call new T(text), or a call
            // T.allowedStrings(text) for the validator. For other members it returns an empty
            // placeholder expression.
            CodeExpression ret = new CodeExpression();
            
            if (t != typeof(int) && t != typeof(double) && t != typeof(uint) && member != "Complex" && !(member.Contains("[")))
            {
                string conc = "','";
                string temp = "split[" + start + "]";
                // For example, start 2 and field 3 give "split[2]+','+split[3]+','+split[4]". A
                // field of 1 leaves just "split[2]".
                for (int i = start + 1; i < start + field; i++)
                {
                    temp += "+" + conc + "+split[" + i + "]";
                }
                if (constr)
                {
                    CodeTypeReference ctr = new CodeTypeReference(member);
                    // The joined text is passed as the name of a variable reference, so it is
                    // printed verbatim as the constructor argument.
                    ret = new CodeObjectCreateExpression(ctr, new CodeVariableReferenceExpression(temp));
                }
                else
                {
                    CodeTypeReferenceExpression ctr = new CodeTypeReferenceExpression(member);
                    string name = "allowedStrings";
                    ret = new CodeMethodInvokeExpression(ctr, name, new CodeVariableReferenceExpression(temp));
                }
            }
            return ret;
        }

        /// <summary>
        /// Counts how many input pieces a set of fields occupies. It looks one level into each
        /// field's type, counts leaf field types as one, and recurses into composite ones. field is
        /// the starting count and is also returned as the running total.
        /// </summary>
        public int getNumberofFields(FieldInfo[] fields,int field)
        {
            for (int j = 0; j < fields.Length; j++)
            {
                Type test = fields[j].FieldType;
                // Only non-public instance fields are inspected, matching the flattening done by
                // getBaseTypeOrder.
                FieldInfo[] tempfield = test.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                for (int i = 0; i < tempfield.Count(); i++)
                {
                    test = tempfield[i].FieldType;
                    FieldInfo[] fi = test.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                    // A type counts as a leaf if it has no such fields, or is Complex,
                    // FiniteLattice, double, int, uint or an array. Anything else is recursed
                    // into.
                    if (fi.Count() > 0 && !(test.Name == "Complex" || test.Name == "FiniteLattice" || test == typeof(double) || test == typeof(int) || test == typeof(uint) || test.IsArray))
                    {
                        field += getNumberofFields(fi, field);
                    }
                    else
                        field++;
                }
                // test holds the last inspected inner field type, or the field's own type when it
                // had no inner fields. An array there adds one more piece.
                if (test.IsArray)
                {
                    field++;
                }
            }
            return field;
        }
        /// <summary>
        /// Flattens obj[start..] into leaf types, depth first, appending to result. A composite
        /// type is replaced in place by its field types, so for example [Double, Foo{double,
        /// int[]}] gives [Double, Double, Int32[]]. Recursion on start + 1 replaces a loop and
        /// stops when start reaches obj.Length.
        /// </summary>
        public void getBaseTypeOrder(Type[] obj, int start,ref List<Type> result)
        {
            if(obj.Length>start){
            // Leaves are types with no non-public instance fields, plus double, int, uint,
            // Complex, FiniteLattice and arrays. Everything else is expanded.
            if (obj[start].GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Length > 0 && obj[start] != typeof(double) && obj[start] != typeof(int) && obj[start] != typeof(uint) && obj[start].Name != "Complex" && obj[start].Name != "FiniteLattice" && !obj[start].IsArray)
            {
                Type[] t = new Type[obj[start].GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Count()];
                for (int i = 0; i < obj[start].GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Count(); i++)
                {
                    // Field types are taken in the order GetFields returns them. That order
                    // decides the order of pieces in the input string.
                    t[i] = obj[start].GetFields(BindingFlags.Instance | BindingFlags.NonPublic)[i].FieldType;
                }
                getBaseTypeOrder(t, 0, ref result);
            }else{
                result.Add(obj[start]);
            }
            
            getBaseTypeOrder(obj, start + 1,ref result);
            }
        }
        /// <summary>
        /// Flattens the fields of one array element type for the schema text. Unlike
        /// getBaseTypeOrder, a leaf element type itself adds nothing, and array types are not
        /// excluded.
        /// </summary>
        public void getBaseTypeOrderArray(Type obj,ref List<Type> result)
        {
            if (obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Length > 0 && obj != typeof(double) && obj != typeof(int) && obj != typeof(uint) && obj.Name != "Complex" && obj.Name != "FiniteLattice")
            {
                Type[] t = new Type[obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Count()];
                for (int i = 0; i < obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Count(); i++)
                {
                    t[i] = obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic)[i].FieldType;
                }
                getBaseTypeOrder(t, 0, ref result);
            }
        }
        //optional method for string constructor
        public CodeMemberMethod addAllowedString(List<string> attributes,Dictionary<int,string> finite_SR)
        {
            // Generates static bool allowedStrings(string str), which repeats the string
            // constructor's piece layout but only checks conversions. Primitive conversions run
            // inside try/catch blocks whose catch returns false. Composite, Complex and
            // object-array parts delegate to the element type's own allowedStrings.
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            method.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "str"));
            method.Name = "allowedStrings";
            method.ReturnType = new CodeTypeReference("System.Boolean");

            // ret starts true, so a string whose fields contain only primitive values is accepted
            // unless a conversion throws.
            method.Statements.Add(new CodeVariableDeclarationStatement(typeof(bool),"ret",new CodePrimitiveExpression(true)));


            Type[] attributeTypes = new Type[attributes.Count()];
            for(int i=0; i<attributes.Count();i++){
                Type element = getType(attributes[i]);
                attributeTypes[i] = element;
            }
            List<Type> members = new List<Type>();
            // The same flattening as generateStringConstructor, so the info array and piece count
            // emitted here agree with the constructor.
            getBaseTypeOrder(attributeTypes, 0, ref members);

            List<int> arraylocation = new List<int>();
            for (int i = 0; i < members.Count(); i++)
            {
                if (members[i].IsArray)
                {
                    arraylocation.Add(i);
                }
            }


            //// code generation
            CodeVariableReferenceExpression info = new CodeVariableReferenceExpression("info");
            CodeArrayCreateExpression infoLength = new CodeArrayCreateExpression(typeof(int), arraylocation.Count());
            CodeVariableDeclarationStatement infoDec = new CodeVariableDeclarationStatement("System.Int32[]", "info", infoLength);
            method.Statements.Add(infoDec);
            for (int i = 0; i < arraylocation.Count(); i++)
            {
                CodeAssignStatement assign = new CodeAssignStatement(new CodeArrayIndexerExpression(info, new CodePrimitiveExpression(i)), new CodePrimitiveExpression(arraylocation.ElementAt(i)));
                method.Statements.Add(assign);
            }
            
            //get constructor string array with correct informations
            method.Statements.Add(new CodeVariableDeclarationStatement(typeof(string[]),"split",new CodeMethodInvokeExpression(null,"getSplit",Constants.str,new CodeVariableReferenceExpression("info"),new CodePrimitiveExpression(members.Count)))); 

            int tempcounter = 0;
            for (int i = 0; i < attributes.Count(); i++)
            {
                // The finite-structure setup is emitted here too, so validating a tagged field
                // sees the same static state as constructing it.
                if (finite_SR.Keys.Contains(i))
                {
                    string finite = "";

                    if (attributes[i] == "Modulo")
                    {
                        finite = "Modulo.modulo =" + finite_SR[i];
                    }
                    if (attributes[i] == "FiniteLattice")
                    {
                        finite = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    }
                    method.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression(finite)));
                }
                int field = 0;
                Type t = Type.GetType(attributes[i]);
                if (t == null)
                {
                    t = getType(attributes[i]);
                }
                FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                // The piece count is derived as in the constructor, except that only an attribute
                // named "Complex" is forced to one piece here.
                if (fields.Count() > 0 && attributes[i] != "Complex")
                {
                    field += getNumberofFields(fields, field);
                }
                else
                    field++;

                // constr = false turns the composite case into T.allowedStrings(joined pieces)
                // instead of new T(…).
                CodeExpression conExp = cunstructConcatenation(attributes[i], t, tempcounter, field, false);
                
                if (t == typeof(uint))
                {
                    CodeTypeReferenceExpression convert = new CodeTypeReferenceExpression("Convert");
                    string toString = "ToUInt32";
                    conExp = new CodeMethodInvokeExpression(convert, toString, new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)));
                }
                if (t == typeof(int))
                {
                    CodeTypeReferenceExpression convert = new CodeTypeReferenceExpression("Convert");
                    string toString = "ToInt32";
                    conExp = new CodeMethodInvokeExpression(convert, toString, new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)));
                }
                if (t == typeof(double))
                {
                    CodeTypeReferenceExpression convert = new CodeTypeReferenceExpression("Convert");
                    string toString = "ToDouble";
                    conExp = new CodeMethodInvokeExpression(convert, toString, new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)));
                }
                // Complex is recognised by type Name, compared with a fresh getType lookup. Its
                // single piece is passed to Complex.allowedStrings.
                if (t.Name == getType("Complex").Name)
                {
                    CodeTypeReferenceExpression complex = new CodeTypeReferenceExpression("Complex");
                    string allowedString = "allowedStrings";
                    conExp = new CodeMethodInvokeExpression(complex, allowedString, new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(tempcounter)));
                }
                CodeStatement st;
                // Boolean results from allowedStrings calls are assigned to ret. The three
                // primitive conversions are only executed for their exception, and a throw makes
                // the method return false.
                if (t != typeof(uint) && t != typeof(int) && t != typeof(double))
                {
                    st = new CodeAssignStatement(Constants.ret, conExp);
                }
                else {
                    CodeTryCatchFinallyStatement ctc = new CodeTryCatchFinallyStatement();
                    ctc.TryStatements.Add(conExp);
                    CodeCatchClause cc = new CodeCatchClause("ex");                    
                    cc.Statements.Add(new CodeCommentStatement("Handle any System.ApplicationException here."));
                    cc.Statements.Add(new CodeMethodReturnStatement(Constants.false_expr));
                    ctc.CatchClauses.Add(cc);
                    st = ctc;
                }
                // Array attributes repeat the constructor's array handling, so an array field's
                // bracketed text is checked element by element.
                if (basetypes[i].IsArray)
                {
                    // "Int" also matches "UInt", so int, uint and double arrays go to the
                    // primitive branch, and every other array type is treated as an object array.
                    if (!(attributes[i].Contains("Double") || attributes[i].Contains("Int") || attributes[i].Contains("UInt")))
                    {
                        CodeVariableDeclarationStatement cvp = new CodeVariableDeclarationStatement(new CodeTypeReference("List<string>"),"values"+i,new CodeObjectCreateExpression(new CodeTypeReference("List<string>")));
                        method.Statements.Add(cvp);
                        CodeBinaryOperatorExpression cboe = new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression( new CodeArrayIndexerExpression(Constants.split,new CodePrimitiveExpression(tempcounter)),"Length"),CodeBinaryOperatorType.Subtract,new CodePrimitiveExpression(2));
                        CodeMethodInvokeExpression fill = new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(Constants.split,new CodePrimitiveExpression(tempcounter)),"Substring",Constants.one,cboe);
                        method.Statements.Add(new CodeMethodInvokeExpression(null, "getArraySplit",fill, new CodeVariableReferenceExpression("ref values"+i)));

                        string createValues = "values" + i + "[i]";
                        // Per-element piece count of the element type. For example, an element
                        // type with 2 leaf fields joins valuesN[i] and valuesN[i+1] for each
                        // allowedStrings call.
                        int length = getNumberofFields(getType(attributes[i].Substring(0, attributes[i].Length - 2)).GetFields(BindingFlags.Instance | BindingFlags.NonPublic), 0);
                        for (int j = 1; j < length; j++)
                        {
                            createValues += ("+','+values" + i + "[i+" + j + "]");
                        }
                        CodeExpression conk = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(attributes[i].Substring(0,attributes[i].Length-2)),"allowedStrings",new CodeVariableReferenceExpression(createValues));
                        CodeTryCatchFinallyStatement ctc = new CodeTryCatchFinallyStatement();
                        ctc.TryStatements.Add(conk);
                        CodeCatchClause cc = new CodeCatchClause("ex");                    
                        cc.Statements.Add(new CodeCommentStatement("Handle any System.ApplicationException here."));
                        cc.Statements.Add(new CodeMethodReturnStatement(Constants.false_expr));
                        ctc.CatchClauses.Add(cc);
                        CodeStatement[] codeBlock = new CodeStatement[2] { ctc, new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(field))) };
                        st = addForLoopStatements(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Count"), "i", new CodePrimitiveExpression(0), codeBlock);
                    }
                    else
                    {
                        CodeFieldReferenceExpression lengthValues = new CodeFieldReferenceExpression(new CodeArrayIndexerExpression(Constants.split,new CodePrimitiveExpression(tempcounter)),"Length");
                        CodeVariableDeclarationStatement split_array = new CodeVariableDeclarationStatement(typeof(string),"split_array"+i,new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(Constants.split,new CodePrimitiveExpression(tempcounter)),"Substring",new CodePrimitiveExpression(1),new CodeBinaryOperatorExpression(lengthValues,CodeBinaryOperatorType.Subtract,new CodePrimitiveExpression(2))));
                        method.Statements.Add(split_array);
                        CodeVariableDeclarationStatement varColectList =new CodeVariableDeclarationStatement(typeof(string[]),"values"+i,new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("split_array"+i),"Split",new CodePrimitiveExpression(',')));
                        method.Statements.Add(varColectList);

                        // Starts as an empty invocation. The tests below overwrite it in sequence,
                        // so "System.UInt32[]" ends at ToUInt32.
                        CodeMethodInvokeExpression cmie = new CodeMethodInvokeExpression();
                        if (attributes[i].Contains("Double"))
                        {                            
                            cmie = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToDouble", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values"+i),new CodeVariableReferenceExpression("i")));
                        }
                        if (attributes[i].Contains("Int32"))
                        {
                            cmie = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToInt32", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values"+i),new CodeVariableReferenceExpression("i")));
                        }
                        if (attributes[i].Contains("UInt32"))
                        {
                            cmie = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToUInt32", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values"+i),new CodeVariableReferenceExpression("i")));
                        }
                        CodeTryCatchFinallyStatement ctc = new CodeTryCatchFinallyStatement();
                        ctc.TryStatements.Add(cmie);
                        CodeCatchClause cc = new CodeCatchClause("ex");                    
                        cc.Statements.Add(new CodeCommentStatement("Handle any Exeption here."));
                        cc.Statements.Add(new CodeMethodReturnStatement(Constants.false_expr));
                        ctc.CatchClauses.Add(cc);
                        // Each value is converted once inside a try/catch. The first failing value
                        // makes allowedStrings return false.
                        st = addForLoop(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values"+i),"Length"),"i",ctc);
                    }
                }

                // The piece offset advances exactly as in the constructor, keeping both methods
                // aligned on the same split positions.
                tempcounter += field;
                method.Statements.Add(st);
            }
            // Reached only when no catch returned false, so the result is ret.
            method.Statements.Add(new CodeMethodReturnStatement(Constants.ret));
            return method;
        }
        
        /// <summary>
        /// Emits static string inputSchema() returning a readable description of the expected
        /// input. Leaves are comma-separated, arrays appear as "[Type:…]", and object arrays list
        /// their element's leaf types. The parameter shadows the basetypes field, so it describes
        /// the flattened list passed in.
        /// </summary>
        public void createInputInfo(List<Type> basetypes)
        {
                //delete System. to shorten it
                string input ="";
                for (int j = 0; j < basetypes.Count(); j++)
                {
                    if (basetypes[j].IsArray)
                    {
                        // For example, leaves [Double, Int32[]] produce
                        // "System.Double,[System.Int32[]:]" before the namespace prefixes are
                        // removed.
                        input += "[" + basetypes[j] + ":";
                        //if double, int or uint use string to array-->special creation on c#
                        if (!(basetypes[j] == typeof(double[])||basetypes[j] == typeof(int[])||basetypes[j] == typeof(uint[])))
                        {
                            List<Type> members = new List<Type>();

                            // The element type name is the array Name without "[]" ("Complex[]"
                            // gives "Complex"), resolved through getType with the
                            // WindowsFormsApplication1 prefix.
                            Type getmem = getType(basetypes[j].Name.Substring(0,basetypes[j].Name.Length-2));
                            getBaseTypeOrderArray(getmem, ref members);                            
                            for(int i=0;i<members.Count();i++){
                                input += members[i];
                                if (i != members.Count() - 1)
                                {
                                    input += ",";
                                }
                            }
                        }
                        input += "]";
                    }
                    else
                    {
                        input += basetypes[j];
                    }
                    if (j != basetypes.Count() - 1)
                    {
                        input += ",";
                    }
                }
                    // The fixed suffix is part of the returned text. After the two Replace calls,
                    // the example reads "Double,[Int32[]:] next...\nPress Enter for next row".
                    input+=" next...\nPress Enter for next row";
                    input = input.Replace("System.","");
                    input = input.Replace("WindowsFormsApplication1.", "");

                CodeMemberMethod info = new CodeMemberMethod();
                info.Attributes = MemberAttributes.Public | MemberAttributes.Static;
                info.Name = "inputSchema";
                info.ReturnType = new CodeTypeReference("System.String");

                // The schema is computed now and baked into the generated method as a string
                // literal.
                info.Statements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(input)));
                targetClass.Members.Add(info);           
        }
        
        /// <summary>
        /// extract useable code and create specific methods with right signatures
        /// </summary>
        public CodeStatement[] extractMethodsStatements(string input,string op,List<string> attributes,Dictionary<int,string> finite_SR)
        {
            // Counts the array fields. The componentwise generators use this count to size their
            // statement arrays, since arrays take more statements than scalars.
            int arraytyp = 0;
            for (int i = 0; i < attributes.Count(); i++)
            {
                if (basetypes[i].IsArray)
                {
                    arraytyp++;
                }
            }
            // Only the exact value "Componentwise-Member" selects a generator. For an operator
            // with no generator (such as "/"), null is returned.
            if (input == "Componentwise-Member")
            {
                if (op == "==")
                {
                    return generateEqualityComponentwise(attributes,finite_SR);
                }
                if (op == "+")
                {
                    return generateAdditionComponentwise(attributes,arraytyp,true,finite_SR);
                }
                if (op == "*")
                {
                    return generateMultiplicationComponentwise(attributes,arraytyp,finite_SR);                    
                }
                if (op == "-")
                {
                    return generateAdditionComponentwise(attributes,arraytyp,false,finite_SR);
                }
                if (op == ">")
                {
                    return generateGreaterComponentwise(attributes,finite_SR);
                }
                    return null;
            }
            // Any other value is user code, returned as a single indented snippet statement.
            CodeStatement[] retState = { extractCode(input) };
            return retState;
        }

        /// <summary>
        /// Wraps statements in a public static method. name picks the parameter shape: none for
        /// Zero, One and ToString; two arrays for "equals"; (List&lt;T[]&gt; set, T[] vec) for
        /// "LinearCombination"; otherwise (T a, T b). Operator names such as "operator +" are
        /// passed through as the method name text.
        /// </summary>
        public static CodeMemberMethod addNecessaryOperators(string targetClass, string comment, string name, string returntype, CodeStatement[] expressions)
        {
            CodeMemberMethod operatorBoolMethod = new CodeMemberMethod();
            // The description string is attached as a source comment above the generated method.
            operatorBoolMethod.Comments.Add(new CodeCommentStatement(comment));
            operatorBoolMethod.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            operatorBoolMethod.Name = name;
            operatorBoolMethod.ReturnType = new CodeTypeReference(returntype);

            if (name == "ToString")
            {
                // Turns the method into a public override instance method returning string, for a
                // ToString built through this path.
                operatorBoolMethod.Attributes = MemberAttributes.Public | MemberAttributes.Override;
                operatorBoolMethod.Name = name;
                operatorBoolMethod.ReturnType = new CodeTypeReference(typeof(string));
            }
            if (name != "Zero" && name != "One" && name != "ToString")
            {
                if (name == "equals")
                {
                    operatorBoolMethod.Parameters.Add(new CodeParameterDeclarationExpression(targetClass+"[]", "a"));
                    operatorBoolMethod.Parameters.Add(new CodeParameterDeclarationExpression(targetClass + "[]", "b"));
                }
                else if (name == "LinearCombination")
                {
                    operatorBoolMethod.Parameters.Add(new CodeParameterDeclarationExpression("List<"+targetClass+"[]>", "set"));
                    operatorBoolMethod.Parameters.Add(new CodeParameterDeclarationExpression(targetClass+"[]", "vec"));
                }
                else
                {
                    operatorBoolMethod.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "a"));
                    operatorBoolMethod.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "b"));
                }
            }
            // The statements are added in array order. The componentwise generators fill every
            // slot, so the order there is exactly the slot layout they computed.
            for (int i = 0; i < expressions.Count(); i++)
            {
                operatorBoolMethod.Statements.Add(expressions[i]);
            }

            return operatorBoolMethod;
        }


        /// <summary>
        /// Builds the body of operator ==: one bool retN per field, optional finite-structure setup
        /// statements placed before their field, and a final return that ANDs all retN. Array
        /// fields are compared with the generated equals helper, and other fields with ==.
        /// </summary>
        public CodeStatement[] generateEqualityComponentwise(List<string> attributes,Dictionary<int,string> finite_SR)
        {
            // One slot per field, one per setup statement, and one for the return. For example, 3
            // fields with one tagged field need 5 slots.
            CodeStatement[] statements = new CodeStatement[attributes.Count +1 +finite_SR.Count];
            int countFects = 0;
            string returnstate = "";
            for (int i = 0; i < attributes.Count; i++)
            {
                if (finite_SR.Keys.Contains(i))
                {
                    string finite = "";

                    if (attributes[i] == "Modulo")
                    {
                        finite = "Modulo.modulo =" + finite_SR[i];
                    }
                    if (attributes[i] == "FiniteLattice")
                    {
                        finite = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    }
                    CodeExpressionStatement tempState = new CodeExpressionStatement(new CodeVariableReferenceExpression(finite));
                    // i + countFects keeps the slots contiguous. With field 1 tagged, the order is
                    // ret0 at slot 0, setup at 1, ret1 at 2, ret2 at 3, and the return at 4.
                    statements[i + countFects] = tempState;
                    countFects++;
                }
                CodeFieldReferenceExpression afield = new CodeFieldReferenceExpression(Constants.a, "mem" + i);
                CodeFieldReferenceExpression bfield = new CodeFieldReferenceExpression(Constants.b, "mem" + i);
                if (basetypes[i].IsArray)
                {
                    statements[i + countFects] = new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(bool)), "ret" + i, new CodeMethodInvokeExpression(null, "equals", afield, bfield));
                }
                else
                    statements[i + countFects] = new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(bool)), "ret" + i, new CodeBinaryOperatorExpression(afield, CodeBinaryOperatorType.IdentityEquality, bfield));
                // The conjunction is built as text, such as "ret0 && ret1 && ret2". It is printed
                // verbatim after return.
                returnstate += "ret"+i;
                if (i < attributes.Count - 1)
                    returnstate += " && ";
            }
            statements[statements.Length-1] = new CodeMethodReturnStatement(new CodeVariableReferenceExpression(returnstate));
            return statements;
        }

        /// <summary>
        /// Builds the body of + (add true) or - (add false). It declares ret as a new instance,
        /// combines each field, trims array results with ifZeroCut, and returns ret. Scalar fields
        /// use the operator directly, and arrays of different lengths are combined from the longer
        /// one.
        /// </summary>
        public CodeStatement[] generateAdditionComponentwise(List<string> attributes, int vector, Boolean add,Dictionary<int,string> finite_SR)
        {
            CodeBinaryOperatorType bType = add ? CodeBinaryOperatorType.Add : CodeBinaryOperatorType.Subtract;
            // Scalar fields take one slot each, arrays two (the if/else and the trim), plus the
            // declaration, the return and one slot per setup statement. For example, [Double,
            // Double[]] untagged needs (2-1)+2+2 = 5 slots.
            CodeStatement[] statements = new CodeStatement[(attributes.Count - vector) + 2 + (vector * 2)+finite_SR.Count];
            // Starts at 1 because slot 0 holds the ret declaration.
            int countFects = 1;

            CodeVariableDeclarationStatement cds = new CodeVariableDeclarationStatement(targetClass.Name, "ret", new CodeObjectCreateExpression(targetClass.Name));
            statements[0] = cds;
                for (int i = 0; i < attributes.Count; i++)
                {
                    if (finite_SR.Keys.Contains(i))
                    {
                        string finite = "";

                        if (attributes[i] == "Modulo")
                        {
                            finite = "Modulo.modulo =" + finite_SR[i];
                        }
                        if (attributes[i] == "FiniteLattice")
                        {
                            finite = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                        }
                        CodeExpressionStatement tempState = new CodeExpressionStatement(new CodeVariableReferenceExpression(finite));
                        statements[i + countFects] = tempState;
                        countFects++;
                    }
                    CodeFieldReferenceExpression afield = new CodeFieldReferenceExpression(Constants.a, "mem" + i);
                    CodeFieldReferenceExpression bfield = new CodeFieldReferenceExpression(Constants.b, "mem" + i);
                    CodeFieldReferenceExpression rfield = new CodeFieldReferenceExpression(Constants.ret, "mem" + i);

                    if (basetypes[i].IsArray)
                    {
                        String a = attributes[i].Substring(0, attributes[i].Length - 2);
                        // "Int" also matches "UInt", so int, uint and double elements count as
                        // primitive, and their new arrays start at zero without the fill loop.
                        bool primitive = a.Contains("Double") || a.Contains("Int") || a.Contains("UInt");
                        CodeFieldReferenceExpression aLength = new CodeFieldReferenceExpression(afield, "Length");
                        CodeFieldReferenceExpression bLength = new CodeFieldReferenceExpression(bfield, "Length");
                        CodeArrayIndexerExpression retAt = new CodeArrayIndexerExpression(rfield, Constants.i);
                        CodeArrayIndexerExpression aAt = new CodeArrayIndexerExpression(afield, Constants.i);
                        CodeArrayIndexerExpression bAt = new CodeArrayIndexerExpression(bfield, Constants.i);
                        // Object arrays start as null references. This raw loop sets every slot to
                        // T.Zero() first, so the later "ret[i] - b[i]" and "+ a[i]" steps have a
                        // value to work on.
                        CodeStatement zeroFill = new CodeExpressionStatement(new CodeVariableReferenceExpression("for (int i = 0; i < ret.mem" + i + ".Length; i++) ret.mem" + i + "[i] = " + a + ".Zero()"));

                        //a is at least as long as b: copy a, then combine b into it
                        List<CodeStatement> trueSt = new List<CodeStatement>();
                        trueSt.Add(new CodeAssignStatement(rfield, new CodeArrayCreateExpression(a, aLength)));
                        if (!primitive)
                            trueSt.Add(zeroFill);
                        trueSt.Add(addForLoop(aLength, "i", new CodeAssignStatement(retAt, aAt)));
                        trueSt.Add(addForLoop(bLength, "i", new CodeAssignStatement(retAt, new CodeBinaryOperatorExpression(retAt, bType, bAt))));

                        //b is longer: take b (negated when subtracting), then add a
                        List<CodeStatement> falseSt = new List<CodeStatement>();
                        falseSt.Add(new CodeAssignStatement(rfield, new CodeArrayCreateExpression(a, bLength)));
                        if (!primitive)
                            falseSt.Add(zeroFill);
                        CodeExpression bValue = bAt;
                        if (!add)
                            bValue = new CodeBinaryOperatorExpression(retAt, CodeBinaryOperatorType.Subtract, bAt);
                        falseSt.Add(addForLoop(bLength, "i", new CodeAssignStatement(retAt, bValue)));
                        falseSt.Add(addForLoop(aLength, "i", new CodeAssignStatement(retAt, new CodeBinaryOperatorExpression(retAt, CodeBinaryOperatorType.Add, aAt))));

                        // For example, adding a=[1,2,3] and b=[10,20] gives [11,22,3]. Subtracting
                        // a=[5] and b=[1,2] takes the else branch: [0,0] becomes [-1,-2], then
                        // adding a gives [4,-2].
                        statements[i + countFects] = addIfElse(trueSt.ToArray(), falseSt.ToArray(), aLength, bLength, CodeBinaryOperatorType.GreaterThanOrEqual);
                        countFects++;
                        CodeMethodInvokeExpression invok = new CodeMethodInvokeExpression(null, "ifZeroCut", rfield);
                        // The trim sits in the slot after the if/else, which is why countFects
                        // grew by one first.
                        statements[i + countFects] = new CodeAssignStatement(rfield, invok);
                    }
                    else
                    {
                        CodeBinaryOperatorExpression cbo = new CodeBinaryOperatorExpression(afield, bType, bfield);
                        statements[i + countFects] = new CodeAssignStatement(rfield, cbo);
                    }
                }
                // The return goes in the last slot. The sizing above guarantees the loop never
                // writes there.
                statements[statements.Length - 1] = new CodeMethodReturnStatement(Constants.ret);
            return statements;
        }

        /// <summary>
        /// Builds the body of *. Scalar fields multiply directly. Array fields multiply like
        /// polynomial coefficients: every pair a[j]*b[i] is added into ret[i+j], then trailing
        /// zeros are trimmed.
        /// </summary>
        public CodeStatement[] generateMultiplicationComponentwise(List<string> attributes, int vector,Dictionary<int,string> finite_SR)
        {
            // Counts the object arrays, because they need one extra slot for the zero fill before
            // accumulating.
            int arrayb4Complex = 0;
            for (int i = 0; i < attributes.Count; i++)
            {
                if (basetypes[i].IsArray && !(basetypes[i] == typeof(double[]) || basetypes[i] == typeof(int[]) || basetypes[i] == typeof(uint[])))
                    arrayb4Complex++;
            }
            // Arrays take three slots (create, nested loop, trim) plus one for object arrays. For
            // example, [Double, Double[]] untagged needs 1+2+3+0 = 6 slots.
            CodeStatement[] statements = new CodeStatement[(attributes.Count - vector) + 2 + (vector * 3) + arrayb4Complex + finite_SR.Count];
            int countFects = 1;
            CodeVariableDeclarationStatement cds = new CodeVariableDeclarationStatement(this.classname, "ret", new CodeObjectCreateExpression(this.classname));
            statements[0] = cds;
                for (int i = 0; i < attributes.Count; i++)
                {
                    if (finite_SR.Keys.Contains(i))
                    {
                        string finite = "";
                        
                        if (attributes[i] == "Modulo")
                        {
                            finite = "Modulo.modulo =" + finite_SR[i];
                        }
                        if (attributes[i] == "FiniteLattice")
                        {
                            finite = "PreorderModel.getInstance.loadPreorder(\""+finite_SR[i]+"\")";
                        }
                        CodeExpressionStatement tempState = new CodeExpressionStatement(new CodeVariableReferenceExpression(finite));
                        statements[i + countFects] = tempState;
                        countFects++;
                    }
                    CodeFieldReferenceExpression afield = new CodeFieldReferenceExpression(Constants.a, "mem" + i);
                    CodeFieldReferenceExpression bfield = new CodeFieldReferenceExpression(Constants.b, "mem" + i);
                    CodeFieldReferenceExpression rfield = new CodeFieldReferenceExpression(Constants.ret, "mem" + i);
                    if (basetypes[i].IsArray)
                    {
                        String a = attributes[i].Substring(0, attributes[i].Length - 2);
                        // The result array has length a.Length + b.Length. That is one more slot
                        // than the product needs, and the zero left there is removed by ifZeroCut.
                        CodeBinaryOperatorExpression checkA = new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression(afield, "Length"), CodeBinaryOperatorType.Add, new CodeFieldReferenceExpression(bfield, "Length"));
                        statements[i + countFects] = new CodeAssignStatement(rfield, new CodeArrayCreateExpression(a, checkA));
                        countFects++;
                        if (!(basetypes[i] == typeof(double[]) || basetypes[i] == typeof(int[]) || basetypes[i] == typeof(uint[])))
                        {
                            // zerostate is the same array object as statements, not a copy, so
                            // this write lands in the shared slot layout.
                            CodeStatement[] zerostate = statements;
                            zerostate[i + countFects] = new CodeExpressionStatement(new CodeVariableReferenceExpression("for (int i = 0; i < ret.mem" + i + ".Length; i++) ret.mem" + i + "[i] = " + a + ".Zero()"));
                            countFects++;
                        }
                        CodeBinaryOperatorExpression secbod = new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(afield, Constants.j), CodeBinaryOperatorType.Multiply, new CodeArrayIndexerExpression(bfield, Constants.i));
                        CodeBinaryOperatorExpression temp = new CodeBinaryOperatorExpression(Constants.i, CodeBinaryOperatorType.Add, Constants.j);
                        CodeBinaryOperatorExpression temp2 = new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(rfield, temp), CodeBinaryOperatorType.Add, secbod);
                        CodeIterationStatement bode = addForLoop(new CodeFieldReferenceExpression(bfield, "Length"), "i", new CodeAssignStatement(new CodeArrayIndexerExpression(rfield, temp), temp2));
                        // For example, a=[1,2] and b=[3,1] fill ret=[3,7,2,0], and ifZeroCut then
                        // trims it to [3,7,2], the coefficients of (1+2x)(3+x).
                        statements[i + countFects] = addForLoop(new CodeFieldReferenceExpression(afield, "Length"), "j", bode, CodeBinaryOperatorType.Add);
                        countFects++;
                        CodeMethodInvokeExpression invok = new CodeMethodInvokeExpression(null, "ifZeroCut", new CodeVariableReferenceExpression("ret.mem" + i));
                        statements[i + countFects] = new CodeAssignStatement(new CodeVariableReferenceExpression("ret.mem" + i), invok);
                    }
                    else
                    {
                        CodeBinaryOperatorExpression cbo = new CodeBinaryOperatorExpression(afield, CodeBinaryOperatorType.Multiply, bfield);
                        statements[i + countFects] = new CodeAssignStatement(rfield, cbo);
                    }
                }
                statements[statements.Length - 1] = new CodeMethodReturnStatement(Constants.ret);
            return statements;
        }

        /// <summary>
        /// Builds the body of operator &gt;: a bool ret declared true, optional setup statements,
        /// one statement per field, and a final return of ret. Array fields get nested if/else
        /// logic built from the length comparison.
        /// </summary>
        public CodeStatement[] generateGreaterComponentwise(List<string> attributes,Dictionary<int,string> finite_SR)
        {
            // One slot per field plus the declaration, the return and the setup statements.
            // countFects starts at 1 because slot 0 holds the declaration.
            CodeStatement[] statements = new CodeStatement[attributes.Count+2+finite_SR.Count];
            int countFects = 1;
            statements[0] = new CodeVariableDeclarationStatement(typeof(bool), "ret", Constants.true_expr);

                for (int i = 0; i < attributes.Count; i++)
                {
                    if (finite_SR.Keys.Contains(i))
                    {
                        string finite = "";

                        if (attributes[i] == "Modulo")
                        {
                            finite = "Modulo.modulo =" + finite_SR[i];
                        }
                        if (attributes[i] == "FiniteLattice")
                        {
                            finite = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                        }
                        CodeExpressionStatement tempState = new CodeExpressionStatement(new CodeVariableReferenceExpression(finite));
                        statements[i + countFects] = tempState;
                        countFects++;
                    }
                    CodeFieldReferenceExpression afield = new CodeFieldReferenceExpression(Constants.a, "mem" + i);
                    CodeFieldReferenceExpression bfield = new CodeFieldReferenceExpression(Constants.b, "mem" + i);
                    CodeFieldReferenceExpression rfield = new CodeFieldReferenceExpression(Constants.ret, "mem" + i);

                    if (basetypes[i].IsArray)
                    {
                        CodeStatement returC = new CodeMethodReturnStatement(Constants.false_expr);
                        CodeFieldReferenceExpression lengAr = new CodeFieldReferenceExpression(afield, "Lenght");
                        CodeFieldReferenceExpression lengBr = new CodeFieldReferenceExpression(bfield, "Lenght");
                        CodeStatement ifCode = returC;

                        //aArray<bArray should return false
                        CodeStatement tempSt = addIF(ifCode, new CodeArrayIndexerExpression(lengAr, Constants.j), new CodeArrayIndexerExpression(lengBr, Constants.j), CodeBinaryOperatorType.LessThan);
                        CodeIterationStatement secbod = addForLoop(lengAr, Constants.zero, "j", tempSt, CodeBinaryOperatorType.Subtract);
                        CodeStatement ifbody = new CodeMethodReturnStatement(Constants.true_expr);
                        CodeStatement elsebody = new CodeMethodReturnStatement(Constants.false_expr);
                        CodeStatement lengthCheck = addIfElse(ifbody, elsebody, lengAr, lengBr, CodeBinaryOperatorType.GreaterThan);
                        
                        // Equal lengths lead to the descending loop, which returns false on a
                        // smaller entry. Unequal lengths let the length comparison return true or
                        // false directly.
                        statements[i + countFects] = addIfElse(secbod, lengthCheck, lengAr, lengBr, CodeBinaryOperatorType.IdentityEquality);
                    }
                    else
                    {
                        statements[i + countFects] = new CodeAssignStatement(rfield, new CodeBinaryOperatorExpression(afield, CodeBinaryOperatorType.GreaterThan, bfield));
                    }
                }
                // The index attributes.Count + 1 + finite_SR.Count is the last slot, the same one
                // as statements.Length - 1.
                statements[attributes.Count + 1 + finite_SR.Count] = new CodeMethodReturnStatement(Constants.ret);
            return statements;
        }

        /// <summary>
        /// gets the statements of methods with no argument, e.g. Zero() or One()
        /// </summary>
        /// <param name="member">member types of the class</param>
        /// <param name="method">method signature, e.g. "Zero()"</param>
        public CodeStatement[] getMethod(List<string> member, string method)
        {
            // Builds a body that declares one local xN per field, holding its zero or one value,
            // then returns new ClassName(x0, x1, …). It therefore relies on a constructor taking
            // one argument per field, as the attribute constructor provides.
            int typenr = 0;
            for (int i = 0; i < member.Count(); i++)
            {
                if (basetypes[i].IsArray)
                {
                    typenr++;
                }
            }
            CodeExpression[] args = new CodeExpression[member.Count()];
            // One declaration per field, one element assignment per array field, and the return.
            // For example, [System.Double, System.Double[]] needs 4 statements.
            CodeStatement[] statements = new CodeStatement[member.Count() + typenr + 1];
            int counter = 0;
            for (int i = 0; i < member.Count(); i++)
            {
                CodeVariableReferenceExpression tempvar = new CodeVariableReferenceExpression("x" + i);
                args[i] = tempvar;
                // For class types this prints, for example, "Complex.Zero()". The method name is
                // the signature without its "()".
                CodeExpression o = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(member[i]), method.Substring(0, method.Length - 2));//method with correct signature
                if (basetypes[i].IsArray)
                {
                    // Array fields start as one-element arrays. Their single entry is set by the
                    // assignment added just below.
                    o = new CodeArrayCreateExpression(new CodeTypeReference(basetypes[i]), 1);
                }
                // Scalar framework types use the Constants zero or one expressions instead of a
                // method call.
                if (member[i] == "System.Double" || member[i] == "System.Int32" ||member[i] == "System.UInt32")
                {
                    o = Constants.zero;
                    if (method == "One()")
                        o = Constants.one;
                }
                statements[counter] = new CodeVariableDeclarationStatement(new CodeTypeReference(basetypes[i]), "x" + i, o);
                counter++;
                if (basetypes[i].IsArray)
                {
                    if (method == "One()")
                    {
                        CodeVariableReferenceExpression cmid = tempvar;
                        CodeArrayIndexerExpression cmei = new CodeArrayIndexerExpression(cmid, Constants.zero);
                        CodeExpression cmie;
                        // Primitive array elements get the Constants one expression. Object arrays
                        // get T.One() for the element type named without "[]".
                        if (member[i] == "System.Double[]"||member[i] == "System.Int32[]"||member[i] =="System.UInt32[]")
                        {
                            cmie = Constants.one;
                        }
                        else
                        {
                            cmie = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(member[i].Substring(0, member[i].Length - 2)), "One");
                        }

                        CodeAssignStatement casme = new CodeAssignStatement(cmei, cmie);
                        statements[counter] = casme;
                        counter++;
                    }
                    if (method == "Zero()")
                    {
                        CodeVariableReferenceExpression cmid = tempvar;
                        CodeArrayIndexerExpression cmei = new CodeArrayIndexerExpression(cmid, Constants.zero);
                        CodeExpression cmie;
                        if (member[i] == "System.Double[]" || member[i] == "System.Int32[]" || member[i] == "System.UInt32[]")
                        {
                            cmie = Constants.zero;
                        }
                        else
                        {
                            cmie = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(member[i].Substring(0, member[i].Length - 2)), "Zero");
                        }

                        CodeAssignStatement casme = new CodeAssignStatement(cmei, cmie);
                        statements[counter] = casme;
                        counter++;
                    }
                }

            }
            // The locals are passed in field order, matching parameter order a0, a1, … of the
            // attribute constructor.
            CodeObjectCreateExpression one = new CodeObjectCreateExpression(targetClass.Name, args);
            statements[statements.Length - 1] = new CodeMethodReturnStatement(one);
            return statements;
        }
        /// <summary>
        /// generate ToString() method checks by index for array elements in Coefficient
        /// </summary>
        public CodeMemberMethod getToString(List<string> member)
        {
            // Builds an override ToString returning every field joined by "/". Arrays are rendered
            // sparsely as "index:value" pairs separated by commas, skipping entries equal to zero,
            // and commas inside each value's text become dots.
            CodeMemberMethod method = new CodeMemberMethod();
            method.Comments.Add(new CodeCommentStatement("ToString()"));
            method.Attributes = MemberAttributes.Public | MemberAttributes.Override;
            method.Name = "ToString";
            method.ReturnType = new CodeTypeReference(typeof(string));
            // del and concat are fragments of C# source: del appends "," and concat inserts "/"
            // between fields in the generated expression.
            String del = "+\",\"";
            String concat = "\"/\"+";
            String st = "return (";
            for (int i = 0; i < member.Count; i++)
            {
                if (member[i].Contains("[]"))
                {
                    // The zero test uses T.Zero() for object arrays and 0 for int, uint and double
                    // arrays.
                    string search = member[i].Substring(0,member[i].Length-2) + ".Zero()";
                    if (basetypes[i] == typeof(double[]) || basetypes[i] == typeof(int[]) || basetypes[i] == typeof(uint[]))
                    {
                        search = "0";
                    }                  
                    method.Statements.Add(genDeclareInitExpression(typeof(String), "array" + i, "\"\""));
                    CodeStatement[] ret = new CodeStatement[2];
                    // For example, memN=[0,3,0,5] yields "1:3,3:5". Zeros at 0 and 2 are skipped,
                    // and the last entry takes the else branch, which adds no comma.
                    ret[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("if(i!=mem" + i + ".Length-1 && mem" + i + "[i]!="+search+") array" + i + "+=i+\":\"+mem" + i + "[i].ToString().Replace(',','.')" + del));
                    // The "else if" text follows the previous statement directly in the loop body,
                    // so it reads as the else branch of the preceding if.
                    ret[1] = new CodeExpressionStatement(new CodeVariableReferenceExpression("else if( mem"+i+ "[i]!="+search+") array" + i + "+=i+\":\"+mem" + i + "[i].ToString().Replace(',','.')"));

                    method.Statements.Add(addForLoopStatements("mem" + i + ".Length", "i", 0,ret));
                    if (i != member.Count - 1)
                    {
                        st = st + "array" + i + "+" + concat;
                    }
                    else
                    {
                        st = st + "array" + i + ")";
                    }
                }
                else
                {

                    if (i != member.Count - 1)
                    {
                        st = st + "mem" + i + ".ToString()+" + concat;
                    }
                    else
                    {
                        st = st + "mem" + i + ".ToString())";
                    }
                }
            }

            // The return expression is built as one piece of text. For example, two fields give
            // "return (mem0.ToString()+"/"+array1)".
            method.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression(st)));

            return method;
        }
        
        /// <summary>
        /// Adds a private method from user code. ret and para use a small table of keyword names
        /// mapped to framework names. Parameters are named a0, a1, …, and the body is the indented
        /// snippet from extractCode.
        /// </summary>
        public CodeMemberMethod getOptionalMethod(string name, string code, string para,string ret)
        {
            CodeMemberMethod tempMethod = new CodeMemberMethod();
            tempMethod.Attributes = MemberAttributes.Private;
            tempMethod.Name = name;
            // An empty ret leaves ReturnType unset, so CodeDOM emits void.
            if (ret != "")
            {
                // Any ret text outside the table becomes the generated class itself. Unlike
                // parameters, unknown return names are not used as written.
                String tempReturn = this.targetClass.Name;
                if (ret == "string")
                {
                    tempReturn = "System.String";
                }
                if (ret == "int")
                {
                    tempReturn = "System.Int32";
                }  
                if (ret == "double")
                {
                    tempReturn = "System.Double";
                }  
                if (ret == "double[]")
                {
                    tempReturn = "System.Double []";
                } 
                if (ret == "List<string>")
                {
                    tempReturn = "List<String>";
                }
                // "List<NewClass>" stands for a list of the class being generated and is replaced
                // by its actual name.
                if (ret == "List<NewClass>")
                {
                    tempReturn = "List<" + targetClass.Name + ">";
                }
                tempMethod.ReturnType = new CodeTypeReference(tempReturn);
            }
            // Blank entries from the split are skipped without using up a name. For example,
            // "int,,double" gives (System.Int32 a0, System.Double a1).
            String[] temp1 = para.Split(',');
            int counter = 0;
            foreach (string j in temp1)
            {
                if(!String.IsNullOrWhiteSpace(j))
                {
                    String para1 = j;
                    if (j == "string")
                    {
                        para1 = "System.String";
                    }
                    if (j == "int")
                    {
                        para1 = "System.Int32";
                    }  
                    if (j == "double")
                    {
                        para1 = "System.Double";
                    } 
                    if (j == "double[]")
                    {
                        para1 = "System.Double []";
                    }
                    if (j == "List<string>")
                    {
                        para1 = "List<String>";
                    }
                    if (j == "List<NewClass>")
                    {
                        para1 = "List<" + targetClass.Name + ">";
                    }
                    tempMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1), "a" + counter));
                    counter++;
                }
            }
            tempMethod.Statements.Add(extractCode(code));
            return tempMethod;
        }
        /// <summary>
        /// Emits static bool equals(T[] a, T[] b). It returns false when the lengths differ or on
        /// the first pair where != holds, and true otherwise. para1 is the full array type name.
        /// The == generator calls it for array fields.
        /// </summary>
        protected static CodeMemberMethod equals(string para1)
        {
            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            cmm.Name = "equals";
            cmm.ReturnType = new CodeTypeReference("System.Boolean");
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1), "a"));
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1), "b"));

            CodeFieldReferenceExpression cfra = new CodeFieldReferenceExpression(Constants.a, "Length");
            CodeFieldReferenceExpression cfrb = new CodeFieldReferenceExpression(Constants.b, "Length");
            cmm.Statements.Add(addIF(new CodeMethodReturnStatement(Constants.false_expr), cfra, cfrb, CodeBinaryOperatorType.IdentityInequality));

            CodeArrayIndexerExpression cai = new CodeArrayIndexerExpression(Constants.a, Constants.i);
            CodeArrayIndexerExpression caib = new CodeArrayIndexerExpression(Constants.b, Constants.i);
            CodeStatement cei = addIF(new CodeMethodReturnStatement(Constants.false_expr), cai, caib, CodeBinaryOperatorType.IdentityInequality);
            cmm.Statements.Add(addForLoop(cfra, "i", cei));
            cmm.Statements.Add(new CodeMethodReturnStatement(Constants.true_expr));
            return cmm;
        }
        /// <summary>
        /// Emits a unary minus for the whole class: b is created through the copy constructor from
        /// a, then each field is negated, arrays element by element.
        /// </summary>
        protected static CodeMemberMethod minusT(string name, List<string> attr)
        {
            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            cmm.Name = "operator -";
            cmm.ReturnType = new CodeTypeReference(name);
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(name), "a"));
            // The copy comes first so that b is an independent instance. The negations then
            // overwrite its fields without touching a.
            cmm.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression(name + " b= new " + name + "(a)")));
            for (int i = 0; i < attr.Count(); i++)
            {
                if (attr[i].Contains("[]"))
                {
                    CodeVariableReferenceExpression ces = new CodeVariableReferenceExpression("b.mem" + i + "[i]=-a.mem" + i + "[i]");
                    cmm.Statements.Add(addForLoop("a.mem" + i + ".Length", "i", ces));
                    continue;
                }
                CodeExpressionStatement cee = new CodeExpressionStatement(new CodeVariableReferenceExpression("b.mem" + i + "=-a.mem" + i));
                cmm.Statements.Add(cee);
            }
            cmm.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression("return b")));
            return cmm;
        }

        /// <summary>
        /// Emits static T[] minus(T[] a), returning a new array of the same length with every
        /// element negated.
        /// </summary>
        protected static CodeMemberMethod minus(string para1)
        {
            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            cmm.Name = "minus";
            cmm.ReturnType = new CodeTypeReference(para1 + "[]");
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1 + "[]"), "a"));
            cmm.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression(para1 + "[] b= new " + para1 + "[a.Length]")));
            cmm.Statements.Add(addForLoop("a.Length", "i", new CodeVariableReferenceExpression("b[i]=-a[i]")));
            cmm.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression("return b")));
            return cmm;
        }
        /// <summary>
        /// Emits static T[] ifZeroCut(T[] a), which removes trailing zero entries but never goes
        /// below one element. For example, [3,0,0] becomes [3]. A lone [0] is returned unchanged,
        /// and the generated code expects at least one element.
        /// </summary>
        protected static CodeMemberMethod ifZeroCut(string para1)
        {
            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            cmm.Name = "ifZeroCut";
            cmm.ReturnType = new CodeTypeReference(para1 + "[]");
            cmm.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1 + "[]"), "a"));

            CodeVariableReferenceExpression cmr = new CodeVariableReferenceExpression("a");
            CodeFieldReferenceExpression cfr = new CodeFieldReferenceExpression(cmr, "Length");

            // A length-1 array is returned at once. This is where the recursion stops, which keeps
            // a single zero entry.
            cmm.Statements.Add(addIF(new CodeMethodReturnStatement(cmr), cfr, Constants.one, CodeBinaryOperatorType.IdentityEquality));

            //else cut the last element if it is zero
            CodeArrayIndexerExpression last = new CodeArrayIndexerExpression(cmr, new CodeBinaryOperatorExpression(cfr, CodeBinaryOperatorType.Subtract, Constants.one));
            CodeVariableReferenceExpression c3r = new CodeVariableReferenceExpression("ret");
            CodeStatement[] cs1 = new CodeStatement[3];

            // When the last entry is zero, the first Length-1 entries are copied into a shorter
            // array and ifZeroCut is called again on it, so each call removes one zero.
            cs1[0] = new CodeVariableDeclarationStatement(para1 + "[]", "ret", new CodeArrayCreateExpression(para1, new CodeBinaryOperatorExpression(cfr, CodeBinaryOperatorType.Subtract, Constants.one)));

            CodeArrayIndexerExpression cci = new CodeArrayIndexerExpression(c3r, Constants.i);
            CodeArrayIndexerExpression ccii = new CodeArrayIndexerExpression(cmr, Constants.i);
            CodeAssignStatement cas = new CodeAssignStatement(cci, ccii);
            cs1[1] = addForLoop(new CodeBinaryOperatorExpression(cfr, CodeBinaryOperatorType.Subtract, Constants.one), "i", cas);
            CodeMethodInvokeExpression cmie = new CodeMethodInvokeExpression(null, "ifZeroCut", c3r);
            cs1[2] = new CodeMethodReturnStatement(cmie);
            CodeStatement[] cs2 = new CodeStatement[1];
            cs2[0] = new CodeMethodReturnStatement(cmr);

            // Scalar element types compare the last entry with the Constants zero expression.
            // Class element types compare it with T.Zero() through !=.
            if (para1 == "System.Double" || para1 == "System.Int32" || para1 == "System.UInt32")
            {
                cmm.Statements.Add(addIfElse(cs2, cs1, last, Constants.zero, CodeBinaryOperatorType.IdentityInequality));
            }
            else
            {
                CodeMethodInvokeExpression zero = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(para1), "Zero");
                cmm.Statements.Add(addIfElse(cs2, cs1, last, zero, CodeBinaryOperatorType.IdentityInequality));
            }
            return cmm;
        }

        /// <summary>
        /// Extension of Solve for LMonoids. Generates the methods for solving equation systems
        /// </summary>
        /// <param name="attributes">
        /// List of Attributes of the LMonoid
        /// </param>
        /// <param name="targetClass">
        /// The LMonoid class to generate the methods for
        /// </param>
        public void getGauss(List<string> attributes, CodeTypeDeclaration targetClass)
        {
            // Adds the Gauss-elimination helpers. Their bodies are source text produced by
            // PredifCode for this class name. SubtractArray and AddArray are each added twice with
            // different second parameter types, giving overloads, and CopyArray and DeepArrayCopy
            // share the same body text.
            targetClass.Members.Add(addFLCMethods("LinearCombination", "", PredifCode.LinearCombination(targetClass.Name), "LinearCombination<"+targetClass.Name+">", "List<"+targetClass.Name+"[]>", targetClass.Name+ "[]","","set","vec",""));
            targetClass.Members.Add(addFLCMethods("DivideArray", "", PredifCode.DivideArray(targetClass.Name), "", targetClass.Name+"[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("MultiplyArray", "", PredifCode.MultiplyArray(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("MultiplyCopyArray", "", PredifCode.MultiplyCopyArray(targetClass.Name), targetClass.Name + "[]", targetClass.Name + "[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("SubtractArray", "", PredifCode.SubtractArray(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name + "[]"));
            targetClass.Members.Add(addFLCMethods("AddArray", "", PredifCode.AddArray(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name + "[]"));
            targetClass.Members.Add(addFLCMethods("SubtractArray", "", PredifCode.SubtractArray1(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("AddArray", "", PredifCode.AddArray1(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("Transpose", "", PredifCode.Transpose(targetClass.Name),"List<"+this.classname+"[]> ", "List<" +targetClass.Name + "[]>", ""));
            targetClass.Members.Add(addFLCMethods("CopyArray", "", PredifCode.CopyArray(targetClass.Name, attributes), targetClass.Name + "[]", targetClass.Name + "[]", ""));
            targetClass.Members.Add(addFLCMethods("DeepArrayCopy", "", PredifCode.CopyArray(targetClass.Name, attributes), targetClass.Name + "[]", targetClass.Name + "[]", ""));
            targetClass.Members.Add(addFLCMethods("DeepRowListCopy", "", PredifCode.DeepRowListCopy(targetClass.Name, attributes),"List<"+targetClass.Name+"[]>", "List<"+targetClass.Name+"[]>", "","","set","",""));
            // DownwardElimination gets a third parameter p of type Permutation, which is why the
            // ten-argument overload is used.
            targetClass.Members.Add(addFLCMethods("DownwardElimination", "", PredifCode.DownwardElimination(targetClass.Name), "", "List<" + targetClass.Name + "[]>", targetClass.Name + "[]", "Permutation","set","vec", "p"));
            targetClass.Members.Add(addFLCMethods("UpwardElimination", "", PredifCode.UpwardElimination(targetClass.Name), "LinearCombination<"+targetClass.Name+">", "List<" + targetClass.Name + "[]>", targetClass.Name + "[]", "","set","vec", ""));
        }

        /// <summary>
        /// Wraps ready-made source text as a public static method with parameters named a and b. An
        /// empty ret leaves the method void, and an empty parameter type omits that parameter.
        /// </summary>
        public static CodeMemberMethod addFLCMethods(string name, string comment, string code, string ret, string para1, string para2)
        {
            CodeMemberMethod returnMethod = new CodeMemberMethod();
            // The comment is attached even when the text is empty.
            returnMethod.Comments.Add(new CodeCommentStatement(comment));
            returnMethod.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            returnMethod.Name = name;
            if (ret != "")
            {
                returnMethod.ReturnType = new CodeTypeReference(ret);
            }
            if (para1 != "")
            {
                returnMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1), "a"));
            }
            if (para2 != "")
            {
                returnMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para2), "b"));
            }
            // A snippet statement is printed verbatim, so the body text must already be valid C#
            // for the method.
            returnMethod.Statements.Add(new CodeSnippetStatement(code));
            return returnMethod;
        }
        /// <summary>
        /// Same as the six-argument form, but with caller-chosen parameter names and an optional
        /// third parameter. Each empty type string drops its parameter.
        /// </summary>
        public static CodeMemberMethod addFLCMethods(string name, string comment, string code, string ret, string para1, string para2, string para3, string para1name, string para2name, string para3name)
        {
            CodeMemberMethod returnMethod = new CodeMemberMethod();
            returnMethod.Comments.Add(new CodeCommentStatement(comment));
            returnMethod.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            returnMethod.Name = name;
            if (ret != "")
            {
                returnMethod.ReturnType = new CodeTypeReference(ret);
            }
            if (para1 != "")
            {
                returnMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1), para1name));
            }
            if (para2 != "")
            {
                returnMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para2), para2name));
            }
            if (para3 != "")
            {
                returnMethod.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para3), para3name));
            }
            returnMethod.Statements.Add(new CodeSnippetStatement(code));
            return returnMethod;
        }

        /// <summary>
        /// The condition text is used as the name of a variable reference, so any boolean
        /// expression text prints unchanged inside the if.
        /// </summary>
        public static CodeConditionStatement addIF(CodeStatement[] st, string con)
        {
            CodeExpression expr3 = new CodeVariableReferenceExpression(con);
            CodeConditionStatement result = new CodeConditionStatement(expr3, st);
            return result;
        }

        public static CodeConditionStatement addIF(CodeStatement st, string be1a, string be1b, CodeBinaryOperatorType cbo)
        {
            // Both operands are raw text. For example, ("a.Length", "b.Length",
            // IdentityInequality) builds an if on a.Length != b.Length.
            CodeExpression cbo3 = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(be1a), cbo, new CodeVariableReferenceExpression(be1b));
            CodeExpression expr3 = cbo3;
            CodeConditionStatement result = new CodeConditionStatement(expr3, new CodeStatement[1] { st });
            return result;
        }
        /// <summary>
        /// Expression operands, so callers can combine field references, array indexers and
        /// constants in the test.
        /// </summary>
        public static CodeConditionStatement addIF(CodeStatement st, CodeExpression be1a, CodeExpression be1b, CodeBinaryOperatorType cbo)
        {
            CodeExpression cbo3 = new CodeBinaryOperatorExpression(be1a, cbo, be1b);
            CodeExpression expr3 = cbo3;
            CodeConditionStatement result = new CodeConditionStatement(expr3, new CodeStatement[1] { st });
            return result;
        }
        /// <summary>
        /// generates if condition: if((be1a cbo1 be1b) main (be2a cbo2 be2b))
        /// </summary>
        /// <param name="innerState2">true-case</param>
        public static CodeConditionStatement addIF(CodeStatement[] innerState2, string be1a, string be1b, string be2a, string be2b, CodeBinaryOperatorType cbo1, CodeBinaryOperatorType cbo2, CodeBinaryOperatorType main)
        {
            // Builds the nested condition from two comparisons joined by main, for example (x < y)
            // && (i == j), with only a true branch.
            CodeExpression cbo3 = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(be1a), cbo1, new CodeVariableReferenceExpression(be1b)), main, new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(be2a), cbo2, new CodeVariableReferenceExpression(be2b)));
            CodeConditionStatement ccs = new CodeConditionStatement(cbo3, innerState2);
            return ccs;
        }
        public static CodeConditionStatement addIF(CodeStatement[] innerState2, CodeExpression be1a, CodeExpression be1b, CodeExpression be2a, CodeExpression be2b, CodeBinaryOperatorType cbo1, CodeBinaryOperatorType cbo2, CodeBinaryOperatorType main)
        {
            CodeExpression cbo3 = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(be1a, cbo1, be1b), main, new CodeBinaryOperatorExpression(be2a, cbo2, be2b));
            CodeConditionStatement ccs = new CodeConditionStatement(cbo3, innerState2);
            return ccs;
        }


        /// <summary>
        /// Creates If-Else Statement.
        /// if(first cbo sec)
        /// </summary>
        public CodeConditionStatement addIfElse(CodeStatement innerState1, CodeStatement innerState2, CodeExpression first, CodeExpression sec, CodeBinaryOperatorType cbo)
        {
            // Wraps a single statement into each branch, so exactly one statement runs on either
            // side.
            CodeConditionStatement ccs;
            CodeExpression expr3 = new CodeBinaryOperatorExpression(first, cbo, sec);
            CodeStatement[] statements = { innerState1 };
            CodeStatement[] st2 = { innerState2 };
            ccs = new CodeConditionStatement(expr3, statements, st2);

            return ccs;
        }

        public static CodeConditionStatement addIfElse(CodeStatement[] truest, CodeStatement[] elsest, string first, string sec, CodeBinaryOperatorType cbo)
        {
            // Operands are raw text, and each branch takes an array of statements.
            CodeConditionStatement ret = new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(first), cbo, new CodeVariableReferenceExpression(sec)), truest, elsest);
            return ret;
        }

        public static CodeConditionStatement addIfElse(CodeStatement[] truest, CodeStatement[] elsest, CodeExpression first, CodeExpression sec, CodeBinaryOperatorType cbo)
        {
            // This overload lets ifZeroCut and the addition generator pass field references and
            // zero expressions directly.
            CodeConditionStatement ret = new CodeConditionStatement(new CodeBinaryOperatorExpression(first, cbo, sec), truest, elsest);
            return ret;
        }

        /// <summary>
        /// Builds for (int ite = 0; ite &lt; counter; ite = ite + 1) with counter as raw text, such
        /// as "a.Length". The body expression is wrapped as a single statement.
        /// </summary>
        public static CodeIterationStatement addForLoop(string counter, string ite, CodeExpression st) //++ to each element!!
        {

            //for (int i = 0; i < counter; i++)
            CodeStatement init = new CodeVariableDeclarationStatement(typeof(int), ite, new CodePrimitiveExpression(0));
            CodeExpression test = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.LessThan, new CodeVariableReferenceExpression(counter));
            CodeStatement incr = new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            CodeIterationStatement cis = new CodeIterationStatement(init, test, incr, new CodeExpressionStatement(st));
            return cis;
        }

        /// <summary>
        /// Same loop shape with counter as an expression. For example, a Length field reference
        /// makes the bound follow the array at run time.
        /// </summary>
        public static CodeIterationStatement addForLoop(CodeExpression counter, string ite, CodeStatement st) //++ to each element!!
        {
            CodeStatement init = new CodeVariableDeclarationStatement(typeof(int), ite, new CodePrimitiveExpression(0));
            CodeExpression test = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.LessThan, counter);
            CodeStatement incr = new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1)));
            CodeIterationStatement cis = new CodeIterationStatement(init, test, incr, st);
            return cis;
        }

        /// <summary>
        /// The step operator is chosen by op, but the test stays ite &lt; counter, so only an
        /// increasing step ends the loop.
        /// </summary>
        public static CodeIterationStatement addForLoop(string counter, string ite, CodeStatement st, CodeBinaryOperatorType op)
        {
            CodeStatement init = new CodeVariableDeclarationStatement(typeof(int), ite, new CodePrimitiveExpression(0));
            CodeExpression test = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.LessThan, new CodeVariableReferenceExpression(counter));
            CodeStatement incr = new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), op, new CodePrimitiveExpression(1)));
            CodeIterationStatement cis = new CodeIterationStatement(init, test, incr, st);
            return cis;
        }

        /// <summary>
        /// Expression-bound variant with a chosen step. Passing Add gives the usual count-up by
        /// one.
        /// </summary>
        public static CodeIterationStatement addForLoop(CodeExpression counter, string ite, CodeStatement st, CodeBinaryOperatorType op)
        {
            CodeStatement init = new CodeVariableDeclarationStatement(typeof(int), ite, new CodePrimitiveExpression(0));
            CodeExpression test = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.LessThan, counter);
            CodeStatement incr = new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), op, new CodePrimitiveExpression(1)));
            CodeIterationStatement cis = new CodeIterationStatement(init, test, incr, st);
            return cis;
        }

        /// <summary>
        /// Starts at start and runs while ite &gt;= counter. It is meant for descending loops: with
        /// start n, counter 0 and Subtract, the body runs for n, n-1, …, 0.
        /// </summary>
        public static CodeIterationStatement addForLoop(CodeExpression start, CodeExpression counter, string ite, CodeStatement st, CodeBinaryOperatorType op)
        {
            CodeStatement init = new CodeVariableDeclarationStatement(typeof(int), ite, start);
            CodeExpression test = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.GreaterThanOrEqual, counter);
            CodeStatement incr = new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), op, new CodePrimitiveExpression(1)));
            CodeIterationStatement cis = new CodeIterationStatement(init, test, incr, st);
            return cis;
        }
        /// <summary>
        /// Builds a count-up loop with several body statements, starting at the given integer and
        /// bounded by raw text.
        /// </summary>
        public static CodeIterationStatement addForLoopStatements(string counter, string i, int start, CodeStatement[] statements)
        {
            CodeIterationStatement cis = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), i, new CodePrimitiveExpression(start)),
                new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.LessThan, new CodeVariableReferenceExpression(counter)),
                new CodeAssignStatement(new CodeVariableReferenceExpression(i), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), statements);

            return cis;
        }
        /// <summary>
        /// Same as above with an expression bound.
        /// </summary>
        public static CodeIterationStatement addForLoopStatements(CodeExpression counter, string i, int start, CodeStatement[] statements)
        {
            CodeIterationStatement cis = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), i, new CodePrimitiveExpression(start)),
                new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.LessThan, counter),
                new CodeAssignStatement(new CodeVariableReferenceExpression(i), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), statements);

            return cis;
        }
        /// <summary>
        /// Same as above, with both the start and the bound given as expressions.
        /// </summary>
        public static CodeIterationStatement addForLoopStatements(CodeExpression counter, string i, CodeExpression start, CodeStatement[] statements)
        {
            CodeIterationStatement cis = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), i, start),
                new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.LessThan, counter),
                new CodeAssignStatement(new CodeVariableReferenceExpression(i), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), statements);

            return cis;
        }

        /// <summary>
        /// generates String snippet statements
        /// puts space after every \n
        /// </summary>
        public CodeSnippetStatement extractCode(string input)
        {
            // Indents user code by eleven spaces at its start and after every newline, so it lines
            // up inside the generated method body. For example, "a;\nb;" becomes "           a;\n
            // b;".
            String space = "           ";
            input = input.Insert(0, space);
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == '\n')
                {
                    // Inserting after the newline shifts the rest of the string. The i++ moves
                    // past the inserted text so the scan continues on the original characters.
                    input = input.Insert(i + 1, space);
                    i++;
                }
            }
            return new CodeSnippetStatement(input);
        }

        /// <summary>
        /// //generates e.g. arguments for generated constructor
        /// </summary>
        public static CodeVariableDeclarationStatement genDeclareInitExpression(Type t, string varName, string init)
        {
            // init is raw text, so passing "\"\"" emits a declaration initialised to the empty
            // string literal.
            CodeVariableDeclarationStatement constFields = new CodeVariableDeclarationStatement(t, varName, new CodeVariableReferenceExpression(init));
            return constFields;
        }

        /// <summary>
        /// Prints the whole compile unit as C# into outputFileName, replacing any existing file.
        /// Run it after generateSR, since only members already added to targetClass are written.
        /// </summary>
        public void GenerateCSharpCode()
        {
            CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");
            CodeGeneratorOptions options = new CodeGeneratorOptions();
            // "C" bracing places every opening brace on its own line in the generated source.
            options.BracingStyle = "C";
            using (StreamWriter sourceWriter = new StreamWriter(outputFileName))
            {
                provider.GenerateCodeFromCompileUnit(targetUnit, sourceWriter, options);
            }             
        }
    }
    
}
