/*
 * A generic dense matrix whose element arithmetic and comparisons are resolved at runtime through
 * dynamic, with the element type's One and Zero fetched by reflection, used to encode a weighted
 * automaton. For n states and s symbols the matrix has s*n + 1 rows and n columns: row j is row j
 * / s of the transition matrix for symbol j % s, and the last row holds the final weights.
 * factorize and AlgorithmB repeatedly form F(e) * alpha and drop rows that LinearCombination
 * reports as combinations of the rest, while keeping a factor matrix. The bonchi methods run a
 * breadth-first worklist over pairs of vectors, advancing each pair by every symbol's transitions
 * and skipping pairs already covered by a growing relation or rule system. Dialogs collect vectors
 * and, where reflection fails, linear combinations, and the static lincombcounter is reset and
 * increased across these searches.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Matrix over a reference element type T whose operators are looked up at runtime, so T needs
    /// the +, *, /, ==, !=, &lt;, &lt;= and &gt;= used below, plus public static One() and Zero()
    /// methods, because the (rows, columns) constructor calls them for every cell. Sizes are read
    /// from the backing array's bounds, so a matrix with zero rows still reports its column count.
    /// </summary>
    [Serializable()]
    public class Matrix<T> where T : class
    {
        /// <summary>
        /// A static field in a generic class exists once per closed type, so this count is shared
        /// by every Matrix of the same T. factorize increases it after each reflective
        /// LinearCombination call that returns, and bonchiVectors after each pair added to R.
        /// AlgorithmB and the bonchi searches reset it at their start, and AlgorithmB prints it at
        /// the end.
        /// </summary>
        private static int lincombcounter=0;
        /// <summary>
        /// Backing store indexed [row, column]; the T[,] constructor keeps the caller's array, so
        /// later set calls also change that array.
        /// </summary>
        private T[,] values;

        public string MatrixName { get; set; }

        /// <summary>
        /// Puts One where i == j and Zero elsewhere, so a square result is the identity, and for 2
        /// x 3 only cells (0,0) and (1,1) are One. With rows = 0, as in AlgorithmB's new
        /// Matrix&lt;T&gt;(0, nr), no cell is filled, but columns() still returns nr.
        /// </summary>
        public Matrix(int rows, int columns)
        {
            values = new T[rows, columns];
            for (int i = 0; i < rows; ++i)
                for (int j = 0; j < columns; ++j)
                    values[i, j] = (i == j ? Matrix<T>.One() : Matrix<T>.Zero());
        }

        /// <summary>
        /// The array is stored as given, not copied.
        /// </summary>
        public Matrix(T[,] values)
        {
            this.values = values;
        }

        /// <summary>
        /// Builds an n x 1 column vector, which is how vectors are multiplied by a transition
        /// matrix before ColumnVecToList turns the product back into an array.
        /// </summary>
        public Matrix(T[] values)
        {
            this.values = new T[values.Length, 1];
            for (int i = 0; i < values.Length; ++i)
                this.values[i, 0] = values[i];
        }

        /// <summary>
        /// Same n x 1 column layout, read through the vector type's Count() and get(i).
        /// </summary>
        public Matrix(Vectoroflmelements<T> values)
        {
            this.values = new T[values.Count(), 1];
            for (int i = 0; i < values.Count(); ++i)
                this.values[i, 0] = values.get(i);
        }

        /// <summary>
        /// The width comes from the first array: a later shorter array throws
        /// IndexOutOfRangeException, a longer one is cut to that width, and an empty list throws at
        /// values[0].
        /// </summary>
        public Matrix(List<T[]> values)
        {
            this.values = new T[values.Count, values[0].Length];
            for (int i = 0; i < values.Count; ++i)
                for (int j = 0; j < values[0].Length; ++j)
                    this.values[i, j] = values[i][j];
        }

        /// <summary>
        /// Allocates a new array but copies element references, so both matrices share the same T
        /// objects; factorize relies on the new array to leave m unchanged.
        /// </summary>
        public Matrix(Matrix<T> m)
        {
            values = new T[m.rows(), m.columns()];
            for (int i = 0; i < rows(); ++i)
                for (int j = 0; j < columns(); ++j)
                    values[i, j] = m.get(i, j);
        }

        public void set(int row, int column, T value)
        {
            values[row, column] = value;
        }

        public T get(int row, int column)
        {
            return values[row, column];
        }

        /// <summary>
        /// GetUpperBound returns length - 1, so an empty dimension gives -1 + 1 = 0.
        /// </summary>
        public int rows()
        {
            return values.GetUpperBound(0) + 1;
        }

        public int columns()
        {
            return values.GetUpperBound(1) + 1;
        }

        /// <summary>
        /// Dot product over the shorter array. The first product seeds the sum, so no Zero() is
        /// needed, and extra entries of the longer array are ignored. Example: x = [1,2,3], y =
        /// [4,5] gives bound 1 and 1*4 + 2*5 = 14. The threshold searches rely on this to apply an
        /// n-entry final weight row to vectors of n + 1 entries. An empty array throws at index 0.
        /// </summary>
        public static T multiplyVectors(T[] x, T[] y)
        {
            T result = (dynamic)x[0] * (dynamic)y[0];
            int bound = x.GetUpperBound(0);
            if (bound > y.GetUpperBound(0))
                bound = y.GetUpperBound(0);
            for (int i = 1; i <= bound; ++i)
                result += (dynamic)x[i] * (dynamic)y[i];
            return result;
        }

        /// <summary>
        /// Multiplies the quotients y[i] / x[i] over x's length. Example: x = [2,4], y = [6,8]
        /// gives 6/2 * 8/4 = 3 * 2 = 6. y must be at least as long as x, or indexing throws.
        /// </summary>
        public static T divideVectors(T[] x, T[] y)
        {
            T result = (dynamic)y[0] / (dynamic)x[0];
            for (int i = 1; i <= x.GetUpperBound(0); ++i)
                result *= (dynamic)y[i] / (dynamic)x[i];
            return result;
        }

        /// <summary>
        /// Copies row i into a new array of length columns().
        /// </summary>
        public T[] row(int i)
        {
            T[] result = new T[columns()];
            for (int j = 0; j < columns(); ++j)
                result[j] = get(i, j);
            return result;
        }

        /// <summary>
        /// Copies column i into a new array of length rows().
        /// </summary>
        public T[] column(int i)
        {
            T[] result = new T[rows()];
            for (int j = 0; j < rows(); ++j)
                result[j] = get(j, i);
            return result;
        }

        /// <summary>
        /// Cell-wise sum with T's + at runtime; the shape is taken from m1, so m2 must be at least
        /// as large.
        /// </summary>
        public static Matrix<T> operator +(Matrix<T> m1, Matrix<T> m2)
        {
            T[,] result = new T[m1.rows(), m1.columns()];

            for (int i = 0; i < m1.rows(); ++i)
                for (int j = 0; j < m1.columns(); ++j)
                    result[i, j] = (dynamic)m1.get(i, j) + (dynamic)m2.get(i, j);
            return new Matrix<T>(result);
        }

        /// <summary>
        /// Ordinary matrix product: cell (i, j) is multiplyVectors of m1's row i and m2's column j,
        /// giving m1.rows() x m2.columns(), so 2 x 3 times 3 x 1 gives 2 x 1. If the inner sizes
        /// differ, multiplyVectors uses the shorter length.
        /// </summary>
        public static Matrix<T> operator *(Matrix<T> m1, Matrix<T> m2)
        {
            T[,] result = new T[m1.rows(), m2.columns()];

            for (int i = 0; i < m1.rows(); ++i)
                for (int j = 0; j < m2.columns(); ++j)
                    result[i, j] = multiplyVectors(m1.row(i), m2.column(j));

            return new Matrix<T>(result);
        }

        /// <summary>
        /// Same row-by-column pattern as the product, but each cell is divideVectors of m1's row i
        /// and m2's column j; F(alpha, beta, R) builds on it.
        /// </summary>
        public static Matrix<T> operator /(Matrix<T> m1, Matrix<T> m2)
        {
            T[,] result = new T[m1.rows(), m2.columns()];

            for (int i = 0; i < m1.rows(); ++i)
                for (int j = 0; j < m2.columns(); ++j)
                    result[i, j] = divideVectors(m1.row(i), m2.column(j));

            return new Matrix<T>(result);
        }

        /// <summary>
        /// The result starts as an identity-shaped columns x rows matrix, and every cell is then
        /// overwritten.
        /// </summary>
        public static Matrix<T> transpose(Matrix<T> m)
        {
            Matrix<T> result = new Matrix<T>(m.columns(), m.rows());
            for (int i = 0; i < m.rows(); ++i)
                for (int j = 0; j < m.columns(); ++j)
                    result.set(j, i, m.get(i, j));
            return result;
        }

        /// <summary>
        /// Multiplies matching cells over m1's shape; ctsBisim uses this to shrink r pass by pass.
        /// </summary>
        public static Matrix<T> elementwiseMult(Matrix<T> m1, Matrix<T> m2)
        {
            Matrix<T> result = new Matrix<T>(m1.rows(), m1.columns());
            for (int i = 0; i < m1.rows(); i++)
                for (int j = 0; j < m1.columns(); j++)
                    result.set(i, j, (dynamic)m1.get(i, j) * m2.get(i, j));
            return result;
        }

        /// <summary>
        /// Returns false on a differing shape, then compares cells with T's != at runtime and stops
        /// at the first difference. A null operand throws, because rows() is called on it.
        /// </summary>
        public static bool operator ==(Matrix<T> m1, Matrix<T> m2)
        {
            if (m1.rows() != m2.rows() || m1.columns() != m2.columns())
                return false;
            for (int i = 0; i < m1.rows(); i++)
                for (int j = 0; j < m2.columns(); j++)
                    if ((dynamic)m1.get(i, j) != (dynamic)m2.get(i, j))
                        return false;
            return true;
        }

        /// <summary>
        /// True only if both matrices have the same shape and, for every row of m1,
        /// LinearCombination reports it as a combination of the list of all rows of m2.
        /// LinearCombination is looked up as a public static method on T taking (List&lt;T[]&gt;,
        /// T[]) and returning LinearCombination&lt;T&gt;.
        /// </summary>
        public static bool operator <= (Matrix<T> m1, Matrix<T> m2)
        {
            if (m1.rows() != m2.rows() || m1.columns() != m2.columns())
                return false;
            for (int i = 0; i < m1.rows(); i++)
            {
                LinearCombination<T> lincomb;
                T[] m1row = m1.row(i);
                try
                {
                    Type t = typeof(T);
                    // If T has no LinearCombination, GetMethod returns null and Invoke on it
                    // throws; that exception and any thrown by the call itself lead to the dialog
                    // below, so the user decides for that row.
                    lincomb = (dynamic)t.GetMethod("LinearCombination").Invoke(null, new Object[] { m2.toList(), m1row });
                }
                catch(Exception ex)
                {
                    lincomb = AskUserForLinearCombination(m2.toList(), m1row);
                }
                if (!lincomb.CombinationExists)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Mirror of &lt;=, with every row of m2 tested against the rows of m1. Unlike &lt;=, it
        /// never asks the user: a missing method or a failing call counts as no combination, so the
        /// result is false.
        /// </summary>
        public static bool operator >=(Matrix<T> m1, Matrix<T> m2) //Beachte Reihenfolge m1.rows mit m2.rows in if
        {
            if (m1.rows() != m2.rows() || m1.columns() != m2.columns())
                return false;
            for (int i = 0; i < m1.rows(); i++)
            {
                LinearCombination<T> lincomb;
                T[] m2row = m2.row(i);
                try
                {
                    Type t = typeof(T);
                    System.Reflection.MethodInfo method = t.GetMethod("LinearCombination");
                    // GetMethod returns null instead of throwing, so the null case is turned into
                    // MissingMethodException to keep it apart from errors raised inside the call.
                    if (method == null)
                        throw new System.MissingMethodException();
                    lincomb = (dynamic)method.Invoke(null, new Object[] { m1.toList(), m2row });
                }
                catch (System.MissingMethodException)
                {
                    lincomb = new LinearCombination<T>();
                    lincomb.CombinationExists = false;
                }
                catch (Exception ex)
                {
                    // Any other exception, including one thrown inside LinearCombination and
                    // wrapped by Invoke, is shown in a message box before the row counts as not
                    // combinable.
                    String caption = "An exception occurs while method-Invoke!";

                    String message = ex.ToString();
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result;
                    result = MessageBox.Show(message, caption, buttons);
                    lincomb = new LinearCombination<T>();
                    lincomb.CombinationExists = false;
                }
                if (!lincomb.CombinationExists)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Negation of ==, so a shape difference makes it true; AlgorithmB uses it to see whether e
        /// changed.
        /// </summary>
        public static bool operator !=(Matrix<T> m1, Matrix<T> m2)
        {
            return !(m1 == m2);
        }

        /// <summary>
        /// Each cell is followed by two spaces and each row by a newline; cells print through T's
        /// ToString during string concatenation.
        /// </summary>
        public override string ToString()
        {
            string result = "";
            for (int i=0; i < rows(); ++i)
            {
                for (int j=0; j < columns(); ++j)
                {
                    result += get(i, j) + "  ";
                }
                result += "\n";
            }
            return result;
        }

        /// <summary>
        /// Outside the three listed types, it calls a public static parameterless One() on T by
        /// reflection. A missing method or a failing call is replaced by an Exception whose message
        /// names T, and the original exception is not kept.
        /// </summary>
        public static T One()
        {
            if (typeof(T) == typeof(int) || typeof(T) == typeof(uint) || typeof(T) == typeof(double))
            {
                return (dynamic)1;
            }
            else
            {
                try
                {
                    Type t = typeof(T);
                    return (dynamic)t.GetMethod("One").Invoke(null, null);
                }
                catch (Exception)
                {
                    throw new Exception("One for type " + typeof(T).ToString() + " not defined! Define function One() in " + typeof(T).ToString() + " that yields the one of said semiring.");
                }
            }
        }

        /// <summary>
        /// Works like One(), but looks up a static Zero() on T.
        /// </summary>
        public static T Zero()
        {
            if (typeof(T) == typeof(int) || typeof(T) == typeof(uint) || typeof(T) == typeof(double))
            {
                return (dynamic)0;
            }
            else
            {
                try
                {
                    Type t = typeof(T);
                    return (dynamic)t.GetMethod("Zero").Invoke(null, null);
                }
                catch (Exception)
                {
                    throw new Exception("Zero for type " + typeof(T).ToString() + " not defined! Define function Zero() in " + typeof(T).ToString() + " that yields the zero of said semiring.");
                }
            }
        }

        /// <summary>
        /// Row-major list of row copies, the shape passed to LinearCombination and
        /// AskUserForLinearCombination.
        /// </summary>
        public List<T[]> toList()
        {
            List<T[]> result = new List<T[]>();
            for (int i=0; i < rows(); ++i)
            {
                result.Add(row(i));
            };
            return result;
        }

        /// <summary>
        /// The index is 1-based, so UnitVector(2, 3) gives [Zero, One, Zero], and index 0 or any
        /// index above dimension gives all Zero.
        /// </summary>
        public static T[] UnitVector(int index, int dimension) //generates a unit vector of the given dimension with a One at the index-th position
        {
            T[] result = new T[dimension];
            for (int i=0;i<dimension;++i)
                if (i==index-1)
                    result[i] = Matrix<T>.One();
                else
                    result[i] = Matrix<T>.Zero();
            return result;
        }

        /// <summary>
        /// Shows the rows of set, one per line, and the vector in a yes/no box. On No, the
        /// LinearCombination&lt;T&gt; object is returned as constructed, with no field set here. On
        /// Yes, CombinationExists starts true and Multiplicands gets one slot per entry of set,
        /// filled from a typed line of coefficients.
        /// </summary>
        public static LinearCombination<T> AskUserForLinearCombination(List<T[]> set, T[] vec)
        {
            LinearCombination<T> values = new LinearCombination<T>();
            Boolean proceed = true;
            String content = "";

            for (int i = 0; i < set.Count(); ++i)
            {
                for (int j = 0; j < set[i].Count(); ++j)
                {
                    content = content + set[i][j] + " ";
                }
                content = content + "\n";
            }
            content = content + "Vector to combine= \n";
            for (int j = 0; j < vec.Count(); ++j)
            {
                content = content + vec[j] + " ";
            }

            MsgBoxResult result = MsgBoxResult.Yes;
            result = Interaction.MsgBox("Automatic check if a vector is a linear combination of another is not implemented yet. Therefore the user must provide the necessary linear combinations. \n Does a linear combination of these vectors:\n" + content + "\nexist?", MsgBoxStyle.YesNo, "Linear Combination?");
            if (result != MsgBoxResult.Yes)
            {
                proceed = false;
            }
            if (proceed)
            {
                values.Multiplicands = new T[set.Count()];
                values.CombinationExists = true;
                // A blank or whitespace-only answer marks the combination as absent.
                String ergebnis = Microsoft.VisualBasic.Interaction.InputBox("Please type in the solution vector of size " + set.Count + ":", "LinearCombination", "", -1, -1);
                if (string.IsNullOrWhiteSpace(ergebnis))
                {
                    values.CombinationExists = false;
                }
                else
                {
                    // Split(' ') keeps empty tokens, so "1  2" with two spaces gives ["1", "",
                    // "2"], and the empty token goes to T's string constructor as a coefficient.
                    string[] ergebnisse = ergebnis.Split(' ');
                    // One token is read per entry of set. If fewer tokens were typed, the missing
                    // index throws inside the try and is handled like bad input.
                    for (int i = 0; i < set.Count(); i++)
                    {
                        try
                        {
                            // Builds T through its constructor that takes one string. A
                            // constructor error lands in the catch, which shows a message and sets
                            // CombinationExists to false, while the loop goes on to the next
                            // coefficient.
                            T erg = Activator.CreateInstance(typeof(T), ergebnisse[i]) as T;
                            values.Multiplicands[i] = erg;
                        }
                        catch
                        {
                            MessageBox.Show("Your input is wrong!");
                            values.CombinationExists = false;
                        }
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Entry i of every array in set, which is column i of a matrix held as a list of rows.
        /// </summary>
        public static T[] getColumn(List<T[]> set, int i)
        {
            T[] result = new T[set.Count()];
            for (int j = 0; j < set.Count(); j++)
                result[j] = set[j][i];
            return result;
        }
        /// <summary>
        /// Copy of list without entry i; the kept entries are the same array references.
        /// </summary>
        public static List<T0[]> ListExcept<T0>(List<T0[]> list, int i)
        {
            List<T0[]> result = new List<T0[]>();
            for (int j = 0; j < i; j++)
                result.Add(list[j]);
            for (int j = i + 1; j < list.Count(); j++)
                result.Add(list[j]);
            return result;
        }
        /// <summary>
        /// Removes row i and shifts later rows up, so a 4-row matrix without row 1 keeps rows 0, 2
        /// and 3 as its rows 0, 1 and 2.
        /// </summary>
        public static Matrix<T> MatrixExcept(Matrix<T> m, int i)
        {
            Matrix<T> result = new Matrix<T>(m.rows() - 1, m.columns());
            for (int j = 0; j < i; j++)
                for (int k = 0; k < m.columns(); k++)
                    result.set(j, k, m.get(j, k));
            for (int j = i + 1; j < m.rows(); j++)
                for (int k = 0; k < m.columns(); k++)
                    result.set(j - 1, k, m.get(j, k));
            return result;
        }
        /// <summary>
        /// Returns [b, a]: b is m without the rows that LinearCombination reports as combinations
        /// of the other remaining rows, and a starts as the identity of size m.rows(). Each time
        /// row i is dropped, a is multiplied on the right by f, which rebuilds the old b from the
        /// new one. If Multiplicands[k] is the coefficient of remaining row k, m = a * b holds
        /// after every step. n limits the test to the first n original rows, and -1 means all of
        /// them.
        /// </summary>
        public static Matrix<T>[] factorize(Matrix<T> m, int n = -1)
        {
            if (n == -1)
                n = m.rows();
            Matrix<T>[] result = new Matrix<T>[2];
            Matrix<T> b = new Matrix<T>(m);
            Matrix<T> a = new Matrix<T>(m.rows(), m.rows());

            // m.rows() - b.rows() is the number of rows dropped so far, so i plus that is the
            // count of original rows already examined, and the loop stops once n of them are.
            // b.rows() > 1 keeps a single remaining row from being dropped.
            for (int i = 0; i < b.rows() && b.rows() > 1 && n > i + m.rows() - b.rows(); i++)
            {
                LinearCombination<T> lincomb;
                T[] v = b.row(i);
                // c is b without row i, and row i is tested against c's rows in order; that order
                // fixes what Multiplicands[k] refers to when f is built.
                Matrix<T> c = Matrix<T>.MatrixExcept(b, i);
                try
                {
                    Type t = typeof(T);
                    lincomb = (dynamic)t.GetMethod("LinearCombination").Invoke(null, new Object[] { c.toList(), v });
                    // Only calls that return are counted; the dialog fallback is not.
                    lincombcounter++;
                }
                catch (Exception ex)
                {
                    lincomb = AskUserForLinearCombination(c.toList(), v);
                }
                if (lincomb.CombinationExists)
                {
                    b = c;
                    // f has the old b's row count as rows and one fewer column. Example: b with 3
                    // rows, i = 1 and Multiplicands [p, q] gives f = [[1,0],[p,q],[0,1]], and f *
                    // c has rows c0, p*c0 + q*c1 and c1, which is the old b when p and q are the
                    // coefficients.
                    Matrix<T> f = new Matrix<T>(a.columns(), a.columns()-1);
                    // Rows before i have One at column j, so they copy row j of c unchanged.
                    for (int j = 0; j < i; j++)
                        for (int k = 0; k < f.columns(); k++)
                            f.set(j, k, (j == k ? Matrix<T>.One() : Matrix<T>.Zero()));
                    for (int k = 0; k < f.columns(); k++)
                        f.set(i, k, lincomb.Multiplicands[k]);
                    // Rows after i put One at column j - 1, because c's rows moved up by one after
                    // the drop.
                    for (int j = i + 1; j < f.rows(); j++)
                        for (int k = 0; k < f.columns(); k++)
                            f.set(j, k, (j == k + 1 ? Matrix<T>.One() : Matrix<T>.Zero()));
                    // a had as many columns as the old b had rows, and a * f has as many as the
                    // new b, which carries m = a * b over to the new b.
                    a = a * f;
                    // The row after the dropped one now sits at index i, so i is stepped back to
                    // test it next.
                    i--;
                }
            }

            result[0] = b;
            result[1] = a;
            return result;
        }

        /// <summary>
        /// Instance form of the static factorize, applied to this matrix.
        /// </summary>
        public Matrix<T>[] factorize(int n = -1)
        {
            return Matrix<T>.factorize(this, n);
        }

        /// <summary>
        /// Builds the Kronecker product of e with the s x s identity, s = alphabetsize, plus one
        /// extra row and column: cell (l*s + k, j*s + i) is e[l, j] when i == k and Zero otherwise.
        /// Example: e = [a b], s = 2 gives rows [a 0 b 0 0], [0 a 0 b 0], [0 0 0 0 1]. With e of 0
        /// rows, the result is the single row [0 ... 0 1].
        /// </summary>
        public static Matrix<T> F(Matrix<T> e, int alphabetsize)
        {
            Matrix<T> result = new Matrix<T>(e.rows()*alphabetsize + 1, e.columns()*alphabetsize + 1);
            for (int i = 0; i < alphabetsize; i++)
                for (int j = 0; j < e.columns(); j++)
                    for (int k = 0; k < alphabetsize; k++)
                        for (int l = 0; l < e.rows(); l++)
                            result.set(l*alphabetsize+k, j*alphabetsize+i, i==k?e.get(l, j):Matrix<T>.Zero());
            // The loops above wrote every inner cell. The last column and last row are Zero except
            // for One in the corner, so in F(e) * alpha the product's last row is alpha's last
            // row, the final weights.
            for (int i = 0; i < result.rows() - 1; i++)
                result.set(i, result.columns() - 1, Matrix<T>.Zero());
            for (int i = 0; i < result.columns() - 1; i++)
                result.set(result.rows() - 1, i, Matrix<T>.Zero());
            result.set(result.rows() - 1, result.columns() - 1, Matrix<T>.One()); 
            return result;
        }

        public Matrix<T> F(int alphabetsize)
        {
            return Matrix<T>.F(this, alphabetsize);
        }

        public List<Matrix<T>> AlgorithmB(Boolean complete)
        {
            return Matrix<T>.AlgorithmB(this, complete);
        }

        /// <summary>
        /// Starts from an empty e with nr columns, so the first F(e, da) * alpha is 1 x nr and
        /// equals alpha's last row. F(e, da) has e.columns() * da + 1 columns, so the product fits
        /// when alpha has da * nr + 1 rows. Each round keeps the reduced matrix from factorize as
        /// the new e, and the loop ends once e1 &gt;= e, meaning the shapes match and every row of
        /// the new e is reported as a combination of e1's rows.
        /// </summary>
        public static List<Matrix<T>> AlgorithmB(Matrix<T> alpha, Boolean complete)
        {
            Console.WriteLine(alpha);
            Matrix<T>.lincombcounter = 0;
            int nr = alpha.columns();
            int da = (alpha.rows() - 1) / alpha.columns();
            Matrix<T> e1;
            Matrix<T> e = new Matrix<T>(0, nr);
            List<Matrix<T>> result = new List<Matrix<T>>();
            Matrix<T>[] factorizedE;
            int counter = 1;

            do
            {
                e1 = e;
                Matrix<T> f = Matrix<T>.F(e1, da) * alpha;
                factorizedE = Matrix<T>.factorize(f);
                e = factorizedE[0];
                // With complete, every round in which e changed adds the triple f, factor, reduced
                // matrix. The final round adds its triple again below, so without complete the
                // result holds only that last triple.
                if (complete && e1 != e)
                    result.Add(f);
                if (complete && e1 != e)
                {
                    result.Add(factorizedE[1]);
                    result.Add(factorizedE[0]);
                }
                if (e1 >= e)
                {
                    result.Add(f);
                    result.Add(factorizedE[1]);
                    result.Add(factorizedE[0]);
                }
            }
            while (!(e1 >= e));
            // Prints the count of LinearCombination calls that factorize completed during this
            // run.
            Console.WriteLine("Anzahl der Gaussschritte: "+ lincombcounter);
            return result;
        }

        public Matrix<T>[] OptimizedAlgorithmB()
        {
            return Matrix<T>.OptimizedAlgorithmB(this);
        }

        /// <summary>
        /// Same iteration as AlgorithmB, but it stops on exact equality oldF == d and prints every
        /// d_k, factor m_k and reduced e_k to the console. n = d1.rows() - oldF.rows() restricts
        /// factorize to the first rows of d1, and the last factorization [reduced, factor] is
        /// returned.
        /// </summary>
        public static Matrix<T>[] OptimizedAlgorithmB(Matrix<T> alpha) //Rechnet alten d_i nochmal aus
        {
            int nr = alpha.columns();
            int da = (alpha.rows() - 1) / alpha.columns();
            Matrix<T> oldF;
            Matrix<T> d = new Matrix<T>(0, nr);
            Matrix<T>[] result;
            int counter = 1;

            do
            {
                oldF = d;
                Matrix<T> d1 = Matrix<T>.F(oldF, da) * alpha;
                Console.WriteLine("d" + counter);
                Console.WriteLine(d1);
                result = Matrix<T>.factorize(d1, d1.rows()-oldF.rows());
                d = result[0];
                Console.WriteLine("m" + counter);
                Console.WriteLine(result[1]);
                Console.WriteLine("e" + counter++);
                Console.WriteLine(result[0]);
            }
            while (oldF != d);
            return result;
        }

        /// <summary>
        /// Integer division, so 7 rows and 3 columns give (7 - 1) / 3 = 2 symbols; it is recomputed
        /// on every call, including inside loop conditions.
        /// </summary>
        public int alphabetsize()
        {
            return (rows() - 1) / columns();
        }
        
        /// <summary>
        /// Same result as row(i), read straight from the array.
        /// </summary>
        public T[] getRow(int i)
        {
            T[] result = new T[columns()];
            for (int j = 0; j < columns(); j++)
                result[j] = this.values[i, j];
            return result;
        }

        /// <summary>
        /// The last row, which holds the final weights in the automaton layout.
        /// </summary>
        public T[] getFinalWeightRow()
        {
            return getRow(rows()-1);
        }

        /// <summary>
        /// Copies the first columns() entries of row, or columns() - 1 with the flag, so an n-entry
        /// row can fill an (n+1)-column matrix and leave its last cell as it was.
        /// </summary>
        public void setRow(int i, T[] row, Boolean accountForAdditionalEntry = false)
        {
            for (int j = 0; j < columns() - (accountForAdditionalEntry ? 1 : 0); j++)
                this.values[i,j] = row[j];
        }

        /// <summary>
        /// Gathers symbol i's rows: j runs i, i+s, i+2s, ... below the last row, and row j goes to
        /// row j / s. Example: s = 2, 2 states, 5 rows: symbol 0 takes rows 0 and 2, symbol 1 takes
        /// rows 1 and 3, and row 4 is skipped. With the flag the result is (n+1) x (n+1) with an
        /// extra Zero row and column and One in the corner, so an appended last vector entry passes
        /// through multiplication unchanged.
        /// </summary>
        public Matrix<T> getTransitionsForSymbol(int i, Boolean accountForAdditionalEntry = false)
        {
            Matrix<T> result = new Matrix<T>(columns() + (accountForAdditionalEntry ? 1 : 0), columns() + (accountForAdditionalEntry ? 1 : 0));
            for (int j = i; j < rows() -1; j=j+alphabetsize())
                result.setRow(j / alphabetsize(), getRow(j), accountForAdditionalEntry);
            if (accountForAdditionalEntry)
            {
                for (int j = 0; j < columns(); j++)
                {
                    result.set(j, columns(), Matrix<T>.Zero());
                    result.set(columns(), j, Matrix<T>.Zero());
                }
                result.set(columns(), columns(), Matrix<T>.One());
            }
            return result;
        }


        /// <summary>
        /// First column as an array, used to turn a product with an n x 1 vector back into a
        /// vector.
        /// </summary>
        public T[] ColumnVecToList()
        {
            T[] result = new T[rows()];
            for (int i = 0; i < rows(); i++)
                result[i] = this.values[i,0];
            return result;
        }

        /// <summary>
        /// x is a pair written as [left | right], each half of length x.Length/2. In a single pass
        /// over R, every rule whose left half is &lt;= the left half of x adds its right half to v1.
        /// Every rule whose right half is &lt;= the right half of x adds its left half to v2. The
        /// result is true when v1 and v2 end up equal. This needs &lt;= and + on T.
        /// </summary>
        public Boolean checkInCongruenceClosure(List<T[]> R, T[] x)
        {
            int dimension = x.Length / 2;
            T[] v1 = new T[dimension];
            T[] v2 = new T[dimension];

            for (int i = 0; i < dimension; i++)
            {
                v1[i] = x[i];
                v2[i] = x[dimension + i];
            }
            // With R empty, v1 and v2 stay the two halves of x, so the result is true only when
            // they match cell by cell.
            foreach (T[] rule in R)
            {
                Boolean dominant = true;
                for (int j = 0; j < dimension; j++)
                {
                    // A rule dominates when every left-half entry is <= the matching entry of x
                    // under T's <=; the first failing entry stops the scan.
                    if (!((dynamic)rule[j] <= x[j]))
                    {
                        dominant = false;
                        break;
                    }
                }
                if (dominant)
                {
                    for (int j = 0; j < dimension; j++)
                        v1[j] = (dynamic)v1[j] + rule[j + dimension];
                }
                dominant = true;
                // The rule's right half is compared with x's right half, index for index.
                for (int j = dimension; j < x.Length; j++)
                {
                    if (!((dynamic)rule[j] <= x[j]))
                    {
                        dominant = false;
                        break;
                    }
                }
                if (dominant)
                {
                    for (int j = 0; j < dimension; j++)
                        v2[j] = (dynamic)v2[j] + rule[j];
                }
            }
            for (int i = 0; i < dimension; i++)
                if ((dynamic)v1[i] != v2[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Breadth-first search over pairs stored as 2n-entry arrays [left | right]. X starts with
        /// [x | y] and [y | x], and without idempotence R starts with [x | x], plus [y | y] if that
        /// is not already a combination. A popped pair is skipped when R covers it; otherwise it
        /// joins R, a final-weight mismatch returns false, and the pair is advanced by every symbol
        /// with both orderings queued. An empty queue returns true.
        /// </summary>
        public Boolean bonchiVectors(T[] x, T[] y, Boolean idempotence = false)
        {
            List<string> path = new List<string>();
            List<string> words = new List<string>();

            lincombcounter = 0;
            Type t = typeof(T);
            LinearCombination<T> lincomb;

            List<T[]> R = new List<T[]>();

            List<T[]> X = new List<T[]>(); //bwdCandidates
            int dimension = 2 * columns();
            T[] bwdinit = new T[dimension];
            T[] fwdinit = new T[dimension];

            T[] bwd = new T[dimension];
            T[] bwdcandidate = new T[dimension];

            for (int i = 0; i < columns(); i++)
            {
                // Fills the x slots of four arrays at once: left of [x | y], right of [y | x], and
                // both halves of [x | x].
                bwdinit[i] = bwd[i + columns()] = fwdinit[i] = fwdinit[i + columns()] = x[i];
            }
            for (int i = 0; i < columns(); i++)
            {
                // Fills the y slots: right of [x | y], left of [y | x], and both halves of [y |
                // y].
                bwdinit[i + columns()] = bwd[i] = bwdcandidate[i] = bwdcandidate[i + columns()] = y[i];
            }
            if (!idempotence)
            {
                R.Add(fwdinit);
                // Called without a try, so outside idempotence mode T must have the static
                // LinearCombination, or this throws.
                lincomb = (dynamic)t.GetMethod("LinearCombination").Invoke(null, new Object[] { R, bwdcandidate });
                if (!lincomb.CombinationExists)
                    R.Add(bwdcandidate);
            }

            X.Add(bwdinit);
            X.Add(bwd);

            // path runs parallel to X: entry k is the word that led to X[k], and both lists are
            // popped from the front together.
            for (int i=0;i<X.Count;i++)
                path.Add("");
            words.Add("");

            while (X.Count() != 0)
            {
                // Popping index 0 while appending at the end makes X a FIFO queue, so words are
                // explored in order of length.
                string currentWord = path.ElementAt(0);
                path.RemoveAt(0);
                T[] current = X[0];
                X.Remove(current);
                if (idempotence)
                {
                    if (checkInCongruenceClosure(R, current)) //R << current
                    {
                        continue;
                    }
                }
                else
                {
                    lincomb = (dynamic)t.GetMethod("LinearCombination").Invoke(null, new Object[] { R, current });
                    if (lincomb.CombinationExists)
                    {
                        continue;
                    }
                }
                // Counts each pair that was not yet covered and therefore joins R.
                lincombcounter++;
                R.Add(current);
                // words keeps each distinct word whose pair joined R, for the report printed on
                // exit.
                if (!words.Contains(currentWord))
                    words.Add(currentWord);
                T[] left = new T[columns()];
                T[] right = new T[columns()];
                for (int j = 0; j < columns(); j++)
                {
                    left[j] = current[j];
                    right[j] = current[j + columns()];
                }
                T[] result1 = getFinalWeightRow();
                // The pair fails when the final weight row gives different dot products for its
                // two halves; the explored words are printed before false is returned.
                if ((dynamic)multiplyVectors(left, result1) != multiplyVectors(right, result1))
                {
                    Console.WriteLine("The following words were explored: ");
                    for (int j = 0; j < words.Count; j++)
                        Console.WriteLine((words[j]==""?"epsilon":words[j]));
                    return false;
                }
                // Symbols are named 'a', 'b', ... by index, used only in the printed words.
                char c = 'a';
                for (int k = 0; k < alphabetsize(); k++)
                {
                    Matrix<T> b = this.getTransitionsForSymbol(k);
                    // Both halves are multiplied as column vectors by symbol k's n x n transition
                    // matrix and turned back into arrays.
                    T[] lefttrans = (b * (new Matrix<T>(left))).ColumnVecToList();
                    T[] righttrans = (b * (new Matrix<T>(right))).ColumnVecToList();
                    T[] tmp1 = new T[dimension];
                    T[] tmp2 = new T[dimension];
                    T[] tmp3 = new T[dimension];
                    T[] tmp4 = new T[dimension];
                    for (int j = 0; j < columns(); j++)
                    {
                        // tmp1 is queued before its right half is written below, but X holds the
                        // array reference, so the entry is complete before it is read; tmp3
                        // becomes [L | L].
                        tmp1[j] = tmp2[j + columns()] = tmp3[j] = tmp3[j + columns()] = lefttrans[j];
                    }
                    X.Add(tmp1);


                    for (int j = 0; j < columns(); j++)
                    {
                        // tmp1 gets its right half and becomes [L | R], tmp2 becomes [R | L], and
                        // tmp4 becomes [R | R].
                        tmp2[j] = tmp1[j + columns()] = tmp4[j] = tmp4[j + columns()] = righttrans[j];
                    }
                    X.Add(tmp2);

                    string newword = currentWord + c;
                    c = (char)(((int)c) + 1);

                    // One path entry for each of the two queued pairs, both with the same word.
                    path.Add(newword);
                    path.Add(newword);

                    if (!idempotence)
                    {
                        // The diagonal pairs [L | L] and [R | R] join R only when they are not
                        // already combinations of it.
                        lincomb = (dynamic)t.GetMethod("LinearCombination").Invoke(null, new Object[] { R, tmp3 });
                        if (!lincomb.CombinationExists)
                            R.Add(tmp3);
                        lincomb = (dynamic)t.GetMethod("LinearCombination").Invoke(null, new Object[] { R, tmp4 });
                        if (!lincomb.CombinationExists)
                            R.Add(tmp4);
                    }
                }
            }
            Console.WriteLine("The following words were explored: ");
            for (int j = 0; j < words.Count; j++)
                Console.WriteLine((words[j] == "" ? "epsilon" : words[j]));
            return true;
        }
        /// <summary>
        /// Same search, but R is a rewrite system. An unresolved pair (l, r) adds the rules l -&gt;
        /// l+r and r -&gt; l+r, and a pair counts as resolved when both sides rewrite to the same
        /// vector. Each step queues one pair per symbol, and path gets one entry for each.
        /// </summary>
        public Boolean bonchiVectorsRewriting(T[] x, T[] y)
        {
           

            List<string> path = new List<string>();
            List<string> words = new List<string>();

            lincombcounter = 0;
            Type t = typeof(T);

            RuleSystem<T> R = new RuleSystem<T>();
            List<Rule<T>> X = new List<Rule<T>>();//potCongruence

            // The first pair is (x, y) with the empty word, printed as epsilon.
            Rule<T> startingpair = new Rule<T>();
            startingpair.Left = new Vectoroflmelements<T>(x);
            startingpair.Right = new Vectoroflmelements<T>(y);
            X.Add(startingpair);

            path.Add("");
            words.Add("");

            while (X.Count() != 0)
            {
                string currentWord = path.ElementAt(0);
                path.RemoveAt(0);
                Rule<T> current = X[0];
                X.Remove(current);
                // A resolved pair adds no rules, does not enter words and queues nothing.
                if (R.ApplyAtOnce(current.Left) == R.ApplyAtOnce(current.Right))
                {
                    continue;
                }
                Rule<T> newRule = new Rule<T>();
                newRule.Left = current.Left;
                newRule.Right = current.Left + current.Right;
                R.Add(newRule);
                newRule = new Rule<T>();
                newRule.Left = current.Right;
                newRule.Right = current.Left + current.Right;
                R.Add(newRule);

                if (!words.Contains(currentWord))
                    words.Add(currentWord);
                // The sides are turned into arrays so the final weights and the n x n transition
                // matrices can be applied.
                T[] left = current.Left.elements.ToArray();
                T[] right = current.Right.elements.ToArray();
                T[] result1 = getFinalWeightRow();
                // Different final-weight dot products end the search with false after the explored
                // words are printed.
                if ((dynamic)multiplyVectors(left, result1) != multiplyVectors(right, result1))
                {
                    Console.WriteLine("The following words were explored: ");
                    for (int j = 0; j < words.Count; j++)
                        Console.WriteLine((words[j] == "" ? "epsilon" : words[j]));
                    return false;
                }
                char c = 'a';
                for (int k = 0; k < alphabetsize(); k++)
                {
                    // Without the flag the transition matrix is n x n, so the vectors here have
                    // exactly n entries.
                    Matrix<T> b = this.getTransitionsForSymbol(k);
                    T[] lefttrans = (b * (new Matrix<T>(left))).ColumnVecToList();
                    T[] righttrans = (b * (new Matrix<T>(right))).ColumnVecToList();

                    Rule<T> newRule2 = new Rule<T>();
                    newRule2.Left = new Vectoroflmelements<T>(lefttrans);
                    newRule2.Right = new Vectoroflmelements<T>(righttrans);
                    X.Add(newRule2);

                    string newword = currentWord + c;
                    c = (char)(((int)c) + 1);

                    path.Add(newword);
                } //Run through alphabetsize
            } //While loop, therefore X.Count!=0
            Console.WriteLine("The following words were explored: ");
            for (int j = 0; j < words.Count; j++)
                Console.WriteLine((words[j] == "" ? "epsilon" : words[j]));
            return true;
        } //Function end

        /// <summary>
        /// Works in place: each entry strictly below abstraction under T's &lt; becomes Zero().
        /// Example: threshold 5 turns [3, 7, 5] into [Zero, 7, 5].
        /// </summary>
        public void abstractlyInterpret(T[] vector, T abstraction)
        {
            for (int i=0;i<vector.Length;i++)
                if ((dynamic)vector[i] < abstraction)
                    vector[i] = Matrix<T>.Zero();
        }
        #region Import
        /// <summary>
        /// Builds a modal dialog with a label, a text box prefilled from value, and OK and Cancel
        /// buttons bound to Enter and Escape through AcceptButton and CancelButton. The text box
        /// content is written back to value whichever button closed the dialog, and the form is
        /// disposed after that read.
        /// </summary>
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
            // Widens the client area to fit the label once AutoSize has measured it, but never
            // below 300 pixels.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }
#endregion
        /// <summary>
        /// Reads a start vector and runs three threshold checks on it, each timed: with simulation,
        /// with abstraction but no simulation, and without abstraction or simulation pruning. Only
        /// the first result is returned. If the dialog is cancelled or the vector cannot be read, no
        /// check runs and the result is false.
        /// </summary>
        public Boolean bonchiThreshold(T threshold)
        {
            T[] vectorToCheckFawcett= new T[1];
            string vectorInput = "";
            // The prompt opens empty, and cancelling returns false before any check runs.
            if (InputBox("Starting vector.", "Please enter the starting vector:", ref vectorInput) == DialogResult.OK)
            {
                if (!generateVectorFromString(vectorInput, out vectorToCheckFawcett))
                    return false;
            }
            else
                return false;

            Console.WriteLine("Start");
            Console.WriteLine(RuleSystem<T>.SimulationInitialisation(3));
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            // x is passed by value and each callee's Array.Resize gives it a new array, so all
            // three runs start from the same n-entry user vector.
            Boolean result = bonchiThreshold(vectorToCheckFawcett, threshold);
            watch.Stop();
            long elapsedSimu = watch.ElapsedMilliseconds;
            watch.Reset();
            watch.Start();
            // The abstraction-only run's result is discarded, and only its time is kept.
            bonchiThreshold(vectorToCheckFawcett, threshold,true,false);
            watch.Stop();
            long elapsed = watch.ElapsedMilliseconds;
            watch.Reset();
            Console.WriteLine("Algo 1 fertig "+(result?"true":"false") + ", Algo 2 startet");
            watch.Start();
            Boolean result2 = bonchiThresholdUnoptimised(vectorToCheckFawcett, threshold);
            watch.Stop();
            long elapsedUn = watch.ElapsedMilliseconds;
            // A message box appears when the simulation run and the unoptimised run disagree.
            if (result != result2) MessageBox.Show("Hmm");

            MessageBox.Show("Time taken optimised: " + elapsedSimu+ ", time taken without simulation: "+elapsed+", time taken unoptimised: " + elapsedUn);
            Console.WriteLine("Ende");
            return result;
        }

        /// <summary>
        /// Reads two vectors through dialogs and compares them with bonchiVectorsRewriting; a
        /// cancel or unreadable input returns false.
        /// </summary>
        public Boolean bonchiVectors()
        {
            T[] vectorToCheckFawcett1= new T[1];
            T[] vectorToCheckFawcett2 = new T[1];
            string vectorInput = "";
            if (InputBox("Vector 1.", "Please enter the first vector to be compared:", ref vectorInput) == DialogResult.OK)
            {
                if (!generateVectorFromString(vectorInput, out vectorToCheckFawcett1))
                    return false;
            }
            else
                return false;
            // vectorInput still holds the first answer, so the second dialog opens prefilled with
            // it.
            if (InputBox("Vector 2.", "Please enter the second vector to be compared:", ref vectorInput) == DialogResult.OK)
            {
                if (!generateVectorFromString(vectorInput, out vectorToCheckFawcett2))
                    return false;
            }
            else
                return false;

            return bonchiVectorsRewriting(vectorToCheckFawcett1, vectorToCheckFawcett2);
        }
        /// <summary>
        /// Breadth-first search from start vector x that returns false as soon as an explored
        /// pair's left side has a final weight below threshold, and true when the queue runs out. A
        /// pair is skipped when R.ApplyAtOnce(Left) &gt;= Right; otherwise the rule Left -&gt; Left
        /// + Right is added and the pair is advanced by each symbol. With simulation, R starts from
        /// the relation computed on ThresholdMatrix.
        /// </summary>
        public Boolean bonchiThreshold(T[] x, T threshold, Boolean abstractionOn=true, Boolean simulation = true)
        {

            string word = ""+x[0];
            for (int i = 1; i < x.Length; i++)
                word = word + ", " + x[i];
            List<string> path = new List<string>();
            List<string> words = new List<string>();

            lincombcounter = 0;
            Type t = typeof(T);

            RuleSystem<T> R = new RuleSystem<T>();

            if (simulation)
                R = this.ThresholdMatrix(this,threshold).getSimulationRelationForWA();

            List<Rule<T>> X = new List<Rule<T>>();

            Rule<T> startingpair = new Rule<T>();
            // Array.Resize swaps the local reference for a longer copy, so the caller's array
            // keeps its length.
            Array.Resize(ref x, x.Length + 1);
            x[x.Length - 1] = Matrix<T>.Zero();
            startingpair.Left = new Vectoroflmelements<T>(x);
            // The right side of the starting pair is built from the extended length, the index of
            // the appended entry, and threshold.
            Vectoroflmelements<T> Righto = new Vectoroflmelements<T>(x.Length, x.Length - 1, threshold);
            startingpair.Right = Righto;
            X.Add(startingpair);

            path.Add("");
            words.Add("");

            // result1 has n entries while left has n + 1, so multiplyVectors leaves out the
            // appended entry.
            T[] result1 = getFinalWeightRow();

            while (X.Count() != 0)
            {
                string currentWord = path.ElementAt(0);
                path.RemoveAt(0);
                Rule<T> current = X[0];
                X.Remove(current);
                Console.WriteLine("Current word: " + currentWord);
                // R rewrites the left side, and the result is compared with the right side using
                // the vector type's >=.
                if (R.ApplyAtOnce(current.Left) >= current.Right)
                {
                    continue;
                }
                Rule<T> newRule = new Rule<T>();
                newRule.Left = current.Left;
                newRule.Right = current.Left + current.Right;
                R.Add(newRule);

                if (!words.Contains(currentWord))
                    words.Add(currentWord);
                T[] left = current.Left.elements.ToArray();
                T[] right = current.Right.elements.ToArray();
                // Only the left side's final weight is compared with threshold; the right side is
                // not checked here.
                if (!((dynamic)multiplyVectors(left, result1) >= threshold))
                {
                    return false;
                }
                char c = 'a';
                for (int k = 0; k < alphabetsize(); k++)
                {
                    // With the flag, the (n+1) x (n+1) matrix carries the appended entry through
                    // unchanged.
                    Matrix<T> b = this.getTransitionsForSymbol(k,true);
                    T[] lefttrans = (b * (new Matrix<T>(left))).ColumnVecToList();
                    T[] righttrans = (b * (new Matrix<T>(right))).ColumnVecToList();
                    
                    // With abstraction, entries below threshold become Zero in both new vectors
                    // before they are queued.
                    if(abstractionOn)
                    {
                        this.abstractlyInterpret(lefttrans, threshold);
                        this.abstractlyInterpret(righttrans, threshold);
                    }
                    
                    Rule<T> newRule2 = new Rule<T>();
                    newRule2.Left = new Vectoroflmelements<T>(lefttrans);
                    newRule2.Right = new Vectoroflmelements<T>(righttrans);
                    X.Add(newRule2);

                    string newword = currentWord + c;
                    c = (char)(((int)c) + 1);

                    path.Add(newword);
                } //Run through alphabetsize
            } //While loop, therefore X.Count()!=0
             return true;
        } //Function end
        /// <summary>
        /// Same search as bonchiThreshold without simulation or rewriting: a pair is skipped only
        /// when R already contains it, and otherwise the pair itself is added to R. The threshold
        /// test uses &lt; here and !(&gt;=) in bonchiThreshold; bonchiThreshold(T) compares the
        /// results of the two methods.
        /// </summary>
        public Boolean bonchiThresholdUnoptimised(T[] x, T threshold, Boolean abstractionOn = true)
        {

            string word = "" + x[0];
            for (int i = 1; i < x.Length; i++)
                word = word + ", " + x[i];
            List<string> path = new List<string>();
            List<string> words = new List<string>();

            lincombcounter = 0;
            Type t = typeof(T);

            RuleSystem<T> R = new RuleSystem<T>();

            List<Rule<T>> X = new List<Rule<T>>();       
            Rule<T> startingpair = new Rule<T>();
            Array.Resize(ref x, x.Length + 1);
            x[x.Length - 1] = Matrix<T>.Zero();     //Aufmultiplikation für Gewichte
            startingpair.Left = new Vectoroflmelements<T>(x);
            Vectoroflmelements<T> Righto = new Vectoroflmelements<T>(x.Length, x.Length - 1, threshold);
            startingpair.Right = Righto;
            X.Add(startingpair);

            path.Add("");
            words.Add("");

            while (X.Count() != 0)
            {
                string currentWord = path.ElementAt(0);
                path.RemoveAt(0);
                Rule<T> current = X[0];
                X.Remove(current);
                Console.WriteLine("Current word: " + currentWord);

                    // Whether the whole pair is already present is decided by RuleSystem.Contains.
                    if (R.Contains(current))
                        continue;
                    R.Add(current);

                if (!words.Contains(currentWord))
                    words.Add(currentWord);
                T[] left = current.Left.elements.ToArray();
                T[] right = current.Right.elements.ToArray();
                T[] result1 = getFinalWeightRow();
                if ((dynamic)multiplyVectors(left, result1) < threshold)
                {
                    return false;
                }
                char c = 'a';
                for (int k = 0; k < alphabetsize(); k++)
                {
                    Matrix<T> b = this.getTransitionsForSymbol(k,true);
                    T[] lefttrans = (b * (new Matrix<T>(left))).ColumnVecToList();
                    T[] righttrans = (b * (new Matrix<T>(right))).ColumnVecToList();
                    
                    if(abstractionOn)
                    {
                        this.abstractlyInterpret(lefttrans, threshold);
                        this.abstractlyInterpret(righttrans, threshold);
                    }
                    
                    Rule<T> newRule2 = new Rule<T>();
                    newRule2.Left = new Vectoroflmelements<T>(lefttrans);
                    newRule2.Right = new Vectoroflmelements<T>(righttrans);
                    X.Add(newRule2);

                    string newword = currentWord + c;
                    c = (char)(((int)c) + 1);

                    path.Add(newword);
                } //Run through alphabetsize
            } //While loop, therefore X.Count()!=0
             return true;
        } //Function end
        /// <summary>
        /// Builds 0-based unit vectors, unlike the 1-based UnitVector: v has One at position x and
        /// w at position y, with Zero elsewhere, so x = 0 with 3 columns gives [One, Zero, Zero].
        /// An index outside 0 to columns() - 1 throws.
        /// </summary>
        public bool bonchi(int x, int y, bool idempotence = false)
        {
            T[] v = new T[columns()];
            T[] w = new T[columns()];
            for (int i = 0; i < columns(); i++)
            {
                v[i] = Matrix<T>.Zero();
                w[i] = Matrix<T>.Zero();
            }
            v[x] = Matrix<T>.One();
            w[y] = Matrix<T>.One();
            return bonchiVectors(v, w, idempotence);
        }
        /// <summary>
        /// Each line is split on ';', and each cell is built with T's constructor that takes a
        /// string. The column count comes from the first line, so a later shorter line throws, and
        /// a trailing ';' adds an empty last cell. An empty file gives a 0 x 0 matrix.
        /// </summary>
        public static Matrix<T> readMatrix(String filepath)
        {
            Type t = typeof(T);
            List<string[]> matrix = new List<string[]>();
            int j = 0;
            using (StreamReader reader = new StreamReader(filepath))
            {
                while (!reader.EndOfStream)
                {
                    string[] line = reader.ReadLine().Split(';');
                    matrix.Add(line);
                    j++;
                }
            }
            if (matrix.Count() == 0)
                return new Matrix<T>(0, 0);
            Matrix<T> result = new Matrix<T>(matrix.Count(), matrix[0].Length);
            for (int i = 0; i < matrix.Count(); i++)
            {
                for (int k = 0; k < matrix[0].Length; k++)
                    result.set(i, k, (T)Activator.CreateInstance(t, matrix[i][k]));
            }
            return result;
        }

        /// <summary>
        /// Computes elementwiseMult(alpha / (R * beta^T), (beta / (alpha * R)^T)^T), where / is the
        /// row-by-column divideVectors product; ctsBisim passes its current relation as R.
        /// </summary>
        public static Matrix<T> F(Matrix<T> alpha, Matrix<T> beta, Matrix<T> R)
        {
            return Matrix<T>.elementwiseMult(alpha / (R * Matrix<T>.transpose(beta)), Matrix<T>.transpose(beta / (Matrix<T>.transpose(alpha * R))));
        }

        /// <summary>
        /// Takes rows n, n + m, n + 2m, ... for rows() / m rows, so 6 rows with m = 3 and n = 1
        /// gives rows 1 and 4, and any rows() % m remainder rows are left out.
        /// </summary>
        Matrix<T> submatrix(int n, int m)
        {
            Matrix<T> result = new Matrix<T>(rows() / m, columns());
            for (int i = 0; i < rows() / m; i++)
                result.setRow(i, this.getRow(i * m + n));
            return result;
        }

        /// <summary>
        /// Splits alpha and beta into n = alpha.rows() / alpha.columns() blocks by row index modulo
        /// n, and starts r as the all-One alpha.columns() x beta.columns() matrix. Each pass
        /// multiplies r cell-wise by F(alphas[i], betas[i], result) for every i, where result is r
        /// from before the pass, so all F terms in one pass use the same relation. The loop ends
        /// when a pass leaves r equal to result.
        /// </summary>
        public static Matrix<T> ctsBisim(Matrix<T> alpha, Matrix<T> beta)
        {
            int n = alpha.rows() / alpha.columns();
            Matrix<T>[] alphas = new Matrix<T>[n];
            Matrix<T>[] betas = new Matrix<T>[n];
            Matrix<T> r, result;
            for (int i = 0; i < n; i++)
            {
                alphas[i] = alpha.submatrix(i, n);
                betas[i] = beta.submatrix(i, n);
            }

            r = Matrix<T>.oneMatrix(alpha.columns(), beta.columns());

            do
            {
                result = r;
                for (int i = 0; i < n; i++)
                {
                    r = Matrix<T>.elementwiseMult(r, Matrix<T>.F(alphas[i], betas[i], result));
                }
            } while (result != r);
            return r;
        }

        /// <summary>
        /// The identity-shaped constructor puts One on the diagonal, and overwriting that diagonal
        /// with Zero leaves every cell Zero.
        /// </summary>
        public static Matrix<T> zeroMatrix(int i, int j)
        {
            Matrix<T> result = new Matrix<T>(i, j);
            for (int k = 0; k < i && k < j; k++)
                result.set(k, k, Matrix<T>.Zero());
            return result;
        }

        /// <summary>
        /// Every cell is One, so oneMatrix(2, 3) has six One cells.
        /// </summary>
        public static Matrix<T> oneMatrix(int i, int j)
        {
            Matrix<T> result = new Matrix<T>(i, j);
            for (int k = 0; k < i; k++)
            {
                for (int l = 0; l < j; l++)
                    result.set(k, l, Matrix<T>.One());
            }
            return result;
        }

        /// <summary>
        /// Same as the (rows, columns) constructor, with One on the diagonal and Zero elsewhere.
        /// </summary>
        public static Matrix<T> unitMatrix(int i, int j)
        {
            return new Matrix<T>(i, j);
        }

        /// <summary>
        /// Splits on runs of whitespace and drops empty tokens, which appear after leading or
        /// trailing whitespace. Example: " 1  2 " gives ["1","2"]. If T has no allowedStrings, the
        /// method throws, the outer catch runs, and the value is built from the token instead. If
        /// that fails, the return value is false. A cell that passes allowedStrings but cannot be
        /// built stays null, and the return value is still true.
        /// </summary>
        public Boolean generateVectorFromString(string input, out T[] result)
        {
            
            // A newline is rejected before the empty check; result is then a one-cell array, and
            // the return value is false.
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
            int countWhiteSpacesWithinLines = 0;
            
            // The counting and copying passes below keep only the non-empty tokens, in their
            // order.
            string[] substrings = Regex.Split(input, @"\s+");
            for (int s = 0; s < substrings.Length; s++)
            {
                if (string.IsNullOrWhiteSpace(substrings[s]))
                {
                    countWhiteSpacesWithinLines++;
                }
            }
            string[] stw = new string[substrings.Length - countWhiteSpacesWithinLines];
            int j = 0;
            for (int s = 0; s < substrings.Length; s++)
            {
                if (!string.IsNullOrWhiteSpace(substrings[s]))
                {
                    stw[j] = substrings[s];
                    j++;
                }
            }

            int countOfVectors = stw.Length;
            result = new T[countOfVectors];
            for (int i1 = 0; i1 < countOfVectors; i1++)
            {
                // Needs a parameterless constructor on T, and it runs outside the try, so without
                // one the method throws.
                object o = Activator.CreateInstance(typeof(T));
                Type typeparameter = typeof(T);

                try
                {
                    System.Reflection.MethodInfo method = typeparameter.GetMethod("allowedStrings");
                    // allowedStrings is invoked on the fresh instance o with the token and must
                    // return a Boolean.
                    Boolean canConvert = (Boolean)method.Invoke(o, new object[] { stw[i1] });
                    if (canConvert)
                    {
                        try
                        {
                            T r = Activator.CreateInstance(typeof(T), stw[i1]) as T;
                            result[i1] = r;
                            // A message box shows each accepted token next to the value built from
                            // it.
                            MessageBox.Show("input["+i1+"]: "+stw[i1].ToString()+"result["+i1+"]: "+result[i1].ToString());
                        }
                        catch
                        {
                            MessageBox.Show("Check your input. Do you set all seperators: [],#  or , correctly?");
                        }
                    }
                    else
                    {
                        // Stops at the first rejected token, and result keeps the cells built so
                        // far.
                        MessageBox.Show(stw[i1].ToString() + " is not legal input for this semiring!");
                        return false;
                    }
                }
                catch
                {
                    try
                    {
                        T r = Activator.CreateInstance(typeof(T), stw[i1]) as T;
                        result[i1] = r;
                    }
                    catch
                    {
                        MessageBox.Show("Check your input. Do you set all seperators: [] and , correctly?");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Starts from RuleSystem&lt;T&gt;.SimulationInitialisation(columns()) and keeps only rules
        /// whose left side, weighed by the final weight row, is &gt;= the right side. It then
        /// repeats passes that drop a rule when, for some symbol, the mapped right side is not
        /// &lt;= the sum over all rules of tmp.Right * (mapped left / tmp.Left), until a pass drops
        /// nothing. Last, rules with equal sides are removed, and each remaining right side becomes
        /// Left + Right.
        /// </summary>
        public RuleSystem<T> getSimulationRelationForWA()
        {
            System.Console.WriteLine(this);

            T[] result1 = getFinalWeightRow();

            RuleSystem<T> R = RuleSystem<T>.SimulationInitialisation(this.columns());

            for (int i=0; i<R.n();i++)
            {
                Rule<T> rule = R.Get(i);
                if (!((dynamic)rule.Left * result1 >= (dynamic)rule.Right * result1))
                {
                    // Delete receives i and then i is stepped back, so the loop looks at index i
                    // again; every delete below follows the same pattern.
                    R.Delete( i--);
                }
            }
            int oldRSize;
            // Dropping one rule changes the sum that other rules are tested against, so passes
            // repeat until R.n() stays the same.
            do
            {
                oldRSize = R.n();
                for (int i = 0; i<R.n();i++) //check if the current relation is preserved under all matrices
                {
                    // R = similarity relation, v = current vector to check for preserving, M = All matrices
                    Rule<T> rule = R.Get(i);
                    for (int j=0;j<alphabetsize(); j++)
                    {
                        Matrix<T> transformationMatrix = getTransitionsForSymbol(j,false);
                        Vectoroflmelements<T> left = new Vectoroflmelements<T>((transformationMatrix*(new Matrix<T>(rule.Left))).ColumnVecToList());
                        Vectoroflmelements<T> right = new Vectoroflmelements<T>((transformationMatrix * (new Matrix<T>(rule.Right))).ColumnVecToList());
                        // implied starts from a vector built from right's length, 0 and Zero(),
                        // and sums each rule's contribution.
                        Vectoroflmelements<T> implied = new Vectoroflmelements<T>(right.Length(),0,Matrix<T>.Zero());
                        for (int k=0;k<R.n();k++)
                        {
                            Rule<T> tmp = R.Get(k);
                            // The / between two vectors yields a single T, which then scales
                            // tmp.Right.
                            T dive = (left / tmp.Left);
                            
                            implied += tmp.Right * dive;
                        }
                        if (!(right <= implied)) //if M*v <= R*M*v is not satisfied -> Eintrag raus
                        {
                            R.Delete( i--);
                            // Setting j to alphabetsize() ends the symbol loop once the rule is
                            // gone, so the deleted rule is not tested again.
                            j = alphabetsize();
                        }
                    }
                }
            } while (!(oldRSize == R.n()));

            // Kept rules take the same Left -> Left + Right shape that bonchiThreshold adds for
            // its own pairs.
            for (int i = 0; i < R.n(); i++)
                if (R.Get(i).Left == R.Get(i).Right)
                    R.Delete(i--);
                else
                    R.Get(i).Right = R.Get(i).Left + R.Get(i).Right;

            Console.WriteLine("Resulting Simulation Relation: ");
            Console.WriteLine(R);
            return R;
        }
        /// <summary>
        /// Adds one state with index n = M.columns(), giving M.rows() + s rows and n + 1 columns.
        /// M's transition rows keep their positions with Zero in the new column. The s rows from
        /// M.rows() - 1 are Zero with One in the new column, so the new state maps to itself on
        /// every symbol, and the last row is M's final weights followed by threshold. Example: n =
        /// 2, s = 2 turns a 5 x 2 M into 7 x 3, with rows 4 and 5 [0, 0, 1] and row 6 [f0, f1,
        /// threshold].
        /// </summary>
        Matrix<T> ThresholdMatrix(Matrix<T> M, T threshold)
        {
            Matrix<T> result = new Matrix<T>(M.rows() + alphabetsize(), M.columns()+1); //+1 because of final weight is in matrix
            for (int i = 0; i < M.rows() - 1; i++)
                for (int j = 0; j < M.columns(); j++)
                    result.set(i, j, M.get(i, j));
            for (int i = 0; i < M.rows() - 1; i++)
                result.set(i, M.columns(), Matrix<T>.Zero());
            for (int i = 0; i < alphabetsize(); i++)
            {
                for (int j = 0; j < M.columns(); j++)
                    result.set(M.rows() - 1 + i, j, Matrix<T>.Zero());
                result.set(M.rows() - 1 + i, M.columns(), Matrix<T>.One());  //finalWeight = 1
            }
            for (int i=0; i<M.columns();i++)
                result.set(M.rows() + alphabetsize()-1, i, M.get(M.rows()-1, i));
            result.set(M.rows() + alphabetsize() - 1, M.columns(), threshold);
            return result;
        }
    }
}
