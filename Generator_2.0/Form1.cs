/*
 * Hosts the window for defining semirings and turning them into compiled C# classes. The user
 * chooses a class name and then checks one template kind in one of two checked lists, and the form
 * swaps the matching input panel into panel2 through the field x. The generate button pulls that
 * panel's inputs from subscribers of the view events and hands them to a generator class, which
 * must leave <classname>.cs in the current directory. tryToCompile then compiles that file against
 * Analysis_Part.exe, copies it into the Analysis_Part project, adds it to the .csproj, records the
 * name in the config_*.txt registries and builds the solution. Deleting a semiring undoes these
 * steps in reverse. All registries are plain text with one name per line wrapped in '#', and most
 * are opened by relative name, so they resolve against the process's current directory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using System.CodeDom;
using System.Globalization;
using System.IO;
using System.Diagnostics.Eventing.Reader;
using System.Xml;

//#######################################################################################################
//
//                                      PROPOSED DESIGN
//
//#######################################################################################################


/// <summary>
/// Provides an environment to generate new semiring C#-source-code from user input from orthogonal semiring property
/// groups.
/// </summary>
namespace Generator_2._0
{
    /// <summary>
    /// Mother class of the SRGenrator that provides access to all GUI elements and runtime informations
    /// </summary>
    public class Form1 : Form, IView, IModelObserver
    {
        /// <summary>
        /// private structural elements; just to memorize some specified inputs
        /// in GUI
        /// </summary>
        private List<string> attributes = new List<string>();
        /// <summary>
        /// Attribute-to-code map for the Lattice-based and Field-OfFraction templates. It is filled
        /// through getDataDict and passed to their generators, and tryToCompile reads it for any
        /// panel other than Arbitrary Semiring.
        /// </summary>
        private Dictionary<string, string> methods = new Dictionary<string, string>();
        /// <summary>
        /// Name of the semiring being edited. An empty value blocks code generation. It is set by
        /// resetOrOverride and by picking from classname_box, and it is cleared when switching to a
        /// template whose model already holds the name.
        /// </summary>
        private string classname = "";
        /// <summary>
        /// Method bodies of an Arbitrary Semiring keyed by signature. tryToCompile looks for the
        /// key "Constructor(string)" here to decide whether to register the class in
        /// config_stringConstr.txt.
        /// </summary>
        private Dictionary<string, string> freemethods = new Dictionary<string, string>();
        /// <summary>
        /// Optional method entries of an Arbitrary Semiring. They are fetched with the selector
        /// "optional" in a ViewEventUpdateDataFree argument, as opposed to "methods" for
        /// freemethods.
        /// </summary>
        private Dictionary<string, string> optional = new Dictionary<string, string>();
        /// <summary>
        /// Per-key list data of an Arbitrary Semiring. It is fetched through getDataDictList and
        /// forwarded unchanged to Generator.generateSR.
        /// </summary>
        private Dictionary<string, List<string>> optionalinfo = new Dictionary<string, List<string>>();

        /// <summary>
        /// requirement because of the inheritance from the GUIelement-frame-obj (e.g. form)
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The x field represents our middle class GUIelement next to the new GUIelement to generate semirings
        /// and provides access to runtime-properties of the corresponding object.
        /// </summary>
        private Panel x;

        /// <summary>
        /// cn1 is first controller object instance
        /// </summary>
        public Controller1 cn1;

        /// <summary>
        /// cn2 is second controller object instance
        /// </summary>
        public Controller2 cn2;

        /// <summary>
        /// raised view events; e.g. view-inputs given in the panels or within the frame application
        /// </summary>
        public event ViewHandler0<IView> getDataList;
        /// <summary>
        /// Returns a string-to-string map for a template and class name. The Arbitrary Semiring
        /// calls pick which map they get through the third argument of ViewEventUpdateDataFree.
        /// When nothing subscribes, invoking the event throws NullReferenceException; the
        /// surrounding catch blocks swallow it and the field keeps its previous value.
        /// </summary>
        public event ViewHandlerDict<IView> getDataDict;
        public event ViewHandlerDictList<IView> getDataDictList;
        /// <summary>
        /// Queried four times when the Arbitrary Semiring panel is rebuilt, with the class name
        /// followed by "", "SR", "Field" and "Euclid". The four answers fill the panel's four
        /// boolean constructor arguments in that order.
        /// </summary>
        public event ViewHandlerBool<IView> getBool;

        /// <summary>
        /// just private parameters
        /// </summary>
        private IController controller;
        /// <summary>
        /// Set only through setController. Several methods cast it to Controller to reach getModel
        /// and getModelbyClassname, so any other IController implementation fails those casts.
        /// </summary>
        private Label label1;
        /// <summary>
        /// Output area for compiler messages. Failed builds are shown with their error text colored
        /// red.
        /// </summary>
        private RichTextBox richTextBox1;
        /// <summary>
        /// Shows the generated source after a build attempt. It also serves as the editor whose
        /// text addUsercode_Click writes into the active panel; it starts disabled, and that
        /// handler refuses to write while it stays disabled.
        /// </summary>
        private RichTextBox sourceBox;
        private Label label4;
        private Button code_generation;
        private Button compile_build;
        /// <summary>
        /// Holds "Lattice-based" at index 0 and "Arbitrary Semiring" at index 1. The index
        /// constants in the constructor and in classname_box_SelectedIndexChanged rely on this
        /// order.
        /// </summary>
        private CheckedListBox semiauto_sr;
        private Label label2;
        private Panel panel1;
        private Button reset;
        private Button help;
        private Panel panel2;
        private Panel helppanel;
        /// <summary>
        /// Lists generated semirings that may be deleted. Built-in names and lattice variants are
        /// kept out of it when it is filled.
        /// </summary>
        private ComboBox comboBox1;
        private Label label3;
        private Button delete_sr;
        /// <summary>
        /// Holds "Direct Product" at index 0, "Field-OfFraction" at 1 and "Field-Extension" at 2.
        /// classname_box_SelectedIndexChanged checks items by these fixed indices.
        /// </summary>
        private CheckedListBox fullauto_sr;
        private TextBox textBox1;
        private Button addUsercode;
        private Label label6;
        private Button cancel;
        /// <summary>
        /// Offers the class names stored in the models. It also takes free text that setName_Click
        /// validates before it becomes the active classname.
        /// </summary>
        private ComboBox classname_box;
        private Button setName;
        /// <summary>
        /// Read-only display of the active classname. It is cleared together with the field
        /// whenever the name is dropped.
        /// </summary>
        private TextBox current;
        private Label label5;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;


        /// <summary>
        /// just constructor of the SRGenerator GUI
        /// </summary>
        public Form1(Controller1 cn1, Controller2 cn2)
        {
            this.classname = "";
            // Must run before the panel below is created, because sourceBox and textBox1 are
            // handed to its constructor and are only assigned inside InitializeComponent.
            InitializeComponent();
            this.cn1 = cn1;
            this.cn2 = cn2;
            // Starts with an Arbitrary Semiring panel whose flags are true, false, false, false,
            // the same defaults resetPanel uses. It receives the form's current collections and an
            // empty classname.
            x = new ArbitrarySRPanel(this.attributes, this.freemethods, this.optional, this.optionalinfo, this.classname, this.sourceBox, true, false, false, false, this.textBox1);
            x.Location = new System.Drawing.Point(0, 0);

            x.Parent = panel2;
            // Sizing from Parent works only because the Parent assignment on the line above has
            // already run.
            x.Size = x.Parent.Size;
            x.Visible = true;
            // cn2 drives the Arbitrary Semiring panel through IView2, while every other panel kind
            // is given to cn1 as IView1.
            cn2.setView((IView2)x);
            this.panel2.Controls.Add(x);
            // Checks "Arbitrary Semiring" at index 1 so the checked list agrees with the panel
            // just created. The ItemCheck handler runs for this change and sets x visible.
            this.semiauto_sr.SetItemChecked(1, true);
            // Selecting the same index makes getGuiPanel return "Arbitrary Semiring", because that
            // method reads the selected item of whichever list has a checked item.
            this.semiauto_sr.SelectedIndex = 1;
            // Fills the delete list from the four registries. deleteListViewUpdate has no try
            // block, so a missing file throws out of the constructor.
            deleteListViewUpdate("config_ASR.txt");
            deleteListViewUpdate("config_DP.txt");
            deleteListViewUpdate("config_field.txt");
            deleteListViewUpdate("config_euclid.txt");

            // to read in config_modules.txt that contains for each module generated semiring
            // its classname and to show them in the combobox
            string[] lines = System.IO.File.ReadAllLines("config_modules.txt");
            foreach (string line in lines)
            {
                // The five built-in type markers are compared whole, including their '#' wrappers,
                // so they never reach the delete list.
                if (line != "#int#" && line != "#double#" && line != "#uint#" && line != "#Vector-double#" && line != "#Vector-int#")
                {
                    if (line.Length != 0)
                    {

                        // Substring(1, Length - 2) drops the first and last character, so
                        // "#Tropical#" becomes "Tropical". A one-character line gives a length of
                        // -1 and throws ArgumentOutOfRangeException.
                        if (!this.comboBox1.Items.Contains(line.Substring(1, line.Length - 2)))
                        {
                            this.comboBox1.Items.Add(line.Substring(1, line.Length - 2));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// subroutine that is used to initialize the panels correct
        /// </summary>
        /// <param name="filename"></param>
        public void deleteListViewUpdate(string filename) //used to delete all modul types from the delete window (since they can't be deleted!)
        {
            // File.ReadAllLines throws if the file is missing. Each non-empty line must have at
            // least two characters so the Substring below can take its wrappers off.
            string[] lines = System.IO.File.ReadAllLines(filename);
            foreach (string line in lines)
            {
                if (line.Length != 0)
                {
                    // Skips names already listed and every lattice variant whose line contains
                    // "-FiniteLattice".
                    if (!this.comboBox1.Items.Contains(line.Substring(1, line.Length - 2)) && !line.Contains("-FiniteLattice"))
                    {
                        // Complex and Rational are filtered out by their stripped names, so they
                        // never become deletable.
                        if ("Complex" != line.Substring(1, line.Length - 2) && "Rational" != line.Substring(1, line.Length - 2))
                            this.comboBox1.Items.Add(line.Substring(1, line.Length - 2));
                    }
                }
            }
        }

        /// <summary>
        /// for state-save purpose when Leftbox-Extension is finished; read out existing semirings
        /// </summary>
        /// <param name="model"></param>
        private void updateListfromAutosave(string model)
        {
            // collect all names generated so faar
            List<string> names = ((Controller)this.controller).getModel(model).names;
            // A model that has stored no names returns null here, and then nothing is added.
            if (names != null)
            {
                // for each semiring-name
                for (int j = 0; j < names.Count; j++)
                {
                    // store it in the model for this session
                    if (!this.classname_box.Items.Contains(names[j]))
                        this.classname_box.Items.Add(names[j]);
                }
            }
        }

        /// <summary>
        /// override method that selects controller to the corresponding GUI branch
        /// </summary>
        /// <param name="cont"></param>
        public void setController(IController cont)
        {
            // Must be called before any method that reads controller. classnameNotExists,
            // resetOrOverride and the file menu all dereference it without a null check.
            this.controller = cont;

            // what should be the row of empty names in the combox
            this.classname_box.Items.Clear();

            // update classname container and show them in the combobox
            // for this session
            updateListfromAutosave("Arbitrary Semiring");
            updateListfromAutosave("Field-OfFraction");
            updateListfromAutosave("Direct Product");
            updateListfromAutosave("Lattice-based");
        }

        /// <summary>
        /// invoked when pressng generate code button; validates client inputs in interactive mode and generates
        /// c#-source-code, then tries to compile it; on success: main panel folder; on fault: return to current source code (rtf)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void code_generation_Click_1(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.classname))
            {
                MessageBox.Show("Please enter a name for the Semiring or select the corresponding template-panel", "Error", MessageBoxButtons.OK);
            }
            else
            {
                // forwards parametrization input checks
                bool control = false;
                // Climbs three directory levels above the current directory and descends into the
                // Analysis_Part build output. For example, C:\src\Gen\Gen\bin\Debug becomes
                // C:\src\Gen\Analysis_Part\Analysis_Part\bin\Debug\.
                string path = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\Analysis_Part\\Analysis_Part\\bin\\Debug\\";
                // This file holds one bare class name per line, without '#' wrappers, and each
                // line is compared whole against the classname.
                string[] lines = System.IO.File.ReadAllLines(path + "config_lastsession_save.txt");
                foreach (string line in lines)
                {
                    // Once a match is found, control stays true, so the message box is shown at
                    // most once however many lines match.
                    if (line.Length != 0 && control == false)
                    {
                        if (line == this.classname)
                        {
                            control = true;
                            MessageBox.Show("You used this semiring in your last session.\nPlease delete all matrices in LEC and return to SRGenerator \nfor any updates on the semiring.", "Info", MessageBoxButtons.OK);
                        }
                    }
                }

                // query if user wants to override the given inputs for a semiring
                if (!control)
                {
                    // Runs only if the last-session check passed. It loads the Analysis_Part
                    // executable and scans for classes holding a field of this type; regenerating
                    // such a base type is refused.
                    control = used_asBasetype(this.classname);
                    if (control)
                        MessageBox.Show("This Semiring is used as basetype. Delete or changes not possible.\nFirst delete all semirings depending on that one!", "Info", MessageBoxButtons.OK);
                }

                // Rational is rejected by name regardless of the two checks above.
                if (this.classname == "Rational")
                {
                    MessageBox.Show("The Rational class is part of the SRGenerator. You can't delete or override it.", "Info", MessageBoxButtons.OK);
                    control = true;
                }

                if (!control)
                {
                    // Defaults to Yes so a name that appears in no registry goes straight to
                    // generation without a prompt.
                    MsgBoxResult result = MsgBoxResult.Yes;

                    // classNotExists returns false once any of six registry files lists the name.
                    // Answering Yes removes the old class from the project and registries before
                    // the new one is generated.
                    if (!this.classNotExists(this.classname)) {
                        result = Microsoft.VisualBasic.Interaction.MsgBox("Do you want to override the inputs for " + this.classname + ".cs ? ",
                                                                                    MsgBoxStyle.YesNo, "Override");
                        if (result == MsgBoxResult.Yes)
                        {
                            this.deleteSR(this.classname);
                        }
                    }
                    if (result == MsgBoxResult.Yes)
                    {
                        // to memorize read out parametrization is some variable decode in existent
                        // requirements
                        string findseppanel = this.getGuiPanel();

                        // if given inputs from client are consistent with reqs
                        if (findseppanel != "")
                        {
                            // clear the source box
                            this.sourceBox.Clear();

                            // to generate a direct product
                            if (findseppanel == "Direct Product")
                            {
                                try
                                {
                                    // If no subscriber is attached, the exception is swallowed and
                                    // attributes keeps whatever list it held before, so the count
                                    // check below decides with stale data.
                                    this.attributes = this.getDataList(this, new ViewEventArgs("Direct Product", this.classname));
                                }
                                catch
                                {
                                }

                                // if list of elements is greater than one
                                if (this.attributes.Count > 0)
                                {
                                    GeneratorDirectProduct generator = new GeneratorDirectProduct(this.classname, "");
                                    // The generator receives a new list built from the attributes.
                                    List<string> varinput = new List<string>(this.attributes);
                                    // A false result stops here, so neither code output nor
                                    // compilation happens. The generator reports its own problems.
                                    bool runcompile = generator.generateDirectProduct(varinput);
                                    if (runcompile)
                                    {
                                        generator.GenerateCSharpCode();
                                        // tryToCompile reads <classname>.cs from the current
                                        // directory, so it only sees the file GenerateCSharpCode
                                        // left there.
                                        this.tryToCompile();
                                    }
                                }
                                else
                                    MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info", MessageBoxButtons.OK);
                            }

                            // to generate a ff::field-extension
                            if (findseppanel == "Field-Extension")
                            {
                                // Field-Extension gathers no data through the events; both the
                                // check and sqrtValue come straight from the panel. The cast
                                // throws InvalidCastException if x is not a FieldExtPanel.
                                bool checkallReq = ((FieldExtPanel)x).checkallRequirements();
                                if (checkallReq)
                                {
                                    // The second constructor argument is "Semiring" here and for
                                    // Field-OfFraction, while Direct Product and Lattice-based
                                    // pass "".
                                    GeneratorFieldSqrt generator = new GeneratorFieldSqrt(this.classname, "Semiring");
                                    generator.generateSR(((FieldExtPanel)x).sqrtValue);
                                    generator.GenerateCSharpCode();
                                    this.tryToCompile();
                                }
                                else
                                    MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info", MessageBoxButtons.OK);
                            }

                            // to generate a ff::field-offraction
                            if (findseppanel == "Field-OfFraction")
                            {
                                try
                                {
                                    this.attributes = this.getDataList(this, new ViewEventArgs("Field-OfFraction", this.classname));
                                    // Both the list and the method map must arrive for this
                                    // template. Either call can fail silently, and the previous
                                    // values stay.
                                    this.methods = this.getDataDict(this, new ViewEventArgs("Field-OfFraction", this.classname));
                                }
                                catch
                                {

                                }

                                if (this.attributes.Count > 0)
                                {

                                    // if only one attribute creates an error; name of an existent semiring
                                    // should be given in that case.
                                    bool checkallReq = ((FieldOfFractionPanel)x).checkallRequirements();
                                    if (checkallReq)
                                    {
                                        FieldOfFractionGenerator Generator = new FieldOfFractionGenerator(this.classname, "Semiring");
                                        List<string> varinput = new List<string>(this.attributes);
                                        // generateField receives the element list and the method
                                        // map. As with the other generators, a false result skips
                                        // compilation.
                                        bool runcompile = Generator.generateField(varinput, this.methods);
                                        if (runcompile)
                                        {
                                            Generator.GenerateCSharpCode();
                                            this.tryToCompile();
                                        }
                                    }
                                    else
                                        MessageBox.Show("Define all necessary methods!", "Error", MessageBoxButtons.OK);
                                }
                                else
                                    MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info", MessageBoxButtons.OK);
                            }

                            // to generate a semiring from scratch here we try to reach each alternative
                            // that user can specify
                            if (findseppanel == "Arbitrary Semiring")
                            {
                                try
                                {
                                    this.attributes = this.getDataList(this, new ViewEventArgs("Arbitrary Semiring", this.classname));
                                    // The two getDataDict calls differ only in their third
                                    // argument, "methods" versus "optional", which decides which
                                    // map the subscriber returns.
                                    this.freemethods = this.getDataDict(this, new ViewEventUpdateDataFree("Arbitrary Semiring", this.classname, "methods"));
                                    this.optional = this.getDataDict(this, new ViewEventUpdateDataFree("Arbitrary Semiring", this.classname, "optional"));
                                    this.optionalinfo = this.getDataDictList(this, new ViewEventArgs("Arbitrary Semiring", this.classname));
                                }
                                catch
                                {

                                }
                                // if set of elements is greater than one
                                // note that this requirement is crucial for a semiring
                                if (this.attributes.Count > 0)
                                {
                                    // The panel decides whether the inputs suffice. The error text
                                    // below lists +, *, ==, Zero and One as what it expects.
                                    bool checkallReq = ((ArbitrarySRPanel)x).checkallRequirements();
                                    if (checkallReq)
                                    {
                                        // instanciate generator of all codes
                                        string fieldorsring = "";
                                        // When the panel's field flag is set, "Semiring" goes to
                                        // the generator as its second argument; otherwise it gets
                                        // "".
                                        if (((ArbitrarySRPanel)x).getField())
                                            fieldorsring = "Semiring";
                                        Generator Generator = new Generator(this.classname, fieldorsring);
                                        List<string> varinput = new List<string>(this.attributes);
                                        bool runcompile = Generator.generateSR(varinput, this.freemethods, this.optional, this.optionalinfo);
                                        if (runcompile)
                                        {
                                            Generator.GenerateCSharpCode();
                                            this.tryToCompile();
                                        }
                                    }
                                    else
                                        MessageBox.Show("You need to define: +,*,==,Zero & One!", "Error", MessageBoxButtons.OK);
                                }
                                else
                                    MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info", MessageBoxButtons.OK);
                            }

                            // to generate a semiring from a given lattice
                            if (findseppanel == "Lattice-based")
                            {
                                try
                                {
                                    this.attributes = this.getDataList(this, new ViewEventArgs("Lattice-based", this.classname));
                                    this.methods = this.getDataDict(this, new ViewEventArgs("Lattice-based", this.classname));
                                }
                                catch
                                {

                                }

                                // if list of elements is greater than one
                                if (this.attributes.Count > 0)
                                {
                                    // Requirement checks run on the LMonoidPanel itself. The
                                    // matching message adds the > relation to the list the
                                    // Arbitrary Semiring path demands.
                                    bool checkallReq = ((LMonoidPanel)x).checkallRequirements();
                                    if (checkallReq)
                                    {
                                        GeneratorLMonoid monoidgenerator = new GeneratorLMonoid(this.classname, "");
                                        List<string> varinput = new List<string>(this.attributes);
                                        bool runcompile = monoidgenerator.generateLMono(varinput, this.methods);

                                        if (runcompile)
                                        {
                                            monoidgenerator.GenerateCSharpCode();
                                            this.tryToCompile();
                                        }
                                    }
                                    else
                                        MessageBox.Show("You need to define: +,*,==,>,Zero & One!", "Error", MessageBoxButtons.OK);
                                }
                                else
                                    MessageBox.Show("No specification given! \nCheck your input or active classname", "Input-Info", MessageBoxButtons.OK);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// checks if classname is not already in use; ensures that user can't override existing
        /// classnames
        /// </summary>
        /// <param name="classname"></param>
        /// <returns></returns>
        private bool classnameNotExists(string classname, string type)
        {
            // Used when switching template lists: a false result makes the caller clear classname
            // and the current textbox. "Polynom" always counts as existing.
            bool test = true;

            // some workaround
            if (classname == "Polynom")
                return false;

            // The controller decides whether the name clashes with data held under a different
            // template type.
            test = controller.checkOtherClassname(classname, type);

            return test;
        }

        /// <summary>
        /// checks if given classname is unequal to primitve datatype
        /// </summary>
        /// <param name="classname"></param>
        /// <returns></returns>
        private bool classNotExists(string classname)
        {
            // Returns true only if the name appears in none of six registry files: main, modules,
            // ASR, DP, field and stringConstr, checked in that order. It stops at the first file
            // that lists the name. "Polynom" always counts as existing.
            bool test = true;

            // some workaround
            if (classname == "Polynom")
                return false;

            test = checkSrFiles(classname, "config_main.txt");
            if (!test)
                return test;

            test = checkSrFiles(classname, "config_modules.txt");
            if (!test) return test;

            test = checkSrFiles(classname, "config_ASR.txt");
            if (!test) return test;

            test = checkSrFiles(classname, "config_DP.txt");
            if (!test) return test;

            test = checkSrFiles(classname, "config_field.txt");
            if (!test) return test;

            test = checkSrFiles(classname, "config_stringConstr.txt");

            return test;

        }

        /// <summary>
        /// checks if classname already exists as semiring
        /// </summary>
        /// <param name="sr"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool checkSrFiles(string sr, string filename)
        {
            // Each line is "#name#". For example, the line "#Tropical#" with sr "Tropical" strips
            // to an equal string and yields false.
            try
            {
                string[] lines = System.IO.File.ReadAllLines(filename);
                foreach (string line in lines)
                {
                    if (line.Length != 0)
                    {
                        if (line.Substring(1, line.Length - 2) == sr)
                            // returns false if given semiring name already exists
                            // in respective a/l/modul/... file(s)!
                            return false;
                    }
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file shows this message and falls through to return true, as if the
                // name were absent.
                MessageBox.Show("Config file not found.", "Info", MessageBoxButtons.OK);
            }

            // returns true if given semiring name doesn't already exists;
            // available as string!
            return true;
        }

        /// <summary>
        /// tries to compile specified source-code
        /// </summary>
        private void tryToCompile()
        {
            // Captured first, because the later steps use it as the folder where the generator's
            // output and the writable config copies live.
            string folderpath = System.IO.Directory.GetCurrentDirectory();
            // Same three-level climb as elsewhere, but ending at the Analysis_Part project folder
            // rather than its bin\Debug. The .csproj and the copied source go here.
            string path = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\Analysis_Part\\Analysis_Part\\";
            try
            {
                this.sourceBox.Clear();
                // Loads the freshly written source into sourceBox. If reading fails, sourceBox
                // stays empty and the exception text goes to the output box, which makes the
                // length test below skip compilation.
                this.sourceBox.AppendText(System.IO.File.ReadAllText(System.IO.Directory.GetCurrentDirectory() + "\\" + this.classname + ".cs"));
            }
            catch (Exception e)
            {
                this.sourceBox.Clear();
                this.richTextBox1.AppendText("Exception caught. " + e.ToString());
            }

            // try to get runtime execution --
            // should be JIT-emerging-approach
            if (this.sourceBox.Text.Length > 0 && (semiauto_sr.CheckedItems.Count > 0 || fullauto_sr.CheckedItems.Count > 0))
            {
                CSharpCodeProvider codeProvider = new CSharpCodeProvider();
                System.CodeDom.Compiler.CompilerParameters parameters = new System.CodeDom.Compiler.CompilerParameters();
                parameters.ReferencedAssemblies.Add("System.dll");
                parameters.ReferencedAssemblies.Add("System.Core.dll");
                parameters.ReferencedAssemblies.Add("System.Windows.Forms.dll");
                parameters.ReferencedAssemblies.Add("Microsoft.VisualBasic.dll");
                parameters.ReferencedAssemblies.Add("System.Drawing.dll");
                // The generated class is compiled against Analysis_Part.exe so it can use the
                // types defined there. This check compile writes a library to disk and does not
                // start anything.
                parameters.ReferencedAssemblies.Add(path + "bin\\Debug\\Analysis_Part.exe");
                parameters.GenerateExecutable = false;
                parameters.GenerateInMemory = false;

                // The source is passed by relative file name, so it resolves against the current
                // directory, where the generator wrote it.
                CompilerResults results = codeProvider.CompileAssemblyFromFile(parameters, new string[] { classname + ".cs" });
                richTextBox1.Clear();
                if (results.Errors.HasErrors)
                {
                    // After the Clear above this is 0. It marks where the error text starts so
                    // only that range is colored red.
                    int index = this.richTextBox1.Text.Length;
                    richTextBox1.AppendText("Errors building {0} into {1}" + classname + ".cs" + results.PathToAssembly);
                    foreach (CompilerError error in results.Errors)
                    {
                        richTextBox1.AppendText("  {0}" + error.ToString() + "\n");
                    }
                    // Selects the appended error block, colors it red and then gives focus back to
                    // the box.
                    this.richTextBox1.Select(index, richTextBox1.Text.Length - index);
                    this.richTextBox1.SelectionColor = Color.Red;
                    this.richTextBox1.Select();
                    parameters.ReferencedAssemblies.Remove(path + "bin\\Debug\\Analysis_Part.exe");
                }
                else
                {
                    // From here on the class counts as valid: it is copied into the project,
                    // registered and built into the solution.
                    this.richTextBox1.AppendText("Source {0} built into {1} successfully." + classname + ".cs" + results.PathToAssembly);
                    string tagContent = this.classname + ".cs";
                    string targetPath1 = System.IO.Path.Combine(folderpath, tagContent);
                    string targetPath2 = System.IO.Path.Combine(path, tagContent);

                    // Overwrites any earlier copy of the class inside the Analysis_Part project
                    // folder.
                    System.IO.File.Copy(targetPath1, targetPath2, true);

                    string test = System.IO.File.ReadAllText(path + "Analysis_Part.csproj");

                    // checks if file containing the generated semiring is already in the projectfile
                    int index = test.LastIndexOf("<Compile Include=\"" + this.classname + ".cs\">");
                    if (index < 0)
                        this.IncludeFilesInProject(path, this.classname + ".cs");

                    // condition to make entries in correct *.txt file for getting a skeleton ready to be generated
                    bool tier = true;
                    bool modul = false;
                    bool field = false;
                    bool direct = false;
                    bool euclid = false;
                    if (this.semiauto_sr.CheckedItems.Count > 0)
                    {
                        // Only Arbitrary Semiring reads its four flags from the panel; the cast
                        // relies on x being an ArbitrarySRPanel whenever this item is checked.
                        if ((string)semiauto_sr.CheckedItems[0] == "Arbitrary Semiring")
                        {
                            tier = ((ArbitrarySRPanel)x).getSR();
                            modul = ((ArbitrarySRPanel)x).getModul();
                            field = ((ArbitrarySRPanel)x).getField();
                            euclid = ((ArbitrarySRPanel)x).getEuclid();
                        }
                    }
                    else
                    {
                        // Both field templates set field, and Direct Product sets direct.
                        // Field-OfFraction therefore lands in config_field.txt and, with tier
                        // still true, in config_ASR.txt as well.
                        if ((string)fullauto_sr.CheckedItems[0] == "Field-Extension")
                        {
                            field = true;
                        }
                        if ((string)fullauto_sr.CheckedItems[0] == "Field-OfFraction")
                        {
                            field = true;
                        }
                        if ((string)fullauto_sr.CheckedItems[0] == "Direct Product")
                        {
                            direct = true;
                        }
                    }

                    string test2;
                    // Arbitrary Semiring keeps its method bodies in freemethods; the other
                    // templates use methods.
                    Dictionary<string, string> written = this.getGuiPanel() == "Arbitrary Semiring" ? this.freemethods : this.methods;
                    if (written.Keys.Contains("Constructor(string)"))
                    {
                        // A string constructor registers the class in config_stringConstr.txt
                        // unless its body contains "Componentwise".
                        if (!written["Constructor(string)"].Contains("Componentwise"))
                        {
                            test2 = System.IO.File.ReadAllText("config_stringConstr.txt");
                            // The trailing '#' makes the lookup exact: "#Ab#" does not match
                            // inside "#Abc#". The name is appended on a new line only when absent.
                            index = test2.LastIndexOf("#" + this.classname + "#");
                            if (index < 0)
                            {
                                test2 = test2 + "\n#" + this.classname + "#";
                                System.IO.File.WriteAllText("config_stringConstr.txt", test2);

                                targetPath1 = System.IO.Path.Combine(folderpath, "config_stringConstr.txt");
                                targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_stringConstr.txt");

                                // Each registry exists in the current directory and in
                                // Analysis_Part's bin\Debug. After every local write the file is
                                // copied over, so both hold the same text.
                                System.IO.File.Copy(targetPath1, targetPath2, true);
                            }
                        }
                    }
                    {
                        test2 = System.IO.File.ReadAllText("config_modules.txt");
                        index = test2.LastIndexOf("#" + this.classname + "#");
                        // Module registration needs the panel's modul flag. This registry is
                        // written only locally and is not copied to bin\Debug.
                        if (index < 0 && modul)
                        {
                            test2 = test2 + "\n#" + this.classname + "#";
                            System.IO.File.WriteAllText("config_modules.txt", test2);
                        }

                        test2 = System.IO.File.ReadAllText("config_field.txt");
                        index = test2.LastIndexOf("#" + this.classname + "#");
                        if (index < 0 && field)
                        {
                            test2 = test2 + "\n#" + this.classname + "#";
                            System.IO.File.WriteAllText("config_field.txt", test2);

                            targetPath1 = System.IO.Path.Combine(folderpath, "config_field.txt");
                            targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_field.txt");

                            System.IO.File.Copy(targetPath1, targetPath2, true);
                        }

                        test2 = System.IO.File.ReadAllText("config_DP.txt");
                        index = test2.LastIndexOf("#" + this.classname + "#");
                        if (index < 0 && direct)
                        {
                            test2 = test2 + "\n#" + this.classname + "#";
                            System.IO.File.WriteAllText("config_DP.txt", test2);

                            targetPath1 = System.IO.Path.Combine(folderpath, "config_DP.txt");
                            targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_DP.txt");

                            System.IO.File.Copy(targetPath1, targetPath2, true);
                        }

                        test2 = System.IO.File.ReadAllText("config_euclid.txt");
                        index = test2.LastIndexOf("#" + this.classname + "#");
                        // Only the Arbitrary Semiring panel can set euclid, so no other template
                        // adds entries here.
                        if (index < 0 && euclid)
                        {
                            test2 = test2 + "\n#" + this.classname + "#";
                            System.IO.File.WriteAllText("config_euclid.txt", test2);

                            targetPath1 = System.IO.Path.Combine(folderpath, "config_euclid.txt");
                            targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_euclid.txt");

                            System.IO.File.Copy(targetPath1, targetPath2, true);
                        }

                        // The presence check reads the bin\Debug copy, while the new text is
                        // written to the local file, which is then copied back over bin\Debug.
                        test2 = System.IO.File.ReadAllText(path + "bin\\Debug\\config_ASR.txt");
                        index = test2.LastIndexOf("#" + this.classname + "#");
                        // Direct products are kept out of config_ASR.txt even if tier or field is
                        // set. For example, Direct Product gives tier false, field false and
                        // direct true, so no entry is written.
                        if (index < 0 && (tier || field) && !direct)
                        {
                            test2 = test2 + "\n#" + this.classname + "#";
                            System.IO.File.WriteAllText("config_ASR.txt", test2);

                            targetPath1 = System.IO.Path.Combine(folderpath, "config_ASR.txt");
                            targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_ASR.txt");

                            System.IO.File.Copy(targetPath1, targetPath2, true);
                        }
                    }

                    // delete source code within user ffolder that is now part of PAWS project
                    System.IO.File.Delete(folderpath + "\\" + this.classname + ".cs");

                    // remove exe as reference
                    parameters.ReferencedAssemblies.Remove(path + "bin\\Debug\\Analysis_Part.exe");

                    // Prints the folder two levels above the project folder, where the solution
                    // file is expected.
                    richTextBox1.AppendText(System.IO.Directory.GetParent(System.IO.Directory.GetParent(path.ToString()).ToString()).ToString());
                    try
                    {
                        // try to build PAWS project
                        Compiler.Build(System.IO.Directory.GetParent(System.IO.Directory.GetParent(path.ToString()).ToString()).ToString() + "\\PAWS.sln");
                        // updateComboboxes toggles the name in comboBox1. After deleteSR has
                        // removed it during an override, this adds it back.
                        this.updateComboboxes(classname);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Something is wrong with your Application-files.", "Error-Info", MessageBoxButtons.OK);
                    }
                }
            }
        }

        #region ## ApplicationLeave ##

        /// <summary>
        /// invoked when pressing compile and go back button; tries to compile generated source code
        /// within the framework folder and goes back to Main panel on success; otherwise the SRGenerator
        /// has to be left in order to make errors visible and correct them
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void compile_build_click(object sender, EventArgs e)
        {
            // a failed autosave is reported, and the analysis program is still started
            try
            {
                // Saves all model data under the name "autosave" before the analysis program is
                // launched.
                this.controller.saveState("autosave");
            }
            catch (Exception)
            {
                MessageBox.Show("Some error occurs.");
            }
            // Points at the Analysis_Part project folder, reached by the same three-level climb
            // from the current directory.
            string path = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\Analysis_Part\\Analysis_Part";
            System.Diagnostics.ProcessStartInfo pro = new System.Diagnostics.ProcessStartInfo();
            pro.CreateNoWindow = false;
            pro.UseShellExecute = false;
            pro.FileName = path + "\\bin\\Debug\\Analysis_Part.exe";
            pro.WindowStyle = ProcessWindowStyle.Hidden;
            // Changes the whole process's current directory. Any relative config file opened after
            // this would resolve in Analysis_Part's bin\Debug.
            System.IO.Directory.SetCurrentDirectory(path + "\\bin\\Debug\\");
            // Environment.CurrentDirectory now returns the folder set on the line above, so the
            // started program runs inside its own bin\Debug.
            pro.WorkingDirectory = Environment.CurrentDirectory;
            try
            {
                // The generator closes only after the analysis program has started. If Start
                // throws, the error is traced and the window stays open.
                Process.Start(pro);
                Application.Exit();
            }
            catch (Exception q)
            {
                Trace.TraceError(q.Message);
            }
        }
        #endregion 
        
        /// <summary>
        /// includes generated files to the current project of the LEC
        /// </summary>
        /// <param name="targetPath"></param>
        /// <param name="tagContent"></param>
        private void IncludeFilesInProject(string targetPath, string tagContent)
        {
            // insert element to a memory representation of the .csproj file of the LEC project folder
            string projectPath = targetPath + "Analysis_Part.csproj";

            // Loaded with the resolver switched off. The changes below are made on inputDoc, read
            // through the reader that follows.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(projectPath);

            XmlTextReader textReader = new XmlTextReader(projectPath);
            // The reader refuses DTDs and has no resolver, so loading the project file fetches no
            // external entities.
            textReader.DtdProcessing = DtdProcessing.Prohibit;
            textReader.XmlResolver = null;
            XmlDocument inputDoc = new XmlDocument();
            inputDoc.XmlResolver = null;
            inputDoc.Load(textReader);
            textReader.Close();

            XmlNode root;
            XmlDocumentFragment xfrag = inputDoc.CreateDocumentFragment();
            // Wraps the entry in its own ItemGroup. RemoveFilesInProject later recognises exactly
            // this shape: an ItemGroup whose whole content is one Compile element.
            xfrag.InnerXml = "<ItemGroup><Compile Include=\"" + tagContent + "\"></Compile></ItemGroup>";
            root = inputDoc.DocumentElement;
            // The new ItemGroup becomes the last child of the project root.
            root.InsertAfter(xfrag, root.LastChild);

            // this memory representation is saved
            inputDoc.Save(projectPath);

            string repair = System.IO.File.ReadAllText(projectPath);
            // Nodes parsed from the fragment have no namespace, so under a root that declares a
            // default namespace they are saved with xmlns="". Removing that text puts them back in
            // the root's namespace when the file is next read.
            string test = repair.Replace(" xmlns=\"\"", "");
            System.IO.File.WriteAllText(projectPath, test);
        }

        /// <summary>
        /// remove generated code
        /// </summary>
        /// <param name="targetPath"></param>
        /// <param name="tagContent"></param>
        private void RemoveFilesInProject(string targetPath, string tagContent)
        {
            // delete element in memory representation of the .csproj file of the LEC project folder
            string projectPath = targetPath + "Analysis_Part.csproj";

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(projectPath);

            XmlTextReader textReader = new XmlTextReader(projectPath);
            textReader.DtdProcessing = DtdProcessing.Prohibit;
            textReader.XmlResolver = null;
            XmlDocument inputDoc = new XmlDocument();
            inputDoc.XmlResolver = null;
            inputDoc.Load(textReader);
            textReader.Close();

            // The root's direct children are the ItemGroup elements, and the loop compares their
            // inner XML.
            XmlNode root  = inputDoc.DocumentElement;
            XmlDocumentFragment xfrag = inputDoc.CreateDocumentFragment();
            // The fragment carries the MSBuild namespace so that its InnerXml serialises like the
            // Compile element inside an ItemGroup produced by IncludeFilesInProject.
            xfrag.InnerXml = "<Compile Include=\"" + tagContent + "\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"></Compile>";

            XmlNodeList childNodes = root.ChildNodes;
            for (int j = 0; j < childNodes.Count; j++)
            {
                // Matches an ItemGroup only when its whole content equals the single Compile
                // entry. ItemGroups listing other files too are left alone.
                if (xfrag.InnerXml == childNodes[j].InnerXml)
                {
                    root.RemoveChild(childNodes[j]);
                    // Saved after each removal. The save after the loop writes the file again even
                    // when nothing matched.
                    inputDoc.Save(projectPath);
                }
            }

            inputDoc.Save(projectPath);

            string repair = System.IO.File.ReadAllText(projectPath);
            // Same namespace-text removal as in IncludeFilesInProject, so any xmlns="" text the
            // save produced is taken out.
            string test = repair.Replace(" xmlns=\"\"", "");
            System.IO.File.WriteAllText(projectPath, test);
        }

        /// <summary>
        /// respects dependencies between checking and unchecking elements in the preset guicheckbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void semiauto_sr_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Both checked lists share this handler. checkedListBox is set to the list that did
            // not raise the event.
            var checkedListBox = semiauto_sr;
            if (sender == semiauto_sr)
                checkedListBox = fullauto_sr;

            // ItemCheck fires before the new state applies, so CheckedIndices[0] is still the
            // previously checked item. Unchecking it keeps at most one item checked per list.
            if (e.NewValue == CheckState.Checked && (((CheckedListBox)sender).CheckedItems).Count > 0)
            {
                // disable handler to prevent a stack overflow while handling this event
                ((CheckedListBox)sender).ItemCheck -= new ItemCheckEventHandler(semiauto_sr_ItemCheck);

                // now uncheck the previous
                ((CheckedListBox)sender).SetItemChecked(((CheckedListBox)sender).CheckedIndices[0], false);

                // re-enable handler as we've handled setting the checked
                // state so we don't need to handle this event again..
                ((CheckedListBox)sender).ItemCheck += new ItemCheckEventHandler(semiauto_sr_ItemCheck);
            }

            // The panel is hidden only when the item being unchecked leaves no check in the other
            // list either.
            if (e.NewValue == CheckState.Unchecked && checkedListBox.CheckedItems.Count == 0)
                x.Visible = false;

            if (e.NewValue == CheckState.Checked)
                x.Visible = true;
        }



        /// <summary>
        /// invoked when pressing reset button; clears the source box and stets panel to its
        /// orginal view triggeres by the same button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reset_Click(object sender, EventArgs e)
        {
            // The source box is emptied even when the reset below is refused.
            this.sourceBox.Clear();

            // A reset needs a checked template and some text in classname_box. Otherwise only the
            // hint message appears.
            if ((semiauto_sr.CheckedItems.Count > 0 || fullauto_sr.CheckedItems.Count > 0) && !string.IsNullOrEmpty(this.classname_box.Text))
            {
                panel2.Controls.Clear();
                if (this.semiauto_sr.CheckedItems.Count > 0)
                {
                    if (this.semiauto_sr.CheckedItems[0].ToString() == "Arbitrary Semiring")
                    {
                        // Fresh collections replace the old ones, so the rebuilt panel starts from
                        // empty inputs.
                        this.attributes = new List<string>();
                        this.freemethods = new Dictionary<string, string>();
                        this.optional = new Dictionary<string, string>();
                        this.optionalinfo = new Dictionary<string, List<string>>();
                        x = new ArbitrarySRPanel(this.attributes, this.freemethods, this.optional, this.optionalinfo, this.classname, this.sourceBox, true, false, false, false, this.textBox1);
                        x.Location = new System.Drawing.Point(0, 0);
                        this.cn2.setView((IView2)x);
                    }

                    // Lattice-based panels go to cn1 and also get the Lattice-based model, while
                    // the Arbitrary Semiring branch above sets only cn2's view.
                    if (this.semiauto_sr.CheckedItems[0].ToString() == "Lattice-based")
                    {
                        this.attributes = new List<string>();
                        this.methods = new Dictionary<string, string>();
                        x = new LMonoidPanel(this.attributes, this.methods, this.classname, this.sourceBox, this.textBox1);
                        this.cn1.setView((IView1)x);
                        this.cn1.setModel(((Controller)this.controller).getModel("Lattice-based"));
                    }
                }
                else
                {
                    // With no semiauto item checked, the fullauto list must hold the check, and
                    // its first checked item picks the panel.
                    if (this.fullauto_sr.CheckedItems[0].ToString() == "Direct Product")
                    {
                        this.attributes = new List<string>();
                        x = new DirectProductPanel(this.attributes, this.classname);
                        x.Location = new System.Drawing.Point(0, 0);
                        this.cn1.setView((IView1)x);
                    }

                    if (this.fullauto_sr.CheckedItems[0].ToString() == "Field-Extension")
                    {
                        x = new FieldExtPanel(this.sourceBox, this.classname, this.textBox1);
                        x.Location = new System.Drawing.Point(0, 0);
                        this.cn1.setView((IView1)x);
                    }

                    if (this.fullauto_sr.CheckedItems[0].ToString() == "Field-OfFraction")
                    {
                        this.attributes = new List<string>();
                        this.methods = new Dictionary<string, string>();
                        x = new FieldOfFractionPanel(this.attributes, this.methods, this.sourceBox, this.classname, this.textBox1);
                        x.Location = new System.Drawing.Point(0, 0);
                        this.cn1.setView((IView1)x);
                    }
                }
                // Common attach sequence: parent, size, anchor, then replace panel2's contents
                // with the new panel.
                x.Parent = panel2;
                x.Size = x.Parent.Size;
                x.TabIndex = 0;
                x.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
                this.panel2.Controls.Clear();
                this.panel2.Controls.Add(x);
                this.panel2.ResumeLayout(false);
                this.panel2.PerformLayout();
                this.panel2.Visible = true;
            }
            else
            {
                MessageBox.Show("For code generation choose some predifined structure please \nor you just forget the classname?");
            }
        }

        /// <summary>
        /// opens a rtf-document due to the selected GUI-type on pressing the help button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void help_Click(object sender, EventArgs e)
        {
            // Arbitrary Semiring and Lattice-based share one page. An empty panel name opens
            // nothing.
            string findseppanel = this.getGuiPanel();
            if (findseppanel == "Arbitrary Semiring")
                openPage("help\\help.html");

            if (findseppanel == "Lattice-based")
                openPage("help\\help.html");

            if (findseppanel == "Direct Product")
                openPage("help\\help_dp.html");

            if (findseppanel == "Field-OfFraction")
                openPage("help\\help_field.html");

            if (findseppanel == "Field-Extension")
                openPage("help\\help_fieldext.html");
        }

        /// <summary>
        /// opens a help page; Mono can't shell-execute a document, so on Unix the page goes to xdg-open
        /// </summary>
        /// <param name="page"></param>
        private static void openPage(string page)
        {
            // GetFullPath resolves the page against the current directory after backslashes become
            // slashes, and the quotes keep paths with spaces intact.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + Path.GetFullPath(page.Replace('\\', '/')) + "\"");
            else
                Process.Start(page);
        }

        /// <summary>
        /// memorizes the appearance of a client selection while inspecting the fullauto_sr
        /// gui-checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fullauto_sr_SelectedIndexChanged(object sender, EventArgs e)
        {
            // update the currently showed panel
            if ((x.Visible) && fullauto_sr.SelectedItems.Count > 0)
            {
                panel2.Controls.Clear();
                if (fullauto_sr.SelectedItem.ToString() == "Direct Product")
                {
                    // If the name is already held by a model of another template type, the
                    // classname is dropped so the new panel starts without it.
                    if (!classnameNotExists(this.classname, "Direct Product"))
                    {
                        this.classname = "";
                        this.current.Text = "";
                    }
                    try
                    {
                        // Asks the subscriber for this name's stored elements. Without a
                        // subscriber the previous list remains.
                        this.attributes = this.getDataList(this, new ViewEventArgs("Direct Product", this.classname));
                    }
                    catch
                    {

                    }

                    // The Direct Product panel receives the attribute list and the classname, and
                    // cn1 is bound to the Direct Product model.
                    x = new DirectProductPanel(this.attributes, this.classname);
                    this.cn1.setView((IView1)x);
                    this.cn1.setModel(((Controller)this.controller).getModel("Direct Product"));
                }

                if (fullauto_sr.SelectedItem.ToString() == "Field-Extension")
                {
                    if (!classnameNotExists(this.classname, "Field-Extension"))
                    {
                        this.classname = "";
                        this.current.Text = "";
                    }
                    // Field-Extension panels get no model from the controller; they work on
                    // sourceBox and textBox1 directly.
                    x = new FieldExtPanel(this.sourceBox, this.classname, this.textBox1);
                    this.cn1.setView((IView1)x);
                }

                if (fullauto_sr.SelectedItem.ToString() == "Field-OfFraction")
                {
                    if (!classnameNotExists(this.classname, "Field-OfFraction"))
                    {
                        this.classname = "";
                        this.current.Text = "";
                    }
                    try
                    {
                        this.attributes = this.getDataList(this, new ViewEventArgs("Field-OfFraction", this.classname));
                        this.methods = this.getDataDict(this, new ViewEventArgs("Field-OfFraction", this.classname));
                    }
                    catch
                    {

                    }

                    // Built from the list and map just fetched, so a stored Field-OfFraction
                    // reappears with its inputs.
                    x = new FieldOfFractionPanel(this.attributes, this.methods, this.sourceBox, this.classname, this.textBox1);
                    this.cn1.setView((IView1)x);
                    this.cn1.setModel(((Controller)this.controller).getModel("Field-OfFraction"));
                }

                // Reached with x unchanged if the selected item matched none of the three
                // branches; then the old panel is attached again.
                x.Parent = panel2;
                x.Size = x.Parent.Size;
                x.TabIndex = 0;
                x.Anchor = (((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right))));
                this.panel2.Controls.Add(x);
                this.panel2.ResumeLayout(false);
                this.panel2.PerformLayout();
            }
            // Selecting in this list while the other list holds a check unchecks the other list's
            // selected item. Exceptions, such as an index of -1, are swallowed.
            if (semiauto_sr.CheckedItems.Count != 0 && fullauto_sr.SelectedItem != null)
            {
                try
                {
                    semiauto_sr.SetItemCheckState(semiauto_sr.SelectedIndex, CheckState.Unchecked);
                    semiauto_sr.SelectedItem = null;
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// memorizes the appearance of a client selection while inspecting the semiauto_sr
        /// gui-checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void semiauto_sr_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears the source box before any other step, so switching templates discards text in
            // progress.
            this.sourceBox.Clear();
            // update the currently showed panel
            if ((x.Visible) && (semiauto_sr.SelectedItems.Count > 0))
            {
                panel2.Controls.Clear();
                if (semiauto_sr.SelectedItem.ToString() == "Arbitrary Semiring")
                {
                    if (!classnameNotExists(this.classname, "Arbitrary Semiring"))
                    {
                        this.classname = "";
                        this.current.Text = "";
                    }
                    try
                    {
                        // Unlike the fullauto handler, these queries use the text of classname_box
                        // rather than the classname field.
                        this.attributes = this.getDataList(this, new ViewEventArgs("Arbitrary Semiring", this.classname_box.Text));
                        this.freemethods = this.getDataDict(this, new ViewEventUpdateDataFree("Arbitrary Semiring", this.classname_box.Text, "methods"));
                        this.optional = this.getDataDict(this, new ViewEventUpdateDataFree("Arbitrary Semiring", this.classname_box.Text, "optional"));
                        this.optionalinfo = this.getDataDictList(this, new ViewEventArgs("Arbitrary Semiring", this.classname_box.Text));
                    }
                    catch
                    {

                    }

                    // The four getBool answers for the suffixes "", "SR", "Field" and "Euclid"
                    // become the panel's four flags. These calls run outside the try block above.
                    x = new ArbitrarySRPanel(this.attributes, this.freemethods, this.optional, this.optionalinfo, this.classname, this.sourceBox, this.getBool(this, new ViewEventArgs("Arbitrary Semiring", this.classname_box.Text)),
                        this.getBool(this, new ViewEventArgs("Arbitrary Semiring", this.classname_box.Text + "SR")), this.getBool(this, new ViewEventArgs("Arbitrary Semiring", this.classname_box.Text + "Field")),
                        this.getBool(this, new ViewEventArgs("Arbitrary Semiring", this.classname_box.Text + "Euclid")), this.textBox1);
                    this.cn2.setView((IView2)x);
                    // The Arbitrary Semiring model is cast to DataModelExd2 before it reaches cn2.
                    this.cn2.setModel((DataModelExd2)((Controller)this.controller).getModel("Arbitrary Semiring"));
                }

                if (semiauto_sr.SelectedItem.ToString() == "Lattice-based")
                {
                    if (!classnameNotExists(this.classname, "Lattice-based"))
                    {
                        this.classname = "";
                        this.current.Text = "";
                    }
                    try
                    {
                        this.attributes = this.getDataList(this, new ViewEventArgs("Lattice-based", this.classname_box.Text));
                        this.methods = this.getDataDict(this, new ViewEventArgs("Lattice-based", this.classname_box.Text));
                    }
                    catch
                    {

                    }

                    // The Lattice-based panel receives the same attributes list and methods map
                    // that were just fetched.
                    x = new LMonoidPanel(this.attributes, this.methods, this.classname, this.sourceBox, this.textBox1);
                    this.cn1.setView((IView1)x);
                    this.cn1.setModel(((Controller)this.controller).getModel("Lattice-based"));
                }
                x.Parent = panel2;
                x.Size = x.Parent.Size;
                x.TabIndex = 0;
                x.Anchor = (((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right))));
                this.panel2.Controls.Add(x);
                this.panel2.ResumeLayout(false);
                this.panel2.PerformLayout();
            }
            // Mirrors the block in fullauto_sr_SelectedIndexChanged: a selection here unchecks the
            // other list's selected item.
            if (fullauto_sr.CheckedItems.Count != 0 && semiauto_sr.SelectedItem != null)
            {
                try
                {
                    this.fullauto_sr.SetItemCheckState(fullauto_sr.SelectedIndex, CheckState.Unchecked);
                    this.fullauto_sr.SelectedItem = null;
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// trigger of delete semiring click event ; checks if semiring can be deleted (is semiring used as basetype for another
        /// semiring) and if semiring is produced in last session
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deletesr_Click(object sender, EventArgs e)
        {
            // Deletion starts from the name picked in comboBox1, not from the active classname.
            if (comboBox1.SelectedItem != null)
            {
                bool control = false;


                string path = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\Analysis_Part\\Analysis_Part\\bin\\Debug\\";
                // Same last-session check as in code generation, applied to the selected name.
                string[] lines = System.IO.File.ReadAllLines(path + "config_lastsession_save.txt");
                foreach (string line in lines)
                {
                    if (line.Length != 0 && control == false)
                    {
                        if (line == this.comboBox1.SelectedItem.ToString())
                        {
                            control = true;
                            MessageBox.Show("You used this semiring in your last session.\nPlease delete all matrices in LEC and return to SRGenerator \nfor any updates on the semiring.", "Info", MessageBoxButtons.OK);
                        }
                    }
                }

                if (!control)
                {
                    // A name that any registered class uses as a field type cannot be deleted.
                    control = used_asBasetype(this.comboBox1.SelectedItem.ToString());
                    if (control)
                        MessageBox.Show("This Semiring is used as basetype. Delete no possible.\nFirst delete all semirings depending on that one!", "Info", MessageBoxButtons.OK);
                }

                if (comboBox1.SelectedItem != null && !control)
                {
                    // The name is copied before the list changes, because deleteSR's call to
                    // updateComboboxes can already take this entry out of comboBox1.
                    string del = comboBox1.SelectedItem.ToString();
                    this.deleteSR(del);
                    comboBox1.Items.Remove(comboBox1.SelectedItem);
                    comboBox1.Text = "";

                    // When checkAllClassname returns false for the name, its stored inputs are
                    // removed through deletedata.
                    bool test = this.controller.checkAllClassname(del);
                    if (!test)
                    {
                        this.controller.deletedata(del);
                    }
                }
            }
            else
                MessageBox.Show("No Semiring selected!", "Info", MessageBoxButtons.OK);
        }

        /// <summary>
        /// test all config files uf given semiring is the base type for at least one
        /// generated semiring
        /// </summary>
        /// <param name="classname"></param>
        /// <returns></returns>
        public bool used_asBasetype(string classname)
        {
            // Returns true at the first registry whose classes use the name as a field type.
            // config_stringConstr.txt is not consulted.
            bool control = false;

            // update list
            control = updateSrList("config_ASR.txt", classname);
            if (control)
                return true;

            control = updateSrList("config_DP.txt", classname);
            if (control)
                return true;

            control = updateSrList("config_euclid.txt", classname);
            if (control)
                return true;

            control = updateSrList("config_field.txt", classname);
            if (control)
                return true;

            control = updateSrList("config_modules.txt", classname);
            if (control)
                return true;

            return false;
        }

        /// <summary>
        /// check all configurations lines in config-files and analyse basetype using
        /// reflection api
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool updateSrList(string filename, string name)
        {
            string path = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\Analysis_Part\\Analysis_Part\\";
            // The executable is read as bytes and loaded from memory. This happens anew on every
            // call, so one used_asBasetype check can load it up to five times.
            byte[] fileBytes = System.IO.File.ReadAllBytes(path + "bin\\Debug\\Analysis_Part.exe");
            System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(fileBytes);
            string[] lines = System.IO.File.ReadAllLines(filename);
            foreach (string line in lines)
            {
                if (line.Length != 0)
                {
                    // Strips the '#' wrappers, so "#Tropical#" becomes "Tropical". Lattice
                    // variants and the int, uint and double entries are skipped.
                    string modifiedline = line.Substring(1, line.Length - 2);
                    if (!modifiedline.Contains("FiniteLattice") && !modifiedline.Contains("LatticeBasedOnBDD")
                        && modifiedline != "int" && modifiedline != "uint" && modifiedline != "double")
                    {
                        // reflection api works immediately client inputs is valid in the required sense
                        try
                        {
                            // Each registered class is looked up inside the namespace
                            // Analysis_Part. A class missing from the executable yields null, and
                            // the GetFields call then throws into the catch below.
                            System.Type t = assembly.GetType("Analysis_Part." + modifiedline);
                            System.Reflection.FieldInfo[] fields = t.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                            for (int q = 0; q < fields.Length; q++)
                            {
                                // Removing every "Analysis_Part." prefix leaves the type name as
                                // it appears in the registries. A private instance field of
                                // exactly that type marks the name as a base type.
                                string mod = fields[q].FieldType.FullName.Replace("Analysis_Part.", "");
                                if (mod == name)
                                    return true;
                                else if (name.Contains("Polynom"))
                                {
                                    // For names containing "Polynom", a field type whose text
                                    // merely contains the name is enough.
                                    if (mod.Contains(name))
                                        return true;
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Config-file-Inconsistence! Inform the developer.", "Info", MessageBoxButtons.OK);
                            // A lookup failure reports inconsistent config files and ends the scan
                            // of this file with false.
                            return false;
                        }
                    }
                }
                
            }

            return false;
        }

        /// <summary>
        /// removes generated semiring
        /// </summary>
        /// <param name="name"></param>
        private void deleteSR(string name)
        {
            string folderpath = System.IO.Directory.GetCurrentDirectory();
            string path = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\Analysis_Part\\Analysis_Part\\";

            // The .csproj is read as text to learn whether the class was ever added to the
            // project.
            string test = System.IO.File.ReadAllText(path + "Analysis_Part.csproj");

            // detects if the semiring is already part of the project of the LEC
            int index = test.LastIndexOf("<Compile Include=\"" + name + ".cs\">");
            // Only classes with a Compile entry in the project are deleted. Otherwise the whole
            // method does nothing.
            if (index > 0)
            {
                // The entry is removed and the solution rebuilt before any registry changes, so an
                // exception here skips all registry edits.
                this.RemoveFilesInProject(path, name + ".cs");
                try
                {
                    // try to build the LEC project
                    Compiler.Build(System.IO.Directory.GetParent(System.IO.Directory.GetParent(path.ToString()).ToString()).ToString() + "\\PAWS.sln");

                    string targetPath1 = System.IO.Path.Combine(path + "bin\\Debug\\", "Analysis_Part.exe");
                    string targetPath2 = System.IO.Path.Combine(folderpath, "Analysis_Part.exe");

                    // update configfile-arbitrarysr
                    string repair = System.IO.File.ReadAllText("config_ASR.txt");
                    index = repair.LastIndexOf("#" + name + "#");
                    // For example, with "\n#A#\n#B#" and name B, "#B#" lies at 5, so the search
                    // switches to "\n#B#" at 4. Removing 4 characters at 4 leaves "\n#A#".
                    if (index < 0 || index != 1)
                        index = repair.LastIndexOf("\n#" + name + "#");
                    int offset = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        if (index > 1)
                            repair = repair.Remove(index, offset + 1);
                        // With the same text and name A, "#A#" lies at index 1 and its 3
                        // characters are removed, leaving "\n\n#B#".
                        if (index == 1)
                            repair = repair.Remove(index, offset);
                        System.IO.File.WriteAllText("config_ASR.txt", repair);

                        targetPath1 = System.IO.Path.Combine(folderpath, "config_ASR.txt");
                        targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_ASR.txt");

                        // The edited registry is copied over its twin in bin\Debug, as
                        // tryToCompile does after adding an entry.
                        System.IO.File.Copy(targetPath1, targetPath2, true);
                    }

                    // update configfile-constructor
                    repair = System.IO.File.ReadAllText("config_stringConstr.txt");
                    index = repair.LastIndexOf("#" + name + "#");
                    if (index < 0 || index != 1)
                        index = repair.LastIndexOf("\n#" + name + "#");
                    offset = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        if (index > 1)
                            repair = repair.Remove(index, offset + 1);
                        if (index == 1)
                            repair = repair.Remove(index, offset);
                        System.IO.File.WriteAllText("config_stringConstr.txt", repair);

                        targetPath1 = System.IO.Path.Combine(folderpath, "config_stringConstr.txt");
                        targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_stringConstr.txt");

                        System.IO.File.Copy(targetPath1, targetPath2, true);
                    }

                    // update configfile-modul
                    repair = System.IO.File.ReadAllText("config_modules.txt");
                    index = repair.LastIndexOf("#" + name + "#");
                    if (index < 0 || index != 1)
                        index = repair.LastIndexOf("\n#" + name + "#");
                    offset = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        if (index > 1)
                            repair = repair.Remove(index, offset + 1);
                        if (index == 1)
                            repair = repair.Remove(index, offset);
                        System.IO.File.WriteAllText("config_modules.txt", repair);
                    }

                    // update configfile-field
                    repair = System.IO.File.ReadAllText("config_field.txt");
                    index = repair.LastIndexOf("#" + name + "#");
                    if (index < 0 || index != 1)
                        index = repair.LastIndexOf("\n#" + name + "#");
                    offset = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        if (index > 1)
                            repair = repair.Remove(index, offset + 1);
                        if (index == 1)
                            repair = repair.Remove(index, offset);
                        System.IO.File.WriteAllText("config_field.txt", repair);
                        targetPath1 = System.IO.Path.Combine(folderpath, "config_field.txt");
                        targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_field.txt");

                        System.IO.File.Copy(targetPath1, targetPath2, true);
                    }

                    // update configfile-DP
                    repair = System.IO.File.ReadAllText("config_DP.txt");
                    index = repair.LastIndexOf("#" + name + "#");
                    if (index < 0 || index != 1)
                        index = repair.LastIndexOf("\n#" + name + "#");
                    offset = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        if (index > 1)
                            repair = repair.Remove(index, offset + 1);
                        if (index == 1)
                            repair = repair.Remove(index, offset);
                        System.IO.File.WriteAllText("config_DP.txt", repair);
                        targetPath1 = System.IO.Path.Combine(folderpath, "config_DP.txt");
                        targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_DP.txt");

                        System.IO.File.Copy(targetPath1, targetPath2, true);
                    }

                    // update configfile-euclid
                    repair = System.IO.File.ReadAllText("config_euclid.txt");
                    index = repair.LastIndexOf("#" + name + "#");
                    if (index < 0 || index != 1)
                        index = repair.LastIndexOf("\n#" + name + "#");
                    offset = ("#" + name + "#").Length;
                    if (index > 0)
                    {
                        if (index > 1)
                            repair = repair.Remove(index, offset + 1);
                        if (index == 1)
                            repair = repair.Remove(index, offset);
                        System.IO.File.WriteAllText("config_euclid.txt", repair);
                        targetPath1 = System.IO.Path.Combine(folderpath, "config_euclid.txt");
                        targetPath2 = System.IO.Path.Combine(path + "bin\\Debug\\", "config_euclid.txt");

                        System.IO.File.Copy(targetPath1, targetPath2, true);
                    }

                    // Toggles the name in comboBox1; since a deleted class was listed there, this
                    // usually removes it.
                    this.updateComboboxes(name);

                    // Deletes the copy in the project folder and any leftover copy in the working
                    // folder.
                    if (System.IO.File.Exists(path + name + ".cs"))
                    {
                        try
                        {
                            System.IO.File.Delete(path + name + ".cs");
                            System.IO.File.Delete(folderpath + "\\" + name + ".cs");
                        }
                        catch (FileNotFoundException)
                        {
                        }
                    }
                }
                catch (Exception e)
                {
                    // On any exception after the removal, the Compile entry is written back into
                    // the project and the exception is shown in full.
                    IncludeFilesInProject(path, name + ".cs");
                    MessageBox.Show(e.ToString(), "Error", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// update combobox depending on the active panel
        /// </summary>
        /// <param name="classname"></param>
        public void updateComboboxes(string classname)
        {
            // Each template panel reloads its attribute choices, which can list generated
            // semirings. Field-Extension panels get no refresh.
            if (this.getGuiPanel() == "Arbitrary Semiring")
                ((ArbitrarySRPanel)this.x).updateAttributes();
            if (this.getGuiPanel() == "Field-OfFraction")
                ((FieldOfFractionPanel)this.x).updateAttributes();
            if (this.getGuiPanel() == "Lattice-based")
                ((LMonoidPanel)this.x).updateAttributes();
            if (this.getGuiPanel() == "Direct Product")
                ((DirectProductPanel)this.x).updateAttributes();

            // Toggles the name: removed if listed, added if not. tryToCompile calls this after a
            // build and deleteSR after a removal.
            if (this.comboBox1.Items.Contains(classname))
            {
                this.comboBox1.Items.Remove(classname);
            }
            else
            {
                this.comboBox1.Items.Add(classname);
            }

        }

        /// <summary>
        /// write specified userinput to the method depiction area of current GUIelement corresponding to client inputs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addUsercode_Click(object sender, EventArgs e)
        {
            // Writing needs text in sourceBox and the box enabled. It starts disabled, so a panel
            // must have enabled it first.
            if (!string.IsNullOrEmpty(sourceBox.Text) && sourceBox.Enabled == true)
            {
                // The cast assumes the Arbitrary Semiring panel is shown; any other panel type
                // throws InvalidCastException here.
                Control c = ((ArbitrarySRPanel)x).getActiveOne();
                if (c != null)
                    ((ArbitrarySRPanel)x).writeMethod(sourceBox.Text, c.Name, c);
                ((ArbitrarySRPanel)x).activateAll();
            }
            else
            {
                if (String.IsNullOrEmpty(sourceBox.Text))
                    MessageBox.Show("No sourcecode defined!", "Info", MessageBoxButtons.OK);
                else
                    MessageBox.Show("First activate sourcebox!", "Info", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// clears sourcebox and activates every element of current GUIelement
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancel_Click(object sender, EventArgs e)
        {
            this.sourceBox.Clear();
            // Direct Product and Field-Extension panels have no activateAll call here, so for them
            // cancel only clears the source box.
            switch (this.getGuiPanel())
            {
                case "Arbitrary Semiring":
                    ((ArbitrarySRPanel)this.x).activateAll();
                    break;
                case "Lattice-based":
                    ((LMonoidPanel)this.x).activateAll();
                    break;
                case "Field-OfFraction":
                    ((FieldOfFractionPanel)this.x).activateAll();
                    break;

            }
        }

        /// <summary>
        /// validates that given classname differs from constant classnames
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool checkConstantClassname(string name)
        {
            // Names of built-in classes are refused as semiring names, checked one by one before
            // any file is read.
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
            if (name == "BDDModel")
                return false;
            if (name == "FiniteLattice")
                return false;
            if (name == "DataController")
                return false;
            if (name == "Rational")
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
            if (name == "linenum_rtf")
                return false;
            // Any name containing "Modulo-" or "-FiniteLattice" is refused as well, not only exact
            // matches.
            if (name.Contains("Modulo-"))
                return false;
            if (name.Contains("-FiniteLattice"))
                return false;

            string path = System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetParent(System.IO.Directory.GetCurrentDirectory()).ToString()).ToString()).ToString() + "\\Analysis_Part\\Analysis_Part\\bin\\Debug\\";
            // A name used in the last analysis session is refused with a message, as in the
            // generate and delete handlers.
            string[] lines = System.IO.File.ReadAllLines(path + "config_lastsession_save.txt");
            foreach (string line in lines)
            {
                if (line.Length != 0)
                {
                    if (line == name)
                    {
                        MessageBox.Show("You used this semiring in your last session.\nPlease delete all matrices in LEC and return to SRGenerator \nfor any updates on the semiring.", "Info", MessageBoxButtons.OK);
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// resets the current semiring panel of the client or forces override of
        /// parametrization of corresponding guicheckbox
        /// </summary>
        public void resetOrOverride()
        {
            // capitalize first letter
            if (!char.IsUpper(this.classname_box.Text[0]))
                this.classname_box.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(this.classname_box.Text);

            bool control = false;
            if (!control)
            {
                // A name already used as a field type by another registered class stops the whole
                // procedure, and the panel is not reset.
                control = used_asBasetype(this.classname_box.Text);
                if (control)
                    MessageBox.Show("This Semiring is used as basetype. Delete no possible.\nFirst delete all semirings depending on that one!", "Info", MessageBoxButtons.OK);
            }

            // get checkboxes back while switching panel/sr.
            if (checkConstantClassname(this.classname_box.Text) && !control)
            {
                // This branch is entered when checkAllClassname returns false or a registry file
                // already lists the name.
                bool test = this.controller.checkAllClassname(this.classname_box.Text);
                if (!test || !classNotExists(this.classname_box.Text))
                {
                    // A registered class can be overridden only by first deleting it from the
                    // project and all registries.
                    if (!classNotExists(this.classname_box.Text))
                    {
                        MsgBoxResult result = MsgBoxResult.Yes;
                        result = Microsoft.VisualBasic.Interaction.MsgBox("Do you want to override the inputs for " + this.classname_box.Text + ".cs ? ",
                                                                                    MsgBoxStyle.YesNo, "Override");

                        if (result == MsgBoxResult.Yes)
                        {
                            this.deleteSR(this.classname_box.Text);
                            test = this.controller.checkAllClassname(this.classname_box.Text);
                            if (!test)
                            {
                                this.controller.deletedata(this.classname_box.Text);
                                this.classname = this.classname_box.Text;
                                this.current.Text = this.classname;

                                // Toggles the name in classname_box: added if missing, removed if
                                // present.
                                if (!this.classname_box.Items.Contains(this.classname_box.Text))
                                {
                                    this.classname_box.Items.Add(this.classname_box.Text);
                                }
                                else
                                {
                                    this.classname_box.Items.Remove(this.classname_box.Text);
                                }
                            }
                            else
                            {
                                this.classname = this.classname_box.Text;
                                this.current.Text = this.classname;
                            }
                        }
                        else
                        {
                            // Declining the override empties the name box and leaves classname and
                            // the panel untouched.
                            this.classname_box.Text = "";
                            return;
                        }
                    }
                    else
                    {
                        MsgBoxResult result = MsgBoxResult.Yes;

                        // Reached when the name is in no registry but checkAllClassname returned
                        // false. Only the stored inputs are discarded on Yes, and no files change.
                        bool test1 = this.controller.checkAllClassname(this.classname_box.Text);
                        if (!test1)
                        {
                            result = Microsoft.VisualBasic.Interaction.MsgBox("Do you want to override the inputs for " + this.classname_box.Text + "? ",
                                                                                        MsgBoxStyle.YesNo, "Override");
                            if (result == MsgBoxResult.Yes)
                            {
                                this.controller.deletedata(this.classname_box.Text);
                                this.classname = this.classname_box.Text;
                                this.current.Text = this.classname;
                                if (!this.classname_box.Items.Contains(this.classname_box.Text))
                                {
                                    this.classname_box.Items.Add(this.classname_box.Text);
                                }
                                else
                                {
                                    this.classname_box.Items.Remove(this.classname_box.Text);
                                }
                            }
                            else
                            {
                                this.classname_box.Text = "";
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // A fresh name becomes active without prompting.
                    this.classname = this.classname_box.Text;
                    this.current.Text = this.classname;
                }
                if (this.getGuiPanel() != "")
                {
                    // The panel is rebuilt only if a template is checked, giving the new name an
                    // empty panel.
                    this.resetPanel(this.getGuiPanel());
                }
            }
        }

        /// <summary>
        /// selects the corresponding instance of the GUIelement that should be shown
        /// on the right hand side of the GUIelement and instantiates missing objects
        /// </summary>
        /// <param name="panel"></param>
        public void resetPanel(string panel)
        {
            // Every case starts from a new attributes list; the switch has no default, so an
            // unknown name reattaches the old x.
            this.attributes = new List<string>();
            switch (panel)
            {
                case "Direct Product":
                    x = new DirectProductPanel(this.attributes, this.classname);
                    x.Location = new System.Drawing.Point(0, 0);
                    this.cn1.setView((IView1)x);
                    break;
                // Field-OfFraction also gets a new methods map, and its panel goes to cn1 without
                // a model assignment.
                case "Field-OfFraction":
                    this.methods = new Dictionary<string, string>();
                    x = new FieldOfFractionPanel(this.attributes, this.methods, this.sourceBox, this.classname, this.textBox1);
                    x.Location = new System.Drawing.Point(0, 0);
                    this.cn1.setView((IView1)x);
                    break;
                case "Field-Extension":
                    x = new FieldExtPanel(this.sourceBox, this.classname, this.textBox1);
                    x.Location = new System.Drawing.Point(0, 0);
                    this.cn1.setView((IView1)x);
                    break;
                // Uses the same flag defaults as the constructor, and the new panel goes to cn2.
                case "Arbitrary Semiring":
                    this.freemethods = new Dictionary<string, string>();
                    this.optional = new Dictionary<string, string>();
                    this.optionalinfo = new Dictionary<string, List<string>>();
                    x = new ArbitrarySRPanel(this.attributes, this.freemethods, this.optional, this.optionalinfo, this.classname, this.sourceBox, true, false, false, false, this.textBox1);
                    x.Location = new System.Drawing.Point(0, 0);
                    this.cn2.setView((IView2)x);
                    break;
                case "Lattice-based":
                    this.methods = new Dictionary<string, string>();
                    x = new LMonoidPanel(this.attributes, this.methods, this.classname, this.sourceBox, this.textBox1);
                    this.cn1.setView((IView1)x);
                    this.cn1.setModel(((Controller)this.controller).getModel("Lattice-based"));
                    break;
            }
            x.Parent = panel2;
            x.Size = x.Parent.Size;
            x.TabIndex = 0;
            x.Anchor = (((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right))));
            // panel2 is emptied before the new panel is added, so only one template panel is ever
            // inside it.
            this.panel2.Controls.Clear();
            this.panel2.Controls.Add(x);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel2.Visible = true;
        }

        //#######################################################################################################
        //
        //                                          PROPOSED HELPER
        //
        //#######################################################################################################

        /// <summary>
        /// decodes active guicheckbox; checks first the semiautomatic sr object then the fullautomatic object
        /// due to assumption that a client uses the active panel within the semiautomatic object
        /// </summary>
        /// <returns></returns>
        public string getGuiPanel()
        {
            // if active panel is within the arbitrary sr branch
            if (semiauto_sr.CheckedItems.Count > 0)
                return semiauto_sr.SelectedItem.ToString();

            // if active panel is within the predefined sr branch
            else if (fullauto_sr.CheckedItems.Count > 0)
                return fullauto_sr.SelectedItem.ToString();

            // else
            else return "";
        }

        /// <summary>
        /// given a classname that isn't used the GUIelement emerges to the corresponding object
        /// of a user defined one in order to prepair GUIelement for setting inputs and to get a
        /// clean field of operation; e.g. c++ (clean room)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void setName_Click(object sender, EventArgs e)
        {
            bool control = true;
            // '#' wraps each entry in the registry files, so a name containing it is refused.
            control = classname_box.Text.Contains("#");
            if (String.IsNullOrEmpty(this.classname_box.Text) | control)
            {
                MessageBox.Show("Please enter a name (without #) for the Semiring or select the corresponding template-panel", "Error", MessageBoxButtons.OK);
            }
            else
            {
                this.resetOrOverride();
            }
        }

        /// <summary>
        /// invoked when the client selects new classname from GUIelement-combobox; update the current crucial variables
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void classname_box_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.classname = classname_box.SelectedText;
            // Overwrites the value from the line above, so the combobox text decides the
            // classname.
            this.classname = classname_box.Text;
            this.current.Text = this.classname;
            // Both lists are unchecked and deselected first, so only the template stored for the
            // picked name ends up checked.
            if (this.semiauto_sr.CheckedItems.Count != 0)
            {
                semiauto_sr.SetItemCheckState(semiauto_sr.SelectedIndex, CheckState.Unchecked);
                semiauto_sr.SelectedIndex = -1;
            }
            if (this.fullauto_sr.CheckedItems.Count != 0)
            {
                fullauto_sr.SetItemCheckState(fullauto_sr.SelectedIndex, CheckState.Unchecked);
                fullauto_sr.SelectedIndex = -1;
            }

            // Each template kind maps to a fixed index of the designer's item order. Checking and
            // selecting raises the ItemCheck and SelectedIndexChanged handlers, which rebuild the
            // panel.
            string masterModel = ((Controller)this.controller).getModelbyClassname(this.classname);
            if (masterModel == "Direct Product")
            {
                this.fullauto_sr.SetItemCheckState(0, CheckState.Checked);
                this.fullauto_sr.SelectedIndex = 0;
            }
            if (masterModel == "Field-Extension")
            {
                this.fullauto_sr.SetItemCheckState(2, CheckState.Checked);
                this.fullauto_sr.SelectedIndex = 2;
            }
            if (masterModel == "Field-OfFraction")
            {
                this.fullauto_sr.SetItemCheckState(1, CheckState.Checked);
                this.fullauto_sr.SelectedIndex = 1;
            }
            if (masterModel == "Arbitrary Semiring")
            {
                this.semiauto_sr.SetItemCheckState(1, CheckState.Checked);
                this.semiauto_sr.SelectedIndex = 1;
            }
            if (masterModel == "Lattice-based")
            {
                this.semiauto_sr.SetItemCheckState(0, CheckState.Checked);
                this.semiauto_sr.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// respects changes in the underlying model that need to be shown on
        /// viewlevel!
        /// </summary>
        /// <param name="model"></param>
        /// <param name="e"></param>
        public void viewListchanged(IModel model, ViewEventArgs e)
        {
            // Model change notifications toggle the name in classname_box: added if absent,
            // removed if present.
            if (!this.classname_box.Items.Contains(e.name))
            {
                this.classname_box.Items.Add(e.name);
            }
            else
            {
                this.classname_box.Items.Remove(e.name);
            }
        }

        //#######################################################################################################
        //
        //                                          SAVE & LOAD
        //
        //#######################################################################################################
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Title = "Save your semirings.";
                saveFileDialog1.ShowDialog();
                // A cancelled dialog leaves FileName empty, and then nothing is saved.
                if (saveFileDialog1.FileName != "")
                {
                    controller.saveState(saveFileDialog1.FileName);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Some error occurs.");
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Check the file name and verify that the file is
                    // not already being accessed by some other thread
                    // or process. If the file is not locked open it and
                    // return the FileStream.
                    if ((openFileDialog1.OpenFile()) != null)
                    {
                        string path = openFileDialog1.FileName;

                        System.Runtime.Serialization.IFormatter formatter = new
                        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        // During deserialization, types are resolved through
                        // Program.AutosaveBinder.
                        formatter.Binder = new Program.AutosaveBinder();

                        try
                        {
                            Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                            try
                            {
                                // The file must contain a dictionary of DataModel keyed by string.
                                // Any other content fails the cast, and the message below reports
                                // it.
                                this.controller.setModels(
                                    (Dictionary<string, DataModel>)formatter.Deserialize(stream));

                                // After a successful load, classname_box is rebuilt from the four
                                // models, as setController does.
                                this.classname_box.Items.Clear();

                                updateListfromAutosave("Arbitrary Semiring");
                                updateListfromAutosave("Field-OfFraction");
                                updateListfromAutosave("Direct Product");
                                updateListfromAutosave("Lattice-based");
                            }
                            catch (Exception ie)
                            {
                                MessageBox.Show("Error: Could not read file from disk. Original error: " + ie.Message);
                            }
                            // The stream is closed whether loading succeeded or failed. An error
                            // opening the FileStream is swallowed by the empty catch below.
                            stream.Close();
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception q)
                {
                    MessageBox.Show("Error: Could not read file from disk. Original error: " + q.Message);
                }
            }
        }

        /// <summary>
        /// auto-generated: GUI elements resets to init config
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components stays null in this form, so only the base class disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// init GUI elements
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.sourceBox = new System.Windows.Forms.RichTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.code_generation = new System.Windows.Forms.Button();
            this.compile_build = new System.Windows.Forms.Button();
            this.semiauto_sr = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.current = new System.Windows.Forms.TextBox();
            this.setName = new System.Windows.Forms.Button();
            this.classname_box = new System.Windows.Forms.ComboBox();
            this.fullauto_sr = new System.Windows.Forms.CheckedListBox();
            this.delete_sr = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.reset = new System.Windows.Forms.Button();
            this.help = new System.Windows.Forms.Button();
            this.helppanel = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.addUsercode = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cancel = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(740, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 26);
            this.label1.TabIndex = 24;
            this.label1.Text = "Source Box:\r\n\r\n";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.Location = new System.Drawing.Point(19, 525);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(1090, 70);
            this.richTextBox1.TabIndex = 25;
            this.richTextBox1.Text = "";
            // 
            // sourceBox
            // 
            this.sourceBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sourceBox.Enabled = false;
            this.sourceBox.Location = new System.Drawing.Point(743, 101);
            this.sourceBox.Name = "sourceBox";
            this.sourceBox.Size = new System.Drawing.Size(365, 413);
            this.sourceBox.TabIndex = 26;
            this.sourceBox.Text = "";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel2.Location = new System.Drawing.Point(192, 34);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(540, 480);
            this.panel2.TabIndex = 27;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label4.Location = new System.Drawing.Point(46, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 26);
            this.label4.TabIndex = 16;
            this.label4.Text = "class name:\r\n\r\n";
            // 
            // code_generation
            // 
            this.code_generation.Location = new System.Drawing.Point(17, 403);
            this.code_generation.Name = "code_generation";
            this.code_generation.Size = new System.Drawing.Size(117, 23);
            this.code_generation.TabIndex = 15;
            this.code_generation.Text = "generate code\r\n";
            this.code_generation.UseVisualStyleBackColor = true;
            this.code_generation.Click += new System.EventHandler(this.code_generation_Click_1);
            // 
            // compile_build
            // 
            this.compile_build.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.compile_build.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.compile_build.Location = new System.Drawing.Point(17, 438);
            this.compile_build.Name = "compile_build";
            this.compile_build.Size = new System.Drawing.Size(117, 23);
            this.compile_build.TabIndex = 20;
            this.compile_build.Text = "Go Back";
            this.compile_build.UseVisualStyleBackColor = false;
            this.compile_build.Click += new System.EventHandler(this.compile_build_click);
            // 
            // semiauto_sr
            // 
            this.semiauto_sr.BackColor = System.Drawing.Color.LightCoral;
            this.semiauto_sr.CheckOnClick = true;
            this.semiauto_sr.FormattingEnabled = true;
            this.semiauto_sr.Items.AddRange(new object[] {
            "Lattice-based",
            "Arbitrary Semiring"});
            this.semiauto_sr.Location = new System.Drawing.Point(12, 325);
            this.semiauto_sr.Name = "semiauto_sr";
            this.semiauto_sr.Size = new System.Drawing.Size(138, 34);
            this.semiauto_sr.TabIndex = 21;
            this.semiauto_sr.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.semiauto_sr_ItemCheck);
            this.semiauto_sr.SelectedIndexChanged += new System.EventHandler(this.semiauto_sr_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 248);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(156, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Choose Template Options:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.current);
            this.panel1.Controls.Add(this.setName);
            this.panel1.Controls.Add(this.classname_box);
            this.panel1.Controls.Add(this.fullauto_sr);
            this.panel1.Controls.Add(this.delete_sr);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.reset);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.semiauto_sr);
            this.panel1.Controls.Add(this.compile_build);
            this.panel1.Controls.Add(this.code_generation);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Location = new System.Drawing.Point(19, 34);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(163, 480);
            this.panel1.TabIndex = 22;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 68);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(137, 26);
            this.label5.TabIndex = 37;
            this.label5.Text = "Select a classname or set a\r\nnew one.";
            // 
            // current
            // 
            this.current.Enabled = false;
            this.current.Location = new System.Drawing.Point(12, 35);
            this.current.Name = "current";
            this.current.Size = new System.Drawing.Size(138, 20);
            this.current.TabIndex = 36;
            // 
            // setName
            // 
            this.setName.Location = new System.Drawing.Point(37, 124);
            this.setName.Name = "setName";
            this.setName.Size = new System.Drawing.Size(89, 37);
            this.setName.TabIndex = 30;
            this.setName.Text = "set new name \r\nor reset name";
            this.setName.UseVisualStyleBackColor = true;
            this.setName.Click += new System.EventHandler(this.setName_Click);
            // 
            // classname_box
            // 
            this.classname_box.FormattingEnabled = true;
            this.classname_box.Location = new System.Drawing.Point(13, 97);
            this.classname_box.Name = "classname_box";
            this.classname_box.Size = new System.Drawing.Size(138, 21);
            this.classname_box.TabIndex = 29;
            this.classname_box.SelectedIndexChanged += new System.EventHandler(this.classname_box_SelectedIndexChanged);
            // 
            // fullauto_sr
            // 
            this.fullauto_sr.CheckOnClick = true;
            this.fullauto_sr.FormattingEnabled = true;
            this.fullauto_sr.Items.AddRange(new object[] {
            "Direct Product",
            "Field-OfFraction",
            "Field-Extension"});
            this.fullauto_sr.Location = new System.Drawing.Point(12, 267);
            this.fullauto_sr.Name = "fullauto_sr";
            this.fullauto_sr.Size = new System.Drawing.Size(138, 49);
            this.fullauto_sr.TabIndex = 28;
            this.fullauto_sr.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.semiauto_sr_ItemCheck);
            this.fullauto_sr.SelectedIndexChanged += new System.EventHandler(this.fullauto_sr_SelectedIndexChanged);
            // 
            // delete_sr
            // 
            this.delete_sr.Location = new System.Drawing.Point(49, 208);
            this.delete_sr.Name = "delete_sr";
            this.delete_sr.Size = new System.Drawing.Size(71, 23);
            this.delete_sr.TabIndex = 27;
            this.delete_sr.Text = "Delete";
            this.delete_sr.UseVisualStyleBackColor = true;
            this.delete_sr.Click += new System.EventHandler(this.deletesr_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(12, 181);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(139, 21);
            this.comboBox1.TabIndex = 25;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 164);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(142, 13);
            this.label3.TabIndex = 24;
            this.label3.Text = "Remove generated semiring:";
            // 
            // reset
            // 
            this.reset.Location = new System.Drawing.Point(17, 374);
            this.reset.Name = "reset";
            this.reset.Size = new System.Drawing.Size(117, 23);
            this.reset.TabIndex = 23;
            this.reset.Text = "Reset view";
            this.reset.UseVisualStyleBackColor = true;
            this.reset.Click += new System.EventHandler(this.reset_Click);
            // 
            // help
            // 
            this.help.Location = new System.Drawing.Point(192, 5);
            this.help.Name = "help";
            this.help.Size = new System.Drawing.Size(64, 23);
            this.help.TabIndex = 28;
            this.help.Text = "Help";
            this.help.UseVisualStyleBackColor = true;
            this.help.Click += new System.EventHandler(this.help_Click);
            // 
            // helppanel
            // 
            this.helppanel.Location = new System.Drawing.Point(0, 0);
            this.helppanel.Name = "helppanel";
            this.helppanel.Size = new System.Drawing.Size(200, 100);
            this.helppanel.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(812, 41);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(296, 20);
            this.textBox1.TabIndex = 31;
            // 
            // addUsercode
            // 
            this.addUsercode.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.addUsercode.Location = new System.Drawing.Point(919, 69);
            this.addUsercode.Name = "addUsercode";
            this.addUsercode.Size = new System.Drawing.Size(106, 23);
            this.addUsercode.TabIndex = 33;
            this.addUsercode.Text = "add implementation ";
            this.addUsercode.UseVisualStyleBackColor = false;
            this.addUsercode.Click += new System.EventHandler(this.addUsercode_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(743, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 34;
            this.label6.Text = "Function:";
            // 
            // cancel
            // 
            this.cancel.Location = new System.Drawing.Point(1034, 69);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(75, 23);
            this.cancel.TabIndex = 35;
            this.cancel.Text = "cancel";
            this.cancel.UseVisualStyleBackColor = true;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1120, 24);
            this.menuStrip1.TabIndex = 36;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsToolStripMenuItem,
            this.openToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.saveAsToolStripMenuItem.Text = "Save as";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1120, 600);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.addUsercode);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.sourceBox);
            this.Controls.Add(this.help);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Semiring Generator";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
