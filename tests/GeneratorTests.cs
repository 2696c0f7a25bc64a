using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Generator_2._0;
using Xunit;

namespace Tests
{
    public class GeneratorTests
    {
        /// <summary>
        /// The models, controllers and Form1 joined as Generator 2.0's Main joins them.
        /// </summary>
        static Dictionary<string, DataModel> Start(out Form1 form, out Controller controller)
        {
            var semiring = new DataModelExd2();
            var models = new Dictionary<string, DataModel>
            {
                { "Arbitrary Semiring", semiring },
                { "Direct Product", new DataModel() },
                { "Field-OfFraction", new DataModelExd() },
                { "Lattice-based", new DataModelExd() },
            };
            var cn1 = new Controller1(semiring);
            var cn2 = new Controller2(semiring);
            form = new Form1(cn1, cn2);
            controller = new Controller(models, form);
            cn1.setController(controller);
            cn2.setController(controller);
            return models;
        }

        static ComboBox.ObjectCollection Names(Form1 form) => ((ComboBox)form.Controls.Find("classname_box", true)[0]).Items;

        [Fact]
        public void SaveAsAndOpenKeepTheModelsAndTakeNewData()
        {
            using (new Layout(true))
            {
                var models = Start(out Form1 form, out Controller controller);
                models["Direct Product"].saveData("Pair", "Direct Product", new List<string> { "Modulo-3", "Complex" }, null);
                controller.saveState("session");

                Dictionary<string, DataModel> opened;
                using (var stream = File.OpenRead("session.bin"))
                    opened = (Dictionary<string, DataModel>)new BinaryFormatter().Deserialize(stream);
                controller.setModels(opened);

                Assert.Equal(new[] { "Modulo-3", "Complex" }, controller.getModel("Direct Product").getDataList("Direct Product", "Pair"));
                controller.getModel("Direct Product").saveData("Triple", "Direct Product", new List<string> { "Complex" }, null);
                Assert.Contains("Triple", Names(form).Cast<string>());
                Assert.False(controller.checkAllClassname("Triple"));
            }
        }
    }
}
