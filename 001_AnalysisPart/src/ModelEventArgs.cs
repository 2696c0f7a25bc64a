/*
 * Event argument classes that carry model updates to observers: a list of names, a single string,
 * or a matrix's row and column counts with its alphabet and cells. The constructors store the list
 * and arrays themselves, so the receiver sees the sender's objects.
 */
using System.Collections.Generic;

namespace Analysis_Part
{
    public class ModelEventArgs : System.EventArgs
    {
        public List<string> newList_collection;

        public ModelEventArgs(List<string> list)
        {
            this.newList_collection = list;
        }
    }

    public class ModelEventArgs1 : System.EventArgs
    {
        public string newList;

        public ModelEventArgs1(string list)
        {
            this.newList = list;
        }
    }

    public class ModelEvent_updateDimension : System.EventArgs
    {
        public int r, c;
        public string[] alphabet;
        public string[,] matrix;
        public ModelEvent_updateDimension(int r, int c, string[] alphabet, string[,] matrix)
        {
            this.r = r;
            this.c = c;
            this.alphabet = alphabet;
            this.matrix = matrix;
        }
    }
}
