/*
 * Adds, per class name, an optional dictionary and an optionalinfo dictionary of lists, plus four
 * boolean flags. The flags live in the inherited trigger table under the keys name, name+"SR",
 * name+"Field" and name+"Euclid". The ten-argument saveData, which Controller2 calls, overwrites
 * every store for a known name and adds to every store for a new one. getDataDict picks a store by
 * its type string, and deleteData clears every store and flag key before notifying.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Generator_2._0
{
    [Serializable]
    public class DataModelExd2 : DataModelExd, IModel3
    {
        private Dictionary<string, Dictionary<string, string>> optional;
        private Dictionary<string,Dictionary<string,List<string>>> optionalinfo;

        public DataModelExd2()
        {
            optional = new Dictionary<string, Dictionary<string, string>>();
            optionalinfo = new Dictionary<string, Dictionary<string, List<string>>>();
        }

        public Dictionary<string,List<string>> getDataDictList(string type,string name)
        {
            if (optionalinfo.Keys.Contains(name))
                return optionalinfo[name];
            else return new Dictionary<string, List<string>>();
        }
        /// <summary>
        /// Returns the stored flag for the key if there is one. An unstored key yields false when
        /// it contains both "SR" and "Field", and true otherwise. For example, an unstored "XSR"
        /// gives true, and an unstored "FieldSR" gives false.
        /// </summary>
        public bool getBool(string type, string name)
        {
            if (trigger.Contains(name))
            {
                return (bool)trigger[name];
            } else
            {
                if (name.Contains("SR") && name.Contains("Field")){
                    return false;
            } else
                {
                    return true;
                }
                
            }
            
        }
        /// <summary>
        /// type must be "methods" or "optional"; any other value, or an unknown name, returns a new
        /// empty dictionary.
        /// </summary>
        public override Dictionary<string, string> getDataDict(string type, string name) {
            if (type == "methods" && methods.Keys.Contains(name)) {
                return methods[name];
            }
            if (type == "optional" && optional.Keys.Contains(name)) {
                return optional[name];
            }
            return new Dictionary<string, string>();
        }
        //  deleting data and updateing all views
        public override void deleteData(string name)
        {
            // All four flag keys are removed, matching the four keys that saveData adds.
            if (attributes.Keys.Contains(name))
            {
                attributes.Remove(name);
                methods.Remove(name);
                names.Remove(name);
                optional.Remove(name);
                optionalinfo.Remove(name);
                trigger.Remove(name);
                trigger.Remove(name + "SR");
                trigger.Remove(name + "Field");
                trigger.Remove(name + "Euclid");
                updateViewList(name);
            }
        }

        /// <summary>
        /// m is stored under the bare name; sr, field and euclid are stored under their suffixed
        /// keys.
        /// </summary>
        public void saveData(string type, string name, List<string> member, Dictionary<string,string>methodcode,Dictionary<string,string>optional,Dictionary<string,List<string>>info,bool m,bool sr, bool field, bool euclid)
        {
            if (attributes.Keys.Contains(name))
            {
                attributes[name] = member;
                methods[name] = methodcode;
                this.optional[name] = optional;
                this.optionalinfo[name] = info;
                // Indexer assignment on the Hashtable adds or replaces, so re-saving never throws
                // on existing keys.
                trigger[name] = m;
                trigger[name + "Euclid"] = euclid;
                trigger[name + "SR"] = sr;
                trigger[name + "Field"] = field;
            }
            else
            {
                // A name that meets a flag key of another class, such as "ASR" beside a class "A",
                // is refused before anything is stored, so the model is never left half-written.
                if (trigger.ContainsKey(name) || trigger.ContainsKey(name + "SR") || trigger.ContainsKey(name + "Field") || trigger.ContainsKey(name + "Euclid"))
                    throw new ArgumentException("The name " + name + " is taken by the flags of another class.");
                attributes.Add(name, member);
                methods.Add(name, methodcode);
                this.optional.Add(name, optional);
                this.optionalinfo.Add(name, info);
                trigger.Add(name, m);
                trigger.Add(name + "SR", sr);
                trigger.Add(name + "Field", field);
                trigger.Add(name + "Euclid", euclid);
                // names is appended last, so observers notified next see the fully stored entry.
                names.Add(name);
                updateViewList(name);
            }
        }
    }
}
