/*
 * Event payloads from models to observers: the lines of a computation result, one status string,
 * and a matrix's row and column counts.
 */
using System.Collections.Generic;
using System;

namespace Analysis_Part
{
    public class ModelEventArgs : EventArgs
    {
        public List<string> newList_collection;

        public ModelEventArgs(List<string> list)
        {
            // Holds the caller's list reference, so later changes to that list show through.
            newList_collection = list;
        }
    }
    public class ModelEventArgs1 : EventArgs
    {
        public string newList;

        public ModelEventArgs1(string list)
        {
            newList = list;
        }
    }
    public class ModelEvent_updateDimension : EventArgs {
        public int r;
        public int c;
        public ModelEvent_updateDimension(int r, int c) {
            this.r = r;
            this.c = c;
        }
    }
}
