/*
 * Event argument payloads: a base type carrying two strings and two flags, and a subclass that
 * adds dimensions, a type string and input and alphabet arrays; plus a small class whose
 * constructor sets its fields.
 */
using System;
using System.Windows.Forms;
using GraphVizWrapper;
using GraphVizWrapper.Queries;
using GraphVizWrapper.Commands;
using Microsoft.VisualBasic;

namespace Analysis_Part
{
    public class ViewEventArgs : EventArgs
    {
        public bool complete;
        public bool optimized;
        /// <summary>
        /// Defaults of a single space rather than null mean the parameterless constructor still
        /// yields non-null strings.
        /// </summary>
        public string name = " ";
        public string semi = " ";

        public ViewEventArgs()
        {
        }

        public ViewEventArgs(string m, string s)
        {
            name = m;
            semi = s;
        }

        public ViewEventArgs(string m, string s, bool c, bool opt)
        {
            name = m;
            semi = s;
            complete = c;
            optimized = opt;
        }
    }

    public class ViewEventCreateMatrix : ViewEventArgs
    {
        public int r;
        public int c;
        public string[] input;
        public string type;
        public string[] alphabet;

        /// <summary>
        /// Implicitly runs the parameterless base constructor, so semi stays " " and both flags
        /// stay false.
        /// </summary>
        public ViewEventCreateMatrix(string type, int r, int c, string name, string[] input, string[] alphabet)
        {
            this.type = type; this.r = r; this.c = c; this.name = name; this.input = input;
            this.alphabet = alphabet;
        }
    }

    class ReflTest
    {
        const int c = 3;
        int a;
        int aa;
        public int u;
        static int b;

        public ReflTest()
        {
            a = 1;
            // Because b is static, every new instance sets the shared value back to 2.
            b = 2;
        }
    }
}
