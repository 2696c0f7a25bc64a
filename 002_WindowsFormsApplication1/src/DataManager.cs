/*
 * Stores named matrices over a semiring type T in two tables, one per matrix form (0 and 1), next
 * to a flat list that pairs each matrix name with its type string. create parses and vets cell
 * strings, stores the matrix and can render its graph to test_gviz.png through GraphViz.
 * updateImage, removeMatrix and load_and_compute then look matrices up by name and form. Results,
 * list changes, image changes and sizes reach the view only through the four events, which attach
 * wires to an observer; these methods raise the events without checking for subscribers, so attach
 * must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace Analysis_Part
{
    /// <summary>
    /// Serializable so the whole model dictionary can be written with BinaryFormatter; the events
    /// are excluded from serialization, so a loaded instance has no subscribers until attach runs
    /// again.
    /// </summary>
    [Serializable]
    public class DataManager<T> : IModel, IModel_Extension
        where T : class
    {
        /// <summary>
        /// Form-0 matrices, keyed by the name part before any '-', each value a Matrix&lt;T&gt;.
        /// </summary>
        private Hashtable matrices_formversion_wa;
        /// <summary>
        /// Form-1 matrices, keyed and filled the same way.
        /// </summary>
        private Hashtable matrices_formversion_cts;
        /// <summary>
        /// Flat list of pairs: each stored name is followed directly by its type string (t, or
        /// t-suffix), and getNames, addSemiring_types and removeMatrix all depend on this
        /// adjacency.
        /// </summary>
        public List<string> names;

        [field:NonSerialized]
        public event ModelHandler0<DataManager<T>> load_obj;
        [field: NonSerialized]
        public event ModelHandler1<DataManager<T>> changed;
        [field: NonSerialized]
        public event ModelHandler2<DataManager<T>> newImage;
        [field: NonSerialized]
        public event UpdateDimension<DataManager<T>> update_Dimension;

        public DataManager()
        {
            matrices_formversion_wa = new Hashtable();
            matrices_formversion_cts = new Hashtable();
            names = new List<string>();
        }
        /// <summary>
        /// Form 0 or 1 returns name/type pairs for that form's table; any other value, such as -1,
        /// returns the names list itself rather than a new list.
        /// </summary>
        public List<string> getNames(int matrix_form) {
            List<string> names = this.names;
            if (matrix_form == 0)
            {
                names = addSemiring_types(matrices_formversion_wa);
            }
            if(matrix_form == 1){
                names = addSemiring_types(matrices_formversion_cts);
            }
            return names;
        }
        /// <summary>
        /// For each key, adds the key and the type string that follows it in names; the order is
        /// the Hashtable's enumeration order, which need not match insertion order.
        /// </summary>
        private List<string> addSemiring_types(Hashtable matrices) {
            List<string> names = new List<string>();
            foreach (DictionaryEntry entry in matrices)
            {
                names.Add((string)entry.Key);
                int index = this.names.FindIndex(str => str == (string)entry.Key);
                names.Add((this.names.ElementAt(index + 1)));
            }
            return names;
        }
        public void updateImage(string matrix, string semi, bool viz, int matrix_form)
        {
            // An unlisted name does nothing and raises no event.
            if (names.Contains(matrix))
            {
                Matrix<T> mat;
                if (matrix_form == 0)
                    mat = (Matrix<T>)matrices_formversion_wa[matrix];
                else
                    mat = (Matrix<T>)matrices_formversion_cts[matrix];

                // update_Dimension is raised before the picture is produced and newImage is
                // raised, so observers get the new size before the new image.
                updateDimension(mat.rows(), mat.columns());

                string[] alpha = new string[0];
                if (viz)
                {
                    visualizeGraph(mat, alpha, matrix_form);
                    updateImage();
                }
                else
                {
                    // Without visualization the placeholder image overwrites test_gviz.png, so the
                    // view still has a file for this matrix.
                    File.Copy("no_viz.png", "test_gviz.png", true);
                    updateImage();
                }
            }
        }

        public void removeMatrix(string matrix, string semi, int matrix_form)
        {
            if (names.Contains(matrix))
            {
                if (matrix_form == 0)
                    matrices_formversion_wa.Remove(matrix);
                else
                    matrices_formversion_cts.Remove(matrix);
                // The type entry after the name is removed first so that index still points at the
                // name; removing the name first would shift the type entry down to index, and
                // RemoveAt(index + 1) would hit the next pair.
                int index = names.IndexOf(matrix);
                names.RemoveAt(index + 1);
                names.Remove(matrix);
                updateViewList();
            }

        }
        /// <summary>
        /// Builds a list of result text and raises load_obj with it. With optimzized set it runs
        /// OptimizedAlgorithmB; otherwise, only when cts, upto and threshold are all off,
        /// AlgorithmB runs on a worker thread. cts, threshold and upto are then checked
        /// independently, so one call can add bisimulation text and show several message boxes.
        /// </summary>
        public void load_and_compute(string matrix, string semi, int matrix_form, bool complete, bool optimzized, bool cts = false, bool upto = false, bool threshold = false, uint t = 0)
        {
            bool should_abort = false;
            if (names.Contains(matrix))
            {
                Matrix<T> mat;
                if (matrix_form == 0)
                    mat = (Matrix<T>)matrices_formversion_wa[matrix];
                else
                    mat = (Matrix<T>)matrices_formversion_cts[matrix];

                List<string> resultList = new List<string>();
                resultList.Add("Input matrix :  \n");
                resultList.Add(mat.ToString());
                Stopwatch watch = new Stopwatch();
                watch.Start();
                List<Matrix<T>> transition = new List<Matrix<T>>();
                string equi_array = "";
                if (optimzized)
                {
                    // Every returned matrix is kept in transition, but only element 0 is printed
                    // and used for the equal states.
                    Matrix<T>[] arr = mat.OptimizedAlgorithmB();
                    for (int i = 0; i < arr.Count(); i++)
                    {
                        transition.Add(arr[i]);
                    }
                    equi_array = getEquiStates(arr[0]);
                    resultList.Add(arr[0].ToString());
                    resultList.Add(equi_array);
                }
                else
                {
                    if (!cts && !upto && !threshold) {

                        // The lambda captures should_abort, so the ref passed to startComputation
                        // refers to the shared captured variable, and its final write is seen by
                        // the polling loop below.
                        var thread = new System.Threading.Thread(() => startComputation(mat, complete, resultList, ref should_abort));
                        thread.Start();
                        // Polls once a second; the calling thread blocks here until the worker
                        // sets the flag after adding its results, so resultList is complete when
                        // load_obj is raised.
                        while (!should_abort)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                        Console.WriteLine("Main aborting new thread.");
                        // Abort and Join run only after the flag is set, and setting it is the
                        // worker's last statement.
                        thread.Abort("Information from Main.");
                        thread.Join();
                        Console.WriteLine("New thread terminated - Main exiting.");
                    }
                }
                if (cts) {
                    resultList.Add("\nCTS bisimulation :  \n" + Matrix<T>.ctsBisim(mat, mat).ToString());
                }
                if (threshold) {
                    // The threshold is built as a T by passing t to T's constructor through
                    // Activator.
                    var res = mat.bonchiThreshold(Activator.CreateInstance(typeof(T),t) as T);
                    if (res)
                        MessageBox.Show("Threshold respected.");
                    else { 
                        MessageBox.Show("Threshold not respected.");
                    }
                }
                if (upto) {

                    var res2 = mat.bonchiVectors();
                    if (res2)
                        MessageBox.Show("The vectors are language equivalent.");
                    else { 
                        MessageBox.Show("The vectors are not language equivalent.");
                    }
                
                }
                watch.Stop();
                // Raised for every listed name, even when no branch above ran, so the input matrix
                // text is still delivered.
                load_obj(this, new ModelEventArgs(resultList));
            }
        }
        /// <summary>
        /// Runs on the worker thread: adds every step matrix from AlgorithmB, then the equal states
        /// of the last one, and sets should_abort last so the waiting thread reads a finished list.
        /// </summary>
        public void startComputation(Matrix<T> mat, bool complete, List<string> resultList, ref bool should_abort)
        {
            List<Matrix<T>> transition = new List<Matrix<T>>();
            string equi_array = "";
            transition = mat.AlgorithmB(complete);
            equi_array = getEquiStates(transition[transition.Count() - 1]);
            foreach (Matrix<T> m in transition)
            {
                resultList.Add(m.ToString());
            }
            resultList.Add(equi_array);
            should_abort = true;
        }
        /// <summary>
        /// Groups the columns of m that are equal and lists each group as 1-based numbers, first
        /// column first. For three equal columns 0, 1 and 2: at j = 0, column 1 gives "2", column 2
        /// gives "2,3" and is marked used, so the line is "1,2,3"; column 1 later records an empty
        /// string, and empty entries are not printed.
        /// </summary>
        public string getEquiStates(Matrix<T> m)
        {
            string result = "\nEqual states are:\n";
            Dictionary<int, string> used = new Dictionary<int, string>();
            for (int j = 0; j < m.columns(); j++)
            {
                if (!used.Keys.Contains(j))
                {
                    string states = "";
                    for (int i = j + 1; i < m.columns(); i++)
                    {
                        if (!used.Keys.Contains(i))
                        {
                            // Equality uses Matrix<T>'s == on new single-column matrices built
                            // from each column.
                            if (new Matrix<T>(m.column(j)) == new Matrix<T>(m.column(i)))
                            {

                                if (states == "")
                                {
                                    states += (i + 1).ToString();
                                }
                                else
                                {
                                    states = states + "," + (i + 1).ToString();
                                    used.Add(i, "");
                                }
                            }
                        }
                    }
                    // Every scanned column is recorded, with an empty string when it matched no
                    // later column.
                    used.Add(j, states);
                }
            }
            foreach (int key in used.Keys)
            {
                if (used[key] != "")
                {
                    result += (key + 1).ToString() + "," + used[key] + "\n";
                }
            }
            return result;
        }
        /// <summary>
        /// A name such as "M-x" is split at the first '-' into the stored name "M" and the suffix
        /// "x", which is appended to t as "t-x" in names; MatrixName keeps the whole name. A '-' at
        /// position 0 is not taken as a separator. Cells are read row by row from input at index i
        /// * c + j, so input needs r * c entries.
        /// </summary>
        public void create(string t, string[] input, string[] alphabet, string name, int r, int c, bool viz, int matrix_form)
        {
            int semiring = name.IndexOf('-');
            string name_orig = name;
            string name_semi = "";
            if (semiring > 0) {
                name_orig = name.Substring(0, semiring);
                name_semi = name.Substring(semiring + 1, name.Length - semiring - 1);
            }
            if (!names.Contains(name_orig))
            {
                Matrix<T> matrix = new Matrix<T>(r, c);
                matrix.MatrixName = name;
                for (int i = 0; i < r; i++)
                {
                    for (int j = 0; j < c; j++)
                    {
                        // When a type named t exists and has allowedStrings, that method is
                        // invoked on a default T to vet the cell string before T is built from it.
                        object obj = Activator.CreateInstance(typeof(T), null);
                        System.Type type = System.Type.GetType("Analysis_Part." + t);
                        try
                        {
                            System.Reflection.MethodInfo method = type.GetMethod("allowedStrings");
                            bool allowed = (bool)method.Invoke(obj, new object[] { input[i * c + j] });
                            if (allowed)
                            {
                                try
                                {
                                    T x = Activator.CreateInstance(typeof(T), input[i * c + j]) as T;
                                    matrix.set(i, j, x);
                                }
                                catch
                                {
                                    // Any bad cell ends create before names, tables or the image
                                    // change, so failed input leaves nothing stored.
                                    MessageBox.Show("Check your input. Do you set all seperators: [],#  or , correctly?");
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show("No "+input[i * c + j] +" allowed for this semiring!");
                                return;
                            }
                        }
                        catch
                        {
                            // Reached when reflection fails, for instance when no type named t
                            // exists or it has no allowedStrings; the cell string then goes to T's
                            // constructor without vetting.
                            try
                            {
                                T x = Activator.CreateInstance(typeof(T), input[i * c + j]) as T;
                                matrix.@set(i, j, x);
                            }
                            catch
                            {
                                MessageBox.Show("Check your input. Do you set all seperators: [] and , correctly?");
                                return;
                            }
                        }
                    }
                }
                if (viz)
                    visualizeGraph(matrix, alphabet, matrix_form);
                else {
                    System.IO.File.Copy("no_viz.png", "test_gviz.png", true);
                }
                // Name and type are added as an adjacent pair, the layout addSemiring_types and
                // removeMatrix expect.
                names.Add(name_orig);

                if(semiring > 0)t = t + "-" + name_semi;
                names.Add(t);
                // A form other than 0 or 1 still lists the name and type but stores the matrix in
                // neither table.
                if (matrix_form == 0)
                {
                    matrices_formversion_wa.Add(name_orig, matrix);
                }
                if (matrix_form == 1)
                {
                    matrices_formversion_cts.Add(name_orig, matrix);
                }
                // Raised only after a successful store; a duplicate name only shows a message.
                updateViewList();
            }
            else
                MessageBox.Show("Name of Matrix already exists!");
        }
        /// <summary>
        /// Writes the matrix as a GraphViz digraph: each column is a source state, and rows come in
        /// blocks of n, one block per target state and one row per letter; form 0 adds a final row
        /// drawn as edges to invisible nodes. For 3 states, 2 letters and form 0 there are 7 rows,
        /// so n = (7 - 1) / 3 = 2.
        /// </summary>
        public void visualizeGraph(Matrix<T> matrix, string[] alpha, int matrix_form)
        {
            Type type = typeof(T);
            int no_row_zero = 1;
            if (matrix_form == 1)
                no_row_zero = 0;

            int n = (matrix.rows() - no_row_zero) / matrix.columns();
            int m = matrix.columns();

            Dictionary<int, string> alphabet = new Dictionary<int, string>();
            // Given labels are used by position; otherwise letters are named a0 up to a(n-1).
            if (alpha.Length != 0)
            {
                for (int a = 0; a < alpha.Length; a++)
                {
                    alphabet.Add(a, alpha[a]);
                }
            }
            else
            {
                for (int a = 0; a < n; a++)
                {
                    alphabet.Add(a, "a" + a);
                }
            }
            // Invisible helper nodes h0, h1 and so on, one per state, are the targets of the
            // output edges.
            string temp = "{ node [margin=0  width=0.5 shape=circle ] h0 [color=white fontcolor=white ]";
            for (int k = 1; k < m; k++)
            {
                temp += " h" + k + " [color=white fontcolor=white ]";
            }
            temp += "}";

            for (int i = 0; i < m; i++)
            {
                // x is the target state of row j and z its position within the block, so x = j / n
                // and the letter index is j % n; with n = 2, row 3 gives target 1 and letter 1.
                int x = 0;
                int z = 0;
                for (int j = 0; j < matrix.rows(); j++)
                {
                    // Zero is looked up as a public static method on T and compared through
                    // dynamic, so T must provide it; zero entries draw no edge.
                    if (matrix.@get(j, i) != (dynamic)type.GetMethod("Zero").Invoke(null, null))
                    {
                        if (no_row_zero == 1 && j == matrix.rows() - 1)
                        {
                            // In form 1 there is no output row, so only form 0 draws the last row
                            // as output edges.
                            temp += i + "->h" + i + "[label=\"" + ((T)matrix.@get(j, i)).ToString() + "\"];";
                        }
                        else
                            temp = temp + i + "->" + x + "[label=\"" + alphabet[j % n] + ": " + ((T)matrix.@get(j, i)).ToString() + "\"];";
                    }
                    z++;
                    if (z == n)
                    {
                        x++;
                        z = 0;
                    }
                }
            }

            var getStartProcessQuery = new GraphVizWrapper.Queries.GetStartProcessQuery();
            var getProcessStartInfoQuery = new GraphVizWrapper.Queries.GetProcessStartInfoQuery();
            var registerLayoutPluginCommand = new GraphVizWrapper.Commands.RegisterLayoutPluginCommand(getProcessStartInfoQuery, getStartProcessQuery);

            var wrapper = new GraphVizWrapper.GraphGeneration(getStartProcessQuery, getProcessStartInfoQuery, registerLayoutPluginCommand);
            // Renders the assembled DOT text to PNG bytes.
            byte[] output_graph = wrapper.GenerateGraph("digraph{" + temp + "}", GraphVizWrapper.Enums.GraphReturnType.Png);

            // A failed write is only logged to the console, so the file may still hold the
            // previous image.
            try
            {
                using (FileStream fs = new FileStream("test_gviz.png", FileMode.Create, FileAccess.Write))
                {
                    fs.Write(output_graph, 0, output_graph.Length);
                    fs.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(
                   "Exception caught in process: {0}", e.ToString());
            }
        }
        public void updateViewList()
        {
            // Observers get the fixed string "matrix_managment", not the list itself.
            changed(this, new ModelEventArgs1("matrix_managment"));
        }
        public void updateImage()
        {
            // Raised with no sender or arguments.
            newImage();
        }
        public void updateDimension(int row, int col) {
            update_Dimension(this, new ModelEvent_updateDimension(row, col));
        }
        /// <summary>
        /// Subscribes the observer's four handlers; each call adds more subscriptions, so attaching
        /// the same observer twice makes it handle each event twice.
        /// </summary>
        public void attach(IModelObserver imo)
        {
            load_obj += new ModelHandler0<DataManager<T>>(imo.showSelectedMatrix);
            changed += new ModelHandler1<DataManager<T>>(imo.viewListchanged);
            newImage += new ModelHandler2<DataManager<T>>(imo.updateImage);
            update_Dimension += new UpdateDimension<DataManager<T>>(imo.updateDimension);
        }
    }
}
