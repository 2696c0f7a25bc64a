/*
 * Sub-controller for a plain DataModel view. It forwards the view's saveData1 events to the model,
 * passing e.methods as the dictionary argument. Name checks go to the main controller, so
 * setController must run before checkClassname, or main_control is null and the call throws.
 */
using System.Windows.Forms;

namespace Generator_2._0 {
    public class Controller1 : IController1 {
        IView1 view;
        DataModel model;
        IController main_control;
        public Controller1(DataModel model) {
            this.model = model;
        }

        public void saveData(IView1 sender,  ViewEventUpdateData e) {
            model.saveData(e.name, e.semi, e.member, e.methods);
        }

        public void setView(IView1 v) {
            view = v;
            view.setController(this);
            view.saveData1 += new ViewHandler1<IView1>(saveData);
            
        }

        public void setController(IController main) {
            main_control = main;
        }

        public void setModel(DataModel model) {
            this.model = model;
        }

        public bool checkClassname(string name, string type) {
            bool b = main_control.checkOtherClassname(name,type);
            return b;
        }
        
    }
}
