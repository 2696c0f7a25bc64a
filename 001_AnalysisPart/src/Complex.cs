/*
 * The field of complex numbers, with the real part mem0 and the imaginary part mem1 as doubles.
 * One value is written without spaces or commas: the real part, then 'i' and the imaginary part,
 * so "1.5i2" is 1.5+2i, "i2" is 2i and "3" is 3. ToString writes the same form.
 */
using System;
using System.Collections.Generic;

namespace Analysis_Part
{
    [Serializable]
    public class Complex : Semiring
    {
        private double mem0;//Realteil
        private double mem1;//Imaginaerteil

        public Complex()
        {
        }
        public Complex(double re, double im)
        {
            mem0 = re;
            mem1 = im;
        }
        public Complex(Complex x)
        {
            mem0 = x.mem0;
            mem1 = x.mem1;
        }
        /// <summary>
        /// The text before 'i' is the real part and the text after it the imaginary part; an
        /// empty part is 0.
        /// </summary>
        public Complex(string str)
        {
            string[] parts = str.Split('i');
            if (parts[0] != "") mem0 = Convert.ToDouble(parts[0]);
            if (parts.Length > 1 && parts[1] != "") mem1 = Convert.ToDouble(parts[1]);
        }

        public static Complex operator +(Complex c1, Complex c2)
        {
            return new Complex(c1.mem0 + c2.mem0, c1.mem1 + c2.mem1);
        }
        public static Complex operator -(Complex c1, Complex c2)
        {
            return new Complex(c1.mem0 - c2.mem0, c1.mem1 - c2.mem1);
        }
        public static Complex operator *(Complex c1, Complex c2)
        {
            return new Complex(c1.mem0 * c2.mem0 - c1.mem1 * c2.mem1, c1.mem0 * c2.mem1 + c1.mem1 * c2.mem0);
        }
        /// <summary>
        /// Multiplies by the conjugate of c2 and divides by its squared absolute value.
        /// </summary>
        public static Complex operator /(Complex c1, Complex c2)
        {
            double d = c2.mem0 * c2.mem0 + c2.mem1 * c2.mem1;
            return new Complex((c1.mem0 * c2.mem0 + c1.mem1 * c2.mem1) / d, (c1.mem1 * c2.mem0 - c1.mem0 * c2.mem1) / d);
        }
        public static bool operator ==(Complex c1, Complex c2)
        {
            return c1.mem0 == c2.mem0 && c1.mem1 == c2.mem1;
        }
        public static bool operator !=(Complex c1, Complex c2)
        {
            return !(c1 == c2);
        }

        public static Complex Zero()
        {
            return new Complex(0, 0);
        }
        public static Complex One()
        {
            return new Complex(1, 0);
        }

        public override string ToString()
        {
            return mem0.ToString() + "i" + mem1.ToString();
        }

        public static string inputSchema()
        {
            return "real part i imaginary part (1.5i2 is 1.5+2i) emptyspace next...\nPress Enter for next row";
        }

        /// <summary>
        /// At most one 'i', and each part empty or a number.
        /// </summary>
        public static bool allowedStrings(string str)
        {
            string[] parts = str.Split('i');
            if (parts.Length > 2) return false;
            foreach (string part in parts)
            {
                try
                {
                    if (part != "") Convert.ToDouble(part);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gauss elimination on the transposed set, so each given vector becomes a column. The
        /// operators create new values, so copying the arrays keeps set and vec unchanged.
        /// </summary>
        public static LinearCombination<Complex> LinearCombination(List<Complex[]> set, Complex[] vec)
        {
            List<Complex[]> setT = Transpose(set);
            Permutation p = new Permutation();
            Complex[] vecCopy = (Complex[])vec.Clone();
            DownwardElimination(setT, vecCopy, p);
            LinearCombination<Complex> lc = UpwardElimination(setT, vecCopy);
            p.ApplyTo(lc.Multiplicands);
            return lc;
        }
    }
}
