/*
 * Builds the C# source of one serializable class through CodeDOM. The constructor creates a
 * compile unit holding namespace Analysis_Part, its imports, and a public class derived from the
 * given base type or from Parser. generateSR then adds fields mem0..memN, constructors, operators,
 * ToString, array helpers and optional methods. GenerateCSharpCode writes the unit to
 * <classname>.cs. Calls must run in that order, because the generators read the basetypes list
 * filled during generateSR. Much of the generated code is raw C# text in variable references or
 * snippets, copied out as written, and reflection over non-public fields decides how many string
 * slots each member takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Generator_2._0
{
    /// <summary>
    /// Holds one class under construction. Its methods either add members straight into targetClass
    /// or return CodeDOM pieces that generateSR then adds.
    /// </summary>
    class Generator
    {
        //attributes
        protected CodeCompileUnit targetUnit;
        /// <summary>
        /// The declaration being filled. The constructor has already linked it into samples and
        /// targetUnit, so members added later reach the output without further linking.
        /// </summary>
        protected CodeTypeDeclaration targetClass;
        /// <summary>
        /// Output namespace Analysis_Part, which carries the imports and the generated class.
        /// </summary>
        protected CodeNamespace samples;
        /// <summary>
        /// File name is classname plus .cs. The path is relative, so the file lands in the
        /// process's current directory when GenerateCSharpCode runs.
        /// </summary>
        protected string outputFileName;
        /// <summary>
        /// Kept next to targetClass.Name and holds the same text; the multiplication generator and
        /// getGauss use it for the class name.
        /// </summary>
        protected string classname;
        /// <summary>
        /// Reflection types of the fields, in attribute order, set by generateAttributes. Index i
        /// matches attribute i only when every type resolved, which generateSR checks before any
        /// generator reads basetypes[i].
        /// </summary>
        protected List<Type> basetypes;

        //structure methods
        public Generator(string classname, string t)
        {
            this.classname = classname;
            // Example: classname "Vec" gives output file Vec.cs in the current directory.
            outputFileName = classname + ".cs";
            targetUnit = new CodeCompileUnit();
            // Generated code sits in the same namespace that getType prefixes when it searches
            // Analysis_Part.exe, so names such as Complex or FiniteLattice are written without
            // qualification in the output.
            samples = new CodeNamespace("Analysis_Part");
            samples.Imports.Add(new CodeNamespaceImport("System"));
            samples.Imports.Add(new CodeNamespaceImport("System.Collections.Generic"));
            samples.Imports.Add(new CodeNamespaceImport("System.Linq"));
            samples.Imports.Add(new CodeNamespaceImport("System.Text"));
            // The System import lets short names taken from Type.Name, such as Double in the
            // equals and ifZeroCut helpers, resolve in the output. Collections.Generic covers the
            // List<...> type texts used for parameters.
            samples.Imports.Add(new CodeNamespaceImport("Microsoft.VisualBasic"));

            targetClass = new CodeTypeDeclaration(classname);
            // Marks the output class [Serializable]. The attribute is given by name as a string,
            // so nothing resolves it here.
            CodeAttributeDeclaration att = new CodeAttributeDeclaration("System.Serializable");
            targetClass.CustomAttributes.Add(att);
            // An empty t selects Parser as the base class. Any other string is used verbatim as
            // the base type name without being resolved, e.g. t = "Ring" gives class Vec : Ring.
            if (t != "") targetClass.BaseTypes.Add(new CodeTypeReference(t));
            else targetClass.BaseTypes.Add(new CodeTypeReference("Parser"));
            targetClass.IsClass = true;
            // Together with IsClass this yields a public class rather than a struct or interface.
            targetClass.TypeAttributes = TypeAttributes.Public;
            // The class goes into the namespace and the namespace into the unit once, here;
            // everything added to targetClass afterwards is reached through these references.
            samples.Types.Add(targetClass);
            targetUnit.Namespaces.Add(samples);
        }
        //extracts the additional information of SRs loaded from saved files (Modulo, lattices, BDDs)
        public Dictionary<int, string> finiteSRInfo(List<string> attributes)
        {
            // Maps attribute index to extra data for finite structures and rewrites the entry in
            // place to its plain type name, so the caller's list is changed. Modulo keeps its
            // parameter after the dash: "Modulo-7" becomes "Modulo" with 7 stored. FiniteLattice
            // and LatticeBasedOnBDD keep a saved name before it: "L1-FiniteLattice" becomes
            // "FiniteLattice" with L1 stored. Entries without a dash are left alone and get no
            // key.
            Dictionary<int, string> finite_SR = new Dictionary<int, string>();
            for (int i = 0; i < attributes.Count; i++)
            {
                if (attributes[i].Contains("-"))
                {
                    // A string containing '-' always splits into at least two parts. The catch
                    // swallows the duplicate-key exception that Dictionary.Add throws if more than
                    // one test matches the same entry; by then the later test has already
                    // rewritten the entry.
                    try
                    {
                        // Only the first two dash-separated parts are read; text after a second
                        // dash is ignored.
                        string[] split = attributes[i].Split('-');
                        if (split[0] == "Modulo")
                        {
                            attributes[i] = split[0];
                            finite_SR.Add(i, split[1]);
                        }
                        if (split[1] == "FiniteLattice")
                        {
                            attributes[i] = split[1];
                            finite_SR.Add(i, split[0]);
                        }
                        if (split[1] == "LatticeBasedOnBDD")
                        {
                            attributes[i] = split[1];
                            finite_SR.Add(i, split[0]);
                        }
                    }
                    catch (Exception) { }
                }
            }
            return finite_SR;
        }
        /// <summary>
        /// Fills targetClass from the specification. attributes lists member type names and is
        /// changed in place. methodcode maps operation keys either to user C# text or to a mode
        /// word such as Componentwise. optional maps extra method names to bodies, and info gives
        /// each of them a parameter list at index 0 and a return type at index 1. Returns false,
        /// keeping members already added, when a type did not resolve. methodcode must contain
        /// Constructor(string), because the indexer near the end throws otherwise.
        /// </summary>
        public bool generateSR(List<string> attributes, Dictionary<string, string> methodcode, Dictionary<string, string> optional, Dictionary<string,List<string>>info)
        {
            // Runs before generateAttributes so that the switch there sees plain names such as
            // Modulo instead of "Modulo-7". The dictionary it returns is passed to every
            // componentwise generator, which uses it to emit setup statements.
            Dictionary<int, string> finite_SR = finiteSRInfo(attributes);
            generateAttributes(attributes);
            // generateAttributes skips a member whose type did not resolve. A shorter basetypes
            // list would misalign attribute i with basetypes[i] in every later lookup, so
            // generation stops here.
            if (basetypes.Count != attributes.Count) return false;

            //constructor
            CodeConstructor cons = new CodeConstructor();
            // A public parameterless constructor is always emitted. The componentwise + and -
            // bodies create their result with new Class() and assign the fields afterwards.
            cons.Attributes = MemberAttributes.Public;
            targetClass.Members.Add(cons);

            //necessary operations
            foreach (var key in methodcode)
            {
                // Each key selects one member kind, and keys not listed produce nothing. The order
                // of members in the output follows the dictionary's enumeration order.
                switch (key.Key)
                {
                    case "LinearCombi": //linear combination
                        // A value may contain both Gauss and Largest; then the elimination helpers
                        // and GeneratorLMonoid's method are both added. A value containing neither
                        // goes through extractMethodsStatements instead.
                        if (key.Value.Contains("Gauss")) getGauss(attributes, targetClass);
                        if (key.Value.Contains("Largest")) targetClass.Members.Add(GeneratorLMonoid.getLargestSolution(attributes, targetClass));
                        else if (!key.Value.Contains("Gauss"))
                        {
                            // In Componentwise-Member mode extractMethodsStatements has no
                            // LinearCombination branch and returns null, so addNecessaryOperators
                            // shows its missing-specification message. Any other value becomes an
                            // indented snippet body.
                            CodeStatement[] state = extractMethodsStatements(key.Value, "LinearCombination", attributes, finite_SR);
                            // The return type is the text LinearCombination<Class>, not a resolved
                            // type. The parameters set and vec come from addNecessaryOperators'
                            // LinearCombination case.
                            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "find linearcombination", "LinearCombination", "LinearCombination<" + targetClass.Name + ">", state));
                        } break;

                    case "Constructor(Module)": //constructor module
                        // Componentwise gives a copy constructor that duplicates every field of x.
                        // Any other value is user C# text for a constructor taking one x of this
                        // class.
                        if (key.Value.Contains("Componentwise")) targetClass.Members.Add(addConstructorNewClass(attributes, targetClass.Name));
                        else targetClass.Members.Add(addConstructor(targetClass.Name, key.Key, extractCode(key.Value), attributes)); break;

                    case "Constructor(attributes)"://constructor with attributes
                        // Componentwise gives a constructor that copies one argument per field.
                        // Otherwise addConstructor declares the same parameters a0..aN, assigns
                        // them, and then runs the user text.
                        if (key.Value.Contains("Componentwise")) targetClass.Members.Add(addConstructorByAttri(attributes));
                        else targetClass.Members.Add(addConstructor(targetClass.Name, key.Key, extractCode(key.Value), attributes)); break;

                    case "Constructor(string)":
                        // Componentwise emits a constructor that parses every field from one
                        // string, and it also causes allowedStrings to be added at the end of
                        // generateSR. Otherwise the user text gets a single string parameter str.
                        if (key.Value.Contains("Componentwise")) targetClass.Members.Add(generateStringConstructor(attributes, finite_SR));
                        else targetClass.Members.Add(addConstructor(targetClass.Name, key.Key, extractCode(key.Value), attributes)); break;

                    case "Zero"://zero
                        // Zero and One are assembled from each member's own zero/one value and
                        // returned through new Class(x0, x1, ...). That relies on a constructor
                        // taking one argument per field, which the Constructor(attributes) entry
                        // provides.
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the Zero Element:", "Zero", targetClass.Name, getMethod(attributes, "Zero()", finite_SR))); break;

                    case "One":
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "Yields the One Element:", "One", targetClass.Name, getMethod(attributes, "One()", finite_SR))); break;

                    case "Addition":
                        // Addition, Subtraction, Multiplication, Division and == share one path.
                        // extractMethodsStatements turns the value into a body, and
                        // addNecessaryOperators wraps it as a static method taking a and b, whose
                        // name carries the operator symbol.
                        CodeStatement[] add = extractMethodsStatements(key.Value, "+", attributes, finite_SR); targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : +", "operator +", targetClass.Name, add)); break;
                    case "Multiplication":
                        CodeStatement[] mul = extractMethodsStatements(key.Value, "*", attributes, finite_SR); targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : *", "operator *", targetClass.Name, mul)); break;
                    case "Subtraction":
                        CodeStatement[] minus = extractMethodsStatements(key.Value, "-", attributes, finite_SR); targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : -", "operator -", targetClass.Name, minus)); break;
                    case "Division":
                        CodeStatement[] div = extractMethodsStatements(key.Value, "/", attributes, finite_SR); targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : /", "operator /", targetClass.Name, div)); break;
                    case "==":
                        // Equality returns System.Boolean. != is never taken from methodcode; it
                        // is derived from == after the loop.
                        CodeStatement[] eq = extractMethodsStatements(key.Value, "==", attributes, finite_SR); targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : ==", "operator ==", "System.Boolean", eq));
                        break;
                    case ">":
                        // Only > comes from the specification. <, <= and >= are fixed one-line
                        // bodies built from > and ==: a < b as (b > a) and not equal, a <= b as (b
                        // > a) or equal, a >= b as (a > b) or equal.
                        CodeStatement[] grt = extractMethodsStatements(key.Value, ">", attributes, finite_SR);
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : >", "operator >", "System.Boolean", grt));
                        CodeStatement[] notransact = new CodeStatement[1];
                        notransact[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return ((b>a) && !(a==b))"));
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : <", "operator <", "System.Boolean", notransact));
                        // Reusing the array is harmless. addNecessaryOperators copies the element
                        // into the method's own statement collection, and the slot is then pointed
                        // at a new statement object, so the earlier operator keeps its body.
                        notransact[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return ((b>a) || (a==b))"));
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : <=", "operator <=", "System.Boolean", notransact));
                        notransact[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return ((a>b) || (a==b))"));
                        targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : >=", "operator >=", "System.Boolean", notransact));
                        break;
                }
            }

            //inequality is always generated
            CodeStatement[] notransact2 = new CodeStatement[1];
            // Every class gets != as the negation of ==, so the output depends on an == operator
            // being present.
            notransact2[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("return !(a==b)"));
            targetClass.Members.Add(addNecessaryOperators(targetClass.Name, "necessary operator : !=", "operator !=", "System.Boolean", notransact2));

            //prints out class
            targetClass.Members.Add(getToString(attributes));

            //necessary methods
            List<string> distinct = new List<string>();
            // Collects each distinct array type name, e.g. Double[] from Type.Name. The helpers
            // are then added once per element type, however many fields share it.
            for (int s = 0; s < basetypes.Count(); s++)
            {
                if (basetypes[s].IsArray) //arrays must be handled particularly
                    if (!distinct.Contains(basetypes[s].Name) ) distinct.Add(basetypes[s].Name);

            }
            for (int k = 0; k < distinct.Count();k++ )
            {
                // Dropping the last two characters gives the element name, e.g. Double[] to
                // Double, which ifZeroCut compares with Double, Int32 and UInt32 to choose a
                // literal zero. minus is added only with Subtraction. ifZeroCut and equals are
                // always added because constructors, arithmetic and == call them.
                if (methodcode.Keys.Contains("Subtraction")) targetClass.Members.Add(minus(distinct[k].Substring(0, distinct[k].Length - 2)));
                targetClass.Members.Add(ifZeroCut(distinct[k].Substring(0, distinct[k].Length - 2)));
                targetClass.Members.Add(equals(distinct[k]));
            }

            //optional methods
            foreach (var op in optional)
            {
                // info needs an entry for every optional key, or the indexer throws
                // KeyNotFoundException before the method is built.
                targetClass.Members.Add(getOptionalMethod(op.Key,op.Value,info[op.Key][0],info[op.Key][1]));
            }

            //string constructor must generate the allowedStrings method
            if (methodcode["Constructor(string)"].Contains("Componentwise")) targetClass.Members.Add(addAllowedString(attributes, finite_SR));
          

            // Message boxes raised while building members do not change this result; only the
            // basetypes count check returns false.
            return true;
        }

        //generates attributes of the SR
        protected void generateAttributes(List<string> member)
        {
            // basetypes is rebuilt on each call, so it always describes the latest attribute list.
            basetypes = new List<Type>();
            for (int i = 0; i < member.Count(); i++)
            {
                CodeMemberField temp = new CodeMemberField();
                temp.Attributes = MemberAttributes.Private;
                // Fields are named mem0, mem1, ... by position. Every generated body refers to
                // these names, so the attribute order fixes the field layout.
                temp.Name = "mem" + i;
                //set variable type  
                string basetype = member[i];

                Type t;
                // The five short C# names are mapped by hand and rewritten in the caller's list to
                // System names, which later generators compare against; e.g. "double[]" becomes
                // "System.Double[]". Any other name, "uint[]" included, goes to getType and stays
                // as given.
                switch (basetype)
                {
                    case "int": t = typeof(int); member[i] = "System.Int32"; break;
                    case "uint": t = typeof(uint); member[i] = "System.UInt32"; break;
                    case "double": t = typeof(double); member[i] = "System.Double"; break;
                    case "double[]": t = typeof(double[]); member[i] = "System.Double[]"; break;
                    case "int[]": t = typeof(int[]); member[i] = "System.Int32[]"; break;
                    default: t = getType(basetype); break;
                }
                // CodeTypeReference throws on a null Type, so a name that getType could not
                // resolve ends up in the catch. No field is added and basetypes stays one shorter,
                // which generateSR detects.
                try
                {
                    temp.Type = new CodeTypeReference(t);
                    targetClass.Members.Add(temp);
                    basetypes.Add(t);
                }
                catch
                {
                    MessageBox.Show("Basetype: " + basetype + " is wrong! It was deleted!");
                }
            }
        }

        //searches for the type within all loaded assembleis and for some types such as ploynomials looks into the exe-Address first
        public static Type getType(string attr)
        {
            // Lookup order: Type.GetType, which finds mscorlib types, this assembly's types and
            // assembly-qualified names; then every assembly loaded in the AppDomain; then
            // Analysis_Part.exe read from disk. The result can still be null when none of them
            // knows the name.
            Type t = Type.GetType(attr);
            if (t != null)
            {
                return t;
            }
            else
            {
                //searches every .dll loaded in AppDomain for the type
                AppDomain domain = AppDomain.CurrentDomain;
                // Assembly.GetType matches namespace-qualified names only, so a bare name such as
                // Complex passes this loop and reaches the file-based lookup.
                foreach (var assembly in domain.GetAssemblies())
                {
                    t = assembly.GetType(attr);
                    if (t != null) return t;
                }

                //Gets Analysis exe-path
                string path = Directory.GetParent(Directory.GetParent(Directory.GetParent(Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\Analysis_Part\\Analysis_Part\\";

                //loads Analysis_Part.exe from the work folder for types which are not loaded in appdomain
                byte[] assemblyBytes = File.ReadAllBytes(path+"bin\\Debug\\Analysis_Part.exe");
                // The folder is three parent levels above the current directory, then
                // Analysis_Part\Analysis_Part\bin\Debug. The executable is loaded from bytes on
                // every call that gets this far, so each such call loads another copy of the
                // assembly.
                var loadedAssembly = System.Reflection.Assembly.Load(assemblyBytes);

                //polynomials are generic types so <> must added with its basetype for load
                if (attr.Contains("Polynom"))
                {
                    // Polynom is generic, so the open type Polynom`1 is closed over the argument
                    // inside the angle brackets. For "Polynom<Complex>" the split leaves
                    // "Complex>"; the last character is dropped and Analysis_Part.Complex is used.
                    // "Polynom<double>" uses System.Double. The argument is looked up only in the
                    // freshly loaded assembly.
                    Type p = loadedAssembly.GetType("Analysis_Part.Polynom`1");
                    string[] s = attr.Split('<');
                    if (s[1].Substring(0, s[1].Length - 1) != "double")
                    {
                        string s2 = "Analysis_Part." + s[1].Substring(0, s[1].Length - 1);
                        Type[] parameters = { loadedAssembly.GetType(s2) };
                        t = p.MakeGenericType(parameters);
                    }
                    else t = p.MakeGenericType(new[] { typeof(double) });
                }
                else if (t == null)
                    t = loadedAssembly.GetType("Analysis_Part." + attr);
                // Other names are prefixed with Analysis_Part., so callers pass them without a
                // namespace. t is null on that path, because the earlier searches return as soon
                // as they succeed.
                return t;
            }
        }

        //writes different constructors
        public CodeConstructor addConstructor(string targetClass, string c, CodeStatement st, List<string> attributes)
        {
            // Builds one of three constructor shapes from c and appends the user text st as the
            // last body statement. Constructor(Module) takes x of this class.
            // Constructor(attributes) takes a0..aN typed by the attribute names and assigns them
            // to the mem fields first. Constructor(string) takes str. Any other c gives a
            // parameterless constructor containing only st.
            CodeConstructor constructor = new CodeConstructor(); //constructor
            constructor.Attributes = MemberAttributes.Public;
            if (c == "Constructor(Module)") constructor.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "x"));
            if (c == "Constructor(attributes)")
            {
                for (int i = 0; i < attributes.Count(); i++)
                {
                    constructor.Parameters.Add(new CodeParameterDeclarationExpression(attributes[i], "a" + i));
                    // The raw text this.mem<i> inside a variable reference prints exactly as
                    // written, so the field is assigned although no CodeDOM field reference exists
                    // here.
                    CodeAssignStatement cas = new CodeAssignStatement(new CodeVariableReferenceExpression("this.mem" + i), new CodeVariableReferenceExpression("a" + i));
                    constructor.Statements.Add(cas);
                    if (basetypes[i].IsArray)
                    {
                        // Array fields are trimmed by ifZeroCut right after assignment, so
                        // trailing zeros in the argument are gone before the user text runs.
                        constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= ifZeroCut(this.mem" + i + ")"));
                    }
                }
            }

            if (c == "Constructor(string)")
                constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "str"));
            constructor.Statements.Add(st);
            return constructor;
        }
        public static CodeConstructor addConstructorNewClass(List<string> attributes, string targetClass)
        {
            // Copy constructor: each field of x is copied according to its System name text. Int32
            // and Double fields are assigned directly. Other objects go through their own copy
            // constructor new T(x.mem<i>). Arrays get a new array filled element by element, with
            // object elements copied through new T(...) again, then trimmed with ifZeroCut, so the
            // copy shares no array with x.
            CodeConstructor constructor = new CodeConstructor(); //constructor
            constructor.Attributes = MemberAttributes.Public;
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "x"));
            for (int i = 0; i < attributes.Count; i++)
            {
                //set an other variable equal x.mem[i]
                CodeVariableReferenceExpression cvre;
                if (attributes[i] == "System.Int32" || attributes[i] == "System.Double") //primitives
                {
                    cvre = new CodeVariableReferenceExpression("this.mem" + i + "= x.mem" + i);
                    constructor.Statements.Add(cvre);
                }
                // Classification works on substrings: a name containing Int, Double or [ is kept
                // out of the object branch, so no System name from generateAttributes reaches two
                // branches at once.
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double") && !attributes[i].Contains("[")) //objects
                {
                    cvre = new CodeVariableReferenceExpression("this.mem" + i + "= new " + attributes[i] + "( x.mem" + i + ")");
                    constructor.Statements.Add(cvre);
                }
                if (attributes[i] == "System.Double[]" || attributes[i] == "System.Int32[]") //int or double arrays
                {
                    string s = "int";
                    if (attributes[i] == "System.Double[]") s = "double";
                    // The element keyword is int or double text, giving e.g. this.mem1= new
                    // double[x.mem1.Length]. The loop that follows copies each slot.
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= new " + s + "[x.mem" + i + ".Length]"));
                    cvre = new CodeVariableReferenceExpression("this.mem" + i + "[i] = x.mem" + i + "[i]");
                    constructor.Statements.Add(addForLoop("x.mem" + i + ".Length", "i", cvre));
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= ifZeroCut(this.mem" + i + ")"));
                }
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double") && attributes[i].Contains("[")) //object arrays
                {
                    // Dropping the last two characters turns an array name into its element name,
                    // e.g. Complex[] into Complex, for both the array creation and the per-element
                    // copy constructor.
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= new " + attributes[i].Substring(0, attributes[i].Length - 2) + "[x.mem" + i + ".Length]"));
                    cvre = new CodeVariableReferenceExpression("this.mem" + i + "[i] = new " + attributes[i].Substring(0, attributes[i].Length - 2) + "(x.mem" + i + "[i])");
                    constructor.Statements.Add(addForLoop("x.mem" + i + ".Length", "i", cvre));
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= ifZeroCut(this.mem" + i + ")"));
                }
            }
            return constructor;
        }
        public static CodeConstructor addConstructorByAttri(List<string> attributes)
        {
            // Public constructor with one parameter per attribute, a0..aN, typed by the attribute
            // names. Like the copy constructor, it assigns primitives, clones objects through new
            // T(a<i>), and fills fresh arrays element by element, so the new object keeps no
            // reference to an argument array.
            CodeConstructor constructor = new CodeConstructor(); //constructor
            constructor.Attributes = MemberAttributes.Public;
            for (int i = 0; i < attributes.Count; i++)
            {
                constructor.Parameters.Add(new CodeParameterDeclarationExpression(attributes[i], "a" + i));
                CodeVariableReferenceExpression cvre;
                if (attributes[i] == "System.Int32" || attributes[i] == "System.Double") //primitives
                {
                    cvre = new CodeVariableReferenceExpression("this.mem" + i + "= a" + i);
                    constructor.Statements.Add(cvre);
                }
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double") && !attributes[i].Contains("[")) //objects
                {
                    cvre = new CodeVariableReferenceExpression("this.mem" + i + "= new " + attributes[i] + "( a" + i + ")");
                    constructor.Statements.Add(cvre);
                }
                if (attributes[i] == "System.Double[]" || attributes[i] == "System.Int32[]") //int or double arrays
                {
                    string s = "int";
                    if (attributes[i] == "System.Double[]") s = "double";
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= new " + s + "[a" + i + ".Length]"));
                    cvre = new CodeVariableReferenceExpression("this.mem" + i + "[i] =  a" + i + "[i]");
                    // The overload with a step operator is given Add, so this loop also counts i
                    // up by one.
                    constructor.Statements.Add(addForLoop("a" + i + ".Length", "i", new CodeExpressionStatement(cvre), CodeBinaryOperatorType.Add));
                }
                if (!attributes[i].Contains("Int") && !attributes[i].Contains("Double") && attributes[i].Contains("[")) //object arrays
                {
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i + "= new " + attributes[i].Substring(0, attributes[i].Length - 2) + "[a" + i + ".Length]"));
                    cvre = new CodeVariableReferenceExpression("this.mem" + i + "[i]= new " + attributes[i].Substring(0, attributes[i].Length - 2) + "( a" + i + "[i])");
                    constructor.Statements.Add(addForLoop("a" + i + ".Length", "i", cvre));
                }
                // Every array field, primitive or object, is trimmed after being filled. The check
                // runs last so it sees the finished array.
                if (attributes[i].Contains("["))
                    constructor.Statements.Add(new CodeVariableReferenceExpression("this.mem" + i.ToString() + "= ifZeroCut(this.mem" + i.ToString() + ")"));  // attribute needs a cut off zeros
               
            }
            return constructor;
        }
        public CodeConstructor generateStringConstructor(List<string> member, Dictionary<int, string> finite_SR)
        {
            // Emits a constructor that rebuilds every field from one string str. Member types are
            // flattened into leaf types, and the positions of array and FiniteLattice leaves go
            // into an int[] info passed to a runtime getSplit call along with the leaf count. The
            // resulting split array is then read left to right, each member taking as many slots
            // as it has leaves. As a side effect, createInputInfo adds the static inputSchema
            // method.
            CodeConstructor constructor = new CodeConstructor(); //constructor
            constructor.Attributes = MemberAttributes.Public;
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "str"));

            //resolves all attributes into their basetypes
            Type[] obj = new Type[member.Count()];
            for (int i = 0; i < member.Count(); i++)
            {
                obj[i] = getType(member[i]);
            }
            // This local list shadows the field basetypes and holds flattened leaves, not one
            // entry per member.
            List<Type> basetypes = new List<Type>();
            // Leaves come from a depth-first walk over non-public instance fields. Members [Int32,
            // P], where P holds a Double and a Double[], give leaves Int32, Double, Double[].
            getBaseTypeOrder(obj, 0, ref basetypes);
            createInputInfo(basetypes, finite_SR);
            //generate info String which consists of: array information, posistive/non positive
            List<int> arrayinfo = new List<int>();
            // info lists the leaf indexes whose text needs special splitting: array leaves and
            // FiniteLattice. For leaves Int32, Double, Double[] it holds only 2.
            for (int i = 0; i < basetypes.Count(); i++)
            {
                if (basetypes[i].IsArray) arrayinfo.Add(i);
                if (basetypes[i].Name == "FiniteLattice") arrayinfo.Add(i);
            }

            CodeVariableReferenceExpression info = new CodeVariableReferenceExpression("info");
            // The array is emitted as a sized creation followed by one assignment per entry, e.g.
            // int[] info = new int[1]; info[0] = 2;.
            CodeArrayCreateExpression createIntArray = new CodeArrayCreateExpression(typeof(int), arrayinfo.Count());
            CodeVariableDeclarationStatement arrayDeclaration = new CodeVariableDeclarationStatement(typeof(int[]), "info", createIntArray);
            constructor.Statements.Add(arrayDeclaration);
            for (int i = 0; i < arrayinfo.Count(); i++)
            {
                CodeAssignStatement cas = new CodeAssignStatement(new CodeArrayIndexerExpression(info, new CodePrimitiveExpression(i)), new CodePrimitiveExpression(arrayinfo[i]));
                constructor.Statements.Add(cas);
            }

            //run split method
            constructor.Statements.Add(new CodeVariableDeclarationStatement(typeof(string[]), "split",
                new CodeMethodInvokeExpression(null, "getSplit", Constants.str, new CodeVariableReferenceExpression("info"), new CodePrimitiveExpression(basetypes.Count))));

            //run through all basetypes

            int start = 0;
            // start is the first split slot the current member reads. It advances by field after
            // each member, so members must be handled in attribute order.
            for (int i = 0; i < member.Count(); i++)
            {
                //adds SR, which has been load from saved file
                if (finite_SR.Keys.Contains(i))
                {
                    // Members loaded from saved files need global state before their object is
                    // built. Modulo's modulus is assigned, or a saved lattice or BDD is loaded by
                    // name, as a raw statement emitted ahead of the member's assignment.
                    string tmp = "";
                    if (member[i] == "Modulo") tmp = "Modulo.modulo =" + finite_SR[i];
                    if (member[i] == "FiniteLattice") tmp = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    if (member[i] == "LatticeBasedOnBDD") tmp = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i] + "\")";
                    CodeExpressionStatement cs = new CodeExpressionStatement(new CodeVariableReferenceExpression(tmp));
                    constructor.Statements.Add(cs);
                }
                //count the number of fields
                int field = 0;
                // System names resolve directly; other names fall back to getType, which may load
                // Analysis_Part.exe.
                Type t = Type.GetType(member[i]);
                if (t == null)
                    t = getType(member[i]); //this will generate the right type of the member

                // field becomes the number of split slots this member uses. Here field is still 0,
                // so the += just stores getNumberofFields' leaf count for a composite type.
                // Complex, FiniteLattice and types without non-public instance fields take one
                // slot.
                FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                if (fields.Count() > 0 && basetypes[i].Name != "Complex" && basetypes[i].Name != "FiniteLattice")
                {
                    field += getNumberofFields(fields, field);
                }
                else field++;
                // For composite members this gives new
                // T(split[start]+','+...+split[start+field-1]), rejoining the slots into the text
                // the member's own string constructor reads. Int, uint, double, Complex and array
                // members get an empty expression that is replaced below.
                CodeExpression createSR = cunstructConcatenation(member[i], t, start, field, true);
                //basetypes needs a Cast
                if (t == typeof(uint)) createSR = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToUInt32", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)));
                if (t == typeof(int)) createSR = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToInt32", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)));
                if (t == typeof(double)) createSR = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToDouble", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)));
                // Complex is built from its single slot through its string constructor.
                if (member[i] == "Complex") createSR = new CodeObjectCreateExpression(new CodeTypeReference(member[i]), new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)));
                
                //write code to constructor
                CodeStatement assign = new CodeAssignStatement(new CodeVariableReferenceExpression("mem" + i), createSR);

                // Arrays and FiniteLattice replace the plain assignment. Their slot text has its
                // first and last character stripped before it is parsed.
                if (member[i].Contains("[") || member[i].Contains("FiniteLattice"))
                {
                    if (!member[i].Contains("Double") && !member[i].Contains("Int") && !member[i].Contains("UInt"))
                    {
                        string b = member[i].Substring(0, member[i].Length - 2);

                        //complex SRs like Modulo
                        if (member[i] == "FiniteLattice")
                        {
                            b = "FiniteLattice";
                            // The lattice text is read from split at the member position i and
                            // passed, without its first and last character, to FiniteLattice's
                            // string constructor.
                            assign = new CodeExpressionStatement(new CodeVariableReferenceExpression("mem" + i + "= new FiniteLattice(split[" + i + "].Substring(1,split[" + i + "].Length-2))"));//creates new object
                        }
                        else
                        {
                            // Object arrays: values<i> collects the element strings that
                            // getArraySplit extracts from the slot's inner text. Each group of
                            // number consecutive strings is joined with ',' and passed to one
                            // element's string constructor, number being the element type's leaf
                            // count.
                            CodeVariableDeclarationStatement cb = new CodeVariableDeclarationStatement("List<string>", "values" + i, new CodeObjectCreateExpression("List<string>", new CodeExpression[] { }));
                            constructor.Statements.Add(cb);
                            //splits new string and creates object of that type
                            CodeBinaryOperatorExpression cb1 = new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)), "Length"), CodeBinaryOperatorType.Subtract, new CodePrimitiveExpression(2));
                            CodeMethodInvokeExpression cmi = new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)), "Substring", Constants.one, cb1);
                            constructor.Statements.Add(new CodeMethodInvokeExpression(null, "getArraySplit", cmi, new CodeVariableReferenceExpression("ref values" + i)));
                            //generates count of array
                            string w = "values" + i + "[i]";
                            int number = getNumberofFields(getType(member[i].Substring(0, member[i].Length - 2)).GetFields(BindingFlags.Instance | BindingFlags.NonPublic), 0);
                            for (int s = 1; s < number; s++)
                            {
                                w += "+','+values" + i + "[i+" + s + "]";
                            }
                            CodeFieldReferenceExpression cf = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Count");
                            CodeBinaryOperatorExpression cb2 = new CodeBinaryOperatorExpression(cf, CodeBinaryOperatorType.Divide, new CodePrimitiveExpression(number));
                            // Array length is values.Count / number in integer division. With a
                            // two-leaf element type and six strings, the array gets 3 elements.
                            constructor.Statements.Add(new CodeAssignStatement(new CodeVariableReferenceExpression("mem" + i), new CodeArrayCreateExpression(member[i].Substring(0, member[i].Length - 2), cb2)));//initializes array

                            CodeObjectCreateExpression cc = new CodeObjectCreateExpression(new CodeTypeReference(member[i].Substring(0, member[i].Length - 2)), new CodeVariableReferenceExpression(w));
                            // The loop body adds number-1 to i and the loop adds one more, so with
                            // number 2 the loop visits i = 0, 2, 4 while index<i> fills slots 0,
                            // 1, 2.
                            CodeAssignStatement cc2 = new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(number - 1)));
                            CodeAssignStatement cc1 = new CodeAssignStatement(new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("mem" + i), new CodeVariableReferenceExpression("index" + i)), cc);
                            CodeStatement[] array_stats = { cc1, cc2, new CodeAssignStatement(new CodeVariableReferenceExpression("index" + i), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("index" + i), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))) };
                            constructor.Statements.Add(new CodeVariableDeclarationStatement(new CodeTypeReference("System.Int32"), "index" + i, new CodePrimitiveExpression(0)));
                            assign = addForLoopStatements(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Count"), "i", new CodePrimitiveExpression(0), array_stats);
                        }//end complex SR
                    }
                    else //primitives
                    {
                        // Primitive arrays: the slot text without its first and last character is
                        // split on commas, and each piece is converted into an array sized to the
                        // piece count. A slot "[1,2,3]" gives pieces 1, 2, 3 and a three-element
                        // int array.
                        CodeFieldReferenceExpression cf = new CodeFieldReferenceExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)), "Length");
                        CodeVariableDeclarationStatement cb = new CodeVariableDeclarationStatement(typeof(string), "split_array" + i, new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)), "Substring", new CodePrimitiveExpression(1), new CodeBinaryOperatorExpression(cf, CodeBinaryOperatorType.Subtract, new CodePrimitiveExpression(2))));
                        constructor.Statements.Add(cb);
                        CodeVariableDeclarationStatement cvds = new CodeVariableDeclarationStatement(typeof(string[]), "values" + i, new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("split_array" + i), "Split", new CodePrimitiveExpression(',')));
                        constructor.Statements.Add(cvds);
                        CodeVariableReferenceExpression cvre = new CodeVariableReferenceExpression("mem" + i);
                        CodeFieldReferenceExpression cfre = new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Length");
                        CodeAssignStatement assign1 = new CodeAssignStatement(cvre, new CodeArrayCreateExpression(member[i], cfre));
                        constructor.Statements.Add(assign1);
                        if (member[i].Contains("Double")) //creates double values
                        {
                            CodeMethodInvokeExpression inv = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToDouble", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values" + i), new CodeVariableReferenceExpression("i")));
                            CodeAssignStatement d = new CodeAssignStatement(new CodeArrayIndexerExpression(cvre, new CodeVariableReferenceExpression("i")), inv);
                            assign = addForLoop(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Length"), "i", d);
                        }
                        if (member[i].Contains("Int32")) //creates int values
                        {
                            CodeMethodInvokeExpression inv = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToInt32", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values" + i), new CodeVariableReferenceExpression("i")));
                            CodeAssignStatement d = new CodeAssignStatement(new CodeArrayIndexerExpression(cvre, new CodeVariableReferenceExpression("i")), inv);
                            assign = addForLoop(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Length"), "i", d);
                        }
                        // "UInt32" also contains "Int32", so a uint array passes both tests. The
                        // UInt32 loop is built last and is the one kept in assign.
                        if (member[i].Contains("UInt32")) //creates uint values
                        {
                            CodeMethodInvokeExpression inv = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToUInt32", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values" + i), new CodeVariableReferenceExpression("i")));
                            CodeAssignStatement d = new CodeAssignStatement(new CodeArrayIndexerExpression(cvre, new CodeVariableReferenceExpression("i")), inv);
                            assign = addForLoop(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Length"), "i", d);
                        }

                    }
                }

                start += field;
                // The assignment or fill loop is appended after any helper declarations the branch
                // added, so those locals exist when it runs.
                constructor.Statements.Add(assign);
            }
            return constructor;
        }
        public CodeExpression cunstructConcatenation(string member, Type t, int start, int field, bool constr)
        {
            // Builds the value of a composite member from slots start..start+field-1 joined with
            // ',' as raw text. With constr true the result is a call to T's string constructor;
            // otherwise it is a call to static T.allowedStrings. Example: start 2 and field 3 give
            // split[2]+','+split[3]+','+split[4]. Int, uint, double, Complex and array members get
            // an empty CodeExpression for callers to replace.
            CodeExpression createSR = new CodeExpression();
            if (t != typeof(int) && t != typeof(double) && t!=typeof(uint) && member != "Complex" && !member.Contains("["))
            {
                string sep = "','";
                string concatenation = "split[" + start + "]";
                for (int k = start + 1; k < start + field; k++)
                {
                    concatenation += "+" + sep + "+split[" + k + "]";
                }
                if (constr) createSR = new CodeObjectCreateExpression(new CodeTypeReference(member), new CodeVariableReferenceExpression(concatenation));
                else createSR = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(member), "allowedStrings", new CodeVariableReferenceExpression(concatenation));
            }
            return createSR;
        }
        public int getNumberofFields(FieldInfo[] fields, int field)
        {
            // Adds the leaf values of the given fields to the running total field and returns it.
            // Each field's type is opened one level. Its own fields count one each when they are
            // int, uint, double, arrays, Complex, FiniteLattice or have no non-public instance
            // fields; other types are recursed into. A field typed Complex or FiniteLattice counts
            // as one.
            for (int i = 0; i < fields.Length; i++)
            {
                Type obj = fields[i].FieldType; //gets next mem-variable type
                        FieldInfo[] fieldss = obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                        if (obj.FullName != "Analysis_Part.FiniteLattice" && obj.FullName != "Analysis_Part.Complex")
                        {
                            for (int j = 0; j < fieldss.Count(); j++)
                            {
                                obj = fieldss[j].FieldType;
                                FieldInfo[] fields2 = obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
                                if (fields2.Count() > 0 && obj.FullName != "Analysis_Part.Complex" && obj.FullName != "Analysis_Part.FiniteLattice" && obj != typeof(double) && obj != typeof(int) && obj != typeof(uint) && !obj.IsArray) field = getNumberofFields(fields2, field);
                                else field++;

                            }
                        }
                    else field++;
                    // obj is the type last inspected. When it is an array one more slot is added;
                    // for a field that is itself an array, this is where its count comes from.
                    if (obj.IsArray) field++;
            }
            return field;
        }
        public void getBaseTypeOrder(Type[] obj, int start, ref List<Type> result)
        {
            // Flattens obj[start..] depth-first into result. A type with non-public instance
            // fields that is not int, uint, double, Complex, FiniteLattice or an array is replaced
            // by its field types, recursively; anything else is appended as a leaf. Both this and
            // getNumberofFields walk GetFields in the same order, so leaf positions and slot
            // counts agree.
            if (obj.Length > start)
            {
                if (obj[start].GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Length > 0 && obj[start] != typeof(double) && obj[start] != typeof(int) && obj[start] != typeof(uint) && obj[start].Name != "Complex" && obj[start].Name != "FiniteLattice" && !obj[start].IsArray)
                {
                    Type[] obj2 = new Type[obj[start].GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Count()];
                    for (int j = 0; j < obj[start].GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Count(); j++)
                    {
                        obj2[j] = obj[start].GetFields(BindingFlags.Instance | BindingFlags.NonPublic)[j].FieldType;
                    }
                    getBaseTypeOrder(obj2, 0, ref result);
                }
                else
                {
                    result.Add(obj[start]);
                }
                getBaseTypeOrder(obj, start + 1, ref result);
            }
        }
        public void getBaseTypeOrderArray(Type obj, ref List<Type> result)
        {
            // Expands one element type through getBaseTypeOrder. A leaf type adds nothing here, so
            // createInputInfo lists parts only for composite element types.
            if (obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Length > 0 && obj != typeof(double) && obj != typeof(int) && obj != typeof(uint) && obj.Name != "Complex" && obj.Name != "FiniteLattice")
            {
                Type[] obj2 = new Type[obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Count()];
                for (int j = 0; j < obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Count(); j++)
                {
                    obj2[j] = obj.GetFields(BindingFlags.Instance | BindingFlags.NonPublic)[j].FieldType;
                }
                getBaseTypeOrder(obj2, 0, ref result);
            }
        }
        public CodeMemberMethod addAllowedString(List<string> attributes, Dictionary<int, string> finite_SR)
        {
            // Emits static bool allowedStrings(string str), the checking counterpart of the string
            // constructor. It repeats the same split, info array and slot arithmetic, but calls
            // T.allowedStrings for composite and Complex members and wraps numeric conversions in
            // try/catch blocks that return false. The ret<i> results of the non-numeric checks are
            // joined into compArr and returned as their conjunction. With no such member it
            // returns Constants.ret.
            CodeMemberMethod constructor = new CodeMemberMethod();
            constructor.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "str"));
            constructor.Name = "allowedStrings";
            constructor.ReturnType = new CodeTypeReference("System.Boolean");

            // ret starts true so the fallback return has a value when no member produces a ret<i>
            // check.
            constructor.Statements.Add(new CodeVariableDeclarationStatement(typeof(bool), "ret", new CodePrimitiveExpression(true)));
            string compArr = "";
            //gets types of attributes to splitt correctly
            Type[] obj = new Type[attributes.Count()];
            for (int s = 0; s < attributes.Count(); s++)
            {
                Type t = getType(attributes[s]);
                obj[s] = t;
            }
            // The local list shadows the field and must flatten exactly as in
            // generateStringConstructor, so both methods emit identical info arrays and slot
            // offsets.
            List<Type> basetypes = new List<Type>();
            getBaseTypeOrder(obj, 0, ref basetypes);

            List<int> arrayinfo = new List<int>();
            for (int i = 0; i < basetypes.Count(); i++)
            {
                if (basetypes[i].IsArray) arrayinfo.Add(i);
                if (basetypes[i].Name == "FiniteLattice") arrayinfo.Add(i);
            }
            CodeVariableReferenceExpression info = new CodeVariableReferenceExpression("info");
            CodeArrayCreateExpression createIntArray = new CodeArrayCreateExpression(typeof(int), arrayinfo.Count());
            CodeVariableDeclarationStatement arrayDeclaration = new CodeVariableDeclarationStatement("System.Int32[]", "info", createIntArray);
            constructor.Statements.Add(arrayDeclaration);
            for (int arr = 0; arr < arrayinfo.Count(); arr++)
            {
                CodeAssignStatement cas = new CodeAssignStatement(new CodeArrayIndexerExpression(info, new CodePrimitiveExpression(arr)), new CodePrimitiveExpression(arrayinfo[arr]));
                constructor.Statements.Add(cas);
            }
            constructor.Statements.Add(new CodeVariableDeclarationStatement(typeof(string[]), "split",
               new CodeMethodInvokeExpression(null, "getSplit", Constants.str, new CodeVariableReferenceExpression("info"), new CodePrimitiveExpression(basetypes.Count))));
            int start = 0;
            //run through all basetypes
            for (int i = 0; i < attributes.Count(); i++)
            {
                //adds SR, which has been load from saved file
                if (finite_SR.Keys.Contains(i))
                {
                    string tmp = "";
                    if (attributes[i] == "Modulo") tmp = "Modulo.modulo =" + finite_SR[i];
                    if (attributes[i] == "FiniteLattice") tmp = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    if (attributes[i] == "LatticeBasedOnBDD") tmp = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i] + "\")";
                    CodeExpressionStatement cs = new CodeExpressionStatement(new CodeVariableReferenceExpression(tmp));
                    constructor.Statements.Add(cs);
                }
                //count the number of fields
                int field = 0;
                Type t = Type.GetType(attributes[i]);
                if (t == null)
                    t = getType(attributes[i]);
                FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);

                if (fields.Count() > 0 && attributes[i] != "Complex" && attributes[i] != "FiniteLattice")
                {
                    field += getNumberofFields(fields, field);
                }
                else field++;
                CodeExpression createSR = cunstructConcatenation(attributes[i], t, start, field, false);
                //basetypes needs a Cast
                if (t == typeof(uint)) createSR = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToUInt32", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)));
                if (t == typeof(int)) createSR = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToInt32", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)));
                if (t == typeof(double)) createSR = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToDouble", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)));
                // Complex members are checked by Complex.allowedStrings on their single slot.
                // ret<i> joins compArr here and again in the branch below, which only repeats a
                // conjunct.
                if (t.Name == getType("Complex").Name)
                {
                    if (compArr == "") compArr = compArr + "ret" + i.ToString();
                    else compArr = compArr + " && ret" + i.ToString();
                    createSR = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Complex"), "allowedStrings", new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)));
                }
                //write code to constructor
                CodeStatement assign;
                // For non-numeric, non-array members the raw name "bool ret<i>" makes the
                // assignment print as a declaration, e.g. bool ret1 =
                // T.allowedStrings(split[1]+','+split[2]).
                if (t != typeof(uint) && t != typeof(int) && t != typeof(double) && !t.IsArray)
                {
                    if (compArr == "") compArr = compArr + "ret" + i.ToString();
                    else compArr = compArr + " && ret" + i.ToString();
                    CodeVariableReferenceExpression cvre = new CodeVariableReferenceExpression("bool ret" + i);
                    assign = new CodeAssignStatement(cvre, createSR);
                }
                else //adds try-catch if casting is wrong.
                {
                    // Numeric members only need the conversion to succeed, so the Convert call
                    // sits in a try whose catch returns false at once; the converted value is
                    // discarded. Arrays also pass through here, but the array code below replaces
                    // assign.
                    CodeTryCatchFinallyStatement c = new CodeTryCatchFinallyStatement();
                    c.TryStatements.Add(createSR);
                    CodeCatchClause cc = new CodeCatchClause("ex");
                    cc.Statements.Add(new CodeCommentStatement("Handle any System.ApplicationException here."));
                    cc.Statements.Add(new CodeMethodReturnStatement(Constants.false_expr));
                    c.CatchClauses.Add(cc);
                    assign = c;
                }
                if (attributes[i].Contains("[") || attributes[i].Contains("FiniteLattice"))
                {
                    if (!attributes[i].Contains("Double") && !attributes[i].Contains("Int") && !attributes[i].Contains("UInt"))
                    {

                        //additional structures for complexer SR
                        if (attributes[i] == "FiniteLattice")
                        {
                            // This replaces the earlier declaration for the lattice member. ret<i>
                            // was already added to compArr by the branch above, so the returned
                            // conjunction still includes this check.
                            assign = new CodeExpressionStatement(new CodeVariableReferenceExpression("bool ret" + i + "=FiniteLattice.allowedStrings(split[" + i + "].Substring(1,split[" + i + "].Length-2))"));//creates new object
                        }
                        else
                        {
                            CodeVariableDeclarationStatement cb = new CodeVariableDeclarationStatement("List<string>", "values" + i, new CodeObjectCreateExpression("List<string>", new CodeExpression[] { }));
                            constructor.Statements.Add(cb);
                            //splits new string and creates object of that type
                            CodeBinaryOperatorExpression cb1 = new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)), "Length"), CodeBinaryOperatorType.Subtract, new CodePrimitiveExpression(2));
                            CodeMethodInvokeExpression cmi = new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)), "Substring", Constants.one, cb1);
                            constructor.Statements.Add(new CodeMethodInvokeExpression(null, "getArraySplit", cmi, new CodeVariableReferenceExpression("ref values" + i)));
                            //generates count of array
                            string w = "values" + i + "[i]";
                            int number = getNumberofFields(getType(attributes[i].Substring(0, attributes[i].Length - 2)).GetFields(BindingFlags.Instance | BindingFlags.NonPublic), 0);
                            for (int s = 1; s < number; s++)
                            {
                                w += "+','+values" + i + "[i+" + s + "]";
                            }

                            // Each element group is checked by T.allowedStrings inside a try whose
                            // catch returns false. The call's bool result is not stored, and no
                            // ret<i> for the array enters compArr.
                            CodeMethodInvokeExpression cc = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(attributes[i].Substring(0, attributes[i].Length - 2)), "allowedStrings", new CodeVariableReferenceExpression(w));
                            CodeTryCatchFinallyStatement tc = new CodeTryCatchFinallyStatement();
                            tc.TryStatements.Add(cc);
                            CodeCatchClause cca = new CodeCatchClause("ex");
                            cca.Statements.Add(new CodeCommentStatement("Handle any System.ApplicationException here."));
                            cca.Statements.Add(new CodeMethodReturnStatement(Constants.false_expr));
                            tc.CatchClauses.Add(cca);
                            // As in the constructor, the body adds number-1 to i and the loop adds
                            // one, so each pass handles one element's group of strings.
                            CodeStatement[] array_stats = { tc, new CodeAssignStatement(new CodeVariableReferenceExpression("i"), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression("i"), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(number - 1))) };
                            assign = addForLoopStatements(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Count"), "i", new CodePrimitiveExpression(0), array_stats);
                        }//end complex SR
                    }
                    else
                    {
                        // Each comma-separated piece of the inner text is converted inside its own
                        // try, so the first piece that fails to convert makes allowedStrings
                        // return false.
                        CodeFieldReferenceExpression cf = new CodeFieldReferenceExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)), "Length");
                        CodeVariableDeclarationStatement cb = new CodeVariableDeclarationStatement(typeof(string), "split_array" + i, new CodeMethodInvokeExpression(new CodeArrayIndexerExpression(Constants.split, new CodePrimitiveExpression(start)), "Substring", new CodePrimitiveExpression(1), new CodeBinaryOperatorExpression(cf, CodeBinaryOperatorType.Subtract, new CodePrimitiveExpression(2))));
                        constructor.Statements.Add(cb);
                        CodeVariableDeclarationStatement cvds = new CodeVariableDeclarationStatement(typeof(string[]), "values" + i, new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("split_array" + i), "Split", new CodePrimitiveExpression(',')));
                        constructor.Statements.Add(cvds);
                        //creates try-catch for each input
                        CodeMethodInvokeExpression mic = new CodeMethodInvokeExpression();
                        if (attributes[i].Contains("Double")) //creates double values
                        {
                            mic = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToDouble", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values" + i), new CodeVariableReferenceExpression("i")));
                        }
                        // A uint array matches both this test and the UInt32 test below; the later
                        // assignment leaves the ToUInt32 call in mic.
                        if (attributes[i].Contains("Int32")) //creates int values
                        {
                            mic = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToInt32", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values" + i), new CodeVariableReferenceExpression("i")));
                        }
                        if (attributes[i].Contains("UInt32")) //creates uint values
                        {
                            mic = new CodeMethodInvokeExpression(new CodeTypeReferenceExpression("Convert"), "ToUInt32", new CodeArrayIndexerExpression(new CodeVariableReferenceExpression("values" + i), new CodeVariableReferenceExpression("i")));
                        }
                        CodeTryCatchFinallyStatement tc = new CodeTryCatchFinallyStatement();
                        tc.TryStatements.Add(mic);
                        CodeCatchClause cca = new CodeCatchClause("ex");
                        cca.Statements.Add(new CodeCommentStatement("Handle any Exeption here."));
                        cca.Statements.Add(new CodeMethodReturnStatement(Constants.false_expr));
                        tc.CatchClauses.Add(cca);
                        assign = addForLoop(new CodeFieldReferenceExpression(new CodeVariableReferenceExpression("values" + i), "Length"), "i", tc);
                    }
                }
                start += field;
                constructor.Statements.Add(assign);
            }
            // compArr is raw text such as ret0 && ret2, returned through a variable reference so
            // it prints verbatim.
            if (compArr != "")
            {
                //returns the conjunction of all checks
                constructor.Statements.Add(new CodeMethodReturnStatement(new CodeVariableReferenceExpression(compArr)));
            }
            else constructor.Statements.Add(new CodeMethodReturnStatement(Constants.ret));
            return constructor;
        }

        //necessary operations
        public void createInputInfo(List<Type> basetypes, Dictionary<int, string> finite_SR = null)
        {
            // Adds static string inputSchema(), whose return value is a literal fixed at
            // generation time. Plain leaves print their type name, arrays print [Type: element
            // leaves], FiniteLattice prints [FiniteLattice-name], and entries are comma-separated
            // and followed by a prompt. Leaves Int32 and Double[] give "Int32,[Double[]:] next
            // next", a newline, then "Press Enter for next row".
            CodeMemberMethod cmm = new CodeMemberMethod();
            cmm.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            cmm.Name = "inputSchema";
            cmm.ReturnType = new CodeTypeReference("System.String");
            string infostr = "";
            for (int i = 0; i < basetypes.Count(); i++)
            {
                // The lookup uses the leaf position i as key. The default null for finite_SR only
                // works when no FiniteLattice leaf occurs.
                if (basetypes[i].Name == "FiniteLattice") infostr = infostr + "[" + basetypes[i] + "-" + finite_SR[i] + "]";
                // Polynom leaves get a [Polynom] marker, and the else branch below still appends
                // their type name after it.
                if (basetypes[i].Name.Contains("Polynom")) infostr = infostr + "[Polynom]";
                if (basetypes[i].IsArray)
                {
                    //generates info-output for array types
                    infostr = infostr + "[" + basetypes[i] + ":";
                    // Int, double and uint arrays print only [Type[]:]. Arrays of other elements
                    // also list the element's leaves, resolved by getType from the element name
                    // without the brackets.
                    if (!(basetypes[i] == typeof(double[]) || basetypes[i] == typeof(int[]) || (basetypes[i] == typeof(uint[]))))
                    {
                        List<Type> basetypes_2 = new List<Type>();
                        Type t = getType(basetypes[i].Name.Substring(0, basetypes[i].Name.Length - 2));
                        getBaseTypeOrderArray(t, ref basetypes_2);
                        for (int j = 0; j < basetypes_2.Count(); j++)
                        {
                            infostr += basetypes_2[j];
                            if (!(j == basetypes_2.Count() - 1)) infostr += ",";
                        }
                    }
                    infostr += "]";
                }
                else if (basetypes[i].Name != "FiniteLattice") infostr = infostr + basetypes[i];
                if (i != basetypes.Count() - 1) infostr += ",";
            }
            // Prefixes are removed last, so every type name appended above, e.g. System.Double[],
            // prints without its namespace.
            infostr += " next next\nPress Enter for next row";
            infostr = infostr.Replace("System.", "");
            infostr = infostr.Replace("Analysis_Part.", "");
            cmm.Statements.Add(new CodeMethodReturnStatement(new CodePrimitiveExpression(infostr)));
            targetClass.Members.Add(cmm);

        }
        public CodeStatement[] extractMethodsStatements(string input, string op, List<string> attributes, Dictionary<int, string> finite_SR)
        {
            //get number of vectors
            int vector = 0;
            // vector counts array-typed fields. Generators use it to size their statement arrays,
            // because array fields take more statements than scalar ones.
            for (int i = 0; i < attributes.Count(); i++)
            {
                if (basetypes[i].IsArray) vector++;
            }
            // Only Componentwise-Member is built from the field types; any other input is user C#
            // text returned as one indented snippet. Componentwise combinations without a branch,
            // such as / or LinearCombination, leave the switch and return null.
            switch (input)
            {
                case "Componentwise-Member":
                    if (op == "==") return generateEqualityComponentwise(attributes, finite_SR);
                    else if (op == "+") return generateAdditionComponentwise(attributes, vector, true, finite_SR);
                    else if (op == "*") return generateMultiplicationComponentwise(attributes, vector, finite_SR);
                    else if (op == "-") return generateAdditionComponentwise(attributes, vector, false, finite_SR);
                    else if (op == ">") return generateGreaterComponentwise(attributes, finite_SR);
                    break;
                default:
                    CodeStatement[] state = { extractCode(input) };
                    return state;
            }
            return null;
        }
        public static CodeMemberMethod addNecessaryOperators(string targetClass, string comment, string name, string returntype, CodeStatement[] expressions)
        {
            // Wraps prepared statements into a public static method called name. Zero, One and
            // ToString take no parameters. equals takes arrays a and b. LinearCombination takes
            // List<T[]> set and T[] vec. Any other name, including the operator names, takes a and
            // b of the class type.
            CodeMemberMethod operators = new CodeMemberMethod();
            operators.Comments.Add(new CodeCommentStatement(comment));
            operators.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            operators.Name = name;
            operators.ReturnType = new CodeTypeReference(returntype);
            // ToString becomes a public override returning String instead of a static method.
            if (name == "ToString")
            {
                operators.Attributes = MemberAttributes.Public | MemberAttributes.Override;
                operators.Name = name;
                operators.ReturnType = new CodeTypeReference(typeof(String));
            }
            if (name != "Zero" && name != "One" && name != "ToString")
            {
                if (name == "equals")
                {
                    operators.Parameters.Add(new CodeParameterDeclarationExpression(targetClass + "[]", "a"));
                    operators.Parameters.Add(new CodeParameterDeclarationExpression(targetClass + "[]", "b"));
                }
                else
                {
                    if (name == "LinearCombination")
                    {
                        operators.Parameters.Add(new CodeParameterDeclarationExpression("List<" + targetClass + "[]>", "set"));
                        operators.Parameters.Add(new CodeParameterDeclarationExpression(targetClass + "[]", "vec"));
                    }
                    else
                    {
                        operators.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "a"));
                        operators.Parameters.Add(new CodeParameterDeclarationExpression(targetClass, "b"));
                    }
                }
            }
            // A null statement array throws on Count(). The catch reports the missing
            // specification and returns the method without a body, so generation carries on.
            try
            {
                for (int i = 0; i < expressions.Count(); i++)
                {
                    operators.Statements.Add(expressions[i]);
                }
            }
            catch
            {
                MessageBox.Show("Some code-specification is missing for: " + name);
            }
            return operators;
        }
        public CodeStatement[] generateEqualityComponentwise(List<string> attributes, Dictionary<int, string> finite_SR)
        {
            // Body of operator ==: one bool ret<i> per field, each finite-SR setup placed before
            // its field, then return ret0 && ret1 && .... There is one slot per field, one per
            // setup and one for the return. type counts setups written so far, so field i lands at
            // i + type; two fields with a setup for field 1 fill ret0, setup, ret1, return.
            CodeStatement[] member = new CodeStatement[attributes.Count + 1 + finite_SR.Count];
            int type = 0;
            string ret = "";
            for (int i = 0; i < attributes.Count; i++)
            {
                if (finite_SR.Keys.Contains(i))
                {
                    string tmp = "";
                    if (attributes[i] == "Modulo") tmp = "Modulo.modulo =" + finite_SR[i];
                    if (attributes[i] == "FiniteLattice") tmp = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    if (attributes[i] == "LatticeBasedOnBDD") tmp = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i] + "\")";
                    CodeExpressionStatement cs = new CodeExpressionStatement(new CodeVariableReferenceExpression(tmp));
                    member[i + type] = cs;
                    type++;
                }
                CodeFieldReferenceExpression cf1 = new CodeFieldReferenceExpression(Constants.a, "mem" + i);
                CodeFieldReferenceExpression cf2 = new CodeFieldReferenceExpression(Constants.b, "mem" + i);
                // Array fields compare element by element through the generated equals helper.
                // Other fields use ==, so object fields depend on their own type's == operator.
                if (basetypes[i].IsArray)
                {
                    member[i + type] = new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(bool)), "ret" + i, new CodeMethodInvokeExpression(null, "equals", cf1, cf2));
                }
                else
                {
                    member[i + type] = new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(bool)), "ret" + i, new CodeBinaryOperatorExpression(cf1, CodeBinaryOperatorType.IdentityEquality, cf2));
                }
                ret += "ret" + i;
                if (i < attributes.Count - 1) ret += " && ";
            }
            member[member.Length - 1] = new CodeMethodReturnStatement(new CodeVariableReferenceExpression(ret));
            return member;
        }
        public CodeStatement[] generateAdditionComponentwise(List<string> attributes, int vector, bool add, Dictionary<int, string> finite_SR)
        {
            //member
            CodeBinaryOperatorType cbo = add ? CodeBinaryOperatorType.Add : CodeBinaryOperatorType.Subtract;
            // Body of operator + (add true) or - (add false). ret = new Class() takes slot 0. Each
            // scalar field takes one slot, each array field two (the length-dependent fill and the
            // ifZeroCut trim), and each finite SR one; the return ret goes last.
            CodeStatement[] member = new CodeStatement[attributes.Count - vector + 2 + 2 * vector + finite_SR.Count]; //+2 because of init and return
            int type = 1;
            // ret comes from the parameterless constructor that generateSR always adds; all its
            // fields are then assigned.
            CodeVariableDeclarationStatement cv = new CodeVariableDeclarationStatement(targetClass.Name, "ret", new CodeObjectCreateExpression(targetClass.Name, new CodeExpression[0]));
            member[0] = cv;
            for (int i = 0; i < attributes.Count; i++)
            {
                if (finite_SR.Keys.Contains(i))
                {
                    string tmp = "";
                    if (attributes[i] == "Modulo") tmp = "Modulo.modulo =" + finite_SR[i];
                    if (attributes[i] == "FiniteLattice") tmp = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    if (attributes[i] == "LatticeBasedOnBDD") tmp = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i] + "\")";
                    CodeExpressionStatement cs = new CodeExpressionStatement(new CodeVariableReferenceExpression(tmp));
                    member[i + type] = cs;
                    type++;
                }
                CodeFieldReferenceExpression cf1 = new CodeFieldReferenceExpression(Constants.a, "mem" + i);
                CodeFieldReferenceExpression cf2 = new CodeFieldReferenceExpression(Constants.b, "mem" + i);
                CodeFieldReferenceExpression rval = new CodeFieldReferenceExpression(Constants.ret, "mem" + i);
                // Arrays of different lengths combine over the longer length. When a is at least
                // as long, ret copies a and then adds or subtracts b. Otherwise ret is sized to b
                // and built from b first (negated for subtraction), then a is added. For
                // subtraction with a = [1,2] and b = [3,4,5], ret becomes [-3,-4,-5] and then
                // [-2,-2,-5].
                if (basetypes[i].IsArray) //arrays add differently
                {
                    string tmp = attributes[i].Substring(0, attributes[i].Length - 2);
                    CodeStatement[] statements = new CodeStatement[4];

                    CodeStatement[] inner = new CodeStatement[4];
                    if (tmp.Contains("Double") || tmp.Contains("Int") || tmp.Contains("UInt"))
                    {
                        statements = new CodeStatement[3];
                        inner = new CodeStatement[3];
                        statements[0] = new CodeAssignStatement(rval, new CodeArrayCreateExpression(tmp, new CodeFieldReferenceExpression(cf1, "Length")));
                        CodeAssignStatement cas1 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), new CodeArrayIndexerExpression(cf1, Constants.i));
                        statements[1] = addForLoop(new CodeFieldReferenceExpression(cf1, "Length"), "i", cas1);
                        CodeBinaryOperatorExpression cbo1 = new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(rval, Constants.i), cbo, new CodeArrayIndexerExpression(cf2, Constants.i));
                        CodeAssignStatement cas2 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), cbo1);
                        statements[2] = addForLoop(new CodeFieldReferenceExpression(cf2, "Length"), "i", cas2);

                        inner[0] = new CodeAssignStatement(rval, new CodeArrayCreateExpression(tmp, new CodeFieldReferenceExpression(cf2, "Length")));
                        if (!add) cas1 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(rval, Constants.i), CodeBinaryOperatorType.Subtract, new CodeArrayIndexerExpression(cf2, Constants.i)));
                        else cas1 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), new CodeArrayIndexerExpression(cf2, Constants.i));
                        inner[1] = addForLoop(new CodeFieldReferenceExpression(cf2, "Length"), "i", cas1);
                        cbo1 = new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(rval, Constants.i), CodeBinaryOperatorType.Add, new CodeArrayIndexerExpression(cf1, Constants.i));
                        cas2 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), cbo1);
                        inner[2] = addForLoop(new CodeFieldReferenceExpression(cf1, "Length"), "i", cas2);
                    }
                    else
                    {
                        // Object arrays start from new T[n], whose slots are null, so a raw loop
                        // first sets every slot to T.Zero() before values are copied or combined.
                        statements[0] = new CodeAssignStatement(rval, new CodeArrayCreateExpression(tmp, new CodeFieldReferenceExpression(cf1, "Length")));
                        CodeAssignStatement cas1 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), new CodeArrayIndexerExpression(cf1, Constants.i));
                        statements[1] = new CodeExpressionStatement(new CodeVariableReferenceExpression("for (int i = 0; i < ret.mem" + i + ".Length; i++) ret.mem" + i + "[i] = " + tmp + ".Zero()"));
                        statements[2] = addForLoop(new CodeFieldReferenceExpression(cf1, "Length"), "i", cas1);

                        CodeBinaryOperatorExpression cbo1 = new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(rval, Constants.i), cbo, new CodeArrayIndexerExpression(cf2, Constants.i));
                        CodeAssignStatement cas2 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), cbo1);
                        statements[3] = addForLoop(new CodeFieldReferenceExpression(cf2, "Length"), "i", cas2);

                        inner[0] = new CodeAssignStatement(rval, new CodeArrayCreateExpression(tmp, new CodeFieldReferenceExpression(cf2, "Length")));
                        inner[1] = new CodeExpressionStatement(new CodeVariableReferenceExpression("for (int i = 0; i < ret.mem" + i + ".Length; i++) ret.mem" + i + "[i] = " + tmp + ".Zero()"));
                        if (!add) cas1 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(rval, Constants.i), CodeBinaryOperatorType.Subtract, new CodeArrayIndexerExpression(cf2, Constants.i)));
                        else cas1 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), new CodeArrayIndexerExpression(cf2, Constants.i));
                        inner[2] = addForLoop(new CodeFieldReferenceExpression(cf2, "Length"), "i", cas1);
                        cbo1 = new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(rval, Constants.i), CodeBinaryOperatorType.Add, new CodeArrayIndexerExpression(cf1, Constants.i));
                        cas2 = new CodeAssignStatement(new CodeArrayIndexerExpression(rval, Constants.i), cbo1);
                        inner[3] = addForLoop(new CodeFieldReferenceExpression(cf1, "Length"), "i", cas2);
                    }
                    // The branch is chosen by a.mem<i>.Length >= b.mem<i>.Length.
                    member[i + type] = addIfElse(statements, inner, new CodeFieldReferenceExpression(cf1, "Length"), new CodeFieldReferenceExpression(cf2, "Length"), CodeBinaryOperatorType.GreaterThanOrEqual);
                    
                    //cuts off the array from zeros
                    type++;
                    // type was raised before this, so the trim goes into its own slot; this is why
                    // array fields count twice in the size.
                    CodeMethodInvokeExpression civvre = new CodeMethodInvokeExpression(null, "ifZeroCut", rval);
                    member[i + type] = new CodeAssignStatement(rval, civvre);
                }
                else
                {
                    // Scalar fields apply the operator directly, so object-typed fields depend on
                    // their own + or -.
                    CodeBinaryOperatorExpression cbovre = new CodeBinaryOperatorExpression(cf1, cbo, cf2);
                    member[i + type] = new CodeAssignStatement(rval, cbovre);
                }
            }
            member[member.Count() - 1] = new CodeMethodReturnStatement(Constants.ret);
            return member;
        }
        public CodeStatement[] generateMultiplicationComponentwise(List<string> attributes, int vector, Dictionary<int, string> finite_SR)
        {
            // arrayelements counts arrays of non-numeric elements, each needing an extra zero-fill
            // slot. The size is one slot per scalar field, three per array field (create, multiply
            // loops, trim), plus these extras, one per finite SR, and the init and return slots.
            int arrayelements = 0; //arrays with different sizes must also be counted;
            for (int i = 0; i < attributes.Count; i++)
            {
                if (basetypes[i].IsArray && !(basetypes[i] == typeof(double[]) || basetypes[i] == typeof(int[]) || (basetypes[i] == typeof(uint[])))) arrayelements++;
            }
            //member
            CodeStatement[] member = new CodeStatement[attributes.Count - vector + 2 + 3 * vector + arrayelements + finite_SR.Count]; //+2 because of init and return
            int type = 1;
            CodeVariableDeclarationStatement cv = new CodeVariableDeclarationStatement(classname, "ret", new CodeObjectCreateExpression(classname, new CodeExpression[0]));
            member[0] = cv;
            for (int i = 0; i < attributes.Count; i++)
            {
                if (finite_SR.Keys.Contains(i))
                {
                    string tmp = "";
                    if (attributes[i] == "Modulo") tmp = "Modulo.modulo =" + finite_SR[i];
                    if (attributes[i] == "FiniteLattice") tmp = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    if (attributes[i] == "LatticeBasedOnBDD") tmp = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i] + "\")";
                    CodeExpressionStatement cs = new CodeExpressionStatement(new CodeVariableReferenceExpression(tmp));
                    member[i + type] = cs;
                    type++;
                }

                CodeFieldReferenceExpression cf1 = new CodeFieldReferenceExpression(Constants.a, "mem" + i);
                CodeFieldReferenceExpression cf2 = new CodeFieldReferenceExpression(Constants.b, "mem" + i);
                CodeFieldReferenceExpression rval = new CodeFieldReferenceExpression(Constants.ret, "mem" + i);
                // Array fields multiply like coefficient lists. ret gets a.Length + b.Length
                // slots, and for each j in a and i in b, a[j]*b[i] is added into ret[i+j]. For a =
                // [1,2] and b = [3], ret is [3,6,0], and ifZeroCut removes the trailing zero to
                // leave [3,6].
                if (basetypes[i].IsArray) //arrays multiply element-wise with the dotproduct of the vector
                {
                    string tmp = attributes[i].Substring(0, attributes[i].Length - 2);
                    CodeBinaryOperatorExpression cl = new CodeBinaryOperatorExpression(new CodeFieldReferenceExpression(cf1, "Length"), CodeBinaryOperatorType.Add, new CodeFieldReferenceExpression(cf2, "Length"));
                    member[i + type] = new CodeAssignStatement(rval, new CodeArrayCreateExpression(tmp, cl));
                    type++;
                    if (!(basetypes[i] == typeof(double[]) || basetypes[i] == typeof(int[]) || (basetypes[i] == typeof(uint[])))) //generate zero elements if array is complex
                    {
                        member[i + type] = new CodeExpressionStatement(new CodeVariableReferenceExpression("for (int i = 0; i < ret.mem" + i + ".Length; i++) ret.mem" + i + "[i] = " + tmp + ".Zero()"));
                        type++;
                    }

                    CodeBinaryOperatorExpression cb1 = new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(cf1, Constants.j), CodeBinaryOperatorType.Multiply, new CodeArrayIndexerExpression(cf2, Constants.i));
                    CodeBinaryOperatorExpression cb2 = new CodeBinaryOperatorExpression(Constants.i, CodeBinaryOperatorType.Add, Constants.j);
                    CodeBinaryOperatorExpression cb3 = new CodeBinaryOperatorExpression(new CodeArrayIndexerExpression(rval, cb2), CodeBinaryOperatorType.Add, cb1);
                    CodeStatement cas = addForLoop(new CodeFieldReferenceExpression(cf2, "Length"), "i", new CodeAssignStatement(new CodeArrayIndexerExpression(rval, cb2), cb3));
                    // Outer loop over a with j, inner loop over b with i; both start at 0 and step
                    // by one.
                    member[i + type] = addForLoop(new CodeFieldReferenceExpression(cf1, "Length"), "j", cas, CodeBinaryOperatorType.Add);
                    type++;

                    //cuts off array
                    CodeMethodInvokeExpression civvre = new CodeMethodInvokeExpression(null, "ifZeroCut", rval);
                    member[i + type] = new CodeAssignStatement(rval, civvre);
                }
                else
                {
                    // Scalar fields multiply directly with the element type's * operator.
                    CodeBinaryOperatorExpression cb1 = new CodeBinaryOperatorExpression(cf1, CodeBinaryOperatorType.Multiply, cf2);
                    member[i + type] = new CodeAssignStatement(rval, cb1);
                }
            }
            member[member.Count() - 1] = new CodeMethodReturnStatement(Constants.ret);
            return member;
        }
        public CodeStatement[] generateGreaterComponentwise(List<string> attributes, Dictionary<int, string> finite_SR)
        {
            // Body of operator >. ret starts true, and each scalar field assigns ret = a.mem<i> >
            // b.mem<i>. Array fields can only cause an early return false. The return of ret fills
            // the last slot.
            CodeStatement[] member = new CodeStatement[attributes.Count + 2 + finite_SR.Count]; //+2 because of init and return
            int type = 1;
            member[0] = new CodeVariableDeclarationStatement(typeof(bool), "ret", Constants.true_expr);
            for (int i = 0; i < attributes.Count; i++)
            {
                if (finite_SR.Keys.Contains(i))
                {
                    string tmp = "";
                    if (attributes[i] == "Modulo") tmp = "Modulo.modulo =" + finite_SR[i];
                    if (attributes[i] == "FiniteLattice") tmp = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    if (attributes[i] == "LatticeBasedOnBDD") tmp = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i] + "\")";
                    CodeExpressionStatement cs = new CodeExpressionStatement(new CodeVariableReferenceExpression(tmp));
                    member[i + type] = cs;
                    type++;
                }
                CodeFieldReferenceExpression cf1 = new CodeFieldReferenceExpression(Constants.a, "mem" + i);
                CodeFieldReferenceExpression cf2 = new CodeFieldReferenceExpression(Constants.b, "mem" + i);
                // Equal-length arrays are scanned from the highest index down, returning false at
                // the first position where a's element is smaller. A longer a passes without
                // returning, and a shorter a returns false immediately.
                if (basetypes[i].IsArray) //array-compare inner-loop must break as ret is false
                {
                    CodeStatement cms = new CodeMethodReturnStatement(Constants.false_expr);
                    CodeFieldReferenceExpression cfr1 = new CodeFieldReferenceExpression(cf1, "Length");
                    CodeFieldReferenceExpression cfr2 = new CodeFieldReferenceExpression(cf2, "Length");
                    CodeStatement inner = addIF(cms, new CodeArrayIndexerExpression(cf1, Constants.j), new CodeArrayIndexerExpression(cf2, Constants.j), CodeBinaryOperatorType.LessThan);
                    // The descending overload starts j at a.Length minus one, tests j >= its
                    // counter, and steps with Subtract.
                    CodeStatement inner2 = addForLoop(new CodeBinaryOperatorExpression(cfr1, CodeBinaryOperatorType.Subtract, Constants.one), Constants.zero, "j", inner, CodeBinaryOperatorType.Subtract);
                    CodeStatement inner3 = addIfElse(new CodeCommentStatement("No return for true, depends on all components!"), new CodeMethodReturnStatement(Constants.false_expr), cfr1, cfr2, CodeBinaryOperatorType.GreaterThan);
                    member[i + type] = addIfElse(inner2, inner3, cfr1, cfr2, CodeBinaryOperatorType.IdentityEquality);
                }
                else
                {
                    CodeBinaryOperatorExpression cfbo = new CodeBinaryOperatorExpression(cf1, CodeBinaryOperatorType.GreaterThan, cf2);
                    member[i + type] = new CodeAssignStatement(Constants.ret, cfbo);
                }
            }
            // attributes.Count + 1 + finite_SR.Count equals member.Length - 1, the final slot.
            member[attributes.Count + 1 + finite_SR.Count] = new CodeMethodReturnStatement(Constants.ret);
            return member;
        }

        //gets e and negative one for specific SR
        public CodeStatement[] getMethod(List<string> member, string method, Dictionary<int, string> finite_SR)
        {
            // Builds the Zero() or One() body, chosen by method, whose trailing "()" is cut off to
            // form the call name. Each field gets a local x<i>: numbers get Constants.zero or
            // Constants.one, arrays get a one-slot array holding 0/1 or T.Zero()/T.One(), and
            // other types call their own static Zero or One. The body returns new Class(x0, x1,
            // ...).
            int vector = 0;
            for (int i = 0; i < member.Count(); i++)
            {
                if (basetypes[i].IsArray) vector++;
            }
            CodeExpression[] constructor = new CodeExpression[member.Count()];
            // One declaration per field, one extra assignment per array field and one per finite
            // SR, written one after another through type; the return takes the final slot.
            CodeStatement[] statement = new CodeStatement[member.Count() + vector + 1 + finite_SR.Count];

            int type = 0;
            for (int i = 0; i < member.Count(); i++)
            {
                if (finite_SR.Keys.Contains(i))
                {
                    string tmp = "";
                    if (member[i] == "Modulo") tmp = "Modulo.modulo =" + finite_SR[i];
                    if (member[i] == "FiniteLattice") tmp = "PreorderModel.getInstance.loadPreorder(\"" + finite_SR[i] + "\")";
                    if (member[i] == "LatticeBasedOnBDD") tmp = "BDDModel.getInstance.loadBDD(\"" + finite_SR[i] + "\")";
                    CodeExpressionStatement cs = new CodeExpressionStatement(new CodeVariableReferenceExpression(tmp));
                    statement[type] = cs;
                    type++;
                }
                CodeVariableReferenceExpression cvre = new CodeVariableReferenceExpression("x" + i);
                constructor[i] = cvre;
                // The call is emitted on the attribute name as written, e.g. Complex.Zero(). For
                // arrays and numeric types it is replaced just below.
                CodeExpression initializer = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(member[i]), method.Substring(0, method.Length - 2));
                // Arrays start with a single element, so Zero gives [0] and One gives [1], or
                // T.Zero() and T.One() for object elements.
                if (basetypes[i].IsArray) initializer = new CodeArrayCreateExpression(new CodeTypeReference(basetypes[i]), 1); //arrays get intialized
                if (member[i] == "System.Double" || member[i] == "System.Int32" || member[i] == "System.UInt32") //primitives get zero or negative one
                {
                    if (method == "One()") initializer = Constants.one;
                    else initializer = Constants.zero;
                }
                statement[type] = new CodeVariableDeclarationStatement(new CodeTypeReference(basetypes[i]), "x" + i, initializer);
                type++;
                if (basetypes[i].IsArray && method == "One()") //arrays get "one"
                {
                    CodeArrayIndexerExpression caie0 = new CodeArrayIndexerExpression(cvre, new CodeExpression[] { Constants.zero });
                    CodeExpression expr;
                    if (member[i] == "System.Double[]" || member[i] == "System.Int32[]" || member[i] == "System.UInt32[]")
                    {
                        expr = Constants.one;
                    }
                    else
                    {
                        expr = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(member[i].Substring(0, member[i].Length - 2)), "One");
                    }
                    statement[type] = new CodeAssignStatement(caie0, expr);
                    type++;
                }
                if(basetypes[i].IsArray && method == "Zero()")
                {
                    //gets expression for zero
                    CodeArrayIndexerExpression caie0 = new CodeArrayIndexerExpression(cvre, new CodeExpression[] { Constants.zero });
                    CodeExpression expr;
                    if (member[i] == "System.Double[]" || member[i] == "System.Int32[]" || member[i] == "System.UInt32[]")
                    {
                        expr = Constants.zero;
                    }
                    else
                    {
                        expr = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(member[i].Substring(0, member[i].Length - 2)), "Zero");
                    }
                    statement[type] = new CodeAssignStatement(caie0, expr);
                    type++;
                }
            }
            CodeObjectCreateExpression retexpr = new CodeObjectCreateExpression(targetClass.Name, constructor);
            statement[statement.Length - 1] = new CodeMethodReturnStatement(retexpr);
            return statement;
        }
        
        //end necessary operartions

        //optional methods
        public CodeMemberMethod getToString(List<string> member)
        {
            // Emits an override ToString that joins fields with '/'. Scalar fields print through
            // their own ToString. Array fields print only non-zero entries as index:value, with
            // ',' in the value text replaced by '.' and ',' between entries. mem0 = 3 and mem1 =
            // {0, 2.5} print 3/1:2.5.
            CodeMemberMethod toString = new CodeMemberMethod();
            toString.Comments.Add(new CodeCommentStatement("ToString()"));
            toString.Attributes = MemberAttributes.Public | MemberAttributes.Override;
            toString.Name = "ToString";
            toString.ReturnType = new CodeTypeReference(typeof(String));
            string expression = "+\",\"";
            string expression2 = "\"/\"+";
            string printout = "return (";
            for (int i = 0; i < member.Count(); i++)
            {
                if (member[i].Contains("[]")) //arrays array have a / in between for clear format
                {
                    // The zero to skip is the literal 0 for int, uint and double arrays and
                    // T.Zero() otherwise, compared with !=.
                    string type = member[i].Substring(0, member[i].Length - 2) + ".Zero()";
                    if (basetypes[i] == typeof(double[]) || basetypes[i] == typeof(int[]) || (basetypes[i] == typeof(uint[]))) type = "0";
                    toString.Statements.Add(genDeclareInitExpression(typeof(string), "array" + i, "\"\""));
                    CodeStatement[] inner = new CodeStatement[2];
                    // The two raw statements print as one if / else-if chain: the first ends its
                    // body with a semicolon and the second begins with else. Entries before the
                    // last index get a trailing ',' and the last does not.
                    inner[0] = new CodeExpressionStatement(new CodeVariableReferenceExpression("if(i!=mem" + i + ".Length-1 && mem" + i + "[i]!=" + type + ") array" + i + "+=i+\":\"+mem" + i + "[i].ToString().Replace(',','.')" + expression));
                    inner[1] = new CodeExpressionStatement(new CodeVariableReferenceExpression("else if( mem" + i + "[i]!=" + type + ") array" + i + "+=i+\":\"+mem" + i + "[i].ToString().Replace(',','.')"));
                    toString.Statements.Add(addForLoopStatements("mem" + i + ".Length", "i", 0, inner));
                    if (!(i == member.Count() - 1)) printout += "array" + i + "+" + expression2;
                    else printout += "array" + i + ")";
                }
                else
                {
                    if (!(i == member.Count() - 1)) printout += "mem" + i + ".ToString()+" + expression2;
                    else printout += "mem" + i + ".ToString())";
                }
            }
            // printout is the raw text return (...), e.g. return (mem0.ToString()+"/"+array1),
            // emitted as one statement.
            toString.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression(printout)));
            return toString;
        }
        public CodeMemberMethod getOptionalMethod(string name, string code, string para, string ret)
        {
            // Adds a private method whose body is the user text. An empty ret gives void. The
            // shorthands string, int, double, double[], List<string> and List<NewClass> map to
            // type text, and any other non-empty ret becomes the class's own type.
            CodeMemberMethod method = new CodeMemberMethod();
            method.Attributes = MemberAttributes.Private;
            method.Name = name;
            if (ret != "")
            {
                string r = targetClass.Name;
                if (ret == "string") r = "System.String";
                if (ret == "int") r = "System.Int32";
                if (ret == "double") r = "System.Double";
                if (ret == "double[]") r = "System.Double []";
                if (ret == "List<string>") r = "List<String>";
                if (ret == "List<NewClass>") r = "List<" + targetClass.Name + ">";
                method.ReturnType = new CodeTypeReference(r);
            }
            // Blank pieces are skipped and the rest are named a0, a1, ... in order: "int,double"
            // yields (System.Int32 a0, System.Double a1). An empty para splits into one blank
            // piece and gives no parameters.
            string[] parameter = para.Split(',');
            int number = 0;
            foreach (var p in parameter)
            {
                if (!String.IsNullOrWhiteSpace(p))
                {
                    string s = p;
                    try
                    {
                        if (p == "string") s = "System.String";
                        if (p == "int") s = "System.Int32";
                        if (p == "double") s = "System.Double";
                        if (p == "double[]") s = "System.Double []";
                        if (p == "List<string>") s = "List<String>";
                        if (p == "List<NewClass>") s = "List<" + targetClass.Name + ">";
                        // When getType returns null, ToString throws and the catch shows a
                        // message. The method is then returned without a body and without the
                        // remaining parameters.
                        s = getType(s).ToString();
                        method.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(s), "a" + number));
                    }
                    catch
                    {
                        MessageBox.Show(s + " is not a type or you do not use the C#-name for the types based on System.! Your Method: " + name + " is not fully implemented.");
                        return method;
                    }
                    number++;
                }
            }
            method.Statements.Add(extractCode(code));
            return method;
        }
        protected static CodeMemberMethod equals(string para1)
        {
            // Emits static bool equals(T[] a, T[] b). It returns false when the lengths differ,
            // false at the first index whose elements differ under !=, and true otherwise. para1
            // comes from Type.Name, e.g. Double[], which resolves in the output through the System
            // import.
            CodeMemberMethod constructor = new CodeMemberMethod();
            constructor.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            constructor.Name = "equals";
            constructor.ReturnType = new CodeTypeReference("System.Boolean");
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1), "a"));
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1), "b"));
            CodeFieldReferenceExpression cf = new CodeFieldReferenceExpression(Constants.a, "Length");
            CodeFieldReferenceExpression cf1 = new CodeFieldReferenceExpression(Constants.b, "Length");
            constructor.Statements.Add(addIF(new CodeMethodReturnStatement(Constants.false_expr), cf, cf1, CodeBinaryOperatorType.IdentityInequality));
            CodeArrayIndexerExpression cs = new CodeArrayIndexerExpression(Constants.a, Constants.i);
            CodeArrayIndexerExpression cs1 = new CodeArrayIndexerExpression(Constants.b, Constants.i);
            CodeStatement forloop1 = addIF(new CodeMethodReturnStatement(Constants.false_expr), cs, cs1, CodeBinaryOperatorType.IdentityInequality);
            constructor.Statements.Add(addForLoop(cf, "i", forloop1));

            constructor.Statements.Add(new CodeMethodReturnStatement(Constants.true_expr));
            return constructor;
        }
        protected static CodeMemberMethod minusT(string name, List<string> attr)
        {
            CodeMemberMethod constructor = new CodeMemberMethod();
            constructor.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            constructor.Name = "operator -";
            constructor.ReturnType = new CodeTypeReference(name);
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(name), "a"));
            constructor.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression(name + " b= new " + name + "(a)")));
            for (int i = 0; i < attr.Count(); i++)
            {
                if (attr[i].Contains("[]")) constructor.Statements.Add(addForLoop("a.mem" + i + ".Length", "i", new CodeVariableReferenceExpression("b.mem" + i + "[i]=-a.mem" + i + "[i]")));
                else constructor.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression("b.mem" + i + "=-a.mem" + i + "")));
            }
            constructor.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression("return b")));
            return constructor;
        }
        protected static CodeMemberMethod minus(string para1)
        {
            // Emits static T[] minus(T[] a), which returns a new array of a's elements under unary
            // minus; all statements are raw text.
            CodeMemberMethod constructor = new CodeMemberMethod();
            constructor.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            constructor.Name = "minus";
            constructor.ReturnType = new CodeTypeReference(para1 + "[]");
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1 + "[]"), "a"));
            constructor.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression(para1 + "[] b= new " + para1 + "[a.Length]")));
            constructor.Statements.Add(addForLoop("a.Length", "i", new CodeVariableReferenceExpression("b[i]=-a[i]")));
            constructor.Statements.Add(new CodeExpressionStatement(new CodeVariableReferenceExpression("return b")));
            return constructor;
        }
        protected static CodeMemberMethod ifZeroCut(string para1)
        {
            // Emits a recursive static T[] ifZeroCut(T[] a) that drops trailing zero elements. A
            // one-element array is returned unchanged, and so is an array whose last element is
            // non-zero. Otherwise the first Length-1 elements are copied and trimmed again:
            // [4,0,0] becomes [4,0] and then [4], while [0] stays [0].
            CodeMemberMethod constructor = new CodeMemberMethod();
            constructor.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            constructor.Name = "ifZeroCut";
            constructor.ReturnType = new CodeTypeReference(para1 + "[]");
            constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1 + "[]"), "a"));

            CodeVariableReferenceExpression cvre = new CodeVariableReferenceExpression("a");

            CodeFieldReferenceExpression cfre = new CodeFieldReferenceExpression(cvre, "Length");
            constructor.Statements.Add(addIF(new CodeMethodReturnStatement(cvre), cfre, Constants.one, CodeBinaryOperatorType.IdentityEquality));


            CodeArrayIndexerExpression caie = new CodeArrayIndexerExpression(cvre, new CodeBinaryOperatorExpression(cfre, CodeBinaryOperatorType.Subtract, Constants.one));

            CodeVariableReferenceExpression ret = new CodeVariableReferenceExpression("ret");
            CodeStatement[] statements = new CodeStatement[3];
            CodeArrayCreateExpression cace = new CodeArrayCreateExpression(para1, new CodeBinaryOperatorExpression(cfre, CodeBinaryOperatorType.Subtract, Constants.one));
            statements[0] = new CodeVariableDeclarationStatement(para1 + "[]", "ret", cace);
            CodeAssignStatement cas = new CodeAssignStatement(new CodeArrayIndexerExpression(ret, Constants.i), new CodeArrayIndexerExpression(cvre, Constants.i));
            statements[1] = addForLoop(new CodeBinaryOperatorExpression(cfre, CodeBinaryOperatorType.Subtract, Constants.one), "i", cas);
            CodeMethodInvokeExpression cmie = new CodeMethodInvokeExpression(null, "ifZeroCut", ret);
            statements[2] = new CodeMethodReturnStatement(cmie);

            CodeStatement[] elsest = new CodeStatement[1];
            elsest[0] = new CodeMethodReturnStatement(cvre);
            // Element names Double, Int32 and UInt32 compare the last element with the literal
            // zero. Any other element type compares it with T.Zero() using !=.
            if (para1 == "Double" || para1 == "Int32" || para1 == "UInt32")
            {
                constructor.Statements.Add(addIfElse(elsest, statements, caie, Constants.zero, CodeBinaryOperatorType.IdentityInequality));
            }
            else
            {
                CodeMethodInvokeExpression cmie2 = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(para1), "Zero");
                constructor.Statements.Add(addIfElse(elsest, statements, caie, cmie2, CodeBinaryOperatorType.IdentityInequality));
            }
            return constructor;
        }
        //end operations
        public void getGauss(List<string> attributes, CodeTypeDeclaration targetClass)
        {
            // Adds a fixed set of static helpers: LinearCombination, array arithmetic, copies,
            // Transpose and the elimination steps. Each body is a verbatim snippet from PredifCode
            // with the class name filled in. SubtractArray and AddArray each appear twice as
            // overloads whose second parameter is T[] or T. The targetClass parameter shadows the
            // field, and generateSR passes the field itself.
            targetClass.Members.Add(addFLCMethods("LinearCombination", "", PredifCode.LinearCombination(targetClass.Name), "LinearCombination<" + targetClass.Name + ">", "List<" + targetClass.Name + "[]>", targetClass.Name + "[]", "", "set", "vec", ""));
            targetClass.Members.Add(addFLCMethods("DivideArray", "", PredifCode.DivideArray(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("MultiplyArray", "", PredifCode.MultiplyArray(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("MultiplyCopyArray", "", PredifCode.MultiplyCopyArray(targetClass.Name), targetClass.Name + "[]", targetClass.Name + "[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("SubtractArray", "", PredifCode.SubtractArray(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name + "[]"));
            targetClass.Members.Add(addFLCMethods("AddArray", "", PredifCode.AddArray(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name + "[]"));
            targetClass.Members.Add(addFLCMethods("SubtractArray", "", PredifCode.SubtractArray1(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("AddArray", "", PredifCode.AddArray1(targetClass.Name), "", targetClass.Name + "[]", targetClass.Name));
            targetClass.Members.Add(addFLCMethods("Transpose", "", PredifCode.Transpose(targetClass.Name), "List<" + this.classname + "[]> ", "List<" + targetClass.Name + "[]>", ""));
            targetClass.Members.Add(addFLCMethods("CopyArray", "", PredifCode.CopyArray(targetClass.Name, attributes), targetClass.Name + "[]", targetClass.Name + "[]", ""));
            targetClass.Members.Add(addFLCMethods("DeepArrayCopy", "", PredifCode.CopyArray(targetClass.Name, attributes), targetClass.Name + "[]", targetClass.Name + "[]", ""));
            targetClass.Members.Add(addFLCMethods("DeepRowListCopy", "", PredifCode.DeepRowListCopy(targetClass.Name, attributes), "List<" + targetClass.Name + "[]>", "List<" + targetClass.Name + "[]>", "", "", "set", "", ""));
            targetClass.Members.Add(addFLCMethods("DownwardElimination", "", PredifCode.DownwardElimination(targetClass.Name), "", "List<" + targetClass.Name + "[]>", targetClass.Name + "[]", "Permutation", "set", "vec", "p"));
            targetClass.Members.Add(addFLCMethods("UpwardElimination", "", PredifCode.UpwardElimination(targetClass.Name), "LinearCombination<" + targetClass.Name + ">", "List<" + targetClass.Name + "[]>", targetClass.Name + "[]", "", "set", "vec", ""));
        }
        public static CodeMemberMethod addFLCMethods(string name, string comment, string code, string ret, string para1, string para2)
        {
            // Builds a public static method whose body is the code string inserted verbatim. An
            // empty ret leaves the return type void, and an empty para1 or para2 omits that
            // parameter; parameters are always named a and b.
            CodeMemberMethod constructor = new CodeMemberMethod();
            constructor.Comments.Add(new CodeCommentStatement(comment));
            constructor.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            constructor.Name = name;
            if (ret != "") constructor.ReturnType = new CodeTypeReference(ret);
            if (para1 != "") constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1), "a"));
            if (para2 != "") constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para2), "b"));
            constructor.Statements.Add(new CodeSnippetStatement(code));
            return constructor;
        }
        public static CodeMemberMethod addFLCMethods(string name, string comment, string code, string ret, string para1, string para2, string para3, string para1name, string para2name, string para3name)
        {
            // Same as the shorter overload, but with up to three parameters whose names the caller
            // chooses; DownwardElimination uses all three.
            CodeMemberMethod constructor = new CodeMemberMethod();
            constructor.Comments.Add(new CodeCommentStatement(comment));
            constructor.Attributes = MemberAttributes.Public | MemberAttributes.Static;
            constructor.Name = name;
            if (ret != "") constructor.ReturnType = new CodeTypeReference(ret);
            if (para1 != "") constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para1), para1name));
            if (para2 != "") constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para2), para2name));
            if (para3 != "") constructor.Parameters.Add(new CodeParameterDeclarationExpression(new CodeTypeReference(para3), para3name));
            constructor.Statements.Add(new CodeSnippetStatement(code));
            return constructor;
        }

        //methods for reducing redundancies
        #region methods for reducing redundancies
        //addIF methods
        public static CodeConditionStatement addIF(CodeStatement[] st, string con)
        {
            CodeExpression con1 = new CodeVariableReferenceExpression(con);
            CodeConditionStatement ccs = new CodeConditionStatement(con1, st);
            return ccs;
        }
        public static CodeConditionStatement addIF(CodeStatement st, string be1a, string be1b, CodeBinaryOperatorType cbo)
        {
            CodeExpression con1 = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(be1a), cbo, new CodeVariableReferenceExpression(be1b));
            CodeConditionStatement ccs = new CodeConditionStatement(con1, new CodeStatement[] { st });
            return ccs;
        }
        public static CodeConditionStatement addIF(CodeStatement st, CodeExpression be1a, CodeExpression be1b, CodeBinaryOperatorType cbo)
        {
            // Wraps one statement in if (be1a cbo be1b) with no else. equals, operator > and
            // ifZeroCut use it for early returns.
            CodeExpression con1 = new CodeBinaryOperatorExpression(be1a, cbo, be1b);
            CodeConditionStatement ccs = new CodeConditionStatement(con1, new CodeStatement[] { st });
            return ccs;
        }
        public static CodeConditionStatement addIF(CodeStatement[] innerState2, string be1a, string be1b, string be2a, string be2b, CodeBinaryOperatorType cbo1, CodeBinaryOperatorType cbo2, CodeBinaryOperatorType main)
        {
            CodeExpression con1 = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(be1a), cbo1, new CodeVariableReferenceExpression(be1b)), main, new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(be2a), cbo2, new CodeVariableReferenceExpression(be2b)));
            CodeConditionStatement ccs = new CodeConditionStatement(con1, innerState2);
            return ccs;
        }
        public static CodeConditionStatement addIF(CodeStatement[] innerState2, CodeExpression be1a, CodeExpression be1b, CodeExpression be2a, CodeExpression be2b, CodeBinaryOperatorType cbo1, CodeBinaryOperatorType cbo2, CodeBinaryOperatorType main)
        {
            CodeExpression con1 = new CodeBinaryOperatorExpression(new CodeBinaryOperatorExpression(be1a, cbo1, be1b), main, new CodeBinaryOperatorExpression(be2a, cbo2, be2b));
            CodeConditionStatement ccs = new CodeConditionStatement(con1, innerState2);
            return ccs;
        }
        public CodeConditionStatement addIfElse(CodeStatement innerState1, CodeStatement innerState2, CodeExpression first, CodeExpression sec, CodeBinaryOperatorType cbo)
        {
            // Single-statement if/else; operator > nests two of these for its array-length cases.
            CodeConditionStatement ccs1 = new CodeConditionStatement(new CodeBinaryOperatorExpression(first, cbo, sec), new CodeStatement[] { innerState1 }, new CodeStatement[] { innerState2 });
            return ccs1;
        }
        public static CodeConditionStatement addIfElse(CodeStatement[] truest, CodeStatement[] elsest, string first, string sec, CodeBinaryOperatorType cbo)
        {
            CodeConditionStatement ccs1 = new CodeConditionStatement(new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(first), cbo, new CodeVariableReferenceExpression(sec)), truest, elsest);
            return ccs1;
        }
        public static CodeConditionStatement addIfElse(CodeStatement[] truest, CodeStatement[] elsest, CodeExpression first, CodeExpression sec, CodeBinaryOperatorType cbo)
        {
            // Array form, used by addition and ifZeroCut to place whole statement sequences in
            // each branch.
            CodeConditionStatement ccs1 = new CodeConditionStatement(new CodeBinaryOperatorExpression(first, cbo, sec), truest, elsest);
            return ccs1;
        }

        //addForLoop methods
        public static CodeIterationStatement addForLoop(string counter, string ite, CodeExpression st)
        {
            // The addForLoop variants emit for (int ite = 0; ite < counter; ite = ite + 1) around
            // a single body statement. String overloads put the counter text verbatim into the
            // condition, and this one wraps a raw expression as the body.
            CodeIterationStatement cf = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), ite, new CodePrimitiveExpression(0)), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.LessThan, new CodeVariableReferenceExpression(counter)),
                          new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), new CodeStatement[] { new CodeExpressionStatement(st) });
            return cf;
        }
        public static CodeIterationStatement addForLoop(CodeExpression counter, string ite, CodeStatement st)
        {
            CodeIterationStatement cf = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), ite, new CodePrimitiveExpression(0)), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.LessThan, counter),
                          new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), new CodeStatement[] { st });
            return cf;
        }
        public static CodeIterationStatement addForLoop(string counter, string ite, CodeStatement st, CodeBinaryOperatorType op)
        {
            // op replaces + in the step. Callers pass Add, so the loop still counts up by one.
            CodeIterationStatement cf = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), ite, new CodePrimitiveExpression(0)), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.LessThan, new CodeVariableReferenceExpression(counter)),
                          new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), op, new CodePrimitiveExpression(1))), new CodeStatement[] { st });
            return cf;
        }
        public static CodeIterationStatement addForLoop(CodeExpression counter, string ite, CodeStatement st, CodeBinaryOperatorType op)
        {
            CodeIterationStatement cf = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), ite, new CodePrimitiveExpression(0)), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.LessThan, counter),
                          new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), op, new CodePrimitiveExpression(1))), new CodeStatement[] { st });
            return cf;
        }
        public static CodeIterationStatement addForLoop(CodeExpression start, CodeExpression counter, string ite, CodeStatement st, CodeBinaryOperatorType op)
        {
            // Descending form: starts at start, runs while ite >= counter and steps with op, so
            // Subtract counts down to counter inclusive.
            CodeIterationStatement cf = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), ite, start), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), CodeBinaryOperatorType.GreaterThanOrEqual, counter),
                          new CodeAssignStatement(new CodeVariableReferenceExpression(ite), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(ite), op, new CodePrimitiveExpression(1))), new CodeStatement[] { st });
            return cf;
        }


        public static CodeIterationStatement addForLoopStatements(string counter, string i, int start, CodeStatement[] statements)
        {
            // Multi-statement loop starting at a fixed int; ToString's index:value loop uses it
            // with start 0.
            CodeIterationStatement cf = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), i, new CodePrimitiveExpression(start)), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.LessThan, new CodeVariableReferenceExpression(counter)),
                    new CodeAssignStatement(new CodeVariableReferenceExpression(i), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), statements);
            return cf;
        }
        public static CodeIterationStatement addForLoopStatements(CodeExpression counter, string i, int start, CodeStatement[] statements)
        {
            CodeIterationStatement cf = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), i, new CodePrimitiveExpression(start)), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.LessThan, counter),
                    new CodeAssignStatement(new CodeVariableReferenceExpression(i), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), statements);
            return cf;
        }
        public static CodeIterationStatement addForLoopStatements(CodeExpression counter, string i, CodeExpression start, CodeStatement[] statements)
        {
            // The start is given as an expression. The array-parsing loops in the string
            // constructor and allowedStrings use it, and their bodies also change i.
            CodeIterationStatement cf = new CodeIterationStatement(new CodeVariableDeclarationStatement(typeof(int), i, start), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.LessThan, counter),
                    new CodeAssignStatement(new CodeVariableReferenceExpression(i), new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(i), CodeBinaryOperatorType.Add, new CodePrimitiveExpression(1))), statements);
            return cf;
        }
        #endregion
        //code methods
        public CodeSnippetStatement extractCode(string input)
        {
            // Indents user text by eleven spaces at its start and after every newline, so
            // multi-line snippets line up inside the generated method body. For "a=1;\nreturn a;"
            // each line gets the eleven-space prefix. Snippets are otherwise emitted unchanged, so
            // the text must already be valid C#.
            string p = "           ";
            input = input.Insert(0, p);
            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == '\n')
                {
                    input = input.Insert(i + 1, p);
                    // Insertion adds only spaces after the newline, so the scan meets no new
                    // newlines; the extra step just skips the first inserted space.
                    i++;
                }
            }
            return new CodeSnippetStatement(input);
        }
        public static CodeVariableDeclarationStatement genDeclareInitExpression(Type t, string varName, string init)
        {
            // Declares a local of type t initialised with raw text; ToString uses it for string
            // array<i> = "".
            CodeVariableDeclarationStatement construct = new CodeVariableDeclarationStatement(t, varName, new CodeVariableReferenceExpression(init));
            return construct;
        }

        //generates code
        public void GenerateCSharpCode()
        {
            // Writes the whole compile unit through the C# CodeDOM provider; BracingStyle C puts
            // opening braces on their own lines. The StreamWriter replaces any existing file of
            // that name, and the using block closes it even if generation throws.
            CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");
            CodeGeneratorOptions options = new CodeGeneratorOptions();
            options.BracingStyle = "C";
            using (StreamWriter sourceWriter = new StreamWriter(outputFileName))
            {
                provider.GenerateCodeFromCompileUnit(targetUnit, sourceWriter, options);
            }
        }

    }
}
