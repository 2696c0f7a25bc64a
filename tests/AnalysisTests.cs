using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Analysis_Part;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Answers the modal dialogs (InputBox, MessageBox, file dialogs) that open while it lives: types the next
    /// reply into a dialog that takes text, records every message, and presses the dialog's accepting button.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 100 };
        readonly Queue<string> replies;
        readonly HashSet<Form> seen = new HashSet<Form>(), answered = new HashSet<Form>();
        public readonly List<string> Messages = new List<string>();

        public Dialogs(params string[] replies)
        {
            this.replies = new Queue<string>(replies);
            timer.Tick += (s, e) =>
            {
                // a dialog is answered a tick after it shows: a file dialog closed while it still makes its thumbnails hangs
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !seen.Add(f) && answered.Add(f)).ToArray())
                {
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) Messages.Add((string)text.GetValue(dialog));
                    Control input = (Control)dialog.Controls.OfType<TextBox>().FirstOrDefault()
                        ?? dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (input != null) input.Text = this.replies.Count > 0 ? this.replies.Dequeue() : "";
                    Button accept = dialog.Controls.OfType<Button>().FirstOrDefault(b => new[] { "OK", "Yes", "Save", "Open" }.Contains(b.Text));
                    // pressed after this tick returns, so that a dialog the button opens is answered too
                    dialog.BeginInvoke((Action)(() => { if (accept != null) accept.PerformClick(); else dialog.Close(); }));
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Dispose(); }
    }

    public class AnalysisTests
    {
        /// <summary>
        /// The models, Form2 and IncController joined as Program.Main joins them: PreorderModel, BDDModel and
        /// one DataManager per semiring named in the config files, FiniteLattice and LatticeBasedOnBDD.
        /// </summary>
        static Form2 Start(out IController controller)
        {
            var models = new Dictionary<string, IModel> { { "PreorderModel", new PreorderModel() }, { "BDDModel", new BDDModel() } };
            IEnumerable<string> config = File.ReadAllLines("config_main.txt").Concat(File.ReadAllLines("config_field.txt")).Where(l => l != "").Select(l => l.Trim('#'));
            foreach (string name in new[] { "FiniteLattice", "LatticeBasedOnBDD" }.Concat(config))
                models[name] = (IModel)Activator.CreateInstance(typeof(DataManager<>).MakeGenericType(typeof(Form2).Assembly.GetType("Analysis_Part." + name)));
            var view = new Form2();
            controller = new IncController(view, models);
            view.autosavePM();
            view.Show();
            return view;
        }

        /// <summary>
        /// starts the program through its Main, hands its window to the check once it shows, then closes it
        /// </summary>
        static void Main(Action<Form2> check)
        {
            Exception failure = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Dispose();
                Form2 view = Application.OpenForms.OfType<Form2>().Last();
                try { check(view); } catch (Exception ex) { failure = ex; }
                view.Close();
            };
            timer.Start();
            typeof(Form2).Assembly.EntryPoint.Invoke(null, null);
            if (failure != null) throw failure;
        }

        static T Get<T>(Form view, string name) where T : Control { return (T)view.Controls.Find(name, true)[0]; }

        static void Menu(Form view, string name)
        {
            ((ToolStripMenuItem)typeof(Form2).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();
        }

        static string Result(Form view) { return Get<RichTextBox>(view, "matrixBox2").Text; }

        /// <summary>
        /// fills the matrix controls and presses "Create matrix"
        /// </summary>
        static void Create(Form view, string name, string semiring, string cells, int form = 0, string box = "comboBox1")
        {
            Get<CheckedListBox>(view, "checkedListBox1").SetItemChecked(form, true);
            Get<TextBox>(view, "textBox1").Text = name;
            Get<ComboBox>(view, box).SelectedItem = semiring;
            Get<RichTextBox>(view, "matrixBox2").Text = cells;
            Get<Button>(view, "generateMatrix").PerformClick();
        }

        /// <summary>
        /// selects the matrix in the list and presses a job button; the matrix box then holds the result
        /// </summary>
        static void Run(Form view, string matrix, string button)
        {
            Get<RichTextBox>(view, "matrixBox2").Clear();
            ListView list = Get<ListView>(view, "listView1");
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().First(i => i.Text == matrix).Selected = true;
            Get<Button>(view, button).PerformClick();
        }

        /// <summary>
        /// defines a finite structure through the "Generate" button, answering its input boxes
        /// </summary>
        static List<string> Define(Form view, string structure, string name, params string[] replies)
        {
            Get<TextBox>(view, "textBox1").Text = name;
            Get<ComboBox>(view, "comboBox3").SelectedItem = structure;
            using (var dialogs = new Dialogs(replies))
            {
                Get<Button>(view, "generateFiniteSemiring").PerformClick();
                return dialogs.Messages;
            }
        }

        // two states that swap on the one letter and end with the same weight: they are equal
        const string Swap = "0 1\n1 0\n1 1";

        [Fact]
        public void AlgorithmBOnAModuloMatrix()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Modulo.modulo = 5;
                Create(view, "M", "Modulo", Swap);
                Create(view, "N", "Modulo", "0 1\n1 0\n1 0");
                Run(view, "M", "startAlgorithmB_result");
                Assert.Contains("Equal states are:\n1,2", Result(view));
                Run(view, "N", "startAlgorithmB_result");
                Assert.DoesNotContain("1,2", Result(view).Substring(Result(view).IndexOf("Equal states")));
            }
        }

        [Theory]
        [InlineData("Modulo", "1 2")]
        [InlineData("DP2", "1,1,2 2,1,3")]
        [InlineData("Info", "[1.5],[1,2],1i1 [2],[3,4],2i0")]
        [InlineData("String0", "[1,2],[1.5],[3,4] [1,3],[2],[1,2]")]
        [InlineData("Test1", "1,2 3,4")]
        [InlineData("Versch", "1,1,2,1,3,2 2,1,3,1,1,2")]
        [InlineData("LatticeRaute", "a b")]
        [InlineData("LatticeZ", "3 -2")]
        [InlineData("LMonoidMaxTimes", "5 7")]
        [InlineData("Complex", "1.5i2 0i1")]
        [InlineData("Rational", "1,2 3,4")]
        public void CreateAMatrixOverEachListedSemiring(string semiring, string cells)
        {
            using (new Layout(false))
            {
                Form2 view = Start(out IController controller);
                using (var dialogs = new Dialogs())
                {
                    Create(view, "A", semiring, cells.Replace(' ', '\n'));
                    Assert.Empty(dialogs.Messages);
                }
                ListViewItem row = Get<ListView>(view, "listView1").Items[0];
                Assert.Equal("A", row.Text);
                Assert.StartsWith(semiring, row.SubItems[1].Text);
            }
        }

        [Fact]
        public void CreateRefusesAnEmptyMatrixAndNamesEveryShortLine()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                using (var dialogs = new Dialogs())
                {
                    Create(view, "E", "Modulo", "");
                    Assert.Equal(new[] { "No valid n x m matrix!" }, dialogs.Messages);
                }
                // line 2 is as long as line 1 but shorter than the later lines
                using (var dialogs = new Dialogs())
                {
                    Create(view, "S", "Modulo", "1 2\n3 4\n1 0 1\n1 1 1");
                    Assert.StartsWith("In the line(s) 1,2 input is missing.", dialogs.Messages[0]);
                }
            }
        }

        [Fact]
        public void PickingASemiringShowsItsSchemaOrTheDownSetsOfThePreorder()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Define(view, "FiniteLattice", "P", "3", "c>a,b");
                Get<ComboBox>(view, "comboBox1").SelectedItem = "Complex";
                Assert.Equal(Complex.inputSchema(), Get<RichTextBox>(view, "matrixInputBox").Text);
                Get<ComboBox>(view, "comboBox1").SelectedItem = "P-FiniteLattice";
                string[] shown = Get<ListView>(view, "listView2").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                Assert.Equal(new[] { "-", "b", "a", "c,a,b", "+" }, shown);
            }
        }

        [Fact]
        public void DefineAFiniteLatticeFromAPreorderAndAModulus()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Assert.Empty(Define(view, "FiniteLattice", "L", "3", "c>a,b"));
                Assert.Contains("L-FiniteLattice", Get<ComboBox>(view, "comboBox1").Items.Cast<string>());
                Assert.Contains("#L-FiniteLattice#", File.ReadAllText("config_ASR.txt"));
                Assert.Empty(Define(view, "Modulo", "", "7"));
                Assert.Equal(7, Modulo.modulo);
                // more names than the lattice was declared with are refused
                Assert.Equal(new[] { "Please try it again and follow the example." }, Define(view, "FiniteLattice", "P", "2", "c>a,b"));
                // DP1 pairs a residue with an element of the lattice FinL1, written "residue#element"
                Define(view, "FiniteLattice", "FinL1", "2", "b>a");
                using (var dialogs = new Dialogs())
                {
                    Create(view, "D", "DP1", "1#a\n2#a,b");
                    Assert.Empty(dialogs.Messages);
                }
                Assert.Equal("D", Get<ListView>(view, "listView1").Items[0].Text);
            }
        }

        [Fact]
        public void DefineABddLatticeAndRunAlgorithmBOverIt()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Assert.Empty(Define(view, "BDD based finite Lattice", "B", "x,y", "y"));
                Create(view, "W", "B-LatticeBasedOnBDD", "x y\ny x\nx x");
                Run(view, "W", "startAlgorithmB_result");
                Assert.Contains("Equal states are:\n1,2", Result(view));
                // the constants true and false are formulas too
                Create(view, "T", "B-LatticeBasedOnBDD", "x false\nfalse x\ntrue true");
                Run(view, "T", "startAlgorithmB_result");
                Assert.Contains("Equal states are:\n1,2", Result(view));
                Assert.Contains("#B-LatticeBasedOnBDD#", File.ReadAllText("config_ASR.txt"));
            }
        }

        [Fact]
        public void SelectingAMatrixEnablesItsJobsShowsItsDimensionAndDrawsItsGraph()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Get<CheckBox>(view, "image").Checked = true;
                Create(view, "M", "Modulo", Swap);
                File.Delete("test_gviz.png");
                Run(view, "M", "startAlgorithmB_result");
                Assert.True(Get<Button>(view, "startAlgorithmB_opt").Enabled);
                Assert.Equal("2 x 3", Get<TextBox>(view, "dimension").Text);
                Assert.True(new FileInfo("test_gviz.png").Length > new FileInfo("no_viz.png").Length);
                Assert.NotNull(Get<PictureBox>(view, "pictureBox1").Image);
            }
        }

        [Fact]
        public void AlgorithmBCompleteShowsEveryStep()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Modulo.modulo = 5;
                Create(view, "M", "Modulo", Swap);
                Run(view, "M", "startAlgorithmB_complete");
                Assert.Contains(" d1 : ", Result(view));
                Assert.Contains(" m2 : ", Result(view));
                Assert.Contains("Equal states are:\n1,2", Result(view));
            }
        }

        [Fact]
        public void OptimizedAlgorithmBShowsItsResult()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Modulo.modulo = 5;
                Create(view, "M", "Modulo", Swap);
                Run(view, "M", "startAlgorithmB_opt");
                Assert.Contains("Equal states are:\n1,2", Result(view));
            }
        }

        [Fact]
        public void UpToCongruenceComparesTwoVectors()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Create(view, "L", "LatticeRaute", "0 1\n1 0\n1 1");
                using (var dialogs = new Dialogs("1 0", "0 1"))
                {
                    Run(view, "L", "start_up_to_Algorihtm");
                    Assert.Contains("The vectors are language equivalent.", dialogs.Messages);
                }
            }
        }

        [Fact]
        public void UpToCongruenceOverTheDefinedFiniteLattices()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Define(view, "FiniteLattice", "L", "3", "c>a,b");
                Create(view, "F", "L-FiniteLattice", "a b\nb a\na,b a,b", box: "comboBox2");
                // with the lattice still picked in the lower list, a semiring picked above is refused
                using (var dialogs = new Dialogs())
                {
                    Create(view, "X", "Modulo", "1");
                    Assert.Equal(new[] { "Please select only one structure!" }, dialogs.Messages);
                }
                Get<ComboBox>(view, "comboBox2").SelectedIndex = -1;
                Define(view, "BDD based finite Lattice", "B", "x,y", "y");
                Create(view, "W", "B-LatticeBasedOnBDD", "x y\ny x\nx x");
                foreach (string[] run in new[] { new[] { "F", "a b", "b a" }, new[] { "W", "x y", "y x" } })
                    using (var dialogs = new Dialogs(run[1], run[2]))
                    {
                        Run(view, run[0], "start_up_to_Algorihtm");
                        Assert.Contains("The vectors are language equivalent.", dialogs.Messages);
                    }
                // in the idempotent closure the rule u ~ v gives u ~ u + v, and not u ~ 0
                var order = PreorderModel.getInstance.preorders["L"];
                FiniteLattice u = new FiniteLattice(new BitArray(new[] { true, false, false }), order), v = new FiniteLattice(new BitArray(new[] { false, true, false }));
                var rules = new List<FiniteLattice[]> { new[] { u, v } };
                Assert.True(new Matrix<FiniteLattice>(1, 1).checkInCongruenceClosure(rules, new[] { u, v }));
                Assert.False(new Matrix<FiniteLattice>(1, 1).checkInCongruenceClosure(rules, new[] { u, FiniteLattice.Zero() }));
            }
        }

        [Fact]
        public void ThresholdCheckOverLMonoidMaxTimes()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Create(view, "T", "LMonoidMaxTimes", "1 0.5\n0 1\n0 0.5");
                Run(view, "T", "startAlgorithmB_complete");
                // the input matrix comes back with the cells read as written: One as 1, 0.5 as 0.500000000
                Assert.Contains("1  0.500000000  \n0  1  \n", Result(view));
                // the start vector's first state ends with weight 0, below the threshold One (the raw uint 1000000000)
                foreach (string[] threshold in new[] { new[] { "0", "Threshold respected." }, new[] { "1000000000", "Threshold not respected." } })
                {
                    Get<RichTextBox>(view, "richTextBox1").Text = threshold[0];
                    using (var dialogs = new Dialogs("1 0"))
                    {
                        Run(view, "T", "computeTreshold");
                        Assert.Contains(threshold[1], dialogs.Messages);
                    }
                }
            }
        }

        [Fact]
        public void CtsBisimulationOfAFormOneMatrix()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Create(view, "C", "LatticeRaute", "0 1\n1 0", 1);
                Run(view, "C", "computeCTS_bisim");
                Assert.Contains("CTS bisimulation", Result(view));
            }
        }

        [Fact]
        public void DeleteKeyRemovesTheSelectedMatrixFromItsModel()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out IController controller);
                Modulo.modulo = 5;
                Create(view, "M", "Modulo", Swap);
                ListView list = Get<ListView>(view, "listView1");
                list.Items[0].Selected = true;
                typeof(Form2).GetMethod("listView1_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { list, new KeyEventArgs(Keys.Delete) });
                Assert.Empty(controller.models_forwards(0));
                Create(view, "M", "Modulo", Swap);
                Assert.Single(list.Items);
            }
        }

        [Fact]
        public void TheCheckedFormPicksTheListedMatrices()
        {
            using (new Layout(false))
            {
                // ticked at a first start, before any matrix or graph exists
                File.Delete("test_gviz.png");
                Main(started =>
                {
                    Get<CheckedListBox>(started, "checkedListBox1").SetItemChecked(1, true);
                    Get<CheckedListBox>(started, "checkedListBox1").SelectedIndex = 1;
                    Assert.Empty(Get<ListView>(started, "listView1").Items);
                });
                Form2 view = Start(out _);
                Create(view, "W", "LatticeRaute", "0 1\n1 0\n1 1", 0);
                Create(view, "C", "LatticeRaute", "0 1\n1 0", 1);
                Assert.Equal(new[] { "C" }, Get<ListView>(view, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text));
                Get<CheckedListBox>(view, "checkedListBox1").SetItemChecked(0, true);
                Assert.False(Get<CheckedListBox>(view, "checkedListBox1").GetItemChecked(1));
                Get<CheckedListBox>(view, "checkedListBox1").SelectedIndex = 0;
                Assert.Equal(new[] { "W" }, Get<ListView>(view, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void SaveWritesEverySemiringsMatrices()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out IController controller);
                Create(view, "T", "LMonoidMaxTimes", "5\n7");
                Create(view, "R", "Rational", "1,2\n3,4");
                // what "speichern" calls with the file its dialog returns
                using (var dialogs = new Dialogs())
                {
                    controller.save_data(Path.GetFullPath("saved"));
                    Assert.Empty(dialogs.Messages);
                }
                using (var stream = File.OpenRead("saved.bin"))
                {
                    var saved = (Dictionary<string, IModel>)new BinaryFormatter().Deserialize(stream);
                    Assert.Equal(new List<string> { "T", "LMonoidMaxTimes" }, saved["LMonoidMaxTimes"].getNames(0));
                }
            }
        }

        [Fact]
        public void LoadBringsBackTheSavedMatricesAndShowsResultsOnce()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out IController controller);
                Modulo.modulo = 5;
                Create(view, "M", "Modulo", Swap);
                controller.save_data(Path.GetFullPath("saved"));
                view = Start(out _);
                using (var dialogs = new Dialogs(Path.GetFullPath("saved.bin")))
                {
                    Menu(view, "ladenToolStripMenuItem");
                    Assert.Empty(dialogs.Messages);
                }
                Run(view, "M", "startAlgorithmB_result");
                Assert.Single(Result(view).Split(new[] { "Equal states are:" }, StringSplitOptions.None).Skip(1));
                // a file that holds no matrices is refused before anything in it is built
                using (var stream = File.Create("other.bin"))
                    new BinaryFormatter().Serialize(stream, new System.Text.StringBuilder("text"));
                using (var dialogs = new Dialogs(Path.GetFullPath("other.bin")))
                {
                    Menu(view, "ladenToolStripMenuItem");
                    Assert.Equal(new[] { "Error: Could not read file from disk. Original error: Unexpected type in saved file: System.Text.StringBuilder" }, dialogs.Messages);
                }
            }
        }

        [Fact]
        public void SaveResultsWritesTheMatrixBox()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out _);
                Get<RichTextBox>(view, "matrixBox2").Text = "result text";
                using (new Dialogs(Path.GetFullPath("results.txt")))
                    Menu(view, "saveResultsToolStripMenuItem");
                Assert.Equal("result text", File.ReadAllText("results.txt"));
            }
        }

        [Fact]
        public void AutosaveKeepsEmptyModelsAndWritesThePreorders()
        {
            using (new Layout(false))
            {
                Form2 view = Start(out IController controller);
                Define(view, "FiniteLattice", "L", "3", "c>a,b");
                Modulo.modulo = 5;
                Create(view, "M", "Modulo", Swap);
                Assert.Single(Get<ListView>(view, "listView1").Items);
                Assert.True(File.Exists("autosave.bin"));
                Create(view, "F", "L-FiniteLattice", "a b\nb a\na,b a,b");
                Define(view, "BDD based finite Lattice", "B", "x,y", "y");
                Create(view, "W", "B-LatticeBasedOnBDD", "x y\ny x\nx x");
                // what "Start Generator 2.0" saves before it leaves; the next start lists the matrices
                controller.save_data("autosave");
                Main(restarted => Assert.Equal(new[] { "F", "M", "W" }, Get<ListView>(restarted, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n)));
            }
        }

        [Fact]
        public void APreorderRebuiltAtTheNextStartKeepsItsElementIndices()
        {
            using (new Layout(false))
            {
                Define(Start(out _), "FiniteLattice", "P", "4", "g>b,c;d>b");
                Preorder before = PreorderModel.getInstance.preorders["P"];
                using (var dialogs = new Dialogs()) { Start(out _); Assert.Empty(dialogs.Messages); }
                Preorder after = PreorderModel.getInstance.preorders["P"];
                Assert.Equal(before.names, after.names);
                Assert.Equal(before.predecessors.Select(p => string.Join(",", p)), after.predecessors.Select(p => string.Join(",", p)));
            }
        }
    }
}
