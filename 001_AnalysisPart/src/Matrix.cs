namespace Analysis_Part
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;


    /// <summary>
    /// This class represents a general matrix, with entries of arbitrary semiring T.
    /// By convention, the top entries of the final weight vector are initialized with 0.
    /// Furthermore, every matrix is seen as a row vector.
    /// </summary>
    /// <typeparam name="T">should be a semiring (has to have methods allowedStrings, plus, times, One and Zero).</typeparam>
    [Serializable()]
    public class Matrix<T> where T : class
    {

        private T[,] values;
        private string[] alphabet = { };
        /// <summary>
        /// Counts LinearCombination calls made from factorize and rows admitted by bonchiVectors.
        /// It is static, so it is shared by every Matrix&lt;T&gt; of the same T, and AlgorithmB and
        /// the bonchi methods reset it to zero at their start.
        /// </summary>
        private static int lincombcounter;

        private string ck;

        /// <summary>
        /// Displays MatrixName. Simply a string.
        /// </summary>
        public string MatrixName
        {
            get
            {
                return ck;
            }
            set
            {
                ck = value;
            }
        }

        /// <summary>
        /// This constructor creates a rectangular identity matrix
        /// </summary>
        /// <param name="rows">The rows of the matrix</param>
        /// <param name="columns">The collumns of the matrix</param>
        public Matrix(int rows, int columns)
        {
            // Every entry is filled, so no cell stays null: One() on the main diagonal and Zero()
            // elsewhere. When rows differ from columns the diagonal stops at the smaller of the
            // two, so a 3 x 2 result has One at (0,0) and (1,1) and Zero everywhere else.
            values = new T[rows, columns];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                    values[i, j] = ((i == j) ? One() : Zero());
            }
        }

        /// <summary>
        /// This constructor creates a matrix using a two-dimensional array
        /// </summary>
        /// <param name="values">The array used to build the Matrix</param>
        public Matrix(T[,] values)
        {
            // The array is kept as passed, not copied, so later writes through set are visible to
            // the caller who owns the array, and the reverse.
            this.values = values;
        }

        /// <summary>
        /// This constructor creates a matrix using a one-dimensional array, the result being a column vector
        /// </summary>
        /// <param name="values">The array used to build the Matrix</param>
        public Matrix(T[] values)
        {
            this.values = new T[values.Length, 1];
            for (int i = 0; i < values.Length; i++)
                this.values[i, 0] = values[i];
        }

        /// <summary>
        /// This constructor creates a matrix using a vector, the result being a column vector
        /// </summary>
        /// <param name="values">The array used to build the Matrix</param>
        public Matrix(Vectoroflmelements<T> values)
        {
            this.values = new T[values.Count(), 1];
            for (int i = 0; i < values.Count(); i++)
                this.values[i, 0] = values.get(i);
        }

        /// <summary>
        /// This constructor creates a matrix using a list of arrays, the result being a matrix that contains these arrays as its rows
        /// </summary>
        /// <param name="values">The list used to build the matrix</param>
        public Matrix(List<T[]> values)
        {
            // The column count comes from the first array alone. The list must be non-empty, and
            // every later array needs at least that many entries; longer arrays have their extra
            // entries ignored.
            this.values = new T[values.Count, values[0].Length];
            for (int i = 0; i < values.Count; i++)
            {
                for (int j = 0; j < values[0].Length; j++)
                    this.values[i, j] = values[i][j];
            }
        }

        /// <summary>
        /// This constructor creates a copy of a matrix
        /// </summary>
        /// <param name="m">The matrix to be copied</param>
        public Matrix(Matrix<T> m)
        {
            // Entries are copied one reference at a time, so the new matrix and m share their T
            // objects but not their array. Calling set on one does not change the other.
            values = new T[m.rows(), m.columns()];
            for (int i = 0; i < rows(); i++)
            {
                for (int j = 0; j < columns(); j++)
                    values[i, j] = m.get(i, j);
            }
        }

        /// <summary>
        /// Set an entry in the matrix 
        /// </summary> 
        /// <param name="row">The row of the entry to be set</param> 
        /// <param name="column">The column of the entry to be set</param> 
        /// <param name="value">The value the entry is to be set to</param> 
        public void set(int row, int column, T value)
        {
            values[row, column] = value;
        }

        /// <summary>
        /// Get the value of a specific entry of the matrix.
        /// </summary>
        /// <param name="row"> The row of the entry to be read.</param>
        /// <param name="column">The column of the entry to be read.</param> 
        /// <returns>The value of the entry at (row, column) of the matrix.</returns> 
        public T get(int row, int column)
        {
            return values[row, column];
        }

        /// <summary> 
        /// Get the number of rows of the matrix 
        /// </summary> 
        /// <returns>The number of rows of the matrix</returns> 
        public int rows()
        {
            // GetUpperBound returns length minus one, so a dimension of length 0 gives 0 here.
            // AlgorithmB relies on this when it starts from a 0 x n matrix.
            return values.GetUpperBound(0) + 1;
        }

        /// <summary> 
        /// Get the number of columns of the matrix 
        /// </summary> 
        /// <returns>The number of columns of the matrix</returns> 
        public int columns()
        {
            return values.GetUpperBound(1) + 1;
        }

        /// <summary>
        /// Set the alphabet of the matrix
        /// </summary>
        /// <param name="alpha">An array of letters used as labels for further methods</param>
        public void setAlphabet(string[] alpha)
        {
            alphabet = new string[alpha.Length];
            for (int i = 0; i < alpha.Length; i++)
                alphabet[i] = alpha[i];
        }

        /// <summary>
        /// Get the alphabet of the matrix.
        /// </summary>
        /// <returns>Returns the array defined in the alphabet variable.</returns>
        public string[] getAlphabet()
        {
            return alphabet;
        }
        // Multiply matrices

        /// <summary>
        /// Multiply two vectors using the current semiring operations
        /// </summary>
        /// <param name="x">A vector consisting of an array of current semiring values</param>
        /// <param name="y">A vector consisting of an array of current semiring values</param>
        /// <returns>Returns a current semiring value, the step-value of the matrix multiplication</returns>
        public static T multiplyVectors(T[] x, T[] y)
        {
            // The loop stops at the shorter array, so any extra entries of the longer array are
            // ignored, which is an implicit truncation. Both arrays need at least one entry,
            // because x[0] and y[0] seed the sum. The + and * here are whatever the dynamic
            // operators of T define, meaning the semiring plus and times.
            T temp = (dynamic)x[0] * (dynamic)y[0];
            int numberOfMults = (x.GetUpperBound(0) <= y.GetUpperBound(0)) ? x.GetUpperBound(0) : y.GetUpperBound(0); ;
            for (int i = 1; i <= numberOfMults; i++)
            {
                temp += (dynamic)x[i] * (dynamic)y[i];

            }
            return temp;
        }

        /// <summary>
        /// Divide two vectors using the current semiring operations
        /// </summary>
        /// <param name="x">The dividend vector consisting of an array of current semiring values, gets divided into</param>
        /// <param name="y">The divisor vector consisting of an array of current semiring values</param>
        /// <returns>Returns a current semiring value, the step-value of the matrix division</returns>
        public static T divideVectors(T[] x, T[] y)
        {
            // Every quotient is y over x, divisor entry over dividend entry, and the quotients are
            // combined with times, not plus. For example, x = {2, 4} and y = {6, 8} give
            // (6/2)*(8/4) = 6. Only the length of x bounds the loop, so y must be at least as long
            // as x.
            T temp = (dynamic)y[0] / (dynamic)x[0];
            for (int i = 1; i <= x.GetUpperBound(0); i++)
            {
                temp *= (dynamic)y[i] / (dynamic)x[i];
            }

            return temp;
        }

        /// <summary>
        /// Get the row of index i as an array
        /// </summary>
        ///<param name="i">The value defining the row to be returned</param>
        /// <returns>An array of values that are in the ith row of the matrix</returns>
        ///          
        public T[] row(int i)
        {
            T[] a = new T[this.columns()];
            for (int j = 0; j < this.columns(); j++)
            {
                a[j] = this.get(i, j);
            }
            return a;
        }

        /// <summary>
        /// Get the column of index i as an array
        /// </summary>
        /// <param name="i">The value defining the column to be returned</param>
        /// <returns>An array of values that are in the ith column of the matrix</returns>
        public T[] column(int i)
        {
            T[] a = new T[this.rows()];
            for (int j = 0; j < this.rows(); j++)
            {
                a[j] = this.get(j, i);
            }
            return a;
        }

        //Overload Methods
        /// <summary>
        /// Overload method + to add two matrices together. 
        /// </summary>
        /// <param name="m1">The first matrix part of the summation</param>
        /// <param name="m2">The second matrix part of the summation</param>
        /// <returns>Returns the matrix containing the results of the matrix addition</returns>
        public static Matrix<T> operator +(Matrix<T> m1, Matrix<T> m2)
        {
            // Only the size of m1 is used. m2 must be at least that large in both dimensions.
            T[,] result = new T[m1.rows(), m1.columns()];
            for (int i = 0; i < m1.rows(); i++)
                for (int j = 0; j < m1.columns(); j++)
                    result[i, j] = (dynamic)m1.get(i, j) + (dynamic)m2.get(i, j);

            return new Matrix<T>(result);
        }

        /// <summary>
        /// Overload method * to multiply two matrices together. 
        /// </summary>
        /// <param name="m1">The matrix on the right side of the operator *</param>
        /// <param name="m2">The matrix on the left side of the operator *</param>
        /// <returns>Returns the matrix containing the results of the matrix multiplication</returns>
        public static Matrix<T> operator *(Matrix<T> m1, Matrix<T> m2)
        {
            // The inner dimensions are not checked. multiplyVectors truncates to the shorter of
            // row and column, so mismatched sizes give a result and no exception.
            T[,] result = new T[m1.rows(), m2.columns()];
            for (int i = 0; i < m1.rows(); i++)
                for (int j = 0; j < m2.columns(); j++)
                    result[i, j] = multiplyVectors(m1.row(i), m2.column(j));
            return new Matrix<T>(result);
        }

        /// <summary>
        /// Overload method / to divide two matrices. 
        /// </summary>
        /// <param name="m1">The matrix on the right side of the operator /, the dividend</param>
        /// <param name="m2">The matrix on the left side of the operator /, the divisor</param>
        /// <returns>Returns the matrix containing the results of the matrix division</returns>
        public static Matrix<T> operator /(Matrix<T> m1, Matrix<T> m2)
        {
            T[,] result = new T[m1.rows(), m2.columns()];
            for (int i = 0; i < m1.rows(); i++)
                for (int j = 0; j < m2.columns(); j++)
                    result[i, j] = divideVectors(m1.row(i), m2.column(j));
            return new Matrix<T>(result);
        }

        /// <summary>
        /// This method transposes matrices.  
        /// </summary>
        /// <param name="m">The matrix to be transposed.</param>
        /// <returns>The transposed matrix of m</returns>
        public static Matrix<T> transpose(Matrix<T> m)
        {
            Matrix<T> result = new Matrix<T>(m.columns(), m.rows());
            for (int i = 0; i < m.rows(); i++)
            {
                for (int j = 0; j < m.columns(); j++)
                    result.set(j, i, m.get(i, j));
            }
            return result;
        }

        /// <summary>
        /// This method returns the multiplication iff the two matrices have the same size.
        /// </summary>
        /// <param name="m1">The left matrix of the multiplication</param>
        /// <param name="m2">The right matrix of the multiplication</param>
        /// <returns>Returns the matrix of the multiplcation of m1 and m2</returns>
        public static Matrix<T> elementwiseMult(Matrix<T> m1, Matrix<T> m2)
        {
            // The result starts as an identity matrix, and every cell is then overwritten. Only
            // the size of m1 is checked.
            Matrix<T> result = new Matrix<T>(m1.rows(), m1.columns());
            for (int i = 0; i < m1.rows(); i++)
                for (int j = 0; j < m1.columns(); j++)
                    result.set(i, j, (dynamic)m1.get(i, j) * m2.get(i, j));
            return result;
        }

        /// <summary>
        /// This method compares two matrices entry by entry for equality.
        /// </summary>
        /// <param name="m1">The left matrix of the comparison</param>
        /// <param name="m2">The right matrix of the comparison</param> 
        /// <returns>true if both matrices have the same size and equal entries; false otherwise.</returns>
        public static bool operator ==(Matrix<T> m1, Matrix<T> m2)
        {
            // Entries are compared with the dynamic != of T, so equality means whatever T defines
            // for its elements.
            if ((m1.rows() != m2.rows()) || (m1.columns() != m2.columns()))
                return false;
            else
            {
                for (int i = 0; i < m1.rows(); i++)
                {
                    for (int j = 0; j < m2.columns(); j++)
                    {
                        if ((dynamic)m1.get(i, j) != (dynamic)m2.get(i, j))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This method returns a bool value after comparing whether m2 is greater than or equal to m1.
        /// </summary>
        /// <param name="m1">The left matrix of the comparison</param>
        /// <param name="m2">The right matrix of the comparison</param> 
        /// <returns>true if m2 is greater than or equal to m1; false otherwise.</returns>
        public static bool operator <=(Matrix<T> m1, Matrix<T> m2)
        {
            // This is not an entrywise order. It holds when every row of m1 can be written as a
            // linear combination of the rows of m2, using the static LinearCombination method that
            // T must provide. Matrices of different sizes are never comparable and give false.
            if ((m1.rows() != m2.rows()) || (m1.columns() != m2.columns()))
                return false;
            else
            {
                for (int i = 0; i < m1.rows(); i++)
                {
                    LinearCombination<T> existsCombination;
                    T[] vector = m1.row(i);
                    try
                    {
                        Type helperclass = typeof(T);
                        // Invoke wraps failures in TargetInvocationException, and a missing method
                        // causes a NullReferenceException. Both are caught below and count as "no
                        // combination", so a T without LinearCombination makes <= false for any
                        // non-empty matrices.
                        existsCombination = (LinearCombination<T>)helperclass.GetMethod("LinearCombination").Invoke(null, new Object[] { m2.toList(), vector });
                    }
                    catch (Exception)
                    {
                        existsCombination = new LinearCombination<T>();
                        existsCombination.CombinationExists = false;
                    }

                    if (existsCombination.CombinationExists == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This method returns a bool value after comparing whether m1 is greater than or equal to m2.
        /// </summary>
        /// <param name="m1">The left matrix of the comparison</param>
        /// <param name="m2">The right matrix of the comparison</param> 
        /// <returns>true if m1 is greater than or equal to m2; false otherwise.</returns>
        public static bool operator >=(Matrix<T> m1, Matrix<T> m2)
        {
            // This mirrors <=: every row of m2 must be a linear combination of the rows of m1.
            // AlgorithmB uses it as the span-containment test that ends its loop.
            if ((m1.rows() != m2.rows()) || (m1.columns() != m2.columns()))
                return false;
            else
            {
                for (int i = 0; i < m1.rows(); i++)
                {
                    LinearCombination<T> existsCombination;
                    T[] vector = m2.row(i);
                    try
                    {
                        Type helperclass = typeof(T);
                        MethodInfo method = helperclass.GetMethod("LinearCombination");
                        if (method == null)
                            throw new MissingMethodException();
                        existsCombination = (LinearCombination<T>)method.Invoke(null, new Object[] { m1.toList(), vector });
                    }
                    catch (MissingMethodException)
                    {
                        existsCombination = new LinearCombination<T>();
                        existsCombination.CombinationExists = false;
                    }
                    catch (Exception UnexpectedEx)
                    {
                        string title = "An exception occurs while method-Invoke!";
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        DialogResult result = System.Windows.Forms.MessageBox.Show(UnexpectedEx.ToString(), title, buttons);
                        existsCombination = new LinearCombination<T>();
                        existsCombination.CombinationExists = false;
                    }
                    if (existsCombination.CombinationExists == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This method compares two matrices for inequality
        /// </summary>
        /// <param name="m1">The left matrix of the comparison</param>
        /// <param name="m2">The right matrix of the comparison</param> 
        /// <returns>true if the matrices are not equal; false otherwise.</returns>
        public static bool operator !=(Matrix<T> m1, Matrix<T> m2)
        {
            // Both operands are dereferenced, so comparing against null throws. Equals and
            // GetHashCode are not overridden, so collections still use reference identity.
            return !(m1 == m2);
        }

        /// <summary>
        /// This method generates a string that represents a matrix
        /// </summary>
        /// <returns>A string that represents a matrix</returns>
        public override string ToString()
        {
            string MatrixString1 = "";
            for (int i = 0; i < rows(); i++)
            {
                for (int j = 0; j < columns(); j++)
                {
                    MatrixString1 = MatrixString1 + get(i, j) + "  ";
                }
                MatrixString1 = MatrixString1 + '\n';
            }
            return MatrixString1;
        }

        //General methods

        // Multiplicative identity

        /// <summary>
        /// This method asks a specified semiring what its One is
        /// </summary>
        /// <returns>The semiring element that represents the multiplicative identity of the semiring</returns>
        public static T One()
        {
            // T is constrained to class, so none of these value-type checks can ever match. Every
            // T takes the reflection branch and must expose a public static parameterless One().
            if (typeof(T) == typeof(int) || typeof(T) == typeof(uint) || typeof(T) == typeof(double))
            {
                return (dynamic)1;
            }
            else
            {
                try
                {
                    Type helperclass = typeof(T);
                    return (T)helperclass.GetMethod("One").Invoke(null, null);
                }
                catch (Exception)
                {
                    throw new System.Exception("One for type " + typeof(T).ToString() + " not defined! Define function One() in " + typeof(T).ToString() + " that yields the one of said semiring.");
                }
            }
        }

        //Additive identity

        /// <summary>
        /// This method asks a specified semiring what its Zero is
        ///</summary>
        /// <returns>The semiring element that represents the additive identity of the semiring</returns>
        public static T Zero()
        {
            // As with One, the value-type checks never match. T must expose a public static
            // parameterless Zero(), and any failure, including a null method, is rethrown as a
            // plain Exception with the message below.
            if (typeof(T) == typeof(int) || typeof(T) == typeof(uint) || typeof(T) == typeof(double))
            {
                return (dynamic)0;
            }
            else
            {
                try
                {
                    Type helperclass = typeof(T);
                    return (T)helperclass.GetMethod("Zero").Invoke(null, null);
                }
                catch (Exception)
                {
                    throw new System.Exception("Zero for type " + typeof(T).ToString() + " not defined! Define function Zero() in " + typeof(T).ToString() + " that yields the zero of said semiring.");
                }
            }
        }

        /// <summary>
        /// This method transforms a matrix into a list, so far for the only reason of being used by the Matrix-formed Linear Combination method.
        /// </summary>
        /// <returns>A list of arrays representing the rows of the matrix</returns>
        public List<T[]> toList()
        {
            // Each row is a fresh array, so changes to the list do not reach this matrix.
            List<T[]> matrixlist = new List<T[]>();
            for (int i = 0; i < this.rows(); i++)
            {
                matrixlist.Add(this.row(i));
            }
            return (matrixlist);
        }

        /// <summary>
        /// This method generates a unit vector of a specified length and with a non zero entry at a specified index
        /// </summary>
        /// <param name="index">The index of the non zero entry of the desired unit vector</param>
        /// <param name="dimension">The length of the desired unit vector</param>
        /// <returns>A unit vector of a specified length and with a non zero entry at a specified index</returns>
        public static T[] UnitVector(int index, int dimension)
        {
            T[] vec = new T[dimension];
            for (int i = 0; i < dimension; i++)
            {
                // index is 1-based: UnitVector(1, 3) gives {One, Zero, Zero}. An index of 0 or
                // greater than dimension gives an all-Zero vector.
                if (i == index - 1)
                    vec[i] = Matrix<T>.One();
                else
                    vec[i] = Matrix<T>.Zero();
            }
            return vec;
        }
        //LinearCombination

        /// <summary>
        /// This method asks the user to do basic calculations, namely that of LinearCombinations
        /// </summary>
        /// <param name="set">A list of arrays, each of which represents the form of a vector</param>
        /// <param name="vec">An array that is to be converted into its Linear Combination form</param>
        /// <returns>An instantiation of a Linear Combination struct</returns>
        public static LinearCombination<T> AskUserForLinearCombination(List<T[]> set, T[] vec)
        {
            LinearCombination<T> LCResult;
            LCResult = new LinearCombination<T>();

            bool YesOrNo = true;
            string stringRepresentation = "";
            for (int i = 0; i < set.Count(); i++)
            {
                for (int j = 0; j < set[i].Count(); j++)
                {
                    stringRepresentation = stringRepresentation + set[i][j] + " ";
                }
                stringRepresentation = stringRepresentation + "\n";
            }

            stringRepresentation = stringRepresentation + "Vector to combine= \n";
            for (int j = 0; j < vec.Count(); j++)
            {
                stringRepresentation = stringRepresentation + vec[j] + " ";
            }
            // answer is fixed to Yes and never read from a dialog, so YesOrNo stays true.
            // stringRepresentation is built but not shown.
            Microsoft.VisualBasic.MsgBoxResult answer = Microsoft.VisualBasic.MsgBoxResult.Yes;
            if (answer != Microsoft.VisualBasic.MsgBoxResult.Yes)
                YesOrNo = false;

            if (YesOrNo == true)
            {
                LCResult.Multiplicands = new T[set.Count()];
                LCResult.CombinationExists = true;
                // The user types space-separated coefficients, one per vector in set. A blank
                // answer means no combination.
                string result = Microsoft.VisualBasic.Interaction.InputBox("Please type in the solution vector of size " + set.Count + ":", "LinearCombination", "");
                if (string.IsNullOrWhiteSpace(result))
                {
                    LCResult.CombinationExists = false;
                }
                else
                {
                    string[] stringsOfResult = result.Split(' ');
                    for (int i = 0; i < set.Count(); i++)
                    {
                        try
                        {
                            // Each token goes to a T constructor that takes a string. If there are
                            // fewer tokens than vectors, the index throws, which is caught per
                            // entry. That entry is left null and CombinationExists becomes false.
                            T someResult = Activator.CreateInstance(typeof(T), stringsOfResult[i]) as T;
                            LCResult.Multiplicands[i] = someResult;
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("Your input is wrong!");
                            LCResult.CombinationExists = false;
                        }
                    }
                }
            }
            return LCResult;
        }

        /// <summary>
        /// This method converts a matrix into a list
        /// </summary>
        /// <param name="set">The list used to build the matrix</param>
        /// <param name="i">The id of the matrix-column to be converted to a LinearCombination struct</param>
        /// <returns>An array of the i-th column of the matrix being converted into a LinearCombination struct</returns>
        public static T[] getColumn(List<T[]> set, int i)
        {
            T[] column = new T[set.Count()];
            for (int j = 0; j < set.Count(); j++)
            {
                // Every array in set must have more than i entries.
                column[j] = set[j][i];
            }
            return column;
        }

        /// <summary>
        /// This method converts an ordinary matrix into a list
        /// </summary>
        /// <typeparam name="T0">The type of values the array of the list contain</typeparam>
        /// <param name="list">The list used to build the matrix</param>
        /// <param name="i">The id of the matrix-column to be converted to a LinearCombination struct</param>
        /// <returns>A list that is the same as an ordinary matrix except that the ith element is taken out of the list</returns>
        public static List<T0[]> ListExcept<T0>(List<T0[]> list, int i)
        {
            List<T0[]> result = new List<T0[]>();
            // An out-of-range i returns every element (i >= Count) or skips none below zero. No
            // exception is thrown for i at or beyond Count.
            for (int j = 0; j < i; j++)
                result.Add(list[j]);
            for (int j = i + 1; j < list.Count(); j++)
                result.Add(list[j]);
            return result;
        }

        /// <summary>
        /// This method returns a matrix after taking out an element at a specified index
        /// </summary>
        /// <param name="m">The matrix from which a specific index is taken</param>
        /// <param name="i">The id of the matrix-column to be converted to a LinearCombination struct and/or the id of an element to be taken out of the matrix that is case dependant</param>
        /// <returns>A matrix of a matrix containing an element at a specified index that is taken into account</returns>
        public static Matrix<T> MatrixExcept(Matrix<T> m, int i)
        {
            // m must have at least one row, and i must lie in [0, rows). Rows after i move up by
            // one place.
            Matrix<T> result = new Matrix<T>(m.rows() - 1, m.columns());
            for (int j = 0; j < i; j++)
                for (int k = 0; k < m.columns();k++)
                    result.set(j, k, m.get(j, k));
            for (int j = i + 1; j < m.rows();j++)
                for (int k = 0; k < m.columns(); k++)
                    result.set(j - 1, k, m.get(j, k));
            return result;
        }

        /// <summary>
        /// This method factorizes a given Matrix m into matrices (m1, m2) with equal number of rows, innerdimension n
        /// it works row per row in m1
        /// </summary>
        /// <param name="m">The matrix to be factorized</param>
        /// <param name="n">The amount of columns the now resulting inner-dimensionally identical matrices should have </param>
        /// <returns>An array of two matrices that have equal amount of rows, which is the result of the factorization of the matrix m</returns>
        public static Matrix<T>[] factorize(Matrix<T> m, int n = -1)
        {
            // If n is left at -1, up to rows()-1 rows can be removed. Removal stops once rows() -
            // n rows are gone; the count already removed is m.rows() - m1.rows().
            if (n == -1)
                n = m.rows();
            Matrix<T>[] factorization = new Matrix<T>[2];
            Matrix<T> m1 = new Matrix<T>(m);
            // m2 starts as the rows() x rows() identity, so m2 * m1 == m holds from the start, and
            // each accepted step keeps it true.
            Matrix<T> m2 = new Matrix<T>(m.rows(), m.rows());
            // The loop needs more than one row left, because removing the last row would leave
            // nothing to combine with.
            for (int i = 0; (i < m1.rows() && m1.rows() > 1) && n > (i + m.rows() - m1.rows()); i++)
            {
                LinearCombination<T> existsCombination;
                T[] k1row = m1.row(i);
                Matrix<T> m1row = Matrix<T>.MatrixExcept(m1, i);

                try
                {
                    Type helperclass2 = typeof(T);
                    // The method asks whether row i is a combination of all the other current
                    // rows. Any failure counts as "not a combination", and then the row stays.
                    existsCombination = (LinearCombination<T>)helperclass2.GetMethod("LinearCombination").Invoke(null, new Object[] { m1row.toList(), k1row });
                    // This counts only calls that returned; failed invocations are not counted.
                    lincombcounter++;
                }
                catch (Exception)
                {
                    existsCombination = new LinearCombination<T>();
                    existsCombination.CombinationExists = false;
                }
                if (existsCombination.CombinationExists == true)
                {
                   
                    m1 = m1row;

                    // m2new has as many rows as m1 had before removal and one fewer column. Rows
                    // above i copy the identity, row i holds the coefficients found, and rows
                    // below i take the identity shifted left by one. For example, with 3 rows and
                    // i = 1 and coefficients (c0, c1), it is [[1,0],[c0,c1],[0,1]].
                    Matrix<T> m2new = new Matrix<T>(m2.columns(), m2.columns() - 1);
                    for(int j =0;j < i; j++)
                        for (int k = 0; k < m2new.columns(); k++)
                                m2new.set(j, k, (j == k) ? Matrix<T>.One() : Matrix<T>.Zero());
                    for (int k = 0; k < m2new.columns(); k++)
                        m2new.set(i, k, existsCombination.Multiplicands[k]);
                    for (int j = i + 1; j < m2new.rows(); j++)
                        for (int k = 0; k < m2new.columns(); k++)
                            m2new.set(j, k, (j == k + 1) ? Matrix<T>.One() : Matrix<T>.Zero());
                    // Right-multiplying composes the substitution so that m2 * m1 still reproduces
                    // m with the row removed.
                    m2 *= m2new;
                    // Another row has moved into index i after the removal, so the same index is
                    // tried again.
                    i--;
                }
            }
            factorization[0] = m1;
            factorization[1] = m2;
            return factorization;
        }

        /// <summary>
        /// This method factorizes a given "this" Matrix into matrices (m1, m2) with equal number of rows, innerdimension n
        /// it works row per row in m1
        /// </summary>
        /// <param name="n">The amount of columns the now resulting inner-dimensionally identical matrices should have </param>
        /// <returns>An array of two matrices that have equal amount of rows, which is the result of the factorization of the matrix "this"</returns>
        public Matrix<T>[] factorize(int n = -1)
        {
            return Matrix<T>.factorize(this, n);
        }

        /// <summary>
        /// This method creates the alphabet*alpha size+1 growth of alpha 
        /// </summary>
        /// <param name="e">The matrix that is to be converted</param>
        /// <param name="alphabetsize">The amount of nodes that the matrices are supposed to have</param>
        /// <returns>A matrix of a matrix containing the growth</returns>
        public static Matrix<T> F(Matrix<T> e, int alphabetsize)
        {
            // Each (row l, column j) entry of e is spread into an alphabetsize-wide diagonal
            // block: block letter k lands at row l*alphabetsize+k and column j*alphabetsize+i.
            // Entries outside the diagonal are Zero. For example, e of size 2 x 3 with
            // alphabetsize 2 gives a 5 x 7 result.
            Matrix<T> result = new Matrix<T>(e.rows() * alphabetsize + 1, e.columns()*alphabetsize+1); //final weightvector included
            for (int i = 0; i < alphabetsize; i++)
            {
                for (int j = 0; j < e.columns(); j++)
                {
                    for (int k = 0; k < alphabetsize; k++)
                    {
                        for (int l = 0; l < e.rows(); l++)
                        {
                            result.set(l * alphabetsize + k, j * alphabetsize + i, (i == k) ? e.get(l, j) : Matrix<T>.Zero());
                        }
                    }
                }
            }
            // The extra last row and column carry the final weight. They are Zero off the corner
            // and One at the corner, so the corner passes the last row of alpha straight through
            // when the product is taken.
            for (int i = 0; i< result.rows() - 1; i++)
                result.set(i, result.columns() - 1, Matrix<T>.Zero());
            for (int i = 0; i < result.columns() - 1; i++)
                result.set(result.rows() - 1, i, Matrix<T>.Zero());
            result.set(result.rows()-1, result.columns() - 1, Matrix<T>.One());
            return result;
        }

        /// <summary>
        /// This method returns F, the alphabetsize+1 growth of the matrix, since 1 is not part of our alphabet
        /// </summary>
        /// <param name="alphabetsize"></param>
        /// <returns>A matrix of a matrix containing the growth</returns>
        public Matrix<T> F(int alphabetsize)
        {
            return Matrix<T>.F(this, alphabetsize);
        }
        /// <summary>
        /// Algorithm on growing matrices, implementation of an algorithm for (possible) finite classes of states in automata with arbitrary weights
        /// </summary>
        /// <param name="complete">A bool value that declares if the output matrix will contain an element for the return statement or not</param>
        /// <returns>A list of matrices that are the resulting graphs from succeeding matrices</returns>
        public List<Matrix<T>> AlgorithmB(bool complete)
        {
            return Matrix<T>.AlgorithmB(this, complete);
        }
        /// <summary>
        /// Algorithm on growing matrices, implementation of an algorithm for (possible) finite classes of states in automata with weights in semirings
        /// requires linear combination method for each of the two semiring values idempotent and multiplication commutative.
        /// </summary>
        /// <param name="alpha">A sequence of numbers relevant for further computations during the method</param>
        /// <param name="complete">A bool value that declares if the output matrix will contain an element for the return statement or not</param>
        /// <returns>A list of matrices that are the resulting graphs from succeeding matrices</returns>
        public static List<Matrix<T>> AlgorithmB(Matrix<T> alpha, bool complete)
        {
            // This prints alpha to the console on every call.
            System.Console.WriteLine(alpha);
            lincombcounter = 0;
            int outcols = alpha.columns();
            // alpha is read as alphabetsize stacked n x n transition blocks plus one final-weight
            // row, so its row count must be alphabetsize*n + 1. For example, 7 rows and 3 columns
            // give 2 letters.
            int inrows = (alpha.rows() - 1) / alpha.columns();

            Matrix<T> oldResult;
            // The run starts from an empty basis. F then yields only the final-weight row, so the
            // first d is the final-weight vector alone.
            Matrix<T> result = new Matrix<T>(0, outcols); //initially the matrices are of size n x 0
            List<Matrix<T>> completeList = new List<Matrix<T>>();
            Matrix<T>[] f;

            do
            {
                oldResult = result;
                // F(result) * alpha expands every current basis vector by one letter and adds the
                // final weights, so d holds all candidates for the next basis.
                Matrix<T> d = F(oldResult, inrows) * alpha; //compute d for convenience

                // factorize keeps a maximal set of rows that are not combinations of the others.
                // f[1] holds the coefficients with f[1] * f[0] == d.
                f = Matrix<T>.factorize(d);
                result = f[0];

                // The two guarded blocks have the same condition. Together they record d, then
                // f[1], then f[0], only in complete mode and only while the basis is still
                // changing.
                if (complete && oldResult != result)
                {
                    completeList.Add(d);
                }

                if (complete && oldResult != result)
                {
                    completeList.Add(f[1]);
                    completeList.Add(f[0]);
                }

                // The final iteration always adds d, f[1] and f[0] as the last three entries,
                // whatever the value of complete. With complete false the list therefore holds
                // only that last triple.
                if (oldResult >= result)
                {
                    completeList.Add(d);
                    completeList.Add(f[1]);
                    completeList.Add(f[0]);
                }
            }
            while (!(oldResult >= result));

            System.Console.WriteLine("Anzahl der Gaussschritte: " + lincombcounter);
            return completeList;
        }

        /// <summary>
        /// Optimized (concerning number of rows) algorithm on growing matrices, implementation of an algorithm for (possible) finite classes of states in automata with weights in semirings
        /// </summary>
        /// <returns>An array of resulting matrices</returns>
        public Matrix<T>[] OptimizedAlgorithmB()
        {
            return Matrix<T>.OptimizedAlgorithmB(this);
        }

        /// <summary>
        /// Algorithm on growing matrices, implementation of an algorithm for (possible) finite classes of states in automata with weights in semirings
        /// requires linear combination method for each of the two semiring values idempotent and multiplication commutative.
        /// 
        /// experimental!!!!
        /// </summary>
        /// <param name="alpha">A sequence of numbers relevant for further computations during the method</param>
        /// <returns>An array of resulting matrices</returns>
        public static Matrix<T>[] OptimizedAlgorithmB(Matrix<T> alpha)
        {
            int outcols = alpha.columns();
            int inrows = (alpha.rows() - 1) / alpha.columns();

            Matrix<T> oldResult;
            Matrix<T> result = new Matrix<T>(0, outcols); //initially the matrices are of size n x 0
            Matrix<T>[] f;

            int maincount = 1;

            do
            {
                oldResult = result;
                Matrix<T> d = F(oldResult, inrows) * alpha ; //compute d for convenience

                Console.WriteLine("d" + maincount);
                Console.WriteLine(d);

                // The inner dimension n is bounded to the number of newly added rows, so rows
                // added in earlier rounds are not tested for removal again.
                f = Matrix<T>.factorize(d, d.rows() - oldResult.rows());
                result = f[0];

                Console.WriteLine("m" + maincount);
                Console.WriteLine(f[1]);

                Console.WriteLine("e" + maincount++);
                Console.WriteLine(f[0]);
            }
            while (oldResult != result);

            return f;
        }

        /// <summary>
        /// This method obtains the alphabetsize of the matrix
        /// </summary>
        /// <returns>The amount of rows of the matrix minus one, divided by the amount of columns of the matrix</returns>
        public int alphabetsize()
        {
            // This uses integer division, and it needs rows() == alphabetsize*columns() + 1. For
            // example, 3 columns and 7 rows give 2.
            return (this.rows() - 1) / this.columns();
        }

        //Method for B-C
        /// <summary>
        /// This method obtains the row with id i
        /// </summary>
        /// <param name="i">The id of the row to be obtained</param>
        /// <returns>An array of values of the row with id i</returns>
        public T[] getRow(int i)
        {
            T[] result = new T[this.columns()];
            for (int j = 0; j < this.columns(); j++)
            {
                result[j] = this.values[i, j];
            }
            return result;
        }

        /// <summary>
        /// This method obtains the last row of values, commonly known as the final weight vector
        /// </summary>
        /// <returns>An array of the values of the final weight vector</returns>
        public T[] getFinalWeightRow()
        {
            return this.getRow(this.rows() - 1);
        }

        /// <summary>
        /// This method sets a row of values at a specified index
        /// </summary>
        /// <param name="i">The index at which the row is to be set</param>
        /// <param name="row">The array of values the row is set to</param>
        /// <param name="accountForAdditionalEntry">The boolean value that instructs the method to account or not to account for an additional value in the array,
        /// generally used if the vector is treated as the end product of the previous F (last entry in F (row), column (array))</param>
        public void setRow(int i, T[] row, bool accountForAdditionalEntry=false)
        {
            // With the flag set, the last column is not written. This lets a row from the n-column
            // source fill an (n+1)-column target.
            for (int j = 0; j < this.columns() - ((accountForAdditionalEntry) ? 1 : 0); j++)
            {
                this.values[i, j] = row[j];
            }
        }

        /// <summary>
        /// Obtain the selected transitions for symbol i, account for j (abstractionLayer) with adding a column to our Matrix .
        /// </summary>
        /// <param name="i">The unique id of a label from our alphabet to be obtained</param>
        /// <param name="accountForAdditionalEntry">The boolean value that instructs the method to account or not to account for an additional value in the array.</param>
        /// <returns>Obtain the selected transitions for symbol i, account for j with adding a column to our Matrix</returns>
        public Matrix<T> getTransitionsForSymbol(int i, bool accountForAdditionalEntry = false)
        {
            // The rows for symbol i are interleaved with stride alphabetsize, starting at i.
            // Source row j goes to target row j / alphabetsize, and the final-weight row is
            // excluded. Every row that is not written keeps its identity value.
            Matrix<T> result = new Matrix<T>(this.columns() + ((accountForAdditionalEntry) ? 1 : 0), this.columns() + ((accountForAdditionalEntry) ? 1 : 0));
            for(int j = i; j < this.rows() - 1; j += alphabetsize())
            {         
            result.setRow(j / alphabetsize(), this.getRow(j), accountForAdditionalEntry);
            }
            
            // The added last state maps only to itself with One, so any weight carried there stays
            // put under every symbol.
            if (accountForAdditionalEntry)
            {
                for (int j = 0; j < this.columns(); j++)
                {
                    result.set(j, this.columns(), Matrix<T>.Zero());
                    result.set(this.columns(), j, Matrix<T>.Zero());
                }
                result.set(this.columns(), this.columns(), Matrix<T>.One());
            }
            return result;
        }

        /// <summary>
        /// This method creates a list from an array of values contained by this.values
        /// </summary>
        /// <returns>An array of values created from the array of values of this.values</returns>
        public T[] ColumnVecToList()
        {
            T[] result = new T[this.rows()];
            for (int i = 0; i < this.rows(); i++)
            {
                result[i] = this.values[i, 0];
            }
            return result;
        }

        /// <summary>
        /// This method evaluates if within a set exists an element where each entry is smaller than its respective entry of one of a specified number of leading vectors
        /// </summary>
        /// <param name="R">The set within which the method searches. Each element of the set has the same length</param>
        /// <param name="x">An array of values that the array of values within set that applies to a condition is compared to. The amount of initial vectors that have greater or equal entries component wise than x
        /// determine half the length of the x-array</param>
        /// <returns>A bool value that is true if at least one vector in the specific set has been encountered, the length of the array of which is greater or equal than a component wised array x, and false
        /// if not</returns>

        public bool checkInCongruenceClosure(List<T[]> R, T[] x)
        {
            
            // x is the pair (left | right) of equal halves. An odd length drops its last entry.
            int length = x.Length/2;
            T[] leftx = new T[length];
            T[] rightx = new T[length];
            for (int i = 0; i < length; i++)
            {
                leftx[i] = x[i];
                rightx[i] = x[length + i];
            }
            bool candidateIsFound;
            
            foreach (T[] y in R)
            {
                candidateIsFound = true;
                for (int i = 0; i < length; i++)
                {
                    // A rule y whose left half is below the left half of x lets the right half of
                    // y be added into leftx. The same happens symmetrically below. This is one
                    // pass of congruence closure for idempotent semirings.
                    if (!((dynamic)y[i] <= x[i]))
                    {
                        candidateIsFound = false;
                        break;
                    }
                }
                if (candidateIsFound == true)
                {
                    for (int i = 0; i < length; i++)
                    {
                        leftx[i] = (dynamic)leftx[i] + y[i + length];
                    }
                }

                candidateIsFound = true;
                for (int i = length; i < x.Length; i++)
                {
                    if (!((dynamic)y[i] <= x[i]))
                    {
                        candidateIsFound = false;
                        break;
                    }
                }
                if (candidateIsFound == true)
                {
                    for (int i = 0; i < length; i++)
                    {
                        rightx[i] = (dynamic)rightx[i] + y[i];
                    }
                }

            }
            for (int i = 0; i < length; i++)
            {
                // x counts as derivable when both rewritten halves meet.
                if ((dynamic)leftx[i] != rightx[i])
                {
                    return false;
                }
            }
            return true;

        }

        /// <summary>
        /// This method performs a forward(currently called "BONCHI") bisimulation game, in which two vectors are input and checked whether or not the given input vectors are contained in the bisimulation congruence relation
        
        /// The construction convention makes the result for the same instances of the currently instantiated matrix but with differing input vectors always coherent, 
        /// which represents a(n in the practical context) overly efficient result for a check that constructs the respective congruence relation for every tested vector pair 
        /// only anew.
        /// </summary>
        /// <param name="x">An array of values, that is to be applied to the typical: "is the bisimilarity relation contained in the language inclusion one" check</param>
        /// <param name="y">An array of values, that is to be applied to the typical: "is the bisimilarity relation contained in the language inclusion one" check</param>
        /// <param name="idempotence">A bool value that governs, which bisimulation type the method is to perform </param>
        /// <returns>A bool value that is true if the tested vectors hold the property of bisimilarity in the tested direction and false if not</returns>
        public bool bonchiVectors(T[] x, T[] y, bool idempotence = false)
        {
            // parent runs in step with currentlyUnchecked: entry 0 of each belongs to the same
            // pair. Every enqueue must add exactly one parent word to keep them aligned.
            List<string> parent = new List<string>();
            List<string> exploredWords = new List<string>();
            lincombcounter = 0;

            Type helperclass = typeof(T);

            LinearCombination<T> existsCombination;

            List<T[]> alreadyIn = new List<T[]>();
            List<T[]> currentlyUnchecked = new List<T[]>();

            // Pairs are stored as one array of 2n entries, with the left vector first and the
            // right vector second.
            int length = 2 * columns();
            T[] start = new T[length];
            T[] combinedstart = new T[length];
            T[] ystart = new T[length];
            T[] combinedystart = new T[length];

            // start is (x|y), combinedstart is (y|x), ystart is (x|x) and combinedystart is (y|y).
            // The diagonal pairs seed the relation so that reflexivity holds in the
            // linear-combination test.
            for (int i = 0; i < columns(); i++)
            {
                start[i] = x[i];
                combinedstart[i + columns()] = x[i];
                ystart[i] = x[i];
                ystart[i + columns()] = x[i];
            }
            for (int i = 0; i < columns(); i++)
            {
                start[i + columns()] = y[i];
                combinedstart[i] = y[i];
                combinedystart[i] = y[i];
                combinedystart[i + columns()] = y[i];
            }

            if (idempotence == false)
            {
                alreadyIn.Add(ystart);

                // The reflective call is made without a catch here, so a T without
                // LinearCombination throws.
                existsCombination = (LinearCombination<T>)helperclass.GetMethod("LinearCombination").Invoke(null, new Object[] { alreadyIn, combinedystart });
                if (existsCombination.CombinationExists == false)
                {
                    alreadyIn.Add(combinedystart);
                }
            }

            currentlyUnchecked.Add(start);
            currentlyUnchecked.Add(combinedstart);

            for (int i = 0; i < currentlyUnchecked.Count;i++)
                parent.Add("");

            exploredWords.Add("");
            // The search runs breadth-first over words. It ends when every reachable pair is
            // already spanned by the relation, or a pair whose final weights differ is found.
            while (currentlyUnchecked.Count() != 0) //should be ordered: at the end, the parent counts generats the new automaton-states
            {
                string currentWord = parent.ElementAt(0);
                parent.RemoveAt(0);

                T[] vector = currentlyUnchecked[0];
                // Remove takes out the first occurrence, which is index 0 because the same
                // reference was just read from there.
                currentlyUnchecked.Remove(vector);
                
                if (idempotence == true)
                {
                        if (checkInCongruenceClosure(alreadyIn, vector))
                        {
                            continue;
                        }
                }
                else
                {
                    existsCombination = (LinearCombination<T>)helperclass.GetMethod("LinearCombination").Invoke(null, new Object[] { alreadyIn, vector });
                    if (existsCombination.CombinationExists == true)
                    {
                        continue;
                    }
                }
                // The pair is new, so it joins the relation before its successors are generated.
                lincombcounter++;
                alreadyIn.Add(vector);
                if (!exploredWords.Contains(currentWord))
                    exploredWords.Add(currentWord);

                T[] LeftVector = new T[columns()];
                T[] RightVector = new T[columns()];
                for (int i = 0; i < columns(); i++)
                {
                    LeftVector[i] = vector[i];
                    RightVector[i] = vector[i + columns()];
                }

                T[] w = getFinalWeightRow();

                // The two sides give different weights for currentWord, so the vectors are not
                // equivalent. The words explored so far are printed as a trace before returning
                // false.
                if ((dynamic)multiplyVectors(LeftVector, w) != multiplyVectors(RightVector, w)) 
                {
                    System.Console.WriteLine("The following words were explored: ");
                    for (int i = 0; i < exploredWords.Count(); i++)
                        System.Console.WriteLine((exploredWords[i] == "") ? "epsilon" : exploredWords[i]);
                    return false;
                }


                // Letters are named 'a', 'b' and so on in transition-block order. After 'z' the
                // names go on into other characters.
                char newletter = 'a';
                for (int i = 0; i < alphabetsize(); i++)
                {
                    Matrix<T> symbolMatrix = this.getTransitionsForSymbol(i);
                    T[] newLeft = (symbolMatrix * new Matrix<T>(LeftVector)).ColumnVecToList();
                    T[] newRight = (symbolMatrix * new Matrix<T>(RightVector)).ColumnVecToList();

                    T[] double_nextLeft = new T[length];
                    T[] double_nextRight = new T[length];
                    T[] combined_nextLeft = new T[length];
                    T[] combined_nextRight = new T[length];
                    for (int j = 0; j < columns(); j++)
                    {
                        double_nextLeft[j] = newLeft[j];
                        double_nextLeft[j + columns()] = newRight[j];
                        combined_nextLeft[j] = newLeft[j];
                        combined_nextLeft[j + columns()] = newLeft[j];
                        combined_nextRight[j+columns()] = newRight[j];
                        double_nextRight[j] = newRight[j];
                        combined_nextRight[j] = newRight[j];
                        double_nextRight[j + columns()] = newLeft[j];
                    }
                    // Both orientations are queued, so the relation is checked in both directions.
                    currentlyUnchecked.Add(double_nextLeft);
                    currentlyUnchecked.Add(double_nextRight);

                    string temp = currentWord + (char)(newletter++);
                    parent.Add(temp);
                    parent.Add(temp);
                    // The mirrored pairs (l|l) and (r|r) are added at once when not already
                    // spanned. This keeps reflexive pairs in the relation without queuing them.
                    if (idempotence == false)
                    {
                        existsCombination = (LinearCombination<T>)helperclass.GetMethod("LinearCombination").Invoke(null, new Object[] { alreadyIn, combined_nextLeft });
                        if (existsCombination.CombinationExists == false)
                        {
                            alreadyIn.Add(combined_nextLeft);
                        }
                        existsCombination = (LinearCombination<T>)helperclass.GetMethod("LinearCombination").Invoke(null, new Object[] { alreadyIn, combined_nextRight });
                        if (existsCombination.CombinationExists == false)
                        {
                            alreadyIn.Add(combined_nextRight);
                        }
                    }
                }
            }
            System.Console.WriteLine("The following words were explored: ");
            for (int i = 0; i < exploredWords.Count(); i++)
                System.Console.WriteLine((exploredWords[i] == "") ? "epsilon" : exploredWords[i]);
            return true;
        }

        /// <summary>
        /// This method performs a rewriting game  bisimulation game within the same valid value structure as the previous bonchi-method, while generating the congruence closure
        /// using a RuleSystem class instantiaion.
        /// 
        /// The construction convention makes the result for the same instances of the currently instantiated matrix but with differing input vectors always coherent, 
        /// which represents an(in the practical context) overly efficient result for a check that constructs the respective congruence relation for every tested vector pair 
        /// only anew. 
        /// </summary>
        /// <param name="x">An array of values, that is to be applied to the typical: "is the bisimilarity relation contained in the language inclusion one" check</param>
        /// <param name="y">An array of values, that is to be applied to the typical: "is the bisimilarity relation contained in the language inclusion one" check</param>
        /// <returns>A bool value that is true if the tested vectors hold the property of bisimilarity in the tested direction and false if not</returns>
        public bool bonchiVectorsRewriting(T[] x, T[] y)
        {
            List<string> parent = new List<string>();
            List<string> exploredWords = new List<string>();
            lincombcounter = 0;
            
            Type helperclass = typeof(T);

            RuleSystem<T> congruenceClosure = new RuleSystem<T>();
            List<Rule<T>> currentlyUnchecked = new List<Rule<T>>();

            Rule<T> initialRule = new Rule<T>();
            initialRule.Left = new Vectoroflmelements<T>(x);
            initialRule.Right = new Vectoroflmelements<T>(y);
            currentlyUnchecked.Add(initialRule);


            parent.Add("");
            exploredWords.Add("");
            while (currentlyUnchecked.Count() != 0) //should be ordered: at the end, the parent counts generats the new automaton-states
            {
                string currentWord = parent.ElementAt(0);
                parent.RemoveAt(0);
                Rule<T> rule = currentlyUnchecked[0];
                currentlyUnchecked.Remove(rule);

                // The pair is skipped when both sides rewrite to the same normal form under the
                // current rules. The comparison depends on how Vectoroflmelements defines ==.
                if (congruenceClosure.ApplyAtOnce(rule.Left) == congruenceClosure.ApplyAtOnce(rule.Right)) //weight computation inherent
                {
                  continue;
                }

                // Each of l -> l+r and r -> l+r is added, so l and r rewrite to a common form
                // afterwards.
                Rule<T> lessthanrule = new Rule<T>();
                lessthanrule.Left = rule.Left;
                lessthanrule.Right = rule.Left + rule.Right;

                congruenceClosure.Add(lessthanrule);

                Rule<T> morethanrule = new Rule<T>();
                morethanrule.Left = rule.Right;
                morethanrule.Right = rule.Left + rule.Right;

                congruenceClosure.Add(morethanrule);
                if (!exploredWords.Contains(currentWord))
                    exploredWords.Add(currentWord);

                T[] leftvector = rule.Left.elements.ToArray();
                T[] rightvector = rule.Right.elements.ToArray();
                

                // Weights are taken over all columns of the final-weight row. The vectors need the
                // same length as that row.
                T[] w = getFinalWeightRow(); //compute weights

                if ((dynamic)multiplyVectors(leftvector, w) != multiplyVectors(rightvector, w))
                {
                    System.Console.WriteLine("The following words were explored: ");
                    for (int i = 0; i < exploredWords.Count(); i++)
                        System.Console.WriteLine((exploredWords[i] == "") ? "epsilon" : exploredWords[i]);
                    return false;
                }

                char newletter = 'a';
                for (int i = 0; i < alphabetsize(); i++)
                {
                    Matrix<T> symbolMatrix = this.getTransitionsForSymbol(i);
                    T[] newleft = (symbolMatrix * new Matrix<T>(leftvector)).ColumnVecToList();
                    T[] newright = (symbolMatrix * new Matrix<T>(rightvector)).ColumnVecToList();

                    Rule<T> nextrule = new Rule<T>();
                    nextrule.Left = new Vectoroflmelements<T>(newleft);
                    nextrule.Right = new Vectoroflmelements<T>(newright);

                    currentlyUnchecked.Add(nextrule);

                    string temp = currentWord + (char)(newletter++);
                    parent.Add(temp);
                }
            }
            System.Console.WriteLine("The following words were explored: ");
            for (int i = 0; i < exploredWords.Count(); i++)
                System.Console.WriteLine((exploredWords[i] == "") ? "epsilon" : exploredWords[i]);
            return true;
        }

        /// <summary>
        /// This method  conducts a limited abstraction of values for any set of entries of a matrix, which in practice will most likely be the final weights of said matrix.
        /// 
        /// The method is currently still prone to certain manners of abstractions distortions as it didn't catch on to their already being a zero entry, when the set of entries
        /// to be abstracted is all non-zero-valued. This makes it so that if n number of typing errors tests are conducted as n>1 , that the counterexample will always receive more 
        /// weight when received by an automaton in the set. Judgement is case-specific.
        /// </summary>
        /// <param name="vector">An array of values, that is to be tested amongst and whoes entries are to possibly be altered</param>
        /// <param name="abstraction">A value from our current semiring that any number of entries of the vector array will be compared to, and whoes entries
        /// will be set(abstracted) to zero if their value is smaller than this number</param>
        public void abstractlyInterpret(T[] vector, T abstraction)
        {
            for (int i = 0; i < vector.Length; i++)
            {
                // Every entry strictly below abstraction becomes Zero. vector is changed in place.
                if ((dynamic)vector[i] < abstraction)
                    vector[i] = Matrix<T>.Zero();
            }
        }

        ///<summary>
        /// Generates a simple input box dialog.
        ///</summary>
        public static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The width is at least 300 and widens with a long prompt label. The height stays
            // fixed.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            // value takes the text even when the dialog is cancelled.
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }

        /// <summary>
        /// This methods asks the user for a specified vector, abstraction value and other facultative values in order to conduct a "abstractlyInterpreted" forward bonchi method (
        /// which can just be a normal, ordinary forward bonchi method due to the inherent case-specificness of when to abstract, how much to abstract and if to abstract at all)
        /// The method asks the user for a specified vector, a threshold (abstraction value) and further optional parameters.
        /// </summary>
        /// <param name="threshold">A threshold of a semiring that the entries in the vector are checked against to determine a vector entry to be abstracted or not</param>
        /// <returns>A bool that is true if the string vector inclusion in the input matrix is satisfied by the specified threshold value</returns>
        public bool bonchiThreshold(T threshold)
        {
            T[] vector = new T[1];
            string s = "";
            // If the dialog is cancelled or the vector cannot be read, no run takes place and the
            // result is false.
            if (InputBox("Starting vector.", "Please enter the starting vector:", ref s) == DialogResult.OK)
            {   
                if (!generateVectorFromString(s, out vector))
                    return false;
            }
            else
                return false;


            System.Console.WriteLine("Start");
            // This only prints the initial simulation relation for 3 states, whatever the size of
            // the matrix.
            System.Console.WriteLine(RuleSystem<T>.SimulationInitialisation(3).ToString());

            Stopwatch sw = new Stopwatch();
            sw.Start();
            // The run is timed three ways: with the simulation seed, without it, and with the
            // plain rule-membership variant. The first and third results are then compared.
            bool result1 = this.bonchiThreshold(vector, threshold, true, true);
            sw.Stop();
            long time1 = sw.ElapsedMilliseconds;
            sw.Reset();
            sw.Start();
            this.bonchiThreshold(vector, threshold, true, false);
            sw.Stop();
            long time2 = sw.ElapsedMilliseconds;
            sw.Reset();
            System.Console.WriteLine("Algo 1 fertig " + ((result1) ? "true" : "false") + ", Algo 2 startet");
            sw.Start();
            bool result3 = this.bonchiThresholdUnoptimised(vector, threshold, true);
            sw.Stop();
            long time3 = sw.ElapsedMilliseconds;

            // The two variants disagree. The result of the first variant is returned either way.
            if (result1 != result3)
                System.Windows.Forms.MessageBox.Show("Hmm");

            System.Windows.Forms.MessageBox.Show("Time taken optimised: " + time1 + ", time taken without simulation: " + time2 + ", time taken unoptimised: " + time3);
            System.Console.WriteLine("Ende");
            return result1;
        }

        /// <summary>
        /// This method asks the user for two vectors to be compared via the forward bonchi bisimulation per rewriting method. As a string. The input string is then converted into 
        /// a vector built from the current semirings values.
        /// </summary>
        /// <returns>A bool value that is true if the input vectors create a valid result within a forward bonchi bisimulation, and false if not</returns>
        public bool bonchiVectors()
        {
            T[] vector1 = new T[1];
            T[] vector2 = new T[1];
            string s = "";
            if (InputBox("Vector 1.", "Please enter the first vector to be compared:", ref s) == DialogResult.OK)
            {
                if (!generateVectorFromString(s, out vector1))
                    return false;
            }
            else
                return false;
            // s still holds the first vector, so it is offered again as the default text.
            if (InputBox("Vector 2.", "Please enter the second vector to be compared:", ref s) == DialogResult.OK)
            {
                if (!generateVectorFromString(s, out vector2))
                    return false;
            }
            else
                return false;

            return this.bonchiVectorsRewriting(vector1, vector2);
        }

        /// <summary>
        /// This method conducts a limited abstraction of all values that a noted. At the same time a threshold-abstraction related forward bonchi method is conducted.
        /// </summary>
        /// <param name="x">An array of values which is to be tested within the steps of application of a threshold abstraction and bonchi bisimulation</param>
        /// <param name="threshold">The threshold w.r.t. to which we want the vector to be abstracted (must be of the same value type as the values in x)</param>
        /// <param name="abstractionOn">A bool value that decides if a threshold abstraction takes place or not</param>
        /// <param name="simulation">A bool value that decides if the congruence closure starts from the simulation relation</param>
        /// <returns>A bool value that is true if the input vectors create a valid result within a forward bonchi bisimulation, and false if not</returns>
        public bool bonchiThreshold(T[] x, T threshold, bool abstractionOn = true, bool simulation = true)
        {

            string s = x[0].ToString();
            for (int i = 1; i < x.Length; i++)
                s = s + ", " + x[i].ToString();
            List<string> parent = new List<string>();
            List<string> exploredWords = new List<string>();
            lincombcounter = 0;

            Type helperclass = typeof(T);

            RuleSystem<T> congruenceClosure = new RuleSystem<T>();
            // Seeding with the simulation relation of the threshold-extended automaton lets pairs
            // already implied by simulation be skipped.
            if(simulation)
                congruenceClosure = ThresholdMatrix(this,threshold).getSimulationRelationForWA();
            List<Rule<T>> currentlyUnchecked = new List<Rule<T>>();

            Rule<T> initialRule = new Rule<T>();
            // x is resized to a fresh array with one extra state set to Zero, which is the
            // threshold state of ThresholdMatrix. The caller's array is not changed.
            Array.Resize(ref x, x.Length + 1);
            x[x.Length - 1] = Matrix<T>.Zero();
            initialRule.Left = new Vectoroflmelements<T>(x);
            // The right side puts the threshold in the extra state. Its weight is threshold times
            // that state's final weight, which getTransitionsForSymbol(i, true) preserves as One.
            Vectoroflmelements<T> temp = new Vectoroflmelements<T>(x.Length, x.Length - 1, threshold);
            initialRule.Right = temp;
            currentlyUnchecked.Add(initialRule);
            parent.Add("");
            exploredWords.Add("");

            T[] w = getFinalWeightRow();

            while (currentlyUnchecked.Count() != 0) //should be ordered: at the end, the parent counts generats the new automaton-states
            {
                string currentWord = parent.ElementAt(0);
                parent.RemoveAt(0);
                
                Rule<T> rule = currentlyUnchecked[0];
                currentlyUnchecked.Remove(rule);

                System.Console.WriteLine("Current word: " + currentWord);

                // The pair is skipped when the rewritten left side already dominates the right
                // side under the >= of Vectoroflmelements.
                if (congruenceClosure.ApplyAtOnce(rule.Left) >= rule.Right) //weight computation inherent
                {
                    continue;
                }

                Rule<T> lessthanrule = new Rule<T>();
                lessthanrule.Left = rule.Left;
                lessthanrule.Right = rule.Left + rule.Right;

                congruenceClosure.Add(lessthanrule);

                if (!exploredWords.Contains(currentWord))
                    exploredWords.Add(currentWord);

                T[] leftvector = rule.Left.elements.ToArray();
                T[] rightvector = rule.Right.elements.ToArray();

                // The weight of the current word falls below the threshold, so the threshold
                // property fails.
                if (!((dynamic)multiplyVectors(leftvector, w) >= threshold))
                {
                    return false;
                }

                char newletter = 'a';
                for (int i = 0; i < alphabetsize(); i++)
                {
                    // The extended transition matrix carries the extra state unchanged. Its
                    // final-weight row is still the unextended row, so multiplyVectors truncates
                    // the last entry.
                    Matrix<T> symbolMatrix = this.getTransitionsForSymbol(i, true);
                    T[] newleft = (symbolMatrix * new Matrix<T>(leftvector)).ColumnVecToList();
                    T[] newright = (symbolMatrix * new Matrix<T>(rightvector)).ColumnVecToList();
                    if (abstractionOn)
                    {
                        this.abstractlyInterpret(newleft, threshold); //this is the new FORWARD Bonchi Algo on the abstracted word version
                        this.abstractlyInterpret(newright, threshold);
                    }


                    Rule<T> nextrule = new Rule<T>();
                    nextrule.Left = new Vectoroflmelements<T>(newleft);
                    nextrule.Right = new Vectoroflmelements<T>(newright);

                    currentlyUnchecked.Add(nextrule);

                    string nextWord = currentWord + (char)(newletter);
                    parent.Add(nextWord);
                    newletter += (char)1;
                }
            }
            return true;
        }

        /// <summary>
        ///  This method conducts a limited abstraction of all values that a are noted. At the same time a threshold-abstraction related forward bonchi method is conducted.
        /// </summary>
        /// <param name="x">An array of values which is to be tested within the steps of application of a threshold abstraction and bonchi bisimulation</param>
        /// <param name="threshold">The threshold w.r.t. to which we want the vector to be abstracted (must be of the same value type as the values in x)</param>
        /// <param name="abstractionOn">A bool value that decides if a threshold abstraction takes place or not</param>
        /// <returns>A bool value that is true if the input vectors create a valid result within a forward bonchi bisimulation, and false if not</returns>
        public bool bonchiThresholdUnoptimised(T[] x, T threshold, bool abstractionOn = true)
        {

            string s = x[0].ToString();
            for (int i = 1; i < x.Length; i++)
                s = s + ", " + x[i].ToString();
            List<string> parent = new List<string>();
            List<string> exploredWords = new List<string>();
            lincombcounter = 0;

            Type helperclass = typeof(T);

            RuleSystem<T> congruenceClosure = new RuleSystem<T>();
            List<Rule<T>> currentlyUnchecked = new List<Rule<T>>();

            Rule<T> initialRule = new Rule<T>();
            Array.Resize(ref x, x.Length + 1);
            x[x.Length - 1] = Matrix<T>.Zero();
            initialRule.Left = new Vectoroflmelements<T>(x);
            Vectoroflmelements<T> temp = new Vectoroflmelements<T>(x.Length, x.Length - 1, threshold);
            initialRule.Right = temp;
            currentlyUnchecked.Add(initialRule);
            parent.Add("");
            exploredWords.Add("");

            while (currentlyUnchecked.Count() != 0) //should be ordered: at the end, the parent counts generats the new automaton-states
            {
                string currentWord = parent.ElementAt(0);
                parent.RemoveAt(0);

                Rule<T> rule = currentlyUnchecked[0];
                currentlyUnchecked.Remove(rule);

                System.Console.WriteLine("Current word: " + currentWord);

                // Only exact rule membership prunes here. No rewriting is done, which is why this
                // variant can explore more pairs.
                if (congruenceClosure.Contains(rule))
                {
                    continue;
                }

                congruenceClosure.Add(rule);

                if (!exploredWords.Contains(currentWord))
                    exploredWords.Add(currentWord);

                T[] leftvector = rule.Left.elements.ToArray();
                T[] rightvector = rule.Right.elements.ToArray();

                T[] w = getFinalWeightRow();

                if ((dynamic)multiplyVectors(leftvector, w) < threshold)
                {
                    return false;
                }

                char newletter = 'a';
                for (int i = 0; i < alphabetsize(); i++)
                {
                    Matrix<T> symbolMatrix = this.getTransitionsForSymbol(i, true);
                    T[] newleft = (symbolMatrix * new Matrix<T>(leftvector)).ColumnVecToList();
                    T[] newright = (symbolMatrix * new Matrix<T>(rightvector)).ColumnVecToList();
                    if (abstractionOn)
                    {
                        this.abstractlyInterpret(newleft, threshold); //this is the new FORWARD Bonchi Algo on the abstracted word version
                        this.abstractlyInterpret(newright, threshold);
                    }


                    Rule<T> nextrule = new Rule<T>();
                    nextrule.Left = new Vectoroflmelements<T>(newleft);
                    nextrule.Right = new Vectoroflmelements<T>(newright);

                    currentlyUnchecked.Add(nextrule);

                    string nextWord = currentWord + (char)(newletter);
                    parent.Add(nextWord);
                    newletter += (char)1;
                }
            }
            return true;
        }

        /// <summary>
        /// This method performs a forward bonchi bisimulation first with a X-inputvecotr and then noting the characteristic exit result, noting a Y-inputvecotr and comparing the characteristic exit result and the according parent values (Element A of characteristic word achievee using input vecotr X and exit
        /// vector YComparisonResult has to be an element of explored words when producing result of Element A of second characteristical word using input vector Y)
        /// The construction convention makes the result for the same instances of the currently instantiated matrix but with differing input vectors always coherent, 
        /// which represents a(n in the practical context) overly efficient result for a check that constructs the respective congruence relation for every tested vector pair 
        /// only anew.
        /// </summary>
        /// <param name="x">An integer whoes value decides which entry of a vector to instantiate as the intended vector</param>
        /// <param name="idempotence">A bool value that governs, which bisimulation type the method is to perform</param>
        /// <returns>A bool value that is true if the tested vectors hold the property of bisimilarity in the tested direction and false if not</returns>
        public bool bonchi(int x, int y, bool idempotence = false)
        {
            T[] VecOne = new T[columns()];
            T[] VecTwo = new T[columns()];
            for (int i = 0; i < columns(); i++)
            {
                // Both start vectors are unit vectors. x and y are 0-based state indices, unlike
                // the 1-based index of UnitVector.
                VecOne[i] = VecTwo[i] = Matrix<T>.Zero();
            }

            VecOne[x] = VecTwo[y] = Matrix<T>.One();
            return this.bonchiVectors(VecOne, VecTwo, idempotence);
        }

        /// <summary>
        /// This method reads a Matrix form an input into .cs (csv-symbol is ";"!)
        /// </summary>
        /// <param name="filepath">The file of the matrix in string format</param>
        /// <returns>The desired matrix</returns>
        public static Matrix<T> readMatrix(string filepath)
        {
            Type helperclass = typeof(T);
            // Every line must have at least as many ';' fields as the first line, and each field
            // goes to a T constructor that takes a string.
            List<string[]> arrayList = new List<string[]>();
            int lineCount = 0;
            using (StreamReader s = new StreamReader(filepath))
            {
                while (!s.EndOfStream)
                {
                    String[] s1 = s.ReadLine().Split(';');
                    arrayList.Add(s1);
                    lineCount++;
                }
            }
            // An empty file gives a 0 x 0 matrix.
            if (arrayList.Count() == 0)
                return new Matrix<T>(0, 0);
            Matrix<T> m = new Matrix<T>(arrayList.Count(), arrayList[0].Length);
            for (int i = 0; i < arrayList.Count(); i++)
                for (int j = 0; j < arrayList[0].Length; j++)
                    m.set(i, j, (T)Activator.CreateInstance(helperclass, new object[] { arrayList[i][j] }));
            return m;
        }

        /// <summary>
        /// Not in use due to the currently in use bisimilarity-afirmative method, requires comparison operators
        /// </summary>
        /// <param name="alpha"></param>
        /// <param name="beta"></param>
        /// <param name="R"></param>
        /// <returns>A matrix of calculated using a given alpha,beta, Rmatrix to be computed using the </returns>
        public static Matrix<T> F(Matrix<T> alpha, Matrix<T> beta, Matrix<T> R)
        {
            // This relies on the / semantics of divideVectors, where each quotient is divisor over
            // dividend and the quotients are multiplied.
            return (elementwiseMult(alpha / (R * transpose(beta)), transpose(beta / transpose(alpha * R))));
        }

        /// <summary>
        /// Not in use due to the currently in use bisimilarity affirmative method, requires comparison operators
        /// </summary>
        /// <param name="n"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        private Matrix<T> submatrix(int n, int m)
        {
            Matrix<T> RegardThisAsTransition = new Matrix<T>(this.rows() / m, this.columns());
            for (int i = 0; i < this.rows() / m; i++)
                RegardThisAsTransition.setRow(i, this.getRow(i * m + n),false);
            return RegardThisAsTransition;
        }

        /// <summary>
        /// Not in use due to the currently in use bisimilarity affirmative method, requires comparison operators
        /// </summary>
        /// <returns></returns>
        public static Matrix<T> ctsBisim(Matrix<T> alpha, Matrix<T> beta)
        {
            int alphabetsize = alpha.rows() / alpha.columns();
            Matrix<T>[] alphaTransitionsSymbols = new Matrix<T>[alphabetsize];
            Matrix<T>[] betaTransitionsSymbols = new Matrix<T>[alphabetsize];
            for (int i = 0; i < alphabetsize; i++)
            {
                alphaTransitionsSymbols[i] = alpha.submatrix(i, alphabetsize);
                betaTransitionsSymbols[i] = beta.submatrix(i, alphabetsize);
            }
            // R starts at all One, the largest relation, and is refined until it no longer
            // changes.
            Matrix<T> R = Matrix<T>.oneMatrix(alpha.columns(), beta.columns()), oldR;
            do
            {
                oldR = R;
                for (int i = 0; i < alphabetsize; i++)
                {
                    R = Matrix<T>.elementwiseMult(R, F(alphaTransitionsSymbols[i], betaTransitionsSymbols[i], oldR));
                }
            } while (oldR != R);
            return R;
        }

        /// <summary>
        /// This method creates an zero matrix of size i x j
        /// </summary>
        /// <param name="i">The amount of rows of the now to be created zero matrix</param>
        /// <param name="j">The amount of columns of the now to be created zero matrix</param>
        /// <returns>A zero matrix of size i x j</returns>
        public static Matrix<T> zeroMatrix(int i, int j)
        {
            Matrix<T> m = new Matrix<T>(i, j);
            // Off-diagonal entries are already Zero from the identity constructor, so overwriting
            // the diagonal gives an all-Zero matrix.
            for (int k = 0; k < Math.Min(i, j); k++)
                m.set(k, k, Matrix<T>.Zero());
            return m;
        }


        /// <summary>
        /// This method creates a one matrix of size i x j
        /// </summary>
        /// <param name="i">The amount of rows of the now to be created one matrix</param>
        /// <param name="j">The amount of columns of the now to be created one matrix</param>
        /// <returns>A one matrix of size i x j</returns>
        public static Matrix<T> oneMatrix(int i, int j)
        {
            Matrix<T> m = new Matrix<T>(i, j);
            for (int k = 0; k < i; k++)
                for (int l = 0; l < j; l++)
                    m.set(k, l, Matrix<T>.One());
            return m;
        }
        /// <summary>
        /// This method creates a rectangular identity matrix of size i x j
        /// </summary>
        /// <param name="i">The amount of rows of the now to be created one matrix</param>
        /// <param name="j">The amount of columns of the now to be created one matrix</param>
        /// <returns>A default matrix of size i x j</returns>
        public static Matrix<T> unitMatrix(int i, int j)
        {
            return new Matrix<T>(i, j);
        }

        /// <summary>
        /// This method converts a string into a matrix of the current values
        /// </summary>
        /// <param name="input">A string in the format whatever the current semiring value enforces and tolerates</param>
        /// <param name="result">an output declared array that is to be filled with the values of the string input</param>
        /// <returns>A bool value that gets returned depending on the input validity given the current values specifications</returns>
        public bool generateVectorFromString(string input, out T[] result)
        {
            // A single line is expected. The null check comes after Contains, so a null input
            // throws rather than reaching the message.
            if (input.Contains('\n'))
            {
                MessageBox.Show("Please enter one vector only, no linebreaks.");
                result = new T[1];
                return false;
            }
            if (string.IsNullOrEmpty(input))
            {
                MessageBox.Show("Please enter a vector.");
                result = new T[1];
                return false;
            }
            // Empty tokens from leading or trailing whitespace are dropped below, so "  1 2 "
            // gives two entries.
            string[] dividedInput = Regex.Split(input, @"\s+");
            int numberOfparsedwhitespaces = 0;
            for (int i = 0; i < dividedInput.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(dividedInput[i]))
                {
                    numberOfparsedwhitespaces++;
                }
            }
            string[] actualInput = new string[dividedInput.Length - numberOfparsedwhitespaces];
            int position = 0;
            for (int i = 0; i < dividedInput.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(dividedInput[i]))
                {
                    actualInput[position] = dividedInput[i];
                    position++;
                }
            }

            int vectorLength = actualInput.Length;

            result = new T[vectorLength];
            for (int i = 0; i < vectorLength; i++)
            {
                // T needs a public parameterless constructor, or this throws outside the try.
                object resultEntry = Activator.CreateInstance(typeof(T));
                Type helperclass = typeof(T);
                try
                {
                    MethodInfo allowedStrings = helperclass.GetMethod("allowedStrings");
                    bool isAllowedToContinue = (bool)allowedStrings.Invoke(resultEntry, new object[] { actualInput[i] });
                    if (isAllowedToContinue)
                    {
                        try
                        {
                            T converterObject = Activator.CreateInstance(typeof(T), new object[] { actualInput[i] }) as T;
                            result[i] = converterObject;
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("Check your input. Do you set all seperators: [],#  or , correctly?");
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(actualInput[i] + " is not legal input for this semiring!");
                        return false;
                    }
                }
                catch
                {
                    try
                    {
                        T converterObject = Activator.CreateInstance(typeof(T), new object[] { actualInput[i] }) as T;
                        result[i] = converterObject;
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("Check your input. Do you set all seperators: [] and , correctly?");
                        return false;
                    }

                }
            }
            return true;
        }

        ///<summary>
        /// newversion for non comparable semirings
        ///</summary>
        public RuleSystem<T> getSimulationRelationForWA()
        {
            Console.WriteLine(this);
            T[] w = getFinalWeightRow();

            RuleSystem<T> simulationRelation = RuleSystem<T>.SimulationInitialisation(this.columns());

            //eliminate rules with contradicting final states, can be generalised to other symbols in vector to assert for more accurate inclusion
            for (int i = 0; i < simulationRelation.n(); i++)
            {
                // A rule survives only if its left side's final weight is at least its right
                // side's final weight.
                Rule<T> currentRule = simulationRelation.Get(i);
                if (!((dynamic)currentRule.Left * w >= (dynamic)currentRule.Right * w))
                {
                    // The post-decrement revisits index i, which now holds the next rule.
                    simulationRelation.Delete(i--);
                }
            }

            //delete every rule whose derivations are no longer covered by the relation, until nothing changes
            int old_relationSize;
            do
            {
                old_relationSize = simulationRelation.n();
                for (int i = 0; i < simulationRelation.n(); i++)
                {
                    Rule<T> currentrule = simulationRelation.Get(i);
                    for (int j = 0; j < alphabetsize(); j++)
                    {
                        Matrix<T> symbolmatrix = this.getTransitionsForSymbol(j);
                        Vectoroflmelements<T> derivation_left = new Vectoroflmelements<T>((symbolmatrix * new Matrix<T>(currentrule.Left)).ColumnVecToList());
                        Vectoroflmelements<T> derivation_right = new Vectoroflmelements<T>((symbolmatrix * new Matrix<T>(currentrule.Right)).ColumnVecToList());
                        // candidate is the zero vector of matching length. Each rule's right side
                        // is added, weighted by how much of the derivation matches its left side.
                        Vectoroflmelements<T> candidate = new Vectoroflmelements<T>(derivation_right.Length(), 0, Matrix<T>.Zero());
                        for (int k = 0; k < simulationRelation.n(); k++)
                        {
                            Rule<T> testrule = simulationRelation.Get(k);
                            T weightmult = derivation_left / testrule.Left;
                            candidate += (testrule.Right * weightmult);
                        }

                        if (!(derivation_right <= candidate))
                        {
                            simulationRelation.Delete(i--);
                            // Setting j ends the letter loop once the rule is deleted, so the
                            // deleted index is not tested again.
                            j = alphabetsize();
                        }
                    }
                }
            } while (!(old_relationSize == simulationRelation.n()));
            //erase rules with identical sides, summate the sides of all others
            for (int i = 0; i < simulationRelation.n(); i++)
                if (simulationRelation.Get(i).Left == simulationRelation.Get(i).Right)
                    simulationRelation.Delete(i--);
                else
                    simulationRelation.Get(i).Right = simulationRelation.Get(i).Left + simulationRelation.Get(i).Right;

            Console.WriteLine("Resulting Simulation Relation: ");
            Console.WriteLine(simulationRelation);

            return simulationRelation;
        }

        /// <summary>
        /// This method extends a matrix by an additional state that every symbol leads to, with the threshold as its final weight
        /// </summary>
        /// <param name="M">The matrix to be extended</param>
        /// <param name="threshold">The final weight of the additional state</param>
        /// <returns>The extended matrix</returns>
        private Matrix<T> ThresholdMatrix(Matrix<T> M, T threshold)
        {
            // The result keeps the n x n blocks and gains one extra row per letter and one extra
            // column, the new state. M's final-weight row moves to the new last row.
            Matrix<T> result = new Matrix<T>(M.rows() + this.alphabetsize(), M.columns() + 1);
            for (int i = 0; i < M.rows() - 1; i++)
                for (int j = 0; j < M.columns(); j++)
                    result.set(i, j, M.get(i, j));
            // Existing states never move into the new state.
            for (int i = 0; i < M.rows() - 1; i++)
                result.set(i, M.columns(), Zero());
            for (int i = 0; i < this.alphabetsize(); i++)
            {
                for (int j = 0; j < M.columns(); j++)
                    result.set(M.rows() - 1 + i, j, Zero());
                // The new state's row in each letter block maps it to itself with One, so the
                // state absorbs and keeps its weight under every symbol.
                result.set(M.rows() - 1 + i, M.columns(), One());
            }
            for (int i = 0; i < M.columns(); i++)
                result.set(M.rows() + this.alphabetsize() - 1, i, M.get(M.rows() - 1, i));
            // The new state's final weight is the threshold, so a word's weight through it is
            // threshold times the incoming weight.
            result.set(M.rows() + this.alphabetsize() - 1, M.columns(), threshold);
            return result;
        }
    }
}
