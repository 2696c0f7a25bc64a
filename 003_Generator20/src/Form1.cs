/*
 * Main window of the generator. The user picks a class name and a template from two checked lists,
 * and the matching editor panel is placed in panel2. When code is generated, the panel's data is
 * fetched back through the IView events and passed to the matching generator, which writes
 * ClassName.cs into the working directory. tryToCompile compile-checks that file with CodeDOM
 * against the companion executable, copies it into the companion project, registers it in the
 * .csproj, appends "#ClassName#" to the matching config_*.txt lists and rebuilds the companion
 * solution; deleteSR undoes those steps. classname, the current panel x and the collections handed
 * to it are shared by every handler, and setController must run before the handlers that use
 * controller.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using WindowsFormsApplication1;
using WindowsFormsApplication1.Semilibs;

namespace Generator_2._0
{
    public partial class Form1 : Form, IView, IModelObserver
    {
        /// <summary>
        /// The template panel currently shown in panel2. Each template switch, reset or rename
        /// replaces it, and the casts to ArbitrarySRPanel, LMonoidPanel and the other panel types
        /// only succeed while its runtime type matches the template that getGuiPanel() reports.
        /// </summary>
        private Panel x;
        /// <summary>
        /// Receives the panels that are used as IView1 (Direct Product, both field templates,
        /// Lattice-based), and for some of them also their model.
        /// </summary>
        public Controller1 cn1;
        /// <summary>
        /// Receives only ArbitrarySRPanel instances, which are used as IView2.
        /// </summary>
        public Controller2 cn2;
        /// <summary>
        /// Stays null until setController runs. updateListfromAutosave, the class-name checks,
        /// resetOrOverride and the template-switch handlers all dereference it, and several of them
        /// cast it to Controller.
        /// </summary>
        private IController controller;


        /// <summary>
        /// These events are raised to fetch stored data for a (model name, class name) pair. Most
        /// call sites raise them inside try/catch blocks that discard any exception, so the
        /// previous collection stays in place; the getBool calls are not wrapped.
        /// </summary>
        public event ViewHandler0<IView> getDataList;
        public event ViewHandlerDict<IView> getDataDict;
        public event ViewHandlerDictList<IView> getDataDictList;
        public event ViewHandlerBool<IView> getBool;

        /// <summary>
        /// These collections are passed by reference into panel constructors. Resets and template
        /// switches replace them with new instances, so a replaced panel no longer shares them with
        /// the form.
        /// </summary>
        private List<String> attributes = new List<string>();
        private Dictionary<String, String> methods = new Dictionary<string, string>();
        /// <summary>
        /// The active class name. An empty value makes code_generation refuse to run. It is cleared
        /// when a template switch finds that the name already belongs to another model type.
        /// </summary>
        private string classname = "";
        private Dictionary<String, String> freemethods = new Dictionary<string, string>();
        private Dictionary<String, String> optional = new Dictionary<string, string>();
        private Dictionary<String, List<String>> optionalinfo = new Dictionary<string, List<string>>();



        public Form1(Controller1 cn1, Controller2 cn2)
        {
            classname = "";

            // Must run first, because the panel built below receives sourceBox and textBox1 and is
            // placed in panel2, and none of these controls exist before this call.
            InitializeComponent();

            this.cn1 = cn1;
            this.cn2 = cn2;

            // Starts with an empty Arbitrary Semiring panel. The flags true, false, false, false
            // are the same defaults resetPanel uses for a fresh panel of this kind.
            x = new ArbitrarySRPanel(attributes, freemethods, optional, optionalinfo, classname, sourceBox, true, false, false, false, textBox1);
            x.Location = new Point(0, 0);
            x.Parent = panel2;
            x.Size = x.Parent.Size;
            x.Visible = true;
            // Only cn2 is wired here. No model is attached until a template switch calls
            // cn2.setModel.
            cn2.setView((IView2)x);
            panel2.Controls.Add(x);

            // Index 1 of semiauto_sr is "Arbitrary Semiring" in the designer list, so the check
            // list agrees with the panel built above.
            semiauto_sr.SetItemChecked(1, true);
            semiauto_sr.SelectedIndex = 1;

            // Fills comboBox1, the delete list. Each config line has the form "#Name#", and
            // Substring(1, Length - 2) strips both hashes: "#MySR#" gives "MySR".
            deleteListViewUpdate("config_ASR.txt");
            deleteListViewUpdate("config_DP.txt");
            deleteListViewUpdate("config_field.txt");
            deleteListViewUpdate("config_euclid.txt");
            // File.ReadAllLines throws FileNotFoundException if config_modules.txt is absent, and
            // nothing here catches it, so the exception leaves the constructor.
            string[] lines = File.ReadAllLines("config_modules.txt");
            foreach (string line in lines)
            {
                // The built-in module entries and blank lines are skipped, and so are names
                // already listed. As a result, built-in types never appear in the delete list.
                if (line == "#int#" || line == "#double#" || line == "#uint#" || line == "#Vector-double#" ||
                    line == "#Vector-int#" || line.Length == 0 || comboBox1.Items.Contains(line.Substring(1, line.Length - 2)))
                    continue;
                comboBox1.Items.Add(line.Substring(1, line.Length - 2));
            }
        }

        /// <summary>
        /// Adds each distinct name from one config list to comboBox1, skipping blank lines and
        /// "Complex". A non-empty line shorter than two characters makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void deleteListViewUpdate(String filename)
        {
            string[] lines = File.ReadAllLines(filename);
            foreach (string line in lines)
            {
                if (line.Length == 0 || comboBox1.Items.Contains(line.Substring(1, line.Length - 2)) ||
                    "Complex" == line.Substring(1, line.Length - 2))
                    continue;
                comboBox1.Items.Add(line.Substring(1, line.Length - 2));
            }
        }

        /// <summary>
        /// Reads the names list kept by the model registered under the given key. A null list adds
        /// nothing, and names that are already in classname_box are added again.
        /// </summary>
        private void updateListfromAutosave(String model)
        {
            List<String> names = ((Controller)controller).getModel(model).names;
            if (names != null)
                for (int i = 0; i < names.Count; i++)
                    classname_box.Items.Add(names[i]);
        }

        /// <summary>
        /// Stores the controller and then fills classname_box from four models. Field-Extension is
        /// not among them, so names of that type are not listed here.
        /// </summary>
        public void setController(IController cont)
        {
            this.controller = cont;
            updateListfromAutosave("Arbitrary Semiring");
            updateListfromAutosave("Field-OfFraction");
            updateListfromAutosave("Direct Product");
            updateListfromAutosave("Lattice-based");
        }

        #region code_generation

        /// <summary>
        /// Generates source for the active class name and template, then hands off to tryToCompile.
        /// Every template branch fetches its data first and then checks a different completeness
        /// condition before generating.
        /// </summary>
        private void code_generation_Click_1(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(classname))
            {
                MessageBox.Show("Please enter a name for the Semiring or select the corresponding template-panel",
                    "Error", MessageBoxButtons.OK);
                return;
            }

            // The result starts as Yes, so a name found in no config list goes straight to
            // generation. A name already listed must be confirmed, and then its previous build is
            // removed through deleteSR; answering No ends the click without doing anything.
            MsgBoxResult result = MsgBoxResult.Yes;
            if (!classNotExists(classname))
            {
                result =
                    Interaction.MsgBox("Do you want to override the inputs for " + classname + ".cs ? ",
                        MsgBoxStyle.YesNo, "Override");
                if (result == MsgBoxResult.Yes)
                    deleteSR(classname);
            }

            if (result == MsgBoxResult.Yes)
            {
                // getGuiPanel returns an empty string when no template is checked, in which case
                // nothing happens and no message is shown.
                string guipanel = getGuiPanel();
                if (guipanel != "")
                {
                    sourceBox.Clear();
                    if (guipanel == "Direct Product")
                    {
                        try
                        {
                            // If the event throws, the attributes from an earlier fetch are kept,
                            // and the Count check below judges those instead.
                            attributes = getDataList(this, new ViewEventArgs("Direct Product", classname));
                        }
                        catch
                        {
                        }

                        if (attributes.Count > 0)
                        {
                            GeneratorDirectProduct p = new GeneratorDirectProduct(classname, "");
                            // The generator receives a copy of the list, so the list shared with
                            // the panel is not handed over itself.
                            var new_attributes = new List<string>(attributes);
                            p.generateDirectProduct(new_attributes);
                            p.GenerateCSharpCode();
                            tryToCompile();
                        }
                        else
                            MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info",
                                MessageBoxButtons.OK);
                    }


                    // Field-Extension fetches nothing from a model. It only needs the panel's
                    // sqrtValue, after the panel's own requirement check passes.
                    if (guipanel == "Field-Extension")
                    {
                        if (((FieldExtPanel)x).checkallRequirements())
                        {
                            GeneratorFieldSqrt ext = new GeneratorFieldSqrt(classname, "Semiring");
                            ext.generateSR(((FieldExtPanel)x).sqrtValue);
                            ext.GenerateCSharpCode();
                            tryToCompile();
                        }
                        else
                        {
                            MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info",
                                MessageBoxButtons.OK);
                        }
                    }
                    if (guipanel == "Field-OfFraction")
                    {
                        try
                        {
                            attributes = getDataList(this, new ViewEventArgs("Field-OfFraction", classname));
                            methods = getDataDict(this, new ViewEventArgs("Field-OfFraction", classname));
                        }
                        catch
                        {
                        }

                        if (attributes.Count > 0)
                        {
                            if (((WindowsFormsApplication1.FieldOfFractionPanel)x).checkallRequirements())
                            {
                                // The base type string "Semiring" is passed as a constant here,
                                // whereas the Arbitrary Semiring branch passes it only when the
                                // field option is set.
                                FieldOfFractionGenerator g = new FieldOfFractionGenerator(classname, "Semiring");
                                var new_attributes = new List<string>(attributes);
                                g.generateField(new_attributes, methods);
                                g.GenerateCSharpCode();
                                tryToCompile();
                            }
                            else
                            {
                                MessageBox.Show("Define all necessary methods!", "Error", MessageBoxButtons.OK);
                            }
                        }
                        else
                            MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info",
                                MessageBoxButtons.OK);
                    }

                    if (guipanel == "Arbitrary Semiring")
                    {
                        try
                        {
                            attributes = getDataList(this, new ViewEventArgs("Arbitrary Semiring", classname));
                            // The two string dictionaries come from the same event and are told
                            // apart by the third constructor argument, "methods" or "optional".
                            freemethods = getDataDict(this,
                                new ViewEventUpdateDataFree("Arbitrary Semiring", classname, "methods"));
                            optional = getDataDict(this,
                                new ViewEventUpdateDataFree("Arbitrary Semiring", classname, "optional"));
                            optionalinfo = getDataDictList(this, new ViewEventArgs("Arbitrary Semiring", classname));
                        }
                        catch
                        {
                        }

                        if (attributes.Count > 0)
                        {
                            if (((ArbitrarySRPanel)x).checkallRequirements())
                            {
                                // The generator receives "Semiring" only when the panel's
                                // getField() returns true; otherwise it receives an empty string.
                                string field = "";
                                if (((ArbitrarySRPanel)x).getField())
                                {
                                    field = "Semiring";
                                }
                                Generator t = new Generator(classname, field);
                                var new_attributes = new List<string>(attributes);

                                t.generateSR(new_attributes, freemethods, optional, optionalinfo);
                                t.GenerateCSharpCode();
                                tryToCompile();
                            }
                            else
                            {
                                MessageBox.Show("You need to define: +,*,==,Zero & One!", "Error", MessageBoxButtons.OK);
                            }
                        }
                        else
                            MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info",
                                MessageBoxButtons.OK);
                    }

                    if (guipanel == "Lattice-based")
                    {
                        try
                        {
                            attributes = getDataList(this, new ViewEventArgs("Lattice-based", classname));
                            methods = getDataDict(this, new ViewEventArgs("Lattice-based", classname));
                        }
                        catch
                        {
                        }

                        if (attributes.Count > 0)
                        {
                            if (((LMonoidPanel)x).checkallRequirements())
                            {
                                // Like Direct Product, this generator is given an empty second
                                // argument.
                                GeneratorLMonoid t = new GeneratorLMonoid(classname, "");
                                var new_attributes = new List<string>(attributes);
                                t.generateLMono(new_attributes, methods);
                                t.GenerateCSharpCode();
                                tryToCompile();
                            }
                            else
                            {
                                MessageBox.Show("You need to define: +,*,==,>,Zero & One!", "Error", MessageBoxButtons.OK);
                            }
                        }
                        else
                            MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info",
                                MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Reports "Polynom" as always taken. Any other name is judged by
        /// controller.checkOtherClassname for the given model type. The template-switch handlers
        /// clear classname when this returns false.
        /// </summary>
        private bool classnameNotExists(string classname, string type)
        {
            bool b = true;
            if (classname == "Polynom")
                return false;
            b = controller.checkOtherClassname(classname, type);
            return b;
        }

        /// <summary>
        /// Returns false as soon as one config list contains the name, checking the files in the
        /// order main, modules, ASR, DP, field. For example, "MySR" found only in config_DP.txt
        /// passes the first three checks and returns false at the fourth. config_euclid.txt is not
        /// consulted.
        /// </summary>
        private bool classNotExists(string classname)
        {
            bool b = true;
            if (classname == "Polynom")
                return false;
            b = checkSrFiles(classname, "config_main.txt");
            if (!b)
                return b;
            b = checkSrFiles(classname, "config_modules.txt");
            if (!b)
                return b;
            b = checkSrFiles(classname, "config_ASR.txt");
            if (!b)
                return b;
            b = checkSrFiles(classname, "config_DP.txt");
            if (!b)
                return b;
            b = checkSrFiles(classname, "config_field.txt");
            return b;
        }

        /// <summary>
        /// Returns false when any non-empty line, with its first and last characters stripped,
        /// equals sr. A missing file shows a message and counts as containing no match, so the
        /// method returns true.
        /// </summary>
        public bool checkSrFiles(String sr, String filename)
        {
            try
            {
                string[] nameslistASR = File.ReadAllLines(filename);
                foreach (string name in nameslistASR)
                {
                    if (name.Length != 0 && name.Substring(1, name.Length - 2) == sr)
                        return false;
                }
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("Config file not found.", "Info", MessageBoxButtons.OK);
            }
            return true;
        }

        /* Try to Compile generated source code and show
           errors.
           Called from Buttonclick
        */

        private void tryToCompile()
        {
            string localPath = Directory.GetCurrentDirectory();
            // Goes three levels up from the working directory and then into the companion project
            // folder. For example, X:\w\Gen\bin\Debug gives
            // X:\w\WindowsFormsApplication1\WindowsFormsApplication1\. The trailing backslash
            // matters because file names are appended directly to this path later.
            string targetPath = Directory.GetParent(Directory.GetParent(Directory.GetParent(Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\WindowsFormsApplication1\\WindowsFormsApplication1\\";
            string sourcePath = localPath;

            try
            {
                sourceBox.Clear();
                // The generator wrote ClassName.cs into the working directory. If reading it
                // fails, sourceBox stays empty, the exception text goes to richTextBox1, and the
                // length check below skips everything else.
                sourceBox.AppendText(File.ReadAllText(Directory.GetCurrentDirectory() + "\\" + classname + ".cs"));
            }
            catch (Exception ex)
            {
                sourceBox.Clear();
                richTextBox1.AppendText("Exception caught. " + ex.ToString());
            }

            if (sourceBox.Text.Length > 0)
            {
                // Nothing is compiled unless a template is checked in one of the two lists.
                if (semiauto_sr.CheckedItems.Count > 0 || this.fullauto_sr.CheckedItems.Count > 0)
                {
                    CSharpCodeProvider provider = new CSharpCodeProvider();

                    CompilerParameters options = new CompilerParameters();
                    options.ReferencedAssemblies.Add("System.dll");
                    options.ReferencedAssemblies.Add("System.Linq.dll");
                    options.ReferencedAssemblies.Add("System.Windows.Forms.dll");
                    options.ReferencedAssemblies.Add("Microsoft.VisualBasic.dll");
                    options.ReferencedAssemblies.Add("System.Drawing.dll");
                    // The companion executable in bin\debug is referenced so that generated code
                    // can use the types it defines. A missing executable surfaces as a compiler
                    // error in the results.
                    options.ReferencedAssemblies.Add(targetPath + "bin\\debug\\WindowsFormsApplication1.exe");

                    options.GenerateExecutable = false;
                    options.GenerateInMemory = false;

                    // The relative path resolves against the working directory, which is the same
                    // file that was just loaded into sourceBox.
                    CompilerResults results = provider.CompileAssemblyFromFile(options, classname + ".cs");

                    richTextBox1.Clear();

                    // On any compiler error the messages are shown in red and the method returns.
                    // The source stays in the working directory, and the project, the config lists
                    // and the build are left untouched.
                    if (results.Errors.Count > 0)
                    {
                        // richTextBox1 was cleared just above, so startIndex is 0 and the whole
                        // error text gets coloured red.
                        int startIndex = richTextBox1.Text.Length;
                        richTextBox1.AppendText("Errors building {0} into {1}" + classname + ".cs" + results.PathToAssembly);
                        foreach (CompilerError ce in results.Errors)
                        {
                            richTextBox1.AppendText("  {0}" + ce.ToString() + "\n");
                        }

                        richTextBox1.Select(startIndex, richTextBox1.Text.Length - startIndex);
                        richTextBox1.SelectionColor = Color.Red;
                        richTextBox1.Select();

                        options.ReferencedAssemblies.Remove(targetPath + "bin\\debug\\WindowsFormsApplication1.exe");
                        return;
                    }
                    else
                    {
                        richTextBox1.AppendText("Source {0} built into {1} successfully." + classname + ".cs" + results.PathToAssembly);

                        // Copies the source into the companion project folder, overwriting any
                        // earlier copy of the same class.
                        string fileName = classname + ".cs";
                        string sourceFile = Path.Combine(sourcePath, fileName);
                        string destFile = Path.Combine(targetPath, fileName);

                        // To copy a file to another location and 
                        // overwrite the destination file if it already exists.
                        System.IO.File.Copy(sourceFile, destFile, true);

                        var csprojfilepath = File.ReadAllText(targetPath + "WindowsFormsApplication1.csproj");
                        // This is a plain text search. IncludeFilesInProject writes the entry as
                        // <Compile Include="Name.cs"></Compile>, which contains this exact opening
                        // tag, so a class is registered in the .csproj only once across repeated
                        // generations.
                        int index = csprojfilepath.LastIndexOf("<Compile Include=\"" + classname + ".cs\">");

                        if (index < 0)
                        {
                            IncludeFilesInProject(targetPath, classname + ".cs");
                        }
                        // These flags decide which config lists receive the name. arbitraryActive
                        // defaults to true, so a Lattice-based structure, which keeps the
                        // defaults, is listed as arbitrary only.
                        bool arbitraryActive = true;
                        bool modulActive = false;
                        bool fieldActive = false;
                        bool DPActive = false;
                        bool euclidActive = false;

                        if (semiauto_sr.CheckedItems.Count > 0)
                        {
                            if (semiauto_sr.CheckedItems[0].ToString() == "Arbitrary Semiring")
                            {
                                arbitraryActive = ((ArbitrarySRPanel)x).getSR();
                                modulActive = ((ArbitrarySRPanel)x).getModul();
                                fieldActive = ((ArbitrarySRPanel)x).getField();
                                euclidActive = ((ArbitrarySRPanel)x).getEuclid();
                            }
                        }
                        else
                        {
                            // The else branch is reached only when fullauto_sr has a check,
                            // because the outer condition required one of the two lists to have a
                            // checked item.
                            if (fullauto_sr.CheckedItems[0].ToString() == "Field-Extension")
                            {
                                fieldActive = true;
                            }
                            if (fullauto_sr.CheckedItems[0].ToString() == "Field-OfFraction")
                            {
                                fieldActive = true;
                            }
                            if (fullauto_sr.CheckedItems[0].ToString() == "Direct Product")
                            {
                                DPActive = true;
                            }
                        }

                        // Each list gets "\n#Name#" appended only when the name is absent and its
                        // flag is set. Unlike the other lists, config_modules.txt is not copied
                        // into the companion's bin\debug.
                        string lines = File.ReadAllText("config_modules.txt");
                        index = lines.LastIndexOf("#" + classname + "#");
                        if (index < 0)
                        {
                            if (modulActive)
                            {
                                lines = lines + "\n" + "#" + classname + "#";
                                File.WriteAllText("config_modules.txt", lines);
                            }
                        }

                        lines = File.ReadAllText("config_field.txt");
                        index = lines.LastIndexOf("#" + classname + "#");
                        if (index < 0)
                        {
                            if (fieldActive)
                            {
                                lines = lines + "\n" + "#" + classname + "#";
                                File.WriteAllText("config_field.txt", lines);

                                sourceFile = Path.Combine(sourcePath, "config_field.txt");
                                destFile = Path.Combine(targetPath + "bin\\debug\\", "config_field.txt");
                                System.IO.File.Copy(sourceFile, destFile, true);
                            }
                        }

                        lines = File.ReadAllText("config_DP.txt");
                        index = lines.LastIndexOf("#" + classname + "#");
                        if (index < 0)
                        {
                            if (DPActive)
                            {
                                lines = lines + "\n" + "#" + classname + "#";
                                File.WriteAllText("config_DP.txt", lines);

                                sourceFile = Path.Combine(sourcePath, "config_DP.txt");
                                destFile = Path.Combine(targetPath + "bin\\debug\\", "config_DP.txt");
                                System.IO.File.Copy(sourceFile, destFile, true);
                            }
                        }
                        lines = File.ReadAllText("config_euclid.txt");
                        index = lines.LastIndexOf("#" + classname + "#");
                        if (index < 0)
                        {
                            if (euclidActive)
                            {
                                lines = lines + "\n" + "#" + classname + "#";
                                File.WriteAllText("config_euclid.txt", lines);

                                sourceFile = Path.Combine(sourcePath, "config_euclid.txt");
                                destFile = Path.Combine(targetPath + "bin\\debug\\", "config_euclid.txt");
                                System.IO.File.Copy(sourceFile, destFile, true);
                            }
                        }

                        // The presence check and the new content both come from the companion's
                        // bin\debug copy of config_ASR.txt. That content is written over the local
                        // file and then copied back, so both copies end up identical.
                        lines = File.ReadAllText(targetPath + "bin\\debug\\config_ASR.txt");
                        index = lines.LastIndexOf("#" + classname + "#");
                        if (index < 0)
                        {
                            // Field templates are also listed as arbitrary semirings, and Direct
                            // Product never is. For example, Field-OfFraction sets fieldActive and
                            // lands in both config_field.txt and config_ASR.txt, while Direct
                            // Product leaves arbitraryActive true but DPActive keeps it out of
                            // config_ASR.txt.
                            if (arbitraryActive || fieldActive)
                            {
                                if (!DPActive)
                                {
                                    lines = lines + "\n" + "#" + classname + "#";
                                    File.WriteAllText("config_ASR.txt", lines);

                                    sourceFile = Path.Combine(sourcePath, "config_ASR.txt");
                                    destFile = Path.Combine(targetPath + "bin\\debug\\", "config_ASR.txt");
                                    System.IO.File.Copy(sourceFile, destFile, true);
                                }
                            }
                        }

                        // The working-directory copy is no longer needed, because the project copy
                        // is what the rebuild uses.
                        File.Delete(localPath + "\\" + classname + ".cs");

                        options.ReferencedAssemblies.Remove(targetPath + "bin\\debug\\WindowsFormsApplication1.exe");
                        richTextBox1.AppendText(Directory.GetParent(Directory.GetParent(targetPath.ToString()).ToString()).ToString());
                        try
                        {
                            // targetPath ends in a backslash, so the first GetParent only drops
                            // that separator and the second reaches the solution folder.
                            // X:\w\WindowsFormsApplication1\WindowsFormsApplication1\ gives
                            // X:\w\WindowsFormsApplication1\WindowsFormsApplication1.sln. If the
                            // build or the combo-box refresh throws, a generic message is shown,
                            // and the files and config entries written above stay in place.
                            Compiler.Build(Directory.GetParent(Directory.GetParent(targetPath.ToString()).ToString()) + "\\WindowsFormsApplication1.sln");
                            if (!comboBox1.Items.Contains(classname))
                                comboBox1.Items.Add(classname);
                            updateComboboxes();
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Something is wrong with your Application-files.", "Error-Info", MessageBoxButtons.OK);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the model state under "autosave", starts the companion executable from its
        /// bin\Debug folder and exits this application.
        /// </summary>
        private void compile_build_click(object sender, EventArgs e)
        {
            controller.saveState("autosave");
            string targetPath = Directory.GetParent(Directory.GetParent(Directory.GetParent(Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\WindowsFormsApplication1\\WindowsFormsApplication1\\";
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = false;
            startInfo.UseShellExecute = false;

            startInfo.FileName = targetPath + "\\bin\\Debug\\WindowsFormsApplication1.exe";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Changes this process's working directory. If Process.Start then throws, the error is
            // only traced and the application keeps running with relative config paths now
            // resolving inside the companion's bin\Debug.
            Directory.SetCurrentDirectory(targetPath + "\\bin\\Debug\\");
            startInfo.WorkingDirectory = Environment.CurrentDirectory;

            try
            {
                Process.Start(startInfo);
                Application.Exit();
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }
        }

        private void IncludeFilesInProject(string targetPath, string tagContent)
        {
            string path = targetPath + "WindowsFormsApplication1.csproj";

            XmlDocument doc1 = new XmlDocument();
            doc1.XmlResolver = null;
            doc1.Load(path);

            // The project is read with DTD processing prohibited.
            XmlTextReader xtr = new XmlTextReader(path);
            xtr.DtdProcessing = DtdProcessing.Prohibit;
            XmlDocument projectFile = new XmlDocument();
            projectFile.Load(xtr);
            xtr.Close();

            //------ Creating new documentfragment for the tags
            XmlNode root;

            XmlDocumentFragment newFragment = projectFile.CreateDocumentFragment();
            // The fragment text declares no namespace, so inside the MSBuild-namespaced root the
            // new elements are saved with xmlns="". Removing that attribute from the text
            // afterwards puts them back in the project's default namespace.
            newFragment.InnerXml = "<ItemGroup><Compile Include=\"" +
                                   tagContent + "\"></Compile></ItemGroup>";

            //save my document
            root = projectFile.DocumentElement;
            // The new ItemGroup always becomes the last child of the project root and holds
            // exactly one Compile item.
            root.InsertAfter(newFragment, root.LastChild);
            projectFile.Save(path);

            string myText = System.IO.File.ReadAllText(path);
            string newText = myText.Replace(" xmlns=\"\"", "");
            System.IO.File.WriteAllText(path, newText);
        }

        /// <summary>
        /// Removes the item group that IncludeFilesInProject added for a source file, saves the
        /// project and strips any xmlns="" the save introduced.
        /// </summary>
        private void RemoveFilesInProject(string targetPath, string tagContent)
        {
            string path = targetPath + "WindowsFormsApplication1.csproj";

            XmlDocument doc1 = new XmlDocument();
            doc1.XmlResolver = null;
            doc1.Load(path);

            XmlTextReader xtr = new XmlTextReader(path);
            xtr.DtdProcessing = DtdProcessing.Prohibit;
            XmlDocument projectFile = new XmlDocument();
            projectFile.Load(xtr);
            xtr.Close();

            //------ Creating new documentfragment for the tags
            XmlNode root = projectFile.DocumentElement;

            XmlDocumentFragment newFragment = projectFile.CreateDocumentFragment();
            // The comparison fragment is a single Compile element in the MSBuild namespace. Only a
            // root child whose whole inner XML equals it can match, so item groups holding other
            // items as well are left untouched.
            newFragment.InnerXml = "<Compile Include=\"" +
                                   tagContent + "\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"></Compile>";
            XmlNodeList AllProjectItems = root.ChildNodes;

            for (int i = 0; i < AllProjectItems.Count; i++)
            {
                if (newFragment.InnerXml == AllProjectItems[i].InnerXml)
                {
                    root.RemoveChild(AllProjectItems[i]);
                    projectFile.Save(path);

                }
            }


            projectFile.Save(path);
            string myText = System.IO.File.ReadAllText(path);
            string newText = myText.Replace(" xmlns=\"\"", "");
            System.IO.File.WriteAllText(path, newText);


        }

        /// <summary>
        /// Shared ItemCheck handler for both template lists. It keeps at most one item checked per
        /// list and shows or hides the current panel.
        /// </summary>
        private void semiauto_sr_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            CheckedListBox other = semiauto_sr;
            // other ends up as whichever list did not raise the event.
            if ((CheckedListBox)sender == other)
                other = fullauto_sr;

            // ItemCheck fires before the new state is applied, so CheckedIndices[0] is still the
            // previously checked item. The handler is detached while that item is unchecked so the
            // nested SetItemChecked does not re-enter this method.
            if (e.NewValue == CheckState.Checked && ((CheckedListBox)sender).CheckedItems.Count > 0)
            {
                ((CheckedListBox)sender).ItemCheck -= new ItemCheckEventHandler(semiauto_sr_ItemCheck);
                ((CheckedListBox)sender).SetItemChecked(((CheckedListBox)sender).CheckedIndices[0], false);
                ((CheckedListBox)sender).ItemCheck += new ItemCheckEventHandler(semiauto_sr_ItemCheck);
            }

            // The panel is hidden only when an item is unchecked and the other list has nothing
            // checked either.
            if (e.NewValue == CheckState.Unchecked && other.CheckedItems.Count == 0)
            {
                x.Visible = false;
            }

            if (e.NewValue == CheckState.Checked)
            {
                x.Visible = true;
            }
        }

        /// <summary>
        /// Rebuilds the panel for the checked template with empty collections, discarding unsaved
        /// panel input. It requires both a checked template and a non-empty classname_box. The new
        /// panel is built with classname, not the box text.
        /// </summary>
        private void reset_Click(object sender, EventArgs e)
        {
            sourceBox.Clear();
            if (semiauto_sr.CheckedItems.Count > 0 || fullauto_sr.CheckedItems.Count > 0)
            {
                if (!string.IsNullOrEmpty(classname_box.Text))
                {
                    panel2.Controls.Clear();
                    // check kind of function
                    if (semiauto_sr.CheckedItems.Count > 0)
                    {
                        if (semiauto_sr.CheckedItems[0].ToString() == "Arbitrary Semiring")
                        {
                            attributes = new List<string>();
                            freemethods = new Dictionary<string, string>();
                            optional = new Dictionary<string, string>();
                            optionalinfo = new Dictionary<string, List<string>>();
                            x = new ArbitrarySRPanel(attributes, freemethods, optional, optionalinfo, classname, sourceBox, true, false, false, false, textBox1);
                            x.Location = new Point(0, 0);
                            cn2.setView((IView2)x);
                        }
                        if (semiauto_sr.CheckedItems[0].ToString() == "Lattice-based")
                        {
                            attributes = new List<string>();
                            methods = new Dictionary<string, string>();
                            x = new LMonoidPanel(attributes, methods, classname, sourceBox, textBox1);
                            cn1.setView((IView1)x);
                            // Only Lattice-based gets a model attached here; the other templates
                            // are rebuilt with a view only.
                            cn1.setModel(((Controller)controller).getModel("Lattice-based"));
                        }
                    }
                    else
                    {
                        if (fullauto_sr.CheckedItems[0].ToString() == "Direct Product")
                        {
                            attributes = new List<string>();
                            x = new DirectProductPanel(attributes, classname);
                            x.Location = new Point(0, 0);
                            cn1.setView((IView1)x);
                        }
                        if (fullauto_sr.CheckedItems[0].ToString() == "Field-Extension")
                        {
                            x = new FieldExtPanel(sourceBox, classname, textBox1);
                            x.Location = new Point(0, 0);
                            cn1.setView((IView1)x);
                        }
                        if (fullauto_sr.CheckedItems[0].ToString() == "Field-OfFraction")
                        {
                            attributes = new List<string>();
                            methods = new Dictionary<string, string>();
                            x = new FieldOfFractionPanel(attributes, methods, sourceBox, classname, textBox1);
                            x.Location = new Point(0, 0);
                            cn1.setView((IView1)x);
                        }
                    }
                    // The shared layout steps run for every branch. A checked item that matches
                    // none of the names above leaves the old x to be re-added.
                    x.Parent = panel2;
                    x.Size = x.Parent.Size;
                    x.TabIndex = 0;
                    x.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
                    panel2.Controls.Clear();
                    panel2.Controls.Add(x);

                    panel2.ResumeLayout(false);
                    panel2.PerformLayout();
                    panel2.Visible = true;
                    return;
                }
            }
            // Reached when no template is checked or classname_box is empty.
            MessageBox.Show("For code generation choose some predifined structure please \nor you just forget the classname?");
        }

        /// <summary>
        /// Opens a help page through the shell, with the path relative to the working directory.
        /// Index 0 of either list opens help_field.html. If both lists have a check, two pages
        /// open, and with nothing checked the general page opens.
        /// </summary>
        private void help_Click(object sender, EventArgs e)
        {
            if (semiauto_sr.CheckedItems.Count > 0)
            {
                if (semiauto_sr.CheckedIndices[0] == 0)
                {
                    System.Diagnostics.Process.Start("help\\help_field.html");
                }
                else
                {
                    System.Diagnostics.Process.Start("help\\help.html");
                }
            }
            if (fullauto_sr.CheckedItems.Count > 0)
            {
                if (fullauto_sr.CheckedIndices[0] == 0)
                {
                    System.Diagnostics.Process.Start("help\\help_field.html");
                }
                else
                {
                    System.Diagnostics.Process.Start("help\\help.html");
                }
            }
            if (fullauto_sr.CheckedItems.Count == 0 && semiauto_sr.CheckedItems.Count == 0)
            {
                System.Diagnostics.Process.Start("help\\help.html");
            }
        }


        #endregion
        #region methods

        /// <summary>
        /// Rebuilds panel2 for the selected fullauto template, but only while the current panel is
        /// visible.
        /// </summary>
        private void fullauto_sr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (x.Visible && fullauto_sr.SelectedItems.Count > 0)
            {
                panel2.Controls.Clear();
                if (fullauto_sr.SelectedItem.ToString() == "Direct Product")
                {
                    // A name that classnameNotExists reports as taken for this template type is
                    // dropped, so the new panel starts without an active name.
                    if (!classnameNotExists(classname, "Direct Product"))
                    {
                        classname = "";
                        current.Text = "";
                    }
                    try
                    {
                        attributes = getDataList(this, new ViewEventArgs("Direct Product", classname));
                    }
                    catch
                    {
                    }

                    x = new DirectProductPanel(attributes, classname);

                    cn1.setView((IView1)x);
                    cn1.setModel(((Controller)controller).getModel("Direct Product"));
                }

                // Field-Extension has no model, so its panel gets only a view binding.
                if (fullauto_sr.SelectedItem.ToString() == "Field-Extension")
                {
                    if (!classnameNotExists(classname, "Field-Extension"))
                    {
                        classname = "";
                        current.Text = "";
                    }
                    x = new FieldExtPanel(sourceBox, classname, textBox1);
                    cn1.setView((IView1)x);
                }

                if (fullauto_sr.SelectedItem.ToString() == "Field-OfFraction")
                {
                    if (!classnameNotExists(classname, "Field-OfFraction"))
                    {
                        classname = "";
                        current.Text = "";
                    }
                    try
                    {
                        attributes = getDataList(this, new ViewEventArgs("Field-OfFraction", classname));
                        methods = getDataDict(this, new ViewEventArgs("Field-OfFraction", classname));
                    }
                    catch
                    {
                    }

                    x = new FieldOfFractionPanel(attributes, methods, sourceBox, classname, textBox1);
                    cn1.setView((IView1)x);
                    cn1.setModel(((Controller)controller).getModel("Field-OfFraction"));
                }
                x.Parent = panel2;
                x.Size = x.Parent.Size;
                x.TabIndex = 0;
                x.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
                panel2.Controls.Add(x);

                panel2.ResumeLayout(false);
                panel2.PerformLayout();
            }
            // Unchecks the semiauto template so that only one template is active across both
            // lists. SetItemCheckState throws ArgumentOutOfRangeException when no semiauto item is
            // selected, and that exception is ignored.
            if (semiauto_sr.CheckedItems.Count != 0 && fullauto_sr.SelectedItem != null)
            {
                try
                {
                    semiauto_sr.SetItemCheckState((semiauto_sr.SelectedIndex), CheckState.Unchecked);
                    semiauto_sr.SelectedItem = null;
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Counterpart to fullauto_sr_SelectedIndexChanged for the semiauto list. It clears
        /// sourceBox and builds the selected panel from stored data.
        /// </summary>
        private void semiauto_sr_SelectedIndexChanged(object sender, EventArgs e)
        {
            sourceBox.Clear();
            if (x.Visible && semiauto_sr.SelectedItems.Count > 0)
            {
                panel2.Controls.Clear();
                if (semiauto_sr.SelectedItem.ToString() == "Arbitrary Semiring")
                {
                    if (!classnameNotExists(classname, "Arbitrary Semiring"))
                    {
                        classname = "";
                        current.Text = "";
                    }
                    try
                    {
                        // Stored data is looked up by classname_box.Text rather than classname, so
                        // it still loads even when the check above has just cleared classname.
                        attributes = getDataList(this,
                            new ViewEventArgs("Arbitrary Semiring", classname_box.Text));
                        freemethods = getDataDict(this,
                            new ViewEventUpdateDataFree("Arbitrary Semiring", classname_box.Text, "methods"));

                        optional = getDataDict(this,
                            new ViewEventUpdateDataFree("Arbitrary Semiring", classname_box.Text, "optional"));
                        optionalinfo = getDataDictList(this,
                            new ViewEventArgs("Arbitrary Semiring", classname_box.Text));
                    }
                    catch
                    {
                    }

                    // The four flags come from getBool, keyed by the name plus no suffix, "SR",
                    // "Field" or "Euclid", in the order the panel constructor takes them. These
                    // calls are not wrapped, so an exception here propagates out of the handler.
                    x = new ArbitrarySRPanel(attributes, freemethods, optional, optionalinfo, classname, sourceBox,
                        getBool(this, new ViewEventArgs("Arbitrary Semiring", classname_box.Text)),
                        getBool(this,
                            new ViewEventArgs("Arbitrary Semiring", classname_box.Text + "SR")),
                        getBool(this,
                            new ViewEventArgs("Arbitrary Semiring",
                                classname_box.Text + "Field")),
                        getBool(this,
                            new ViewEventArgs("Arbitrary Semiring",
                                classname_box.Text + "Euclid")), textBox1);

                    cn2.setView((IView2)x);
                    // The Arbitrary Semiring model is cast to DataModelExd2 before cn2 accepts it.
                    cn2.setModel((DataModelExd2)((Controller)controller).getModel("Arbitrary Semiring"));
                }
                if (semiauto_sr.SelectedItem.ToString() == "Lattice-based")
                {
                    if (!classnameNotExists(classname, "Lattice-based"))
                    {
                        classname = "";
                        current.Text = "";
                    }
                    try
                    {
                        attributes = getDataList(this, new ViewEventArgs("Lattice-based", classname_box.Text));
                        methods = getDataDict(this, new ViewEventArgs("Lattice-based", classname_box.Text));
                    }
                    catch
                    {
                    }

                    x = new LMonoidPanel(attributes, methods, classname, sourceBox, textBox1);
                    cn1.setView((IView1)x);
                    cn1.setModel(((Controller)controller).getModel("Lattice-based"));
                }

                //Initialize everything needed
                x.Parent = panel2;
                x.Size = x.Parent.Size;
                x.TabIndex = 0;
                x.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
                panel2.Controls.Add(x);

                panel2.ResumeLayout(false);
                panel2.PerformLayout();
            }
            // Unchecks the fullauto template so that only one template stays active; a missing
            // selection makes SetItemCheckState throw, and that exception is ignored.
            if (fullauto_sr.CheckedItems.Count != 0 && semiauto_sr.SelectedItem != null)
            {
                try
                {
                    fullauto_sr.SetItemCheckState((fullauto_sr.SelectedIndex), CheckState.Unchecked);
                    fullauto_sr.SelectedItem = null;
                }
                catch
                {
                }
            }
        }

        private void deletesr_Click(object sender, EventArgs e)
        {
            // With no item selected, nothing is done. The item is removed from the list even when
            // deleteSR finds no project entry and does nothing.
            if (comboBox1.SelectedItem == null)
                return;
            deleteSR(comboBox1.SelectedItem.ToString());
            comboBox1.Items.Remove(comboBox1.SelectedItem);
        }


        /// <summary>
        /// Undoes tryToCompile for one name. It removes the project entry, rebuilds, copies the
        /// rebuilt executable here, strips the name from the config lists and deletes the source
        /// files. Nothing happens unless the .csproj text contains the Compile entry past index 0.
        /// </summary>
        private void deleteSR(String name)
        {
            string localPath = Directory.GetCurrentDirectory();
            string targetPath = Directory.GetParent(Directory.GetParent(Directory.GetParent(Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\WindowsFormsApplication1\\WindowsFormsApplication1\\";
            var csprojfilepath = File.ReadAllText(targetPath + "WindowsFormsApplication1.csproj");
            int index = csprojfilepath.LastIndexOf("<Compile Include=\"" + name + ".cs\">");
            if (index > 0)
            {
                RemoveFilesInProject(targetPath, name + ".cs");
                try
                {
                    Compiler.Build(Directory.GetParent(Directory.GetParent(targetPath.ToString()).ToString()) + "\\WindowsFormsApplication1.sln");
                    string sourceFile = Path.Combine(targetPath + "bin\\debug\\", "WindowsFormsApplication1.exe");
                    string destFile = Path.Combine(localPath, "WindowsFormsApplication1.exe");
                    // The rebuilt companion executable overwrites the copy in this working
                    // directory.
                    System.IO.File.Copy(sourceFile, destFile, true);

                    string lines = File.ReadAllText("config_ASR.txt");
                    // The search includes the leading newline, and Remove takes one extra
                    // character for it. In "#A#\n#MySR#" the index is 3 and the length is 6, so 7
                    // characters go and "#A#" remains. An entry on the file's first line has no
                    // preceding newline and is not found.
                    index = lines.LastIndexOf("\n#" + name + "#");
                    int length = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        lines = lines.Remove(index, length + 1);
                        File.WriteAllText("config_ASR.txt", lines);

                        sourceFile = Path.Combine(localPath, "config_ASR.txt");
                        destFile = Path.Combine(targetPath + "bin\\debug\\", "config_ASR.txt");
                        System.IO.File.Copy(sourceFile, destFile, true);
                    }
                    // config_modules.txt is edited only locally and not copied into the
                    // companion's bin\debug, matching how tryToCompile treats it.
                    // config_euclid.txt is edited after config_DP.txt.
                    lines = File.ReadAllText("config_modules.txt");
                    index = lines.LastIndexOf("\n#" + name + "#");
                    length = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        lines = lines.Remove(index, length + 1);
                        File.WriteAllText("config_modules.txt", lines);
                    }
                    lines = File.ReadAllText("config_field.txt");
                    index = lines.LastIndexOf("\n#" + name + "#");
                    length = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        lines = lines.Remove(index, length + 1);
                        File.WriteAllText("config_field.txt", lines);

                        sourceFile = Path.Combine(localPath, "config_field.txt");
                        destFile = Path.Combine(targetPath + "bin\\debug\\", "config_field.txt");
                        System.IO.File.Copy(sourceFile, destFile, true);
                    }
                    lines = File.ReadAllText("config_DP.txt");
                    index = lines.LastIndexOf("\n#" + name + "#");
                    length = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        lines = lines.Remove(index, length + 1);
                        File.WriteAllText("config_DP.txt", lines);

                        sourceFile = Path.Combine(localPath, "config_DP.txt");
                        destFile = Path.Combine(targetPath + "bin\\debug\\", "config_DP.txt");
                        System.IO.File.Copy(sourceFile, destFile, true);
                    }
                    lines = File.ReadAllText("config_euclid.txt");
                    index = lines.LastIndexOf("\n#" + name + "#");
                    length = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        lines = lines.Remove(index, length + 1);
                        File.WriteAllText("config_euclid.txt", lines);

                        sourceFile = Path.Combine(localPath, "config_euclid.txt");
                        destFile = Path.Combine(targetPath + "bin\\debug\\", "config_euclid.txt");
                        System.IO.File.Copy(sourceFile, destFile, true);
                    }

                    updateComboboxes();

                    // Source files are deleted only when the project copy exists. A missing
                    // working-directory copy raises FileNotFoundException, which is ignored.
                    if (File.Exists(targetPath + name + ".cs"))
                    {
                        try
                        {
                            File.Delete(targetPath + name + ".cs");
                            File.Delete(localPath + "\\" + name + ".cs");
                        }
                        catch (System.IO.FileNotFoundException)
                        {

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the rebuild or the file steps puts the Compile entry back
                    // into the project before the error is shown. Config edits already written
                    // stay as they are.
                    IncludeFilesInProject(targetPath, name + ".cs");
                    MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Tells the current panel to reload its attribute lists, for example after a structure has
        /// been added or deleted. The cast for each branch depends on x matching getGuiPanel(), and
        /// Field-Extension has no refresh.
        /// </summary>
        public void updateComboboxes()
        {
            if (getGuiPanel() == "Arbitrary Semiring")
            {
                ((ArbitrarySRPanel)x).updateAttributes();
            }

            if (getGuiPanel() == "Field-OfFraction")
            {
                ((WindowsFormsApplication1.FieldOfFractionPanel)x).updateAttributes();
            }

            if (getGuiPanel() == "Lattice-based")
            {
                ((WindowsFormsApplication1.LMonoidPanel)x).updateAttributes();
            }

            if (getGuiPanel() == "Direct Product")
            {
                ((DirectProductPanel)x).updateAttributes();
            }
        }

        #endregion
        #region panels

        private void addUsercode_Click(object sender, EventArgs e)
        {
            // Needs non-empty text in an enabled sourceBox. The casts assume the Arbitrary
            // Semiring panel is shown, and with any other panel they throw InvalidCastException.
            if (!string.IsNullOrEmpty(sourceBox.Text) && sourceBox.Enabled)
            {
                // The panel's active combo box names the method being edited; when none is active,
                // the text is not written but the panel controls are still re-enabled.
                ComboBox mb = ((ArbitrarySRPanel)x).getActiveOne();
                if (mb != null)
                    ((ArbitrarySRPanel)x).writeMethod(sourceBox.Text, mb.Name, mb);
                ((ArbitrarySRPanel)x).activateAll();
            }
            else
            {
                if (string.IsNullOrEmpty(sourceBox.Text))
                    MessageBox.Show("No sourcecode defined!", "Info", MessageBoxButtons.OK);
                else
                    MessageBox.Show("First activate sourcebox!", "Info", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Discards the text in sourceBox and re-enables the controls of the panels that support
        /// it. For other templates only sourceBox is cleared.
        /// </summary>
        private void cancel_Click(object sender, EventArgs e)
        {
            sourceBox.Clear();
            String panel = getGuiPanel();
            switch (panel)
            {
                case "Arbitrary Semiring":
                    ((ArbitrarySRPanel)x).activateAll();
                    break;
                case "Lattice-based":
                    ((LMonoidPanel)x).activateAll();
                    break;
                case "Field-OfFraction":
                    ((WindowsFormsApplication1.FieldOfFractionPanel)x).activateAll();
                    break;
            }
        }

        /// <summary>
        /// Returns false for names reserved by existing types and for any name containing "Modulo-"
        /// or "-FiniteLattice". For example, "Modulo-7" is rejected while "Mod" passes.
        /// resetOrOverride silently ignores rejected names.
        /// </summary>
        public bool checkConstantClassname(string name)
        {
            if (name == "Matrix")
                return false;
            if (name == "Polynom")
                return false;
            if (name == "LinearCombination")
                return false;
            if (name == "Preorder")
                return false;
            if (name == "PreorderModel")
                return false;
            if (name == "FiniteLattice")
                return false;
            if (name == "DataController")
                return false;
            if (name == "DataManager")
                return false;
            if (name == "Permutation")
                return false;
            if (name == "Semiring")
                return false;
            if (name == "Modulo")
                return false;
            if (name == "Form2")
                return false;
            if (name.Contains("Modulo-"))
                return false;
            if (name.Contains("-FiniteLattice"))
                return false;
            return true;
        }

        // resets or overwrites the current settings of a specific panel based on the semiringname
        public void resetOrOverride()
        {
            // Expects a non-empty box, which setName_Click guarantees. Names starting in lowercase
            // are title-cased by the current culture, so "mySR" becomes "Mysr", since ToTitleCase
            // lowercases the rest of each word unless it is all capitals.
            if (!char.IsUpper(classname_box.Text[0]))
                classname_box.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(classname_box.Text);
            if (checkConstantClassname(classname_box.Text))
            {
                // A name counts as taken when controller.checkAllClassname returns false or a
                // config list contains it. Otherwise the else branch makes it active directly.
                if (!controller.checkAllClassname(classname_box.Text) || !classNotExists(classname_box.Text))
                {
                    // Names from the config lists have been built. After the user confirms, the
                    // build is removed through deleteSR, deletedata runs only if checkAllClassname
                    // now returns true, and the name becomes active either way.
                    if (!classNotExists(classname_box.Text))
                    {
                        //SR with specifiend name already exists
                        //Do you want to reset or overwrite it?
                        MsgBoxResult result = MsgBoxResult.Yes;
                        result =
                            Interaction.MsgBox("Do you want to override the inputs for " + classname_box.Text + ".cs ? ",
                                MsgBoxStyle.YesNo, "Override");
                        if (result == MsgBoxResult.Yes)
                        {
                            deleteSR(classname_box.Text);
                            if (controller.checkAllClassname(classname_box.Text))
                            {
                                controller.deletedata(classname_box.Text);
                                classname = classname_box.Text;
                                current.Text = classname;
                            }
                            else
                            {
                                classname = classname_box.Text;
                                current.Text = classname;
                            }
                        }
                        else
                        {
                            // Declining clears the box but keeps the previous classname and its
                            // panel.
                            classname_box.Text = "";
                            return;
                        }
                    }
                    else
                    {
                        // Here the name is known only to the controller. Confirming deletes its
                        // stored data and makes it the active name.
                        MsgBoxResult result = MsgBoxResult.Yes;
                        if (!controller.checkAllClassname(classname_box.Text))
                        {
                            result =
                                Interaction.MsgBox(
                                    "Do you want to override the inputs for " + classname_box.Text + "? ",
                                    MsgBoxStyle.YesNo, "Override");
                            if (result == MsgBoxResult.Yes)
                            {
                                controller.deletedata(classname_box.Text);
                                classname = classname_box.Text;
                                current.Text = classname;
                            }
                            else
                            {
                                classname_box.Text = "";
                                return;
                            }
                        }
                    }
                }
                else
                {
                    //reset registered Panels
                    classname = classname_box.Text;
                    current.Text = classname;
                }
                // Unless the user declined, the panel is rebuilt empty for the checked template.
                if (getGuiPanel() != "")
                {
                    resetPanel(getGuiPanel());
                }
            }
        }

        /// <summary>
        /// Replaces x with an empty panel of the given type, binds it to cn1 or cn2, and places it
        /// in panel2. An unknown type string leaves the old x in place but still re-parents and
        /// re-adds it.
        /// </summary>
        public void resetPanel(String panel)
        {
            // Every type starts with a new attributes list, and each case below also renews the
            // collections its panel uses.
            attributes = new List<string>();
            switch (panel)
            {
                case "Direct Product":
                    x = new DirectProductPanel(attributes, classname);
                    x.Location = new Point(0, 0);
                    cn1.setView((IView1)x);
                    break;

                case "Field-OfFraction":
                    methods = new Dictionary<string, string>();
                    x = new WindowsFormsApplication1.FieldOfFractionPanel(attributes, methods, sourceBox, classname, textBox1);
                    x.Location = new Point(0, 0);
                    cn1.setView((IView1)x);
                    break;

                case "Field-Extension":
                    x = new FieldExtPanel(sourceBox, classname, textBox1);
                    x.Location = new Point(0, 0);
                    cn1.setView((IView1)x);
                    break;

                case "Arbitrary Semiring":
                    freemethods = new Dictionary<string, string>();
                    optional = new Dictionary<string, string>();
                    optionalinfo = new Dictionary<string, List<string>>();
                    x = new ArbitrarySRPanel(attributes, freemethods, optional, optionalinfo, classname, sourceBox, true, false, false, false, textBox1);
                    x.Location = new Point(0, 0);
                    cn2.setView((IView2)x);
                    break;
                case "Lattice-based":
                    methods = new Dictionary<string, string>();
                    x = new LMonoidPanel(attributes, methods, classname, sourceBox, textBox1);
                    cn1.setView((IView1)x);
                    cn1.setModel(((Controller)controller).getModel("Lattice-based"));
                    break;
            }
            x.Parent = panel2;
            x.Size = x.Parent.Size;
            x.TabIndex = 0;
            x.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            panel2.Controls.Clear();
            panel2.Controls.Add(x);

            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel2.Visible = true;
        }
        #endregion
        #region getter

        /// <summary>
        /// Returns the template name for the current panel, preferring the semiauto list. It reads
        /// SelectedItem rather than the checked item: CheckOnClick makes a click both select and
        /// toggle, and the handlers set SelectedIndex alongside each programmatic check.
        /// </summary>
        public String getGuiPanel()
        {
            if (semiauto_sr.CheckedItems.Count > 0)
            {
                return semiauto_sr.SelectedItem.ToString();
            }
            if (fullauto_sr.CheckedItems.Count > 0)
            {
                return fullauto_sr.SelectedItem.ToString();
            }
            return "";
        }

        /// <summary>
        /// Guards resetOrOverride, which indexes the first character of classname_box.Text and
        /// would throw on an empty name.
        /// </summary>
        private void setName_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(classname_box.Text))
            {
                MessageBox.Show("Please enter a name for the Semiring or select the corresponding template-panel",
                    "Error", MessageBoxButtons.OK);
                return;
            }
            resetOrOverride();
        }

        private void classname_box_SelectedIndexChanged(object sender, EventArgs e)
        {
            classname = classname_box.SelectedText;
            // The active name is taken from the box text, overwriting the assignment above.
            classname = classname_box.Text;
            current.Text = classname;

            // Unchecks any checked template before the one belonging to the chosen name is checked
            // below.
            if (semiauto_sr.CheckedItems.Count != 0)
            {
                semiauto_sr.SetItemCheckState(semiauto_sr.SelectedIndex, CheckState.Unchecked);
                semiauto_sr.SelectedIndex = -1;
            }
            if (fullauto_sr.CheckedItems.Count != 0)
            {
                fullauto_sr.SetItemCheckState(fullauto_sr.SelectedIndex, CheckState.Unchecked);
                fullauto_sr.SelectedIndex = -1;
            }

            // The indices follow the designer lists: in fullauto_sr, 0 is Direct Product, 1 is
            // Field-OfFraction and 2 is Field-Extension; in semiauto_sr, 0 is Lattice-based and 1
            // is Arbitrary Semiring. Setting SelectedIndex raises the list's SelectedIndexChanged
            // handler, which builds the panel with the stored data.
            string mod = ((Controller)controller).getModelbyClassname(classname);
            if (mod == "Direct Product")
            {
                fullauto_sr.SetItemCheckState(0, CheckState.Checked);
                fullauto_sr.SelectedIndex = 0;
             }
            if (mod == "Field-Extension")
            {
                fullauto_sr.SetItemCheckState(2, CheckState.Checked);
                fullauto_sr.SelectedIndex = 2;
            }
            if (mod == "Field-OfFraction")
            {
                fullauto_sr.SetItemCheckState(1, CheckState.Checked);
                fullauto_sr.SelectedIndex = 1;
            }
            if (mod == "Arbitrary Semiring")
            {
                semiauto_sr.SetItemCheckState(1, CheckState.Checked);
                semiauto_sr.SelectedIndex = 1;
            }
            if (mod == "Lattice-based")
            {
                semiauto_sr.SetItemCheckState(0, CheckState.Checked);
                semiauto_sr.SelectedIndex = 0;
            }
        }
        #endregion
        #region settings



        //add semiring to listbox of selectable 
        //semirings
        public void viewListchanged(IModel model, ViewEventArgs e)
        {
            // Model notifications toggle entries: an unknown name is added and a known one is
            // removed. The same callback therefore serves both the creation and the deletion of a
            // structure.
            if (!classname_box.Items.Contains(e.name))
            {
                classname_box.Items.Add(e.name);
            }
            else
            {
                classname_box.Items.Remove(e.name);
            }
        }
        #endregion

    }
}
