// Stand-in for PAT's CUDD library (namespace PAT.Common.Classes.CUDDLib, a wrapper over the native CUDD
// decision diagram package), which no registry serves. A small managed decision diagram with only the members
// LatticeBasedOnBDD calls: nodes are hash-consed, so equal functions are the very same node; there are no
// complement edges; Ref/Deref and the manager start and close are no-ops, since the garbage collector frees nodes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PAT.Common.Classes.CUDDLib
{
    /// <summary>
    /// A decision diagram node: a terminal holding a value, or a test of variable index with a then and an else child.
    /// Only CUDD creates nodes, one per function; a serialized node comes back as that same node.
    /// </summary>
    [Serializable]
    public sealed class CUDDNode : ISerializable
    {
        internal readonly int index;
        internal readonly CUDDNode then, elze;
        internal readonly double value;
        internal readonly int id;

        internal CUDDNode(int index, CUDDNode then, CUDDNode elze, double value, int id)
        {
            this.index = index; this.then = then; this.elze = elze; this.value = value; this.id = id;
        }

        public bool IsConstant() { return then == null; }
        public CUDDNode GetThen() { return then; }
        public CUDDNode GetElse() { return elze; }
        public int GetIndex() { return index; }

        /// <summary>
        /// writes the diagram below this node as a list in which every node follows its children
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            var order = new List<CUDDNode>();
            var position = new Dictionary<CUDDNode, int>();
            Collect(this, order, position);
            info.SetType(typeof(SerializedNode));
            info.AddValue("indices", order.Select(n => n.index).ToArray());
            info.AddValue("thens", order.Select(n => n.then == null ? -1 : position[n.then]).ToArray());
            info.AddValue("elses", order.Select(n => n.elze == null ? -1 : position[n.elze]).ToArray());
            info.AddValue("values", order.Select(n => n.value).ToArray());
        }

        static void Collect(CUDDNode n, List<CUDDNode> order, Dictionary<CUDDNode, int> position)
        {
            if (position.ContainsKey(n)) return;
            if (n.then != null) { Collect(n.then, order, position); Collect(n.elze, order, position); }
            position[n] = order.Count;
            order.Add(n);
        }
    }

    /// <summary>
    /// The serialized form of a node; deserialization rebuilds it through the unique table, so it is the canonical node again.
    /// </summary>
    [Serializable]
    sealed class SerializedNode : ISerializable, IObjectReference
    {
        readonly int[] indices, thens, elses;
        readonly double[] values;

        SerializedNode(SerializationInfo info, StreamingContext context)
        {
            indices = (int[])info.GetValue("indices", typeof(int[]));
            thens = (int[])info.GetValue("thens", typeof(int[]));
            elses = (int[])info.GetValue("elses", typeof(int[]));
            values = (double[])info.GetValue("values", typeof(double[]));
        }

        public object GetRealObject(StreamingContext context)
        {
            var nodes = new CUDDNode[indices.Length];
            for (int i = 0; i < nodes.Length; i++)
                nodes[i] = thens[i] < 0 ? CUDD.Constant(values[i]) : CUDD.MakeNode(indices[i], nodes[thens[i]], nodes[elses[i]]);
            return nodes[nodes.Length - 1];
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// An ordered list of variables, the first one being the most significant bit of a vector index.
    /// </summary>
    public class CUDDVars
    {
        internal readonly List<CUDDNode> vars = new List<CUDDNode>();

        public void AddVar(CUDDNode var) { vars.Add(var); }
        public int GetNumVars() { return vars.Count; }
        public void Deref() { }
    }

    /// <summary>
    /// The node store and the operations. Variables are ordered by index; a value other than 0 counts as true.
    /// </summary>
    public static class CUDD
    {
        static readonly object store = new object();
        static readonly Dictionary<Tuple<int, int, int>, CUDDNode> unique = new Dictionary<Tuple<int, int, int>, CUDDNode>();
        static readonly Dictionary<double, CUDDNode> terminals = new Dictionary<double, CUDDNode>();
        static int nextId;

        public static readonly CUDDNode ZERO = Constant(0);
        public static readonly CUDDNode ONE = Constant(1);

        public static void InitialiseCUDD(int maxMemory, int uniqueSlots, int cacheSlots, double epsilon) { }
        public static void CloseDownCUDD() { }
        public static void Ref(CUDDNode node) { }
        public static void Deref(CUDDNode node) { }

        public static CUDDNode Constant(double value)
        {
            if (value == 0) value = 0;   // -0 and 0 are one terminal
            lock (store)
            {
                CUDDNode node;
                if (!terminals.TryGetValue(value, out node))
                    terminals[value] = node = new CUDDNode(int.MaxValue, null, null, value, nextId++);
                return node;
            }
        }

        internal static CUDDNode MakeNode(int index, CUDDNode then, CUDDNode elze)
        {
            if (then == elze) return then;
            var key = Tuple.Create(index, then.id, elze.id);
            lock (store)
            {
                CUDDNode node;
                if (!unique.TryGetValue(key, out node))
                    unique[key] = node = new CUDDNode(index, then, elze, 0, nextId++);
                return node;
            }
        }

        public static CUDDNode Var(int i) { return MakeNode(i, ONE, ZERO); }

        /// <summary>
        /// the empty vector, i.e. the constant 0
        /// </summary>
        public static CUDDNode Create() { return ZERO; }

        static CUDDNode Cofactor(CUDDNode n, int index, bool then)
        {
            return n.index != index ? n : then ? n.then : n.elze;
        }

        static CUDDNode Apply(Func<double, double, double> op, CUDDNode a, CUDDNode b, Dictionary<Tuple<int, int, int>, CUDDNode> memo)
        {
            if (a.IsConstant() && b.IsConstant()) return Constant(op(a.value, b.value));
            var key = Tuple.Create(a.id, b.id, 0);
            CUDDNode result;
            if (memo.TryGetValue(key, out result)) return result;
            int top = Math.Min(a.index, b.index);
            result = MakeNode(top, Apply(op, Cofactor(a, top, true), Cofactor(b, top, true), memo),
                                   Apply(op, Cofactor(a, top, false), Cofactor(b, top, false), memo));
            return memo[key] = result;
        }

        static CUDDNode Ite(CUDDNode f, CUDDNode g, CUDDNode h, Dictionary<Tuple<int, int, int>, CUDDNode> memo)
        {
            if (f.IsConstant()) return f.value != 0 ? g : h;
            var key = Tuple.Create(f.id, g.id, h.id);
            CUDDNode result;
            if (memo.TryGetValue(key, out result)) return result;
            int top = Math.Min(f.index, Math.Min(g.index, h.index));
            result = MakeNode(top, Ite(Cofactor(f, top, true), Cofactor(g, top, true), Cofactor(h, top, true), memo),
                                   Ite(Cofactor(f, top, false), Cofactor(g, top, false), Cofactor(h, top, false), memo));
            return memo[key] = result;
        }

        static CUDDNode Apply(Func<bool, bool, bool> op, CUDDNode a, CUDDNode b)
        {
            lock (store)
                return Apply((x, y) => op(x != 0, y != 0) ? 1 : 0, a, b, new Dictionary<Tuple<int, int, int>, CUDDNode>());
        }

        public static class Function
        {
            public static CUDDNode And(CUDDNode a, CUDDNode b) { return Apply((x, y) => x && y, a, b); }
            public static CUDDNode Or(CUDDNode a, CUDDNode b) { return Apply((x, y) => x || y, a, b); }
            public static CUDDNode Xor(CUDDNode a, CUDDNode b) { return Apply((x, y) => x != y, a, b); }
            public static CUDDNode Implies(CUDDNode a, CUDDNode b) { return Apply((x, y) => !x || y, a, b); }
            public static CUDDNode Not(CUDDNode a) { return Apply((x, y) => !x, a, ONE); }

            /// <summary>
            /// if f then g else h, for any f, g and h
            /// </summary>
            public static CUDDNode ITE(CUDDNode f, CUDDNode g, CUDDNode h)
            {
                lock (store)
                    return Ite(f, g, h, new Dictionary<Tuple<int, int, int>, CUDDNode>());
            }
        }

        public static class Matrix
        {
            /// <summary>
            /// sets entry index of the vector dd over vars to value; vars[0] gives the most significant bit of index
            /// </summary>
            public static CUDDNode SetVectorElement(CUDDNode dd, CUDDVars vars, long index, double value)
            {
                CUDDNode entry = ONE;
                int n = vars.GetNumVars();
                for (int k = 0; k < n; k++)
                {
                    CUDDNode var = vars.vars[k];
                    entry = Function.And(entry, ((index >> (n - 1 - k)) & 1) != 0 ? var : Function.Not(var));
                }
                return Function.ITE(entry, Constant(value), dd);
            }
        }

        public static class Print
        {
            /// <summary>
            /// prints the non-zero entries of the vector dd over vars, one group of indices per path:
            /// a bit per variable of vars, '-' where the entry does not depend on it, then the value
            /// </summary>
            public static void PrintVector(CUDDNode dd, CUDDVars vars)
            {
                var bits = new char[vars.GetNumVars()];
                var entries = new List<string>();
                PrintPaths(dd, vars, bits, entries);
                Console.WriteLine(entries.Count == 0 ? "0" : string.Join(" ", entries));
            }

            static void PrintPaths(CUDDNode n, CUDDVars vars, char[] bits, List<string> entries)
            {
                if (n.IsConstant())
                {
                    if (n.value != 0) entries.Add(new string(bits).Replace('\0', '-') + ":" + n.value);
                    return;
                }
                int k = vars.vars.FindIndex(v => v.index == n.index);
                if (k >= 0) bits[k] = '1';
                PrintPaths(n.then, vars, bits, entries);
                if (k >= 0) bits[k] = '0';
                PrintPaths(n.elze, vars, bits, entries);
                if (k >= 0) bits[k] = '\0';
            }
        }
    }
}
