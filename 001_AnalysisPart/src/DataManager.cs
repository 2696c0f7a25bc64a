/*
 * Stores user-entered matrices over a generic semiring type T, runs analysis algorithms on them in
 * a background thread, and renders a chosen matrix as a Graphviz PNG. Matrices live in one of two
 * hashtables keyed by name, chosen by matrix_form (0 or 1). The names list holds each name
 * followed by its semiring type string for the GUI. create parses and stores a matrix, updateImage
 * and removeMatrix act on stored ones, and LoadAndCompute starts a worker that reports through
 * load_obj unless stop_Computation has cleared computeUntilEnd. The handler fields are invoked
 * without a null check, so observers must be wired with attach before any event is raised.
 */
using System;
using System.Threading;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using GraphVizWrapper.Queries;
using GraphVizWrapper.Commands;
using GraphVizWrapper.Enums;
using GraphVizWrapper;

///<summary>
/// :description:
/// The model handler class \lstinline|DataManager<T>| handles the computation of the computation algorithm 
/// and the visualization i.e., the graph representation when the algorithm terminates. Therefore an integrated 
/// graph visualization library has been used called \emph{GraphVizWrapper}.
///</summary>
namespace Analysis_Part {
	//###############################################################################
	//####                                                                       ####
	//####                          data managment                               ####
	//####                                                                       ####
	//###############################################################################

	//  A DataManager object is similar to a Database (storing and loading
	//	the matrices

	/// <summary>
	/// Model
	/// </summary>
	/// extends model
	///<seealso cref="Analysis_Part.IModel"/>
	[Serializable()]
	public class DataManager<T> : IModel, IModel_Extension where T : class {

		/// <summary>
		/// The handler fields and the worker thread are NonSerialized, so serializing a DataManager
		/// keeps the two matrix tables, the names list, computeUntilEnd and currentMatrix.
		/// </summary>
		[NonSerialized]
		private ModelHandler0<DataManager<T>> loadObjHandler;
		[NonSerialized]
		private ModelHandler1<DataManager<T>> changedHandler;
		[NonSerialized]
		private ModelHandler2<DataManager<T>> newImageHandler;
		[NonSerialized]
		private UpdateDimension<DataManager<T>> updateDimensionHandler;

		//we have two different storage systems for different input-forms
		//i.e., row_stacking oder column_stacking semirings
		private Hashtable matrices_formversion_wa, matrices_formversion_cts;

		//the combobox adds an '-' in case the same matrix for another semiring type exists
		public List<String> names;

		[NonSerialized]
		private Thread computationThread;
		/// <summary>
		/// Written by the GUI thread in stop_Computation and read by the worker before it raises
		/// load_obj; volatile lets the worker see the cleared value. LoadAndCompute sets it back to
		/// true at the start of each run.
		/// </summary>
		public volatile Boolean computeUntilEnd = true;
		/// <summary>
		/// Kept so that stop_Computation can print the matrix whose computation was interrupted.
		/// </summary>
		private Matrix<T> currentMatrix;

		/// <summary>
		/// Like the three events below, the accessors store subscriptions in the non-serialized
		/// handler fields, which the update methods then call directly.
		/// </summary>
		public event ModelHandler0<DataManager<T>> load_obj
		{
			add { loadObjHandler += value; }
			remove { loadObjHandler -= value; }
		}

		public event ModelHandler1<DataManager<T>> changed
		{
			add { changedHandler += value; }
			remove { changedHandler -= value; }
		}

		public event ModelHandler2<DataManager<T>> newImage
		{
			add { newImageHandler += value; }
			remove { newImageHandler -= value; }
		}

		public event UpdateDimension<DataManager<T>> update_Dimension
		{
			add { updateDimensionHandler += value; }
			remove { updateDimensionHandler -= value; }
		}

		public DataManager() {

			matrices_formversion_wa = new Hashtable();
			matrices_formversion_cts = new Hashtable();
			names = new List<String>();
		}

		/// <summary>
		/// For form 0 or 1 the result is rebuilt as name/type pairs from that form's table, so only
		/// matrices stored in that form appear; any other value returns the names list itself, not
		/// a copy.
		/// </summary>
		public List<string> getNames(int matrix_form) {
			List<string> result = names;
			if (matrix_form == 0) {
				//add semiring_types so that the same matrix can be used for DEMC and SLM semiring
				result = addSemiring_types(matrices_formversion_wa);
			}
			if (matrix_form == 1) {
				result = addSemiring_types(matrices_formversion_cts);
			}
			return result;
		}

		//Method for extending the names of matrixes in the combobox of the GUI
		private List<string> addSemiring_types(Hashtable matrices) {
			// Relies on the layout kept by create, where each matrix name is directly followed by
			// its type string, so names[index + 1] is the type. Example: with names = ["A",
			// "TropicalSemiringInt", "B", "TropicalSemiringInt-2"], key "B" yields "B",
			// "TropicalSemiringInt-2". Pairs come out in hashtable enumeration order, which need
			// not match insertion order.
			List<string> names_temp = new List<string>();
			int index;
			foreach (DictionaryEntry entry in matrices) {
				names_temp.Add((string)entry.Key);
				index = names.FindIndex(str => str == (string)entry.Key);
				names_temp.Add(names.ElementAt(index + 1));
			}
			return names_temp;
		}

		//updates the image visualizing the selected matrix
		public void updateImage(string matrix, string semi, bool viz, int matrix_form) {
			if (names.Contains(matrix)) {
				Matrix<T> fc;
				if (matrix_form == 0) {
					fc = (Matrix<T>)matrices_formversion_wa[matrix];
				}
				else {
					fc = (Matrix<T>)matrices_formversion_cts[matrix];
				}
				// .getAlphabet() may produce a null exception, if no alphabet mapping available
				String[] alpha;
				try {
					alpha = fc.getAlphabet();
				}
				catch {
					alpha = new String[0];
				}

				// Observers get the dimensions, the alphabet and the cell strings before the image
				// is produced, so the grid updates even when drawing is off.
				updateDimension(fc.rows(), fc.columns(), alpha, returnStringMatrix(fc));


				// Both branches leave the picture in test_gviz.png and then raise newImage.
				// Without visualization, the placeholder no_viz.png is copied over any previous
				// graph.
				if (viz) {
					visualizeGraph(fc, alpha, matrix_form);
					updateImage();
				}
				else {
					File.Copy("no_viz.png", "test_gviz.png", true);
					updateImage();
				}
			}
		}

		/// <summary>
		/// Copies the cells row by row through ToString into a rows × columns string grid, the form
		/// that the dimension event carries.
		/// </summary>
		public String[,] returnStringMatrix(Matrix<T> matrix) {
			String[,] result = new String[matrix.rows(), matrix.columns()];
			for (int i = 0; i < matrix.rows(); i++) {

				for (int j = 0; j < matrix.columns(); j++) {
					result[i, j] = matrix.get(i, j).ToString();
				}

			}
			return result;
		}

		//Methods for removing matrices
		public void removeMatrix(string matrix, string semi, int matrix_form) {
			if (names.Contains(matrix)) {
				if (matrix_form == 0) {
					matrices_formversion_wa.Remove(matrix);
				}
				else {
					matrices_formversion_cts.Remove(matrix);
				}

				// The type string sits right after the name, so it is removed first at index + 1.
				// Removing the name first would shift the type entry down to index.
				int index = names.IndexOf(matrix);
				names.RemoveAt(index + 1);
				names.Remove(matrix);

				updateViewList();
			}
		}


		public void LoadAndCompute(string matrix, string semi, int matrix_form, bool complete, bool optimzized, Boolean cts = false, Boolean upto = false, Boolean threshold = false, uint t = 0) {
			if (names.Contains(matrix)) {
				computeUntilEnd = true;
				Matrix<T> mat;
				if (matrix_form == 0) mat = (Matrix<T>)matrices_formversion_wa[matrix];
				else mat = (Matrix<T>)matrices_formversion_cts[matrix];
				currentMatrix = mat;
				List<string> resultList = null;
				resultList = new List<string>();
				resultList.Add("\nInput matrix :  \n");
				resultList.Add(mat.ToString() + "\n");

				// The checks run in sequence and later ones overwrite earlier assignments, so cts
				// wins over upto, upto over threshold, and threshold over the optimized run. The
				// plain run happens only when none of the three flags is set, so every combination
				// assigns a thread before Start. Example: optimzized and threshold both true runs
				// startbonchiThreshold.
				if (optimzized) {
					computationThread = new Thread(() => startComputationAlgorithmB(mat, false, true, resultList));
				}
				else if (!cts && !upto && !threshold)
					computationThread = new Thread(() => startComputationAlgorithmB(mat, complete, false, resultList));
				if (threshold) {
					computationThread = new Thread(() => startbonchiThreshold(mat, t));
				}
				if (upto) {
					computationThread = new Thread(() => startUpTo(mat));
				}
				if (cts) {
					computationThread = new Thread(() => startCTS(mat, resultList));
				}
				computationThread.Start();
				Thread.Sleep(1000);
			}
		}

		//Killing all running threads if the computation has been interrupted, while computation is running
		public void stop_Computation() {
			Thread.Sleep(100);
			if (computationThread != null && computationThread.IsAlive) {
				try {
					// Cleared before Abort, so a worker that finishes in the meantime skips its
					// own load_obj call and only the interruption message reaches observers. It is
					// set back to true after Join, ready for the next run.
					computeUntilEnd = false;
					List<string> resultList = new List<string>();
					resultList.Add("\nComputation has been interrupted for :\n");
					resultList.Add(currentMatrix.ToString() + "\n");
					// Abort raises ThreadAbortException in the worker, whose catch blocks turn it
					// into a console message. Join waits until the worker has ended. Any exception
					// in this block, including one from the final event call, is only written to
					// the console.
					computationThread.Abort();
					computationThread.Join();
					computationThread = null;
					computeUntilEnd = true;
					loadObjHandler(this, new ModelEventArgs(resultList));
				}
				catch (Exception d) {
					Console.WriteLine(d.ToString());
				}
			}

		}
		//Method calling the algorithm-B in the matrix class matrix for Bisimulation
		public void startComputationAlgorithmB(Matrix<T> mat, Boolean complete, Boolean opt, List<string> resultList) {
			try {
				string equiStates = "";
				List<Matrix<T>> result = new List<Matrix<T>>();
				// In the plain run, every matrix AlgorithmB returns is listed and equivalent
				// states are read from the last one. An empty result adds an empty string instead.
				if (!opt) {
					result = mat.AlgorithmB(complete);
					if (result.Count() > 0) equiStates = getEquiStates(result[result.Count() - 1]);
					foreach (Matrix<T> m in result) {
						resultList.Add(m.ToString());
					}
					resultList.Add(equiStates);
				}
				if (opt) {
					// Only the first matrix of the optimized result is shown and used for the
					// equivalence text.
					Matrix<T>[] resultOpt = mat.OptimizedAlgorithmB();
					resultList.Add(resultOpt[0].ToString());
					equiStates = getEquiStates(resultOpt[0]);
					resultList.Add(equiStates);
				}
				// resultList already starts with the input-matrix header added by LoadAndCompute.
				// It is sent only if the run was not stopped.
				if (computeUntilEnd) {
					loadObjHandler(this, new ModelEventArgs(resultList));
				}
			}
			catch (ThreadAbortException) {
				Console.WriteLine("User interrupted the computation.");
			}
			catch (Exception) {
				Console.WriteLine("Some error occurs while computing or passing the data to the view!");
			}
		}
		//Method calling the bonchi-Threshold approximation-algorithm in the matrix class matrix for weighted language inclusion
		private void startbonchiThreshold(Matrix<T> mat, uint t) {
			// Runs only when T is TropicalSemiringInt. The threshold t is wrapped in a T through
			// the constructor that takes it, and the outcome is shown by message box unless the
			// run was stopped.
			if (typeof(T) == typeof(TropicalSemiringInt)) {
				try {
					Object t1 = Activator.CreateInstance(typeof(T), new object[] { t });
					Boolean tropinc = mat.bonchiThreshold(t1 as T);
					if (computeUntilEnd) {
						if (tropinc)
							MessageBox.Show("Threshold respected.");
						else
							MessageBox.Show("Threshold not respected.");
					}
				}
				catch (ThreadAbortException) {
					Console.WriteLine("User interrupted the computation.");
				}
				catch (Exception) {
					Console.WriteLine("Some error occurs while computing or passing the data to the view!");
				}
			}
			else {
				MessageBox.Show("The invocation of the algorithm is initially only designed for the tropical SemiringInt.");
			}
		}
		//Method calling the bonchi algorithm for up-to-bisimulation-congruence up-to-congruence in the matrix class matrix for weighted language equivalence
		private void startUpTo(Matrix<T> mat) {
			try {
				// The outcome is reported only by message box; no load_obj event is raised here.
				Boolean tropinc = mat.bonchiVectors();
				if (tropinc)
					MessageBox.Show("The vectors are language equivalent.");
				else
					MessageBox.Show("The vectors are not language equivalent.");
			}
			catch (ThreadAbortException) {
				Console.WriteLine("User interrupted the computation.");
			}
			catch (Exception) {
				Console.WriteLine("Some error occurs while computing or passing the data to the view!");
			}
		}
		//Method calling the algorithm for computing Forward CTS in the matrix class matrix
		private void startCTS(Matrix<T> mat, List<string> resultList) {
			try {
				// The same matrix is passed as both arguments, and the single result matrix is
				// appended after the input header.
				Matrix<T> result = Matrix<T>.ctsBisim(mat, mat);
				resultList.Add(result.ToString());
				if (computeUntilEnd) {
					loadObjHandler(this, new ModelEventArgs(resultList));
				}
			}
			catch (ThreadAbortException) {
				Console.WriteLine("User interrupted the computation.");
			}
			catch (Exception) {
				Console.WriteLine("Some error occurs while computing or passing the data to the view!");
			}
		}

		//This method shows the states that are language-equivalent in the loaded matrix/graph
		public string getEquiStates(Matrix<T> m) {
			// For each column i not yet recorded in d, every later unrecorded column equal to it
			// (each compared as a single-column Matrix<T> with ==) is appended to its list as a
			// 1-based number. Matches after the first are added to d, so they are not used as a
			// starting column later. Example: columns 0, 1 and 2 all equal give d[0] = "2,3", d[1]
			// = "" and the line "1,2,3".
			string s = "\nEqual states are:\n";
			Dictionary<int, string> d = new Dictionary<int, string>();
			for (int i = 0; i < m.columns(); i++) {
				if (!d.Keys.Contains(i)) {
					string names = "";
					for (int j = i + 1; j < m.columns(); j++) {
						if (!d.Keys.Contains(j)) {
							if (new Matrix<T>(m.column(i)) == new Matrix<T>(m.column(j))) {
								if (names == "") {
									names += (j + 1).ToString();
								}
								else {
									names += "," + (j + 1).ToString();
									d.Add(j, "");
								}
							}
						}
					}
					d.Add(i, names);
				}
			}
			// Columns with an empty entry had no later equal column and are left out of the text.
			foreach (int i in d.Keys) {
				if (d[i] != "") s += (i + 1).ToString() + "," + d[i] + "\n";
			}
			return s;
		}

		//Method for creating and storing a new matrix from the input of the GUI
		public void create(string t, string[] input, string[] alphabet, string name, int r, int c, bool viz, int matrix_form) {
			// A '-' after the first character splits the GUI name into the table key and a suffix:
			// "A-2" gives key "A" and suffix "2". A name without '-', or one starting with it, is
			// used whole.
			int index = name.IndexOf("-");
			string matrixName = name;
			string suffix = "";
			if (index > 0) {
				matrixName = name.Substring(0, index);
				suffix = name.Substring(index + 1, name.Length - index - 1);
			}
			// The duplicate check uses the full name and the table key, which is only the part
			// before '-'.
			if (!names.Contains(name) && !(matrix_form == 0 && matrices_formversion_wa.ContainsKey(matrixName)) && !(matrix_form == 1 && matrices_formversion_cts.ContainsKey(matrixName))) {
				// Input cells are read in row-major order, so cell (i, j) is input[i * c + j].
				// With c = 3, cell (1, 2) is input[5].
				Matrix<T> mat = new Matrix<T>(r, c);
				mat.MatrixName = name;
				if (alphabet.Length > 0) mat.setAlphabet(alphabet);
				for (int i = 0; i < r; i++) {
					for (int j = 0; j < c; j++) {
						Object instance = Activator.CreateInstance(typeof(T), (object[])null);
						// The semiring type is looked up by name in the Analysis_Part namespace.
						// If the type or its allowedStrings method is not found, or the call
						// throws, the outer catch falls back to building T directly from the
						// string.
						Type semiringType = Type.GetType("Analysis_Part." + t);
						try {
							MethodInfo allowed = semiringType.GetMethod("allowedStrings");
							Boolean isAllowed = (bool)allowed.Invoke(instance, new object[] { input[i * c + j] });
							if (isAllowed) {
								try {
									T value = Activator.CreateInstance(typeof(T), new object[] { input[i * c + j] }) as T;
									mat.set(i, j, value);
								}
								catch (Exception) {
									// A failing constructor ends the whole creation, with no
									// message when the cell string is null. Every early return
									// here leaves the tables and names unchanged.
									if (input[i * c + j] != null) MessageBox.Show("Check your input. Do you set all seperators: [],#  or , correctly?");
									return;
								}
							}
							else {
								MessageBox.Show("No " + input[i * c + j] + " allowed for this semiring!");
								return;
							}
						}
						catch {
							try {
								T value = Activator.CreateInstance(typeof(T), new object[] { input[i * c + j] }) as T;
								mat.set(i, j, value);
							}
							catch {
								MessageBox.Show("Check your input. Do you set all seperators: [] and , correctly?");
								return;
							}
						}
					}
				}
				// The graph is drawn before the matrix is stored.
				if (viz) visualizeGraph(mat, alphabet, matrix_form);
				else {
					File.Copy("no_viz.png", "test_gviz.png", true);
				}
				// Appends the name/type pair that getNames and removeMatrix depend on. A suffix is
				// reattached to the type: t "TropicalSemiringInt" with name "A-2" stores "A"
				// followed by "TropicalSemiringInt-2".
				names.Add(matrixName);
				if (index > 0) t = t + "-" + suffix;
				names.Add(t);
				if (matrix_form == 0) {
					matrices_formversion_wa.Add(matrixName, mat);
				}
				if (matrix_form == 1) {
					matrices_formversion_cts.Add(matrixName, mat);
				}
				updateViewList();
				updateDimension(r, c, alphabet, returnStringMatrix(mat));
			}
			else MessageBox.Show("Name of Matrix already exists!");
		}

		//Method for rendering the matrix as graph into test_gviz.png
		public void visualizeGraph(Matrix<T> matrix, String[] alpha, int matrix_form) {
			Type type = typeof(T);
			// Form 0 matrices carry one extra last row, excluded when splitting rows into letters.
			// Example: 3 states, 2 letters, form 0 gives 7 rows and alphabetSize = (7 - 1) / 3 =
			// 2.
			int offset = 1;
			if (matrix_form == 1) offset = 0;
			int alphabetSize = (matrix.rows() - offset) / matrix.columns();
			int states = matrix.columns();
			Dictionary<int, string> letters = new Dictionary<int, string>();
			// A given alphabet is used as is; otherwise the letters are named a0, a1 and so on.
			if (alpha.Length > 0) {
				for (int i = 0; i < alpha.Length; i++) {
					letters.Add(i, alpha[i]);
				}
			}
			else {
				for (int i = 0; i < alphabetSize; i++) {
					letters.Add(i, "a" + i);
				}
			}
			// One invisible white node h<i> per state serves as the end of the last-row edges in
			// form 0.
			string graph = "{ node [margin=0  width=0.5 shape=circle ] h0 [color=white fontcolor=white ]";
			for (int i = 1; i < states; i++) {
				graph += " h" + i + " [color=white fontcolor=white ]";
			}
			graph += "}";
			for (int i = 0; i < states; i++) {
				int target = 0;
				int letter = 0;
				// Column i is the source state. The letter and target counters make row m point to
				// state m / alphabetSize with letter m % alphabetSize, so with alphabetSize 2, row
				// 3 is an edge to state 1 labelled with letter 1. Cells equal to T's static Zero
				// get no edge.
				for (int m = 0; m < matrix.rows(); m++) {
					if (matrix.get(m, i) != (dynamic)type.GetMethod("Zero").Invoke(null, null)) {
						// In form 0 the last row is drawn as an edge to the invisible node h<i>,
						// labelled only with the weight.
						if (offset == 1 && m == matrix.rows() - 1) {
							graph += i + "->h" + i + "[label=\"" + matrix.get(m, i).ToString() + "\"];";
						}
						else {
							graph += i + "->" + target + "[label=\"" + letters[m % alphabetSize] + ": " + matrix.get(m, i).ToString() + "\"];";
						}
					}
					letter++;
					if (letter == alphabetSize) {
						target++;
						letter = 0;
					}
				}
			}
			// GraphVizWrapper renders the DOT text to PNG bytes, which replace test_gviz.png.
			// Write failures are printed and rethrown to the caller.
			GetStartProcessQuery getStartProcessQuery = new GetStartProcessQuery();
			GetProcessStartInfoQuery getProcessStartInfoQuery = new GetProcessStartInfoQuery();
			RegisterLayoutPluginCommand registerLayoutPluginCommand = new RegisterLayoutPluginCommand(getProcessStartInfoQuery, getStartProcessQuery);
			GraphGeneration wrapper = new GraphGeneration(getStartProcessQuery, getProcessStartInfoQuery, registerLayoutPluginCommand);
			byte[] output = wrapper.GenerateGraph("digraph{" + graph + "}", GraphReturnType.Png);
			try {
				using (FileStream fileStream = new FileStream("test_gviz.png", FileMode.Create, FileAccess.Write)) {
					fileStream.Write(output, 0, output.Length);
					fileStream.Close();
				}
			}
			catch (Exception ex) {
				Console.WriteLine("Exception caught in process: {0}", ex.ToString());
				throw;
			}
		}

		public void updateViewList() {
			// Observers receive the tag "matrix_managment" to tell which view list changed.
			changedHandler(this, new ModelEventArgs1("matrix_managment"));
		}

		public void updateImage() {
			newImageHandler();
		}

		public void updateDimension(int row, int col, String[] alphabet, String[,] matrix) {
			updateDimensionHandler(this, new ModelEvent_updateDimension(row, col, alphabet, matrix));
		}

		/// <summary>
		/// Subscribes the observer's four methods. Attaching the same observer twice subscribes it
		/// twice, so it would receive every event twice.
		/// </summary>
		public void attach(IModelObserver imo) {
			load_obj += new ModelHandler0<DataManager<T>>(imo.ShowSelectedMatrix);
			changed += new ModelHandler1<DataManager<T>>(imo.ViewListChanged);
			newImage += new ModelHandler2<DataManager<T>>(imo.UpdateImage);
			update_Dimension += new UpdateDimension<DataManager<T>>(imo.UpdateDimension);
		}
	}
}
