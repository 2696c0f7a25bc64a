/*
 * Implements polynomials whose coefficients are stored in an array indexed by power, with
 * coefficients of any type T. Arithmetic on T goes through `dynamic`, so T only needs +, -, *, /
 * and == at run time. The identity values come from getZero and getOne, which use built-in numbers
 * directly and otherwise call public static Zero() and One() methods on T by reflection. Every
 * constructor and most operators finish with ifZeroCut, which drops zero high-order coefficients;
 * equality, comparison and division rely on that trimmed form. Polynomials can be parsed from text
 * such as "2x^2+5x+3" and printed back with ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Analysis_Part
{
    /// <summary>
    /// Polynomial with coefficients of type T. Marked [Serializable] so instances can go through
    /// serializers that require that attribute.
    /// </summary>
    [Serializable]
    public class Polynom<T> where T : new()
    {
        /// <summary>
        /// Coefficients, where mem0[i] is the coefficient of x^i. After any constructor except the
        /// parameterless one, the array is trimmed and has at least one entry. The parameterless
        /// constructor leaves it null.
        /// </summary>
        T[] mem0;
        /// <summary>
        /// Leaves mem0 null. The operators call this and then assign mem0 right away; any other
        /// caller must set it before use.
        /// </summary>
        public Polynom()
        {
        }
        /// <summary>
        /// Copies the other polynomial's coefficients element by element, so later writes to this
        /// array do not affect x. Division relies on this when it reduces its working dividend in
        /// place.
        /// </summary>
        public Polynom(Polynom<T> x)
        {
            mem0 = new T[x.mem0.Length];
            for (int k = 0; k < x.mem0.Length; k++)
            {
                mem0[k] = x.mem0[k];
            }
            mem0 = ifZeroCut(mem0);
        }
        /// <summary>
        /// Copies the given array and trims it. For example, [1, 2, 0] becomes [1, 2]. An empty
        /// array throws inside ifZeroCut.
        /// </summary>
        public Polynom(T[] x)
        {
            mem0 = new T[x.Length];
            for (int k = 0; k < x.Length; k++)
            {
                mem0[k] = x[k];
            }
            mem0 = ifZeroCut(mem0);
        }
        /// <summary>
        /// parse string to polynom
        /// </summary>
        public Polynom(string str)
        {
            string temp = "";
            int wait = 0;
            //take attribute for x^k are ignored
            for (int i = 0; i < str.Length; i++)
            {

                // Square brackets are dropped from the text. Only the characters of the first
                // bracket group, or of the whole string if there is no ']', end up in the parsed
                // polynomial.
                if (!(str[i] == '[' || str[i] == ']'))
                {
                    temp += str[i];
                }
                // A group ends at ']' or at the last character. Because the last character was
                // already appended above, it is part of the parsed text.
                if (str[i] == ']' || i == str.Length - 1) 
                {
                    // wait counts closed groups, so only the first group is parsed. Later groups
                    // are scanned and then discarded.
                    if (wait == 0)
                    {
                        int maxsize = 0;
                        Dictionary<int, T> attributes = generateStringToAttribute(temp, ref maxsize);
                        // The array is sized by the highest power seen, and powers that are absent
                        // stay zero. For example, "2x^2+3" gives [3, 0, 2].
                        this.mem0 = new T[maxsize + 1];
                        for (int j = 0; j < maxsize + 1; j++) mem0[j] = getZero();
                        foreach (int key in attributes.Keys)
                        {
                            this.mem0[key] = attributes[key];
                        }
                    }
                    temp = "";
                    wait++;
                }
            }
            // An empty input string never enters the loop, so it becomes the zero polynomial.
            if (mem0 == null) mem0 = new T[] { getZero() };
            mem0 = ifZeroCut(mem0);
        }
        /// <summary>
        /// addition operator overloader
        /// </summary>
        public static Polynom<T> operator +(Polynom<T> a, Polynom<T> b)
        {
            Polynom<T> result = new Polynom<T>();
            // The longer operand is copied first and the shorter one added onto its low-order
            // entries. With equal lengths the else branch copies a.
            if (a.mem0.Length < b.mem0.Length)
            {
                result.mem0 = new T[b.mem0.Length];
                for (int i = 0; i < b.mem0.Length; i++)
                {
                    result.mem0[i] = b.mem0[i];
                }
                for (int i = 0; i < a.mem0.Length; i++)
                {
                    result.mem0[i] = (T)(dynamic)result.mem0[i] + (dynamic)a.mem0[i];
                }
            }
            else
            {
                result.mem0 = new T[a.mem0.Length];
                for (int i = 0; i < a.mem0.Length; i++)
                {
                    result.mem0[i] = a.mem0[i];
                }
                for (int i = 0; i < b.mem0.Length; i++)
                {
                    result.mem0[i] = (T)(dynamic)result.mem0[i] + (dynamic)b.mem0[i];
                }
            }
            // Leading terms can cancel. For example, (x^2+1) + (-x^2) first gives [1, 0, 0] and is
            // trimmed to [1].
            result.mem0 = ifZeroCut(result.mem0);
            return result;
        }
        /// <summary>
        /// multiply operator overloader
        /// </summary>
        public static Polynom<T> operator *(Polynom<T> a, Polynom<T> b)
        {
            Polynom<T> result = new Polynom<T>();
            // A product needs only len(a)+len(b)-1 entries, and the extra top slot stays zero. For
            // example, [1,1]*[1,1] fills [1,2,1,0], which the trim at the end reduces to [1,2,1].
            result.mem0 = new T[a.mem0.Length + b.mem0.Length];
            for (int i = 0; i < a.mem0.Length + b.mem0.Length; i++) result.mem0[i] = getZero();
            for (int i = 0; i < a.mem0.Length; i++)
            {
                for (int j = 0; j < b.mem0.Length; j++)
                {
                    result.mem0[j + i] = (T)(dynamic)result.mem0[j + i] + (dynamic)a.mem0[i] * (dynamic)b.mem0[j];
                }
            }
            result.mem0 = ifZeroCut(result.mem0);
            return result;
        }
        /// <summary>
        /// minus operator overloader
        /// </summary>
        public static Polynom<T> operator -(Polynom<T> a, Polynom<T> b)
        {
            Polynom<T> result = new Polynom<T>();
            // When a is shorter, b is negated into the result and a is added. Otherwise a is
            // copied and b subtracted. Either way the result is a - b.
            if (a.mem0.Length < b.mem0.Length)
            {
                result.mem0 = new T[b.mem0.Length];
                for (int i = 0; i < b.mem0.Length; i++)
                {
                    result.mem0[i] = -(dynamic)b.mem0[i];
                }
                for (int i = 0; i < a.mem0.Length; i++)
                {
                    result.mem0[i] = (T)(dynamic)result.mem0[i] + (dynamic)a.mem0[i];
                }
            }
            else
            {
                result.mem0 = new T[a.mem0.Length];
                for (int i = 0; i < a.mem0.Length; i++)
                {
                    result.mem0[i] = a.mem0[i];
                }
                for (int i = 0; i < b.mem0.Length; i++)
                {
                    result.mem0[i] = (T)(dynamic)result.mem0[i] - (dynamic)b.mem0[i];
                }
            }
            result.mem0 = ifZeroCut(result.mem0);
            return result;
        }
        /// <summary>
        /// division operator overloader
        /// </summary>
        public static Polynom<T> operator /(Polynom<T> a, Polynom<T> b)
        {
            Polynom<T> result = new Polynom<T>();
            Polynom<T> remaining = new Polynom<T>();
            Polynom<T> dividend = new Polynom<T>(a);
            Polynom<T> divisor = new Polynom<T>(b);
            // sizes is the number of quotient terms, deg(a) - deg(b) + 1. It relies on both arrays
            // being trimmed so that their last entries are the leading coefficients.
            int sizes = a.mem0.Length - b.mem0.Length + 1;
            // A dividend of lower degree than the divisor gives a zero quotient.
            if (sizes < 1) return Zero();
            remaining.mem0 = new T[b.mem0.Length];
            result.mem0 = new T[sizes];
            // Schoolbook long division from the highest quotient term down. For (x^2+3x+2)/(x+1),
            // with a=[2,3,1] and b=[1,1], i=1 gives q1=1 and the dividend becomes [1,2,0]. Then
            // i=0 gives q0=2 and the dividend becomes [0,0,0], so the result is [2,1], that is
            // x+2.
            for (int i = sizes - 1; i >= 0; i--)
            {
                // The quotient term is the current leading dividend coefficient divided by the
                // divisor's leading coefficient. A zero divisor has leading coefficient zero, and
                // the outcome of dividing by it depends on T.
                result.mem0[i] = (dynamic)dividend.mem0[i + divisor.mem0.Length - 1] / (dynamic)divisor.mem0[divisor.mem0.Length - 1];
                for (int j = divisor.mem0.Length - 1; j >= 0; j--)
                {
                    // Subtracts q_i times the divisor, shifted by i, so that the next iteration
                    // sees the next lower leading term.
                    dividend.mem0[i + j] = (dynamic)dividend.mem0[i + j] - (dynamic)divisor.mem0[j] * (dynamic)result.mem0[i];
                }
            }
            for (int j = b.mem0.Length - 1; j >= 0; j--)
            {
                remaining.mem0[j] = dividend.mem0[j];
            }
            result.mem0 = ifZeroCut(result.mem0);
            return result;

        }
        /// <summary>
        /// modulus operator overloader
        /// </summary>
        public static Polynom<T> operator %(Polynom<T> a, Polynom<T> b)
        {
            Polynom<T> result = new Polynom<T>();
            Polynom<T> remaining = new Polynom<T>();
            Polynom<T> dividend = new Polynom<T>(a);
            Polynom<T> divisor = new Polynom<T>(b);
            int sizes = a.mem0.Length - b.mem0.Length + 1;
            // If a has lower degree than b, it is already its own remainder and is returned as a
            // copy.
            if (sizes < 1) return new Polynom<T>(a);
            remaining.mem0 = new T[b.mem0.Length];
            result.mem0 = new T[sizes];
            for (int i = sizes - 1; i >= 0; i--)
            {
                result.mem0[i] = (dynamic)dividend.mem0[i + divisor.mem0.Length - 1] / (dynamic)divisor.mem0[divisor.mem0.Length - 1];
                for (int j = divisor.mem0.Length - 1; j >= 0; j--)
                {
                    dividend.mem0[i + j] = (dynamic)dividend.mem0[i + j] - (dynamic)divisor.mem0[j] * (dynamic)result.mem0[i];
                }
            }
            // After the elimination, the remainder sits in the lowest len(b) entries of the
            // working dividend. Trimming then removes the cancelled top entry.
            for (int j = b.mem0.Length - 1; j >= 0; j--)
            {
                remaining.mem0[j] = dividend.mem0[j];
            }
            remaining.mem0 = ifZeroCut(remaining.mem0);
            return remaining;

        }
        /// <summary>
        /// compare Higher
        /// </summary>
        public static bool operator >(Polynom<T> a, Polynom<T> b)
        {
            // Equal polynomials are never greater. Otherwise only the coefficient count matters,
            // so x^2 > 5x + 100 is true, and two different polynomials of the same degree compare
            // false both ways.
            if (a == b) return false;
            else if (a.mem0.Length == b.mem0.Length)
            {
                return false;
            }
            else
            {
                if (a.mem0.Length > b.mem0.Length) return true;
                else return false;
            }
        }
        /// <summary>
        /// compare Lower
        /// </summary>
        public static bool operator <(Polynom<T> a, Polynom<T> b)
        {
            // comparisonResult is never changed, so this returns true exactly when a has fewer
            // coefficients than b.
            bool comparisonResult = true;
            // This is not a strict inverse of >. Like >, it uses only degree, so unequal
            // polynomials of equal length are not lower either.
            if (a == b) return false;
            else if (a.mem0.Length >= b.mem0.Length) return false;
            else return comparisonResult;
        }
        /// <summary>
        /// invert operator overloader
        /// </summary>
        public static Polynom<T> operator -(Polynom<T> a)
        {
            // Copies a and then negates each entry in place. The result is not trimmed again.
            Polynom<T> result = new Polynom<T>(a);
            for (int i = 0; i < a.mem0.Length; i++)
            {
                result.mem0[i] = -(dynamic)a.mem0[i];
            }
            return result;
        }
        /// <summary>
        /// polynom divide constant value
        /// </summary>
        public Polynom<T> divideConstant()
        {
            // Every coefficient is divided by the constant term, so [2,4,6] becomes [1,2,3]. A
            // zero constant term gives a division by zero in T: int throws, and double yields
            // Infinity or NaN.
            T constval = mem0[0];
            Polynom<T> result = new Polynom<T>(mem0);
            for (int i = 0; i < mem0.Length; i++)
            {
                result.mem0[i] = mem0[i] / (dynamic)constval;
            }
            return result;
        }
        /// <summary>
        /// equal operator overloader
        /// </summary>
        public static bool operator ==(Polynom<T> a, Polynom<T> b)
        {
            bool compareResult = true;
            // Different lengths mean different polynomials only because all instances are trimmed.
            // The comparison stops at the first coefficient that differs. Double coefficients are
            // compared exactly.
            compareResult = a.mem0.Length == b.mem0.Length;
            if (compareResult)
            {
                for (int i = 0; i < a.mem0.Length; i++)
                {
                    compareResult = (dynamic)a.mem0[i] == (dynamic)b.mem0[i];
                    if (compareResult == false) return compareResult;
                }
            }
            return compareResult;
        }
        /// <summary>
        /// not equal operator overloader
        /// </summary>
        public static bool operator !=(Polynom<T> a, Polynom<T> b)
        {
            return !(a == b);
        }
        /// <summary>
        /// basic form of a polynom
        /// </summary>
        public static Polynom<T> Zero()
        {
            return new Polynom<T>(new T[] { getZero() }); // zero
        }
        /// <summary>
        /// needed as well
        /// </summary>
        public static Polynom<T> One()
        {
            return new Polynom<T>(new T[] { getOne() }); // one
        }
        /// <summary>
        /// get One functor
        /// </summary>
        public static T getOne()
        {
            // Built-in numeric fast path: the literal is converted through dynamic. Types not
            // listed here take the reflection branch.
            if (typeof(T) == typeof(int) || typeof(T) == typeof(uint) || typeof(T) == typeof(double))
            {
                return (T)(dynamic)1;
            }
            else
            {
                try
                {
                    Type type = typeof(T);
                    // Needs a public static parameterless method named One on T. If it is missing,
                    // GetMethod returns null and the Invoke call fails, which the catch turns into
                    // the message below.
                    return (T)(dynamic)type.GetMethod("One").Invoke(null, null);
                }
                catch (Exception e)
                {
                    // Any failure in the lookup or the call, including a cast failure, is replaced
                    // by this message. The original exception is not attached.
                    throw new Exception("One for type " + typeof(T).ToString() + " not defined! "+"Define function One() in " + typeof(T).ToString() + " that yields the one of said semiring.");
                }
            }

        }
        /// <summary>
        /// get Zero functor
        /// </summary>
        public static T getZero()
        {
            if (typeof(T) == typeof(int) || typeof(T) == typeof(uint) || typeof(T) == typeof(double))
            {
                return (T)(dynamic)0;
            }
            else
            {
                try
                {
                    Type type = typeof(T);
                    // Same reflection contract as getOne, but for a public static Zero() method.
                    return (T)(dynamic)type.GetMethod("Zero").Invoke(null, null);
                }
                catch (Exception e)
                {
                    throw new Exception("Zero for type " + typeof(T).ToString() + " not defined! " + "Define function Zero() in " + typeof(T).ToString() + " that yields the zero of said semiring.");
                }
            }

        }
        /// <summary>
        /// for debugging
        /// </summary>
        public override string ToString()
        {
            string result = "";
            for (int i = 0; i < mem0.Length; i++)
            {
                if (typeof(T) == typeof(double))
                {
                    // Zero terms are skipped. The " + " separator is left off only at the last
                    // index, and trimming keeps that entry nonzero, so for example [3,0,2] prints
                    // "3x^0 + 2x^2". For double, commas are changed to dots so the output does not
                    // depend on the culture's decimal separator.
                    if (i != (mem0.Length - 1) && (dynamic)mem0[i] != 0)
                        result = result + mem0[i].ToString().Replace(',', '.') + "x^" + i + " + ";
                    else if ((dynamic)mem0[i] != 0)
                        result = result + mem0[i].ToString().Replace(',', '.') + "x^" + i;
                }
                else
                {
                    // For non-double types, each comparison calls getZero again, which for custom
                    // T repeats the reflection lookup per coefficient.
                    if (i != (mem0.Length - 1) && (dynamic)mem0[i] != getZero())
                        result = result + mem0[i].ToString() + "x^" + i + " + ";
                    else if ((dynamic)mem0[i] != getZero())
                        result = result + mem0[i].ToString() + "x^" + i;
                }
            }
            // The zero polynomial prints as an empty string.
            return result;
        }
        /// <summary>
        /// parse to generate Polynom from string with specific allowed form "2x^2+5x+3"
        /// </summary>
        public static Dictionary<int, T> generateStringToAttribute(string temp, ref int maxsize)
        {
            Dictionary<int, T> attributes = new Dictionary<int, T>();

            //monominal into temporal string
            string slicestr = "";
            
            //first divide by [+]: let's call it monomial
            string[] rep = temp.Split('+');
            // Each '+'-separated monomial is scanned up to its first 'x' or its last character.
            // The characters before that point form the coefficient text. A '-' is kept as part of
            // the coefficient, so "-2x" works, but it is not a separator.
            for (int i = 0; i < rep.Length; i ++)
            {
                    //second divide by [x]
                for (int j = 0; j < rep[i].Length; j ++)
                {
                    if(rep[i][j] != 'x')
                    {
                        slicestr += rep[i][j];
                    }
                    if(rep[i][j] == 'x' || j == rep[i].Length-1)
                    {
                        // parse power
                        int power = 0;
                        if (rep[i][j]=='x')
                        {
                            int repl = rep[i].Length;
                            if (repl - 1 > j)
                            {
                                // Assumes '^' follows x directly and reads everything from two
                                // characters after x to the end as the exponent. For "2x^2",
                                // Substring(3, 1) gives "2". A bare trailing "x" has power 1, and
                                // a monomial without x has power 0.
                                power = Convert.ToInt32(rep[i].Substring(j + 2, repl - j - 2)); // from x^ to end
                            }
                            else power = 1;
                        }
                        // maxsize is raised to the largest power seen. Callers pass 0 and use it
                        // to size the coefficient array.
                        if (maxsize < power)
                        {
                            maxsize = power;
                        }
                        // string to Type
                        Type type = typeof(T);
                        if (typeof(T) == typeof(double))
                        {
                            // A missing coefficient, as in "x^2", means 1. Dictionary.Add throws
                            // if the same power appears twice, such as "x+2x".
                            if (slicestr == "") slicestr = "1";
                            // Commas are turned into dots and parsed with the invariant culture,
                            // so "1,5" and "1.5" both read as 1.5.
                            attributes.Add(power, (dynamic)Convert.ToDouble(slicestr.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else if (typeof(T) == typeof(int))
                        {
                            if (slicestr == "") slicestr = "1";
                            attributes.Add(power, (dynamic)Convert.ToInt32(slicestr));
                        }
                        else
                        {
                            // For custom T, a missing coefficient is taken from One().ToString()
                            // with '/' replaced by ','. That text is then fed to the string
                            // constructor below.
                            if (slicestr == "") slicestr = type.GetMethod("One").Invoke(null, null).ToString().Replace("/", ",");

                            try
                            {
                                // Needs a public constructor on T that takes one string. If there
                                // is none, GetConstructor returns null, Invoke fails, and the
                                // catch below rethrows a generic exception.
                                ConstructorInfo ctor = type.GetConstructor(new Type[] { typeof(string) });
                                object _newvalue = ctor.Invoke(new object[] { slicestr });
                                attributes.Add(power, (dynamic)_newvalue);
                            }
                            catch (Exception e)
                            {
                                throw new Exception("Some Problems occurs while instance initialization.");
                            }
                        }
                        // Ends the scan of this monomial, because the exponent after x has already
                        // been consumed.
                        j = rep[i].Length;
                    }
                }
                // clean
                slicestr = "";
            }

            return attributes;
        }
        /// <summary>
        /// check all simbol which is allowed
        /// </summary>
        public static bool allowedStrings(string str)
        {
            bool result = true;
            string temp = "";
            for (int i = 0; i < str.Length; i++)
            {

                // Uses the same bracket grouping as the string constructor but parses every group,
                // not only the first. Any exception makes the text invalid, and an empty string
                // counts as valid.
                if (!(str[i] == '[' || str[i] == ']'))
                {
                    temp += str[i];
                }
                if (str[i] == ']' || i == str.Length - 1)
                {
                    try
                    {
                        int maxsize = 0;
                        Dictionary<int, T> attributes = generateStringToAttribute(temp, ref maxsize);
                    }
                    catch (Exception e)
                    {
                        return false;
                    }
                    temp = "";
                }
            }
            return result;
        }
        /// <summary>
        /// cut polynom
        /// </summary>
        public static T[] ifZeroCut(T[] a)
        {
            // A single coefficient is kept even when it is zero, so the zero polynomial stays [0].
            // An empty array is not handled and throws IndexOutOfRangeException at a[-1].
            if (a.Length == 1) return a;
            if ((dynamic)a[a.Length - 1] != getZero())
            {
                return a;
            }
            else
            {
                T[] temp = new T[a.Length - 1];
                for (int i = 0; i < temp.Length; i++)
                {
                    temp[i] = a[i];
                }
                // Drops one zero per call. For example, [1,2,0,0] becomes [1,2,0] and then [1,2],
                // and [0,0] becomes [0].
                return ifZeroCut(temp);
            }
        }

    }
}
