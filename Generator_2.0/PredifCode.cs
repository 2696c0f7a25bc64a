/*
 * Generates C# source text for method bodies that do element-wise array arithmetic and solve for a
 * linear combination over a generated element type, with classname spliced in wherever the type is
 * named. Each method only returns a string, and the bodies call one another by name:
 * LinearCombination calls Transpose, DeepRowListCopy, DeepArrayCopy and both elimination steps,
 * and the elimination steps call DivideArray, SubtractArray and MultiplyCopyArray. The code these
 * bodies go into must also supply the parameters a, b, set, vec and p, and the helpers Zero, min,
 * the swap methods, Permutation and LinearCombination<T>.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Generator_2._0
{
    public static class PredifCode
    {
        /// <summary>
        /// Divides every element of a by the scalar b in place; classname does not appear in the
        /// returned text.
        /// </summary>
        public static string DivideArray(string classname)
        {
            return "          for (int i = 0; i < a.Length; ++i) a[i] = a[i] / b;\n";
        }
        public static string MultiplyArray(string classname)
        {
            return "          for (int i = 0; i < a.Length; ++i) a[i] = a[i] * b;\n";
        }
        /// <summary>
        /// Scales a copy rather than a itself, so elimination can subtract a multiple of the pivot
        /// row without changing that row.
        /// </summary>
        public static string MultiplyCopyArray(string classname)
        {
            return "          "+classname+"[] result = CopyArray(a);\n          MultiplyArray(result, b);\n          return result;\n";
        }
        /// <summary>
        /// Subtracts element by element, reading b[i] for every index of a, so b must be at least
        /// as long as a; SubtractArray1 below subtracts a single scalar instead.
        /// </summary>
        public static string SubtractArray(string classname)
        {
            return "           for (int i = 0; i < a.Length; ++i) a[i] = a[i] - b[i];\n";
        }
        public static string AddArray(string classname)
        {
            return "           for (int i = 0; i < a.Length; ++i) a[i] = a[i] + b[i];\n";
        }
        public static string SubtractArray1(string classname)
        {
            return "           for (int i = 0; i < a.Length; ++i) a[i] = a[i] - b;\n";
        }
        public static string AddArray1(string classname)
        {
            return "           for (int i = 0; i < a.Length; ++i) a[i] = a[i] + b;\n";
        }
        public static string Transpose(string classname)
        {
            return "        return Transpose<" + classname + ">(a);\n";
        }
        public static string CopyArray(string classname,List<string> member)
        {
            // Builds the constructor arguments from member.Count alone, not from the member names;
            // with three members the text is "a[i].mem0,a[i].mem1,a[i].mem2", and with none the
            // constructor gets no arguments.
            string allmem="";
            for (int i=0;i<member.Count;i++)
            if (i!=member.Count-1) allmem+="a[i].mem"+i+",";
            else allmem+="a[i].mem"+i;
            return "        "+classname+"[] result = new "+classname+"[a.Length];\n        for (int i = 0; i < a.Length; ++i) result[i] = new "+classname+"("+allmem+");\n        return result;";
        }
        /// <summary>
        /// Produces the same text as CopyArray.
        /// </summary>
        public static string DeepArrayCopy(string classname,List<string> member)
        {
            string allmem = "";
            for (int i = 0; i < member.Count; i++)
                if (i != member.Count - 1) allmem += "a[i].mem" + i + ",";
                else allmem += "a[i].mem" + i;
            return "        " + classname + "[] result = new " + classname + "[a.Length];\n        for (int i = 0; i < a.Length; ++i) result[i] = new " + classname + "(" + allmem + ");\n        return result;";
        }
        public static string DeepRowListCopy(string classname, List<string> member)
        {
            string allmem = "";
            for (int i = 0; i < member.Count; i++)
                if (i != member.Count - 1) allmem += "set[i][j].mem" + i + ",";
                else allmem += "set[i][j].mem" + i;
            // Builds each row as a new array of that row's own length, so rows of different
            // lengths keep their shape.
            return "        List<"+classname+"[]> result = new List<"+classname+"[]>();\n        for (int i = 0; i < set.Count; ++i)\n        {\n        "+classname+"[] row = new "+classname+"[set[i].Length];\n        for (int j = 0; j < set[i].Length; ++j)\n        {\n        row[j] = new "+classname+"("+allmem+");\n        }\n        result.Add(row);\n        }\n        return result;\n";
        }
        public static string DownwardElimination(string classname)
        {
            // Reduces set to echelon form along the diagonal while applying the same row
            // operations to vec. A nonzero pivot row is divided by its pivot and cleared from the
            // rows below. On a zero pivot, the body searches later rows and columns for a nonzero
            // entry, swaps rows and columns, records the column swap in p, and decrements i so the
            // same step runs again with the new pivot.
            return
@"       if (set.Count == 0) return;
       for (int i = 0; (i< set[0].Length) && (i<set.Count); ++i)
       {
       if (set[i][i] != Zero())
       {
           vec[i] /= set[i][i];
           DivideArray(set[i], set[i][i]);
           for (int j = i+1; j < set.Count; ++j)
           {
                vec[j] -= vec[i] * set[j][i];
                SubtractArray(set[j], MultiplyCopyArray(set[i], set[j][i]));
           }
       }
       else
       {
           int k = i;
           int j = i;
           for (j = i; (j < set.Count) && (set[j][k] == Zero()); ++j) 
           {
               for (k = i; (k < set[0].Length) && (set[j][k] == Zero()); ++k) ;
                if (k == set[0].Length) k = i;
                if (set[j][k] != Zero()) break;
           }
       if ((j < set.Count)&&(set[j][k] != Zero()))
       {
        swapListIndex(set, i, j);
        swapArrayIndex(vec, i, j);
        swapArrayIndexInList(set, i, k);
        p.AddIndexPair(i--, k);
       }
       }
       }
";
        }
        public static string UpwardElimination(string classname)
        {
            // Runs back substitution from the last diagonal index. A nonzero vec[i] above a zero
            // pivot, or a nonzero vec entry past the column count, clears CombinationExists, and
            // multiplicands for columns past vec's length are set to Zero.
            return
@"        LinearCombination<"+classname+@"> lc = new LinearCombination<"+classname+@">();
        lc.CombinationExists = true;
        if (set.Count == 0)
        {
        lc.CombinationExists = false;
        return lc;
        }
        lc.Multiplicands = new "+classname+@"[set[0].Length];
        for (int i = min(set[0].Length, vec.Length) - 1; i > -1; --i)
        {
        if (vec[i] != Zero() && set[i][i] == Zero()) lc.CombinationExists = false;
        for (int j = i-1; j > -1; --j)
        {
        vec[j] -= vec[i] * set[j][i];
        SubtractArray(set[j], MultiplyCopyArray(set[i], set[j][i]));
        }
        lc.Multiplicands[i]=vec[i];
        }
        for (int i = set[0].Length; i < vec.Length; ++i) if (vec[i] != Zero()) lc.CombinationExists = false;
        for (int i = vec.Length; i < set[0].Length; ++i) lc.Multiplicands[i] = Zero();
        return lc;
";
        }
        public static string LinearCombination(string classname)
        {
            // Transposes a copy of set so each input vector becomes a column of the system, and
            // works on a copy of vec so the caller's arrays stay unchanged. At the end, p.ApplyTo
            // puts the multiplicands back in their original column order after the column swaps.
            return
@"        List<" + classname + @"[]> setT = Transpose(DeepRowListCopy(set));
        Permutation p = new Permutation();
        " + classname + @"[] vecCopy = DeepArrayCopy(vec);
        DownwardElimination(setT, vecCopy, p);
        LinearCombination<" + classname + @"> lc = UpwardElimination(setT, vecCopy);
        p.ApplyTo<" + classname + @">(lc.Multiplicands);
        return lc;
";
        }

       
    }
}
