using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;


namespace Generator_2._0
{
    /* Interfaces Implemented by the Viewmodel */


    public delegate void ViewHandler1<IView>(IView sender, ViewEventUpdateData e);
    public delegate void ViewHandler2<IView>(IView sender, ViewEventUpdateDataFree e);
    public delegate List<string> ViewHandler0<IView>(IView sender, ViewEventArgs e);
    public delegate Dictionary<string, string> ViewHandlerDict<IView>(IView sender, ViewEventArgs e);
    public delegate Dictionary<string, List<string>> ViewHandlerDictList<IView>(IView sender, ViewEventArgs e);
    public delegate bool ViewHandlerBool<IView>(IView sender, ViewEventArgs e);

    public interface IView1
    {
        event ViewHandler1<IView1> saveData1;
        void setController(IController1 cont);

    }

    public interface IView2
    {
        event ViewHandler2<IView2> saveData2;
        void setController(IController2 cont);

    }

    public interface IView
    {
        event ViewHandler0<IView> getDataList;
        event ViewHandlerDict<IView> getDataDict;
        event ViewHandlerDictList<IView> getDataDictList;
        event ViewHandlerBool<IView> getBool;
        void setController(IController cont);
    }

    /* The Controlle
     * which are essentially, EventHandlers;
     * Events are defined in the definition of the VIEW interface
     * */
    public interface IController1{
        void saveData(IView1 sender, ViewEventUpdateData e);
        bool checkClassname(string name, string type);
    }
    
    public interface IController2{
        void saveFreeData(IView2 sender, ViewEventUpdateDataFree e);
        bool checkClassname(string name, string type);
    }

    //Description of the Controller
    public interface IController
    {
        // controller is responsible for communication with viewmodel and model - therefore, the
        // controller must know the type of the Viewmodel
        bool checkClassname(string name, string type);
        bool checkOtherClassname(string name, string type);
        bool checkAllClassname(string name);
        void saveState(string filename);
        void setModels(Dictionary<string, DataModel> mod);
        void deletedata(string srname);
    }

    
}
