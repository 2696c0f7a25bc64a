/*
 * Extends DataModel with a dictionary of method strings per class name, and with the trigger
 * Hashtable that DataModelExd2 fills with flags. Saves and deletes keep attributes, methods and
 * names in step. Both adding and deleting a name raise changed.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Generator_2._0 {
    [Serializable]
    public class DataModelExd : DataModel, IModel2 {
        protected Hashtable trigger;
        protected Dictionary<string, Dictionary<string, string>> methods;

        public DataModelExd() {
            trigger = new Hashtable();
            methods = new Dictionary<string, Dictionary<string, string>>();
        }
        
        /// <summary>
        /// type is ignored. An unknown name returns a new empty dictionary that is not stored.
        /// </summary>
        public virtual Dictionary<string, string> getDataDict(string type, string name) {
            if (methods.Keys.Contains(name))
                return methods[name];
            else return new Dictionary<string, string>();
        }


        //  deleting data and updateing all views
        public override void deleteData(string name) {
            if (attributes.Keys.Contains(name)) {
                attributes.Remove(name);
                methods.Remove(name);
                names.Remove(name);
                updateViewList(name);
            }
        }
        /// <summary>
        /// list2 is kept under methods, alongside list1 under attributes.
        /// </summary>
        public override void saveData(string name, string type,  List<string> list1,  Dictionary<string,string> list2) {
            if (attributes.Keys.Contains(name)) {
                attributes[name] = list1;
                methods[name] = list2;
            }
            else {
                attributes.Add(name, list1);
                methods.Add(name, list2);
                names.Add(name);
                updateViewList(name);
            }
        }
    }
}
