/*
 * Event-argument types that carry a user's choices from a view, layered by inheritance: a
 * selection holds a name, a second string, a visualization flag and a matrix form; the algorithm
 * variant adds run options and a threshold value; the matrix-creation variant adds dimensions and
 * input data.
 */
using System;

namespace Analysis_Part
{
    public class ViewEvent_Selection : EventArgs
    {
        public int matrix_form = 0;
        public string name = " ";
        public string semi = " ";
        public bool viz = false;

        public ViewEvent_Selection()
        {
        }
        public ViewEvent_Selection(string m, string s)
        {
            name = m;
            semi = s;
        }

        public ViewEvent_Selection(string m, string s, bool viz, int matrix_form)
        {
            name = m;
            semi = s;
            this.viz = viz;
            this.matrix_form = matrix_form;
        }
    }

    public class ViewEvent_Algorithms : ViewEvent_Selection
    {
        
        public bool complete = false;
        public bool optimized = false;

        public bool cts = false;
        public bool upto = false;
        public bool threshold = false;
        public uint t = 0;

        public ViewEvent_Algorithms() : base() { }

        /// <summary>
        /// Calls the parameterless base constructor and then assigns every field itself, so omitted
        /// optional arguments leave the flags false and t at 0.
        /// </summary>
        public ViewEvent_Algorithms(string m, string s, int matrix_form, bool c, bool opt, bool viz, 
            bool cts = false, bool upto = false, bool threshold = false, uint t = 0) : base()
        {
            this.name = m;
            this.semi = s;
            this.complete = c;
            this.optimized = opt;
            this.viz = viz;
            this.cts = cts;
            this.upto = upto;
            this.threshold = threshold;
            this.t = t;
            this.matrix_form = matrix_form;
        }
    }

    public class ViewEvent_CreateMatrix : ViewEvent_Algorithms
    {
        public int r, c;
        public string[] input;
        public string type;
        public string[] alphabet;

        /// <summary>
        /// Leaves semi at its " " default and every algorithm flag false; input and alphabet keep
        /// the caller's array references, so later changes to those arrays show through.
        /// </summary>
        public ViewEvent_CreateMatrix(string type, int r, int c, string name, string[] input, string[] alphabet, bool viz, int matrix_form) : base()
        {
            this.type = type;
            this.r = r;
            this.c = c;

            this.name = name;
            this.input = input;
            this.alphabet = alphabet;

            this.viz = viz;
            this.matrix_form = matrix_form;
        }
    }
}
