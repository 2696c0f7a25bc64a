/*
 * Drives Generator 2.0's main form the way a user would, and checks the results on disk and in the
 * rebuilt analysis program. Each test first builds a temporary Layout, which copies both programs
 * and makes the generator folder current. Start then wires the models, controllers and form
 * together. The helpers reach private controls and event handlers of Form1 by reflection, so tests
 * can type, pick and click without a real mouse. Generation tests end in AssertGenerated, which
 * checks the class file, the project entry, the config line and the compiled type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Reflection;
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
            // One DataModelExd2 instance is shared by the "Arbitrary Semiring" entry and both
            // small controllers, so data entered through either controller shows up in the
            // returned dictionary.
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
            cn1.setModel(semiring);
            cn2.setModel(semiring);
            form.Show();
            return models;
        }

        /// <summary>
        /// Controls.Find searches nested controls when its second argument is true, and indexing
        /// [0] throws if no control has that name.
        /// </summary>
        static ComboBox.ObjectCollection Names(Form1 form) => ((ComboBox)form.Controls.Find("classname_box", true)[0]).Items;

        static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true)[0];

        /// <summary>
        /// Reads a private instance field of Form1. If the name is wrong, GetField returns null and
        /// the GetValue call throws.
        /// </summary>
        static T Field<T>(Form1 form, string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// The current template panel is taken to be the first child of panel2. Tests compare it by
        /// reference to see whether a new panel replaced it.
        /// </summary>
        static Control Shown(Form1 form) => Field<Panel>(form, "panel2").Controls[0];

        /// <summary>Runs one of Form1's event handlers as a click on its control does.</summary>
        static void Click(Form1 form, string handler) =>
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

        /// <summary>
        /// Typing the name alone changes nothing; the setName handler must then run to accept it.
        /// </summary>
        static void SetName(Form1 form, string name)
        {
            Field<ComboBox>(form, "classname_box").Text = name;
            Click(form, "setName_Click");
        }

        /// <summary>Checks a template in one of the two lists, as a click on it does.</summary>
        static Control Template(Form1 form, string list, int index)
        {
            // The item is checked before it is selected, and the test relies on the selection
            // change to put that template's panel into panel2.
            var box = Field<CheckedListBox>(form, list);
            box.SetItemChecked(index, true);
            box.SelectedIndex = index;
            return Shown(form);
        }

        static void Choose(Control panel, string combo, string item) => Find<ComboBox>(panel, combo).SelectedItem = item;

        /// <summary>"Write code" in a combo, the code in the source box, then "add implementation".</summary>
        static void Write(Form1 form, Control panel, string combo, string code)
        {
            Choose(panel, combo, "Write code");
            Field<RichTextBox>(form, "sourceBox").Text = code;
            Click(form, "addUsercode_Click");
        }

        /// <summary>
        /// After "generate code": the class is copied into the analysis project, compiled into the rebuilt
        /// Analysis_Part.exe and listed in the config file.
        /// </summary>
        static void AssertGenerated(Layout layout, Form1 form, string name, string config)
        {
            // The analysis project folder sits one level above its bin/Debug output, which is
            // layout.Analysis.
            string project = Path.Combine(layout.Root, "Analysis_Part", "Analysis_Part");
            string log = Field<RichTextBox>(form, "richTextBox1").Text;
            Assert.True(File.Exists(Path.Combine(project, name + ".cs")), log);
            Assert.Contains("<Compile Include=\"" + name + ".cs\"", File.ReadAllText(Path.Combine(project, "Analysis_Part.csproj")));
            // ReadAllLines plus Contains matches a whole line, so the config must hold the line
            // "#name#" exactly.
            Assert.Contains("#" + name + "#", File.ReadAllLines(config));
            // GetType returns null when the rebuilt exe lacks the class.
            // DirectProductIsGeneratedAndDeleted relies on that to check a removal.
            Assert.NotNull(Assembly.Load(File.ReadAllBytes(Path.Combine(layout.Analysis, "Analysis_Part.exe"))).GetType("Analysis_Part." + name));
        }

        [Fact]
        public void SaveAsAndOpenKeepTheModelsAndTakeNewData()
        {
            using (new Layout(true))
            {
                var models = Start(out Form1 form, out Controller controller);
                // Stores the class "Pair" with two components under the "Direct Product" template.
                models["Direct Product"].saveData("Pair", "Direct Product", new List<string> { "Modulo-3", "Complex" }, null);
                // Writes session.bin to the current directory, which is the generator folder; the
                // next lines read that file back.
                controller.saveState("session");

                Dictionary<string, DataModel> opened;
                using (var stream = File.OpenRead("session.bin"))
                    opened = (Dictionary<string, DataModel>)new BinaryFormatter().Deserialize(stream);
                // Swaps in the deserialized copies, so the next checks show that the data survived
                // and that the form now follows the new models.
                controller.setModels(opened);

                Assert.Equal(new[] { "Modulo-3", "Complex" }, controller.getModel("Direct Product").getDataList("Direct Product", "Pair"));
                // "Triple" is added only after the save, so it is absent from session.bin.
                controller.getModel("Direct Product").saveData("Triple", "Direct Product", new List<string> { "Complex" }, null);
                Assert.Contains("Triple", Names(form).Cast<string>());
                // checkAllClassname returns false for a name already in use and true once it is
                // free again, as the deletion test confirms.
                Assert.False(controller.checkAllClassname("Triple"));

                // File > Open refuses a file that holds no models before anything in it is built, and reads a saved session
                using (var stream = File.Create("other.bin"))
                    new BinaryFormatter().Serialize(stream, new System.Text.StringBuilder("text"));
                // The two paths are handed out in order, one per open dialog, and message boxes
                // are recorded in Messages.
                using (var dialogs = new Dialogs(Path.GetFullPath("other.bin"), Path.GetFullPath("session.bin")))
                {
                    // The first open gets other.bin, which holds a StringBuilder and no models, so
                    // it is refused and "Triple" stays listed.
                    Click(form, "openToolStripMenuItem_Click");
                    Assert.Contains("Triple", Names(form).Cast<string>());
                    // The second open reads session.bin, which replaces the list with the saved
                    // "Pair" only.
                    Click(form, "openToolStripMenuItem_Click");
                    // Exactly one message is recorded across both opens, so reading session.bin
                    // raised no error.
                    Assert.Equal(new[] { "Error: Could not read file from disk. Original error: Unexpected type in saved file: System.Text.StringBuilder" }, dialogs.Messages);
                }
                Assert.Equal(new[] { "Pair" }, Names(form).Cast<string>());
            }
        }

        [Fact]
        public void SetNameRefusesReservedNamesAndPickingANameChecksItsTemplate()
        {
            using (new Layout(true))
            {
                var models = Start(out Form1 form, out Controller controller);
                var current = Field<TextBox>(form, "current");
                // "Rational" is refused, and the current name stays empty.
                SetName(form, "Rational");
                Assert.Equal("", current.Text);
                // A lowercase name is accepted with its first letter capitalised: "pair" becomes
                // "Pair".
                SetName(form, "pair");
                Assert.Equal("Pair", current.Text);

                models["Direct Product"].saveData("Pair", "Direct Product", new List<string> { "Complex" }, null);
                // Picking a stored name checks the template the class was saved under; for "Direct
                // Product" that is item 0 of fullauto_sr.
                Field<ComboBox>(form, "classname_box").SelectedItem = "Pair";
                Assert.True(Field<CheckedListBox>(form, "fullauto_sr").GetItemChecked(0));
                Assert.IsType<DirectProductPanel>(Shown(form));
            }
        }

        [Fact]
        public void TemplatePanelTakesCodeCancelsAndResets()
        {
            using (new Layout(true))
            {
                var models = Start(out Form1 form, out Controller controller);
                SetName(form, "Chain");
                var panel = Template(form, "semiauto_sr", 0);
                Choose(panel, "comboBox1", "int");
                Write(form, panel, "Addition", "return new Chain(Math.Max(a.mem0, b.mem0));");
                // The written code is stored in the Lattice-based model under the class name and
                // the combo name, so item 0 of semiauto_sr is that template.
                Assert.Equal("return new Chain(Math.Max(a.mem0, b.mem0));", ((DataModelExd)models["Lattice-based"]).getDataDict("Lattice-based", "Chain")["Addition"]);
                Assert.True(Find<ComboBox>(panel, "Multiplication").Enabled);

                // While one combo is in "Write code" mode, the other operation combos are
                // disabled.
                Choose(panel, "Multiplication", "Write code");
                Assert.False(Find<ComboBox>(panel, "Addition").Enabled);
                // Cancel re-enables the combos and empties the source box.
                Click(form, "cancel_Click");
                Assert.True(Find<ComboBox>(panel, "Addition").Enabled);
                Assert.Equal("", Field<RichTextBox>(form, "sourceBox").Text);

                // Reset puts a fresh panel in place of the old one, and its type list starts with
                // no rows.
                Click(form, "reset_Click");
                Assert.NotSame(panel, Shown(form));
                Assert.Equal(0, Find<ListView>(Shown(form), "listView1").Items.Count);
            }
        }

        [Fact]
        public void ArbitrarySemiringIsGeneratedIntoTheAnalysisProgram()
        {
            using (var layout = new Layout(true))
            {
                Start(out Form1 form, out Controller controller);
                SetName(form, "Tropic");
                // Item 1 of semiauto_sr is the arbitrary semiring template, whose classes are
                // listed in config_ASR.txt.
                var panel = Template(form, "semiauto_sr", 1);
                Find<CheckedListBox>(panel, "checkedListBox1").SetItemChecked(2, true);
                Choose(panel, "comboBox1", "int");
                foreach (string part in new[] { "Addition", "Multiplication", "Zero", "One", "==" })
                    Choose(panel, part, "Componentwise-Member");
                // The linear-combination part is written by hand rather than picked from the
                // combo.
                Write(form, panel, "LinearCombi", "LinearCombination<Tropic> lc = new LinearCombination<Tropic>(); lc.CombinationExists = false; return lc;");
                Click(form, "code_generation_Click_1");
                AssertGenerated(layout, form, "Tropic", "config_ASR.txt");
            }
        }

        [Fact]
        public void LatticeBasedSemiringIsGeneratedIntoTheAnalysisProgram()
        {
            using (var layout = new Layout(true))
            {
                Start(out Form1 form, out Controller controller);
                SetName(form, "Chain");
                var panel = Template(form, "semiauto_sr", 0);
                Choose(panel, "comboBox1", "int");
                foreach (string part in new[] { "Addition", "Multiplication", "==", ">", "Zero", "One" })
                    Choose(panel, part, "Componentwise-Member");
                Write(form, panel, "Division", "return new Chain(a.mem0 - b.mem0);");
                Choose(panel, "LinearCombi", "Largest-Solution");
                // picked again, the name brings its stored choices back onto a new panel
                SetName(form, "Other");
                Field<ComboBox>(form, "classname_box").SelectedItem = "Chain";
                Assert.NotSame(panel, Shown(form));
                // The three combos show, in order, a picked member, written code and a picked
                // solution method.
                Assert.Equal(new[] { "Componentwise-Member", "Write code", "Largest-Solution" }, new[] { ">", "Division", "LinearCombi" }.Select(part => Find<ComboBox>(Shown(form), part).Text));
                Click(form, "code_generation_Click_1");
                AssertGenerated(layout, form, "Chain", "config_ASR.txt");
            }
        }

        [Fact]
        public void FieldOfFractionsIsGeneratedIntoTheAnalysisProgram()
        {
            using (var layout = new Layout(true))
            {
                Start(out Form1 form, out Controller controller);
                SetName(form, "Frac");
                // Item 1 of fullauto_sr is the field-of-fractions template, and its classes go
                // into config_field.txt.
                var panel = Template(form, "fullauto_sr", 1);
                Choose(panel, "comboBox1", "Polynom<Rational>");
                // the fraction panel lists its one type as the numerator/denominator pair
                Assert.Equal("mem0 & mem1", Find<ListView>(panel, "listView1").Items[0].SubItems[1].Text);
                foreach (string part in new[] { "Addition", "Multiplication", "==", "Subtraction", "Division" })
                    Choose(panel, part, "Componentwise-Member");
                Click(form, "code_generation_Click_1");
                AssertGenerated(layout, form, "Frac", "config_field.txt");
            }
        }

        [Fact]
        public void FieldExtensionIsGeneratedIntoTheAnalysisProgram()
        {
            using (var layout = new Layout(true))
            {
                Start(out Form1 form, out Controller controller);
                SetName(form, "Sqrt2");
                var panel = Template(form, "fullauto_sr", 2);
                var sqrt = Find<TextBox>(panel, "textBox1");
                sqrt.Text = "2";
                // Setting the text is not enough; the panel takes the value only in its key-down
                // handler when Return is pressed.
                panel.GetType().GetMethod("textboxsqrt_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { sqrt, new KeyEventArgs(Keys.Return) });
                Click(form, "code_generation_Click_1");
                AssertGenerated(layout, form, "Sqrt2", "config_field.txt");
            }
        }

        [Fact]
        public void DirectProductIsGeneratedAndDeleted()
        {
            using (var layout = new Layout(true))
            {
                var models = Start(out Form1 form, out Controller controller);
                SetName(form, "Pair");
                var panel = Template(form, "fullauto_sr", 0);
                foreach (string component in new[] { "Complex", "Rational" })
                {
                    // Each pass types a component name and runs the panel's add handler, giving
                    // "Pair" two components, Complex then Rational.
                    Find<ComboBox>(panel, "pbossiblS").Text = component;
                    panel.GetType().GetMethod("add_Click_1", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { panel, EventArgs.Empty });
                }
                Click(form, "code_generation_Click_1");
                AssertGenerated(layout, form, "Pair", "config_DP.txt");

                SetName(form, "Other");
                // The class to delete is chosen in comboBox1, after the current name has moved off
                // "Pair".
                Field<ComboBox>(form, "comboBox1").SelectedItem = "Pair";
                Click(form, "deletesr_Click");
                string project = Path.Combine(layout.Root, "Analysis_Part", "Analysis_Part");
                Assert.DoesNotContain("\"Pair.cs\"", File.ReadAllText(Path.Combine(project, "Analysis_Part.csproj")));
                Assert.False(File.Exists(Path.Combine(project, "Pair.cs")));
                // The class line is removed from both the generator's config_DP.txt and the copy
                // in the analysis output folder.
                Assert.DoesNotContain("#Pair#", File.ReadAllText("config_DP.txt"));
                Assert.DoesNotContain("#Pair#", File.ReadAllText(Path.Combine(layout.Analysis, "config_DP.txt")));
                Assert.Null(Assembly.Load(File.ReadAllBytes(Path.Combine(layout.Analysis, "Analysis_Part.exe"))).GetType("Analysis_Part.Pair"));
                // After deletion the name counts as free again.
                Assert.True(controller.checkAllClassname("Pair"));
            }
        }

        [Fact]
        public void GoBackSavesTheSessionAndStartsTheAnalysisProgram()
        {
            using (var layout = new Layout(true))
            {
                var models = Start(out Form1 form, out Controller controller);
                models["Direct Product"].saveData("Pair", "Direct Product", new List<string> { "Complex" }, null);
                // The path is kept before the click, because the click changes the current
                // directory.
                string generator = layout.Generator;
                Click(form, "compile_build_click");
                Application.DoEvents(); // takes the quit message Application.Exit posts, as the generator's own loop would
                Process analysis = null;
                // Polls for up to 50 × 100 ms = 5 s. On Linux it reads each process's /proc
                // cmdline and looks for the layout root, which picks out the started analysis
                // program.
                for (int i = 0; i < 50 && analysis == null; i++, System.Threading.Thread.Sleep(100))
                    analysis = Process.GetProcesses().FirstOrDefault(p => { try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(layout.Root); } catch { return false; } });
                Assert.NotNull(analysis);
                analysis.Kill();
                // Going back leaves the current directory in the analysis output folder; trailing
                // slashes are trimmed so the two paths compare equal.
                Assert.Equal(Path.GetFullPath(layout.Analysis).TrimEnd('/'), Path.GetFullPath(Directory.GetCurrentDirectory()).TrimEnd('/'));
                // Before leaving, the click saved the session as autosave.bin in the generator
                // folder.
                using (var stream = File.OpenRead(Path.Combine(generator, "autosave.bin")))
                    Assert.Equal(new[] { "Complex" }, ((Dictionary<string, DataModel>)new BinaryFormatter().Deserialize(stream))["Direct Product"].getDataList("Direct Product", "Pair"));
                // started again, the generator reads its autosave back
                Directory.SetCurrentDirectory(generator);
                List<string> names = null;
                var timer = new Timer { Interval = 100 };
                // The handler runs inside the message loop that the entry point starts. It
                // disposes the timer first so that it fires only once.
                timer.Tick += (s, e) =>
                {
                    timer.Dispose();
                    // The last open Form1 is taken to be the one the restarted program just
                    // created, not the form from Start.
                    Form1 restarted = Application.OpenForms.OfType<Form1>().Last();
                    names = Names(restarted).Cast<string>().ToList();
                    // The test relies on closing this form to end the restarted program's loop, so
                    // that the Invoke below returns.
                    restarted.Close();
                };
                timer.Start();
                // Runs the generator's Main on this thread. The call blocks until the timer closes
                // the form, and names is set by then.
                typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
                Assert.Contains("Pair", names);
            }
        }

        [Fact]
        public void HelpOpensThePageOfEachTemplate()
        {
            using (var layout = new Layout(true))
            {
                string opened = Path.Combine(layout.Root, "opened.txt");
                string bin = Path.Combine(layout.Root, "bin");
                Directory.CreateDirectory(bin);
                // A fake xdg-open script appends its first argument to opened.txt, so the help
                // pages are recorded and no browser is launched.
                File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
                Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
                string path = Environment.GetEnvironmentVariable("PATH");
                // Putting the script folder first in PATH makes it shadow any real xdg-open. The
                // finally block restores the old PATH even if an assertion fails.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                try
                {
                    Start(out Form1 form, out Controller controller);
                    SetName(form, "Pair");
                    var pages = new List<string>();
                    foreach (var template in new[] { ("semiauto_sr", 0), ("fullauto_sr", 0), ("fullauto_sr", 1), ("fullauto_sr", 2) })
                    {
                        Template(form, template.Item1, template.Item2);
                        Click(form, "help_Click");
                        for (int i = 0; i < 50 && (!File.Exists(opened) || File.ReadAllLines(opened).Length == pages.Count); i++)
                            System.Threading.Thread.Sleep(100);
                        pages.Add(Path.GetFileName(File.ReadAllLines(opened).Last()));
                        // The recorded argument must be an existing file, so each help page is
                        // present in the copied layout.
                        Assert.True(File.Exists(File.ReadAllLines(opened).Last()));
                    }
                    Assert.Equal(new[] { "help.html", "help_dp.html", "help_field.html", "help_fieldext.html" }, pages);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("PATH", path);
                }
            }
        }
    }
}
