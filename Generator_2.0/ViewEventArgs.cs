/*
 * Event argument types that carry a name and a type string from a view to its listeners; the two
 * subclasses add member lists, method maps and flags.
 */
using System;
using System.Collections.Generic;
namespace Generator_2._0
{
    public class ViewEventArgs : EventArgs
    {
        public string name = " ";
        public string semi = " ";
        public ViewEventArgs() { }
        /// <summary>
        /// The first argument goes to semi and the second to name, the reverse of field order,
        /// which subclasses rely on when passing (type, name).
        /// </summary>
        public ViewEventArgs(string s, string m) { name = m; semi = s; }

    }
    public class ViewEventUpdateData : ViewEventArgs
    {
        public List<string> member;
        public Dictionary<string, string> methods;
        public ViewEventUpdateData(string name, string type, List<string> list1, Dictionary<string, string> list2)
        {
            // The parameterless base constructor runs first, so name and semi start as a single
            // space until set here.
            this.name = name; semi = type; member = list1; methods = list2;
        }
    }

    public class ViewEventUpdateDataFree : ViewEventArgs
    {

        public List<string> attributes;
        public Dictionary<string, string> freemethods;
        public Dictionary<string, string> optional;
        public Dictionary<string, List<string>> optionalinfo;
        public bool modul;
        public bool sr;
        public bool field;
        public bool euclid;
        public string method_info;

        /// <summary>
        /// Only semi, name and method_info are set; the collections stay null and the flags false.
        /// </summary>
        public ViewEventUpdateDataFree(string type, string name, string info) : base(type, name) { method_info = info; }
        public ViewEventUpdateDataFree(string type, string name, List<string> attributes, Dictionary<string, string> freemethods,
            Dictionary<string, string> optional, Dictionary<string, List<string>> optionalinfo, bool modul, bool semiring, bool field, bool euclid)
        {
            this.semi = type;
            this.name = name;
            this.attributes = attributes;
            this.freemethods = freemethods;
            this.optional = optional;
            this.optionalinfo = optionalinfo;
            this.modul = modul;
            this.sr = semiring;
            this.field = field;
            this.euclid = euclid;

        }

    }

}
