/*
 * Sub-controller for a DataModelExd2 view. It forwards saveData2 events to the ten-argument
 * DataModelExd2.saveData, passing the event fields in that method's parameter order. Name checks
 * go to the main controller, so setController must precede checkClassname.
 */
using System.Windows.Forms;

namespace Generator_2._0 {
    public class Controller2 : IController2 {
        IView2 view;
        DataModelExd2 model;
        IController main_control;
        public Controller2(DataModelExd2 model) {
            this.model = model;
        }

        public void saveFreeData(IView2 sender, ViewEventUpdateDataFree e) {
            model.saveData(e.semi, e.name, e.attributes, e.freemethods, e.optional, e.optionalinfo, e.modul, e.sr, e.field, e.euclid);
        }

        public void setController(IController main) {
            main_control = main;
        }

        public void setView(IView2 v) {
            view = v;
            view.setController(this);
            view.saveData2 += new ViewHandler2<IView2>(saveFreeData);
        }

        public void setModel(DataModelExd2 model) {
            this.model = model;
        }

        public bool checkClassname(string name, string type) {
            bool b = main_control.checkOtherClassname(name,type);
            return b;
        }
    }
}
