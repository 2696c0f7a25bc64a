/*
 * Holds shared string keys and reusable CodeDom pieces for building code. The string constants
 * name semiring kinds, which the controllers and models use as dictionary keys and event tags:
 * Constants.ASR selects the DataModelExd2 path in Controller.getDataDict, and Constants.DP tags
 * saves from the direct-product panel. Other strings, such as "Addition" and "==", label
 * operations. The static expressions are literals 0, 1, true and false, and references to the
 * locals a, b, i, j, ret, str and split.
 */
using System.CodeDom;

namespace Generator_2._0 {
    public static class Constants {
        public const string algoB = "WindowsFormsApplication1";

        public const string ADD = "Addition";
        public const string MUL = "Multiplication";
        public const string SUB = "Subtraction";
        public const string DIV = "Division";
        public const string EQUAL = "==";
        public const string GREATER = ">";
        public const string Z = "Zero";
        public const string O = "One";
        public const string LINCOMBI = "LinearCombi";
        public const string C1 = "Constructor(Module)";
        public const string C2 = "Constructor(attributes)";
        public const string C3 = "Constructor(string)";
        public const string CM = "Componentwise-Member";

        public const string SF = "shortFraction"; //            SF = shortFraction

        public const string SB = "Write code";

        public const string FL = "FiniteLattice";
        public const string ASR = "Arbitrary Semiring";
        public const string DP = "Direct Product";
        public const string FE = "Field-Extension";
        public const string FR = "Field-OfFraction";
        public const string LM = "Lattice-based";
        public static CodePrimitiveExpression one = new CodePrimitiveExpression(1);
        public static CodePrimitiveExpression zero = new CodePrimitiveExpression(0);
        public static CodePrimitiveExpression true_expr = new CodePrimitiveExpression(true);
        public static CodePrimitiveExpression false_expr = new CodePrimitiveExpression(false);
        public static CodeVariableReferenceExpression a = new CodeVariableReferenceExpression("a");
        public static CodeVariableReferenceExpression b = new CodeVariableReferenceExpression("b");

        public static CodeVariableReferenceExpression i = new CodeVariableReferenceExpression("i");
        public static CodeVariableReferenceExpression j = new CodeVariableReferenceExpression("j");

        public static CodeVariableReferenceExpression ret = new CodeVariableReferenceExpression("ret");
        public static CodeVariableReferenceExpression str = new CodeVariableReferenceExpression("str");
        /// <summary>
        /// Declares string[] split, set by an unqualified call getSplit(str, info, basetypes). The
        /// null target object means the emitted call has no qualifier, so the generated code needs
        /// str, info and basetypes in scope and a getSplit method reachable from there.
        /// </summary>
        public static CodeVariableDeclarationStatement vst = new CodeVariableDeclarationStatement(typeof(string[]), "split", new CodeMethodInvokeExpression(null, "getSplit", new CodeExpression[] { str, new CodeVariableReferenceExpression("info"), new CodeVariableReferenceExpression("basetypes") }));
        /// <summary>
        /// Refers to the variable that vst declares, so its name must stay equal to the one given
        /// in vst.
        /// </summary>
        public static CodeVariableReferenceExpression split = new CodeVariableReferenceExpression("split");
    }
}
