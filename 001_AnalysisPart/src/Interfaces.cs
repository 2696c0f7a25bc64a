using System.Collections.Generic;

namespace Analysis_Part
{
    /*
     * Interfaces to the Observer-Pattern and
     * MVC-Architecture: Form2 is the view and observer,
     * DataManager and PreorderModel are the models, IncController wires them
     */

    // Interface to the Observer Pattern
    public interface IModelObserver
    {
        void showSelectedMatrix(IModel model, ModelEventArgs e);
        void viewListchanged(IModel model, ModelEventArgs1 e);
        void updateImage();
        void updateDimension(IModel model, ModelEvent_updateDimension e);
    }

    public interface IModel
    {
        void attach(IModelObserver imo);
        List<string> getNames(int matrix_form);
        void create(string t, string[] input, string[] alphabet, string name, int r, int c, bool viz, int matrix_form);
        void load_and_compute(string matrix, string semi, int matrix_form, bool complete, bool optimzized, bool cts, bool upto, bool threshold, uint t);
    }

    // only the matrix models can remove a matrix or draw its graph
    public interface IModel_Extension
    {
        void removeMatrix(string matrix, string semi, int matrix_form);
        void updateImage(string matrix, string semi, bool viz, int matrix_form);
    }

    // handler pass the ModelEvents to the observers
    public delegate void ModelHandler0<IModel>(IModel sender, ModelEventArgs e);
    public delegate void ModelHandler1<IModel>(IModel sender, ModelEventArgs1 e);
    public delegate void ModelHandler2<IModel>();
    public delegate void UpdateDimension<IModel>(IModel sender, ModelEvent_updateDimension e);

    /* Interfaces Implemented by the View */

    public delegate void ViewHandler_Selection<IView>(IView sender, ViewEvent_Selection e);
    public delegate void ViewHandler_Algorithms<IView>(IView sender, ViewEvent_Algorithms e);
    public delegate void ViewHandler_Creation<IView>(IView sender, ViewEvent_CreateMatrix e);

    public interface IView
    {
        event ViewHandler_Creation<IView> create;
        event ViewHandler_Selection<IView> newImage;
        event ViewHandler_Algorithms<IView> load_and_compute;
        event ViewHandler_Selection<IView> remove;
        event ViewHandler_Selection<IView> load_preorder;
        void setController(IController cont);
    }

    /* The Controller
     * its EventHandlers are subscribed to the events of the VIEW interface,
     * the view calls these members directly
     * */
    public interface IController
    {
        List<string> models_forwards(int matrix_form);
        void save_data(string filename);
        Dictionary<string, IModel> getModels();
        void setModels(Dictionary<string, IModel> models);
    }
}
