/*
 * Stores a list of attribute strings for each class name, plus the names in insertion order. It
 * raises changed when a new name is added. The handler field is excluded from serialization, so
 * observers must be attached again after loading, as Controller.setModels does.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;

namespace Generator_2._0 { 
    [Serializable]
    public class DataModel : IModel {
        protected Dictionary<string, List<string>> attributes;
        public List<string> names;
        [NonSerialized]
        private ModelHandler<DataModel> f;

        /// <summary>
        /// Lock-free subscription: each pass combines or removes the handler and retries until
        /// CompareExchange finds f unchanged, so concurrent adds or removes are not lost.
        /// </summary>
        public event ModelHandler<DataModel> changed {
            add {
                ModelHandler<DataModel> _event = f;
                ModelHandler<DataModel> _compare;
                ModelHandler<DataModel> _new;
                do {
                    _compare = _event;
                    _new = (ModelHandler<DataModel>)Delegate.Combine(_compare, value);
                    _event = Interlocked.CompareExchange(ref f, _new, _compare);
                } while (_event != _compare);
            }
            remove {
                ModelHandler<DataModel> _event = f;
                ModelHandler<DataModel> _compare;
                ModelHandler<DataModel> _new;
                do {
                    _compare = _event;
                    _new = (ModelHandler<DataModel>)Delegate.Remove(_compare, value);
                    _event = Interlocked.CompareExchange(ref f, _new, _compare);
                } while (_event != _compare);
            }
        }

        public DataModel() {
            attributes = new Dictionary<string, List<string>>();
            names = new List<string>();
        }

        /// <summary>
        /// Removes a name without notifying observers; DataModelExd overrides this to notify.
        /// </summary>
        public virtual void deleteData(string name) {
            if (attributes.Keys.Contains(name)) {
                attributes.Remove(name);
                names.Remove(name);
            }
        }

        /// <summary>
        /// type and list2 are ignored here. A known name has its list replaced silently; only a new
        /// name is appended to names and raises changed.
        /// </summary>
        public virtual void saveData(string name, string type, List<string> list1, Dictionary<string, string>list2) {
            if (attributes.Keys.Contains(name)) {
                attributes[name] = list1;
            } else {
                attributes.Add(name, list1);
                names.Add(name);
                updateViewList(name);
            }
        }

        public List<string> getDataList(string type, string name) {
            if (attributes.Keys.Contains(name))
                return attributes[name];
            else return new List<string>();
        }

        /// <summary>
        /// True means no entry holds the name, that is, the name is free.
        /// </summary>
        public virtual bool checkClassname(string name) {
            if (attributes.Keys.Contains(name)) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Needs at least one subscriber; with none, f is null and this call throws
        /// NullReferenceException.
        /// </summary>
        public void updateViewList(string name) {
            f(this, new ViewEventArgs("", name));
        }

        public void attach(IModelObserver imo) {
            changed += imo.viewListchanged;
        }
    }
}
