using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

namespace Generator_2._0
{
    /*
     * Interfaces to the Observer-Pattern and 
     * MVC-Architecture to support multiple views/models
     * and decouple them from the data access
     */


    // Interface to the Observer Pattern
    public interface IModelObserver
    {
        void viewListchanged(IModel model, ViewEventArgs e);
    }

    public interface IModel
    {
        void attach(IModelObserver imo);
        List<string> getDataList(string type, string name);
        void saveData(string type, string name, List<string> list1, Dictionary<string, string> list2);
        void deleteData(string name);
    }

    public interface IModel2
    {
        Dictionary<string, string> getDataDict(string type, string name);
    }

    public interface IModel3
    {
        void saveData(string type, string name, List<string> member, Dictionary<string, string> methodcode, Dictionary<string, string> optional, Dictionary<string, List<string>> info, bool m, bool sr, bool field, bool euclid);

        bool getBool(string type, string name);
        Dictionary<string, List<string>> getDataDictList(string type, string name);
    }

   

    // handler pass teh ModelEvents to the observers
    public delegate void ModelHandler<IModel>(IModel sender, ViewEventArgs e);


  
   
    
    
}
