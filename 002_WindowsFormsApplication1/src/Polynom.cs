/*
 * Represents a polynomial with coefficients of type T, stored lowest power first, and provides its
 * arithmetic, comparison, text output and parsing. Coefficient arithmetic goes through dynamic, so
 * T must supply +, -, *, /, unary minus, == and != at run time. Zero and one come from literals
 * for int, UInt32 and double, and otherwise from static Zero() and One() methods found by
 * reflection. Every constructor that takes an argument, and each of +, -, *, / and %, passes its
 * array through ifZeroCut. That drops trailing zeros, so the array length is the degree plus one,
 * and the zero polynomial stays a single zero.
 */
using System;
using System.Collections.Generic;

namespace WindowsFormsApplication1 {

    [Serializable]
    public class Polynom<T> where T : new() {

        /// <summary>
        /// Holds the coefficient of x^i at index i. It is null only after the parameterless
        /// constructor, and every other member dereferences it, so whoever uses that constructor,
        /// as the operators do, assigns it right away.
        /// </summary>
        private T[] mem0; // coefficents


        /// <summary>
        /// Leaves mem0 null; the operators create instances this way and then fill mem0 themselves.
        /// </summary>
        public Polynom() { }

        /// <summary>
        /// Copies x's coefficients into a new array, so later writes to this instance, as in / and
        /// %, leave x unchanged.
        /// </summary>
        public Polynom(Polynom<T> x) {
            this.mem0 = new T[x.mem0.Length];
            for (int i0 = 0; i0 < x.mem0.Length; i0++) {
                this.mem0[i0] = x.mem0[i0];
            }
            this.mem0 = Polynom<T>.ifZeroCut(this.mem0);
        }

        /// <summary>
        /// Copies a instead of keeping it, then trims trailing zeros; a must hold at least one
        /// element, because ifZeroCut reads a[a.Length - 1].
        /// </summary>
        public Polynom(T[] a) {
            this.mem0 = new T[a.Length];
            for (int i0 = 0; i0 < a.Length; i0++) {
                this.mem0[i0] = a[i0];
            }
            this.mem0 = Polynom<T>.ifZeroCut(this.mem0);
        }

        /// <summary>
        /// Parses only the first bracketed group. Brackets are left out of tstr, a group ends at
        /// ']' or at the last character, and it is parsed only while temp is 0; later groups are
        /// collected and then discarded. For "[3x^2+1][x]" the array becomes [1, 0, 3]. A string
        /// with no brackets is parsed whole.
        /// </summary>
        public Polynom(string str) {
            string tstr = "";
            int temp = 0;
            for (int i = 0; i < str.Length; ++i) {
                if ((str[i] != '[') && (str[i] != ']')) {
                    tstr += str[i];
                }
                if ((str[i] == ']') || i == str.Length - 1) {
                    if (temp == 0) {
                        int maxsize = 0;
                        Dictionary<int, T> tempd = Polynom<T>.generateStringToAttribute(tstr, ref maxsize);
                        // maxsize is the highest power seen, so powers missing from the text stay
                        // at zero.
                        this.mem0 = new T[maxsize + 1];
                        for (int k = 0; k < maxsize + 1; k++) {
                            this.mem0[k] = Polynom<T>.getZero();
                        }
                        foreach (KeyValuePair<int, T> kvp in tempd) {
                            this.mem0[kvp.Key] = kvp.Value;
                        }
                    }
                    tstr = "";
                    ++temp;
                }
            }
            // Only an empty str leaves mem0 unset, since any non-empty string reaches its last
            // character; the result is the zero polynomial.
            if (this.mem0 == null) {
                this.mem0 = new T[] { Polynom<T>.getZero() };
            }
            this.mem0 = Polynom<T>.ifZeroCut(this.mem0);
        }

        /// <summary>
        /// Copies the longer operand and adds the shorter one into its low coefficients; trimming
        /// handles cancellation, e.g. (1 + x) + (2 - x) gives [3, 0] and then [3].
        /// </summary>
        public static Polynom<T> operator +(Polynom<T> a, Polynom<T> b) {
            Polynom<T> polyout;
            polyout = new Polynom<T>();
            if (a.mem0.Length < b.mem0.Length) {
                polyout.mem0 = new T[b.mem0.Length];
                for (int j = 0; j < b.mem0.Length; j++) { polyout.mem0[j] = b.mem0[j]; }

                for (int i = 0; i < a.mem0.Length; i++) {
                    polyout.mem0[i] += (dynamic)a.mem0[i];
                }
            } else {
                polyout.mem0 = new T[a.mem0.Length];
                for (int j = 0; j < a.mem0.Length; j++) { polyout.mem0[j] = a.mem0[j]; }
                for (int i = 0; i < b.mem0.Length; i++) {
                    polyout.mem0[i] += (dynamic)b.mem0[i];
                }
            }
            polyout.mem0 = Polynom<T>.ifZeroCut(polyout.mem0);
            return polyout;
        }

        /// <summary>
        /// Each pair i, j adds into index i + j. The array has a.Length + b.Length slots, one more
        /// than the product needs, and ifZeroCut drops the spare zero: (1 + x)(1 + x) fills [1, 2,
        /// 1, 0] and returns [1, 2, 1].
        /// </summary>
        public static Polynom<T> operator *(Polynom<T> a, Polynom<T> b) {
            Polynom<T> polyout;

            polyout = new Polynom<T>();
            polyout.mem0 = new T[a.mem0.Length + b.mem0.Length];
            for (int i = 0; i < a.mem0.Length + b.mem0.Length; i++)
                polyout.mem0[i] = Polynom<T>.getZero();

            for (int i = 0; i < a.mem0.Length; i++) {
                for (int j = 0; j < b.mem0.Length; j++)
                    polyout.mem0[j + i] += (dynamic)a.mem0[i] * (dynamic)b.mem0[j];
            }
            polyout.mem0 = Polynom<T>.ifZeroCut(polyout.mem0);
            return polyout;
        }

        /// <summary>
        /// When b is longer, the result starts as -b and then a is added, so coefficients beyond
        /// a's length come out negated.
        /// </summary>
        public static Polynom<T> operator -(Polynom<T> a, Polynom<T> b) {
            Polynom<T> polyout;

            polyout = new Polynom<T>();
            if (a.mem0.Length >= b.mem0.Length) {
                polyout.mem0 = new T[a.mem0.Length];
                for (int j = 0; j < a.mem0.Length; j++) { polyout.mem0[j] = a.mem0[j]; }

                for (int i = 0; i < b.mem0.Length; i++) {
                    polyout.mem0[i] -= (dynamic)b.mem0[i];
                }
            } else {
                polyout.mem0 = new T[b.mem0.Length];

                for (int j = 0; j < b.mem0.Length; j++) { polyout.mem0[j] = -(dynamic)b.mem0[j]; }
                for (int i = 0; i < a.mem0.Length; i++) {
                    polyout.mem0[i] += (dynamic)a.mem0[i];
                }

            }
            polyout.mem0 = Polynom<T>.ifZeroCut(polyout.mem0);
            return polyout;
        }

        /// <summary>
        /// Long division from the highest quotient power down. For a of length 4 and b of length 2,
        /// divres is 3, so quotient powers 2, 1 and 0 are found, each dividing the current top of
        /// the residual by b's leading coefficient. When a.Length &lt; b.Length the quotient is
        /// zero.
        /// </summary>
        public static Polynom<T> operator /(Polynom<T> a, Polynom<T> b) {
            if (a.mem0.Length < b.mem0.Length)
                return Polynom<T>.Zero();
            Polynom<T> polyout;
            Polynom<T> temp = new Polynom<T>();
            // residual is a copy, so a keeps its coefficients while the residual is reduced.
            Polynom<T> residual = new Polynom<T>(a);
            Polynom<T> divider = new Polynom<T>(b);

            int divres = a.mem0.Length - b.mem0.Length + 1;

            temp.mem0 = new T[b.mem0.Length];
            polyout = new Polynom<T>();
            polyout.mem0 = new T[divres];

            for (int i = divres - 1; i >= 0; i--) {
                // This uses T's division, so for int the quotient coefficient truncates toward
                // zero.
                polyout.mem0[i] = (dynamic)residual.mem0[i + b.mem0.Length - 1] / (dynamic)b.mem0[b.mem0.Length - 1];

                // Subtracts the quotient coefficient times b, shifted up by i. With exact division
                // the entry at i + b.Length - 1 becomes zero, and the next step reads the entry
                // just below it.
                for (int j = b.mem0.Length - 1; j >= 0; j--) {
                    residual.mem0[i + j] = (dynamic)residual.mem0[i + j] - (dynamic)b.mem0[j] * (dynamic)polyout.mem0[i];
                }
            }
            // The low b.Length residual coefficients are the remainder.
            for (int i = b.mem0.Length - 1; i >= 0; i--) {
                temp.mem0[i] = residual.mem0[i];
            }
            polyout.mem0 = Polynom<T>.ifZeroCut(polyout.mem0);
            return polyout;
        }

        /// <summary>
        /// Runs the same long division as / and returns the remainder. Example: for (x^2 - 1) % (x
        /// - 1), a = [-1, 0, 1] and b = [-1, 1]. Quotient coefficients 1 and then 1 leave the
        /// residual [0, 0, 0], so the remainder [0, 0] trims to [0]. When a is shorter than b, a
        /// copy of a is the remainder.
        /// </summary>
        public static Polynom<T> operator %(Polynom<T> a, Polynom<T> b) {
            if (a.mem0.Length < b.mem0.Length)
                return new Polynom<T>(a);
            Polynom<T> polyout;
            Polynom<T> temp = new Polynom<T>();
            Polynom<T> residual = new Polynom<T>(a);
            Polynom<T> divider = new Polynom<T>(b);

            int divres = a.mem0.Length - b.mem0.Length + 1;

            temp.mem0 = new T[b.mem0.Length];
            polyout = new Polynom<T>();
            polyout.mem0 = new T[divres];

            for (int i = divres - 1; i >= 0; i--) {
                polyout.mem0[i] = (dynamic)residual.mem0[i + b.mem0.Length - 1] / (dynamic)b.mem0[b.mem0.Length - 1];
                for (int j = b.mem0.Length - 1; j >= 0; j--) {
                    residual.mem0[i + j] = (dynamic)residual.mem0[i + j] - (dynamic)b.mem0[j] * (dynamic)polyout.mem0[i];
                }
            }
            for (int i = b.mem0.Length - 1; i >= 0; i--) {
                temp.mem0[i] = residual.mem0[i];
            }
            temp.mem0 = Polynom<T>.ifZeroCut(temp.mem0);
            return temp;
        }

        /// <summary>
        /// Compares only coefficient counts, which after trimming are degree plus one. a is greater
        /// only when it has more coefficients, so equal or same-length polynomials give false; the
        /// zero polynomial and any constant both have length one.
        /// </summary>
        public static bool operator >(Polynom<T> a, Polynom<T> b) {
            bool tb = true;
            if (a == b)
                return false;
            else {
                if (a.mem0.Length == b.mem0.Length) {
                    return false;
                } else {
                    if (a.mem0.Length > b.mem0.Length) //if amount of coefficents is grater then a is greater than b
                        return true;
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// Returns true when a has fewer coefficients than b. Like >, it uses only the length, so
        /// unequal polynomials of the same length are not lower.
        /// </summary>
        public static bool operator <(Polynom<T> a, Polynom<T> b) {
            bool tb = true;
            if (a == b)
                return false;
            else if (a.mem0.Length >= b.mem0.Length)
                return false;
            else
                return tb;
        }

        /// <summary>
        /// Negates a copy, so a is unchanged; the result is not passed through ifZeroCut again.
        /// </summary>
        public static Polynom<T> operator -(Polynom<T> a) {
            Polynom<T> temp = new Polynom<T>(a);
            for (int i = 0; i < a.mem0.Length; i++) {
                temp.mem0[i] = -(dynamic)a.mem0[i];
            }
            return temp;
        }

        /// <summary>
        /// Divides every coefficient by the constant term mem0[0], so that term becomes one when
        /// T's division is exact. newPoly gets its own array from the array constructor, so this
        /// instance keeps its coefficients. With a zero constant term the result follows T's
        /// division by zero: int throws DivideByZeroException, and double gives infinities or NaN.
        /// </summary>
        public Polynom<T> divideConstant() {
            T temp = this.mem0[0];
            Polynom<T> newPoly = new Polynom<T>(this.mem0);
            for (int i = 0; i < this.mem0.Length; i++) {
                newPoly.mem0[i] = newPoly.mem0[i] / (dynamic)temp;
            }
            return newPoly;
        }

        /// <summary>
        /// Lengths are checked first; since arrays are trimmed, different lengths mean different
        /// polynomials. Coefficients are then compared with T's == through dynamic, stopping at the
        /// first mismatch.
        /// </summary>
        public static bool operator ==(Polynom<T> a, Polynom<T> b) {
            bool tb = true;

            tb = (a.mem0.Length == b.mem0.Length) ? true : false;

            if (tb) {
                for (int i = 0; i < a.mem0.Length; i++) {
                    tb = ((dynamic)a.mem0[i] == (dynamic)b.mem0[i]);
                    if (!tb)
                        return tb;
                }
            }
            return tb;
        }
        public static bool operator !=(Polynom<T> a, Polynom<T> b) {
            return !(a == b);
        }

        /// <summary>
        /// Builds a one-element array, a constant polynomial; ifZeroCut leaves a single element as
        /// it is.
        /// </summary>
        public static Polynom<T> Zero() {
            T[] arr = new T[1];
            arr[0] = Polynom<T>.getZero();
            return new Polynom<T>(arr);
        }

        public static Polynom<T> One() {
            T[] arr = new T[1];
            arr[0] = Polynom<T>.getOne();
            return new Polynom<T>(arr);
        }

        /// <summary>
        /// int, UInt32 and double get the literal, converted through dynamic. Any other T must
        /// declare a static parameterless method named One. If none exists, GetMethod returns null
        /// and Invoke throws, and any failure there is replaced by an exception that names T.
        /// </summary>
        public static T getOne() {
            if (typeof(T) == typeof(int) || typeof(T) == typeof(UInt32) || typeof(T) == typeof(double)) {
                return (T)(dynamic)1;
            } else {
                try {
                    Type ttype = typeof(T);
                    return (dynamic)ttype.GetMethod("One").Invoke(null, null);
                } catch (Exception) {
                    throw new Exception("One for type " + typeof(T).ToString() +
                        " not defined! Define function One() in " + typeof(T).ToString() +
                        " that yields the one of said semiring.");
                }
            }
        }
        /// <summary>
        /// Uses the same lookup as getOne, but with a static Zero method.
        /// </summary>
        public static T getZero() {
            if (typeof(T) == typeof(int) || typeof(T) == typeof(UInt32) || typeof(T) == typeof(double)) {
                return (T)(dynamic)0;
            } else {
                try {
                    Type ttype = typeof(T);
                    return (dynamic)ttype.GetMethod("Zero").Invoke(null, null);
                } catch (Exception) {
                    throw new Exception("Zero for type " + typeof(T).ToString() +
                        " not defined! Define function Zero() in " + typeof(T).ToString() +
                        " that yields the zero of said semiring.");
                }
            }
        }

        /// <summary>
        /// Writes the nonzero terms from the lowest power up, each as coefficient, "x^" and power,
        /// joined by " + "; [1, 0, 3] gives "1x^0 + 3x^2". The zero polynomial gives an empty
        /// string. Double coefficients have ',' turned into '.', matching the invariant-culture
        /// parsing in generateStringToAttribute.
        /// </summary>
        public override string ToString() {
            string temp = "";
            for (int i = 0; i < mem0.Length; i++) {
                if (typeof(T) == typeof(double)) {
                    if ((dynamic)mem0[i] != 0 && i != mem0.Length - 1)
                        temp += mem0[i].ToString().Replace(',', '.') + "x^" + i + " + ";
                    else if ((dynamic)mem0[i] != 0)
                        temp += mem0[i].ToString().Replace(',', '.') + "x^" + i;
                } else {
                    if ((dynamic)mem0[i] != Polynom<T>.getZero() && i != mem0.Length - 1)
                        temp += mem0[i].ToString() + "x^" + i + " + ";
                    else if ((dynamic)mem0[i] != Polynom<T>.getZero())
                        temp += mem0[i].ToString() + "x^" + i;
                }
            }
            return temp;
        }

        /// <summary>
        /// Parses one bracket-free group into a map from power to coefficient and raises maxsize to
        /// the highest power; maxsize is never lowered, so the caller sets its start value. The
        /// text is split on '+', so a negative term is written as "+-2x". In each term the
        /// characters before 'x' form the coefficient. The power is read from two characters past
        /// 'x', skipping the one in between such as '^'. A bare 'x' means power 1 and no 'x' means
        /// power 0. Example: "3x^2+1" gives {2: 3, 0: 1} and maxsize 2.
        /// </summary>
        public static Dictionary<int, T> generateStringToAttribute(string temp, ref int maxsize) {
            Dictionary<int, T> tdict = new Dictionary<int, T>();
            string tempstring = "";

            string[] separate = temp.Split(new char[] { '+' });
            for (int i = 0; i < separate.Length; ++i) {
                for (int j = 0; j < separate[i].Length; j++) {
                    if (separate[i][j] != 'x') {
                        tempstring += separate[i][j];
                    }
                    if (separate[i][j] == 'x' || j == separate[i].Length - 1) {
                        int power = 0;
                        if (separate[i][j] == 'x') {
                            int stlen = separate[i].Length;
                            if (stlen - 1 > j) {
                                power = Convert.ToInt32(separate[i].Substring(j + 2, stlen - j - 2));
                            } else
                                power = 1;
                        }
                        if (maxsize < power) {
                            maxsize = power;
                        }
                        Type ttype = typeof(T);
                        // A power given twice makes Dictionary.Add throw. For double and int that
                        // error and any parse error propagate unchanged, while for other T an
                        // error inside the try is replaced by a generic exception.
                        if (typeof(T) == typeof(double)) {
                            // An empty coefficient, as in "x^3", means one.
                            if (tempstring == "") tempstring = "1";
                            ((dynamic)tdict).Add(power, Convert.ToDouble(tempstring.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                        } else if (typeof(T) == typeof(int)) {
                            if (tempstring == "") tempstring = "1";
                            ((dynamic)tdict).Add(power, Convert.ToInt32(tempstring));
                        } else {
                            // Other types take one from their static One method, with '/' in its
                            // text replaced by ','. The value is then built through a constructor
                            // that takes a string.
                            if (tempstring == "")
                                tempstring = ttype.GetMethod("One").Invoke(null, null).ToString().Replace("/", ",");
                            try {
                                var cnstr = ttype.GetConstructor(new Type[] { typeof(string) });
                                var ti = cnstr.Invoke(new dynamic[] { tempstring });
                                ((dynamic)tdict).Add(power, ti);
                            } catch (Exception) {
                                throw new Exception("Some Problems occurs while instance initialization.");
                            }
                        }
                        // Ends the term's scan once 'x' is handled, so the characters after it are
                        // read only as the power.
                        j = separate[i].Length;
                    }

                }
                tempstring = "";
            }
            return tdict;
        }
        /// <summary>
        /// Checks every bracketed group, not only the first one the string constructor uses, by
        /// trial parsing; any exception gives false, otherwise true.
        /// </summary>
        public static bool allowedStrings(string str) {
            bool bol = true;

            string tstr = "";
            for (int i = 0; i < str.Length; ++i) {
                if (str[i] != '[' && str[i] != ']') {
                    tstr += str[i];
                }
                if (str[i] == ']' || i == str.Length - 1) {
                    try {
                        int tinputInt = 0;
                        generateStringToAttribute(tstr, ref tinputInt);
                    } catch (Exception) {
                        return false;
                    }
                    tstr = "";
                }
            }
            return bol;
        }

        /// <summary>
        /// Removes trailing zero coefficients one at a time by recursion and keeps a single element
        /// even if it is zero, so [1, 2, 0, 0] becomes [1, 2] and [0, 0] becomes [0]. An array
        /// without a trailing zero is returned as the same instance. An empty array cannot be
        /// handled, since a[a.Length - 1] is read.
        /// </summary>
        public static T[] ifZeroCut(T[] a) {
            if (a.Length == 1)
                return a;

            if ((dynamic)a[a.Length - 1] != Polynom<T>.getZero()) {
                return a;
            } else {
                T[] temp = new T[a.Length - 1];
                for (int i = 0; i < a.Length - 1; i++) {
                    temp[i] = a[i];
                }
                return Polynom<T>.ifZeroCut(temp);
            }
        }
    }

}
