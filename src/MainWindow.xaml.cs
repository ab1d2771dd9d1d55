/*
 * Runs a user-chosen interpreter on a script named after the window title, feeds it a scenario's
 * input from embedded resources, and shows its output line by line beside the expected output. The
 * constructor checks a registry value, restores the saved interpreter path and fills the scenario
 * list from resource names. The check button then drives FakeCmd, which starts the process with
 * redirected streams, and CreateOutput, which compares the captured lines with the expected ones
 * and colours them. The browse button stores the interpreter path in the user settings, and the
 * constructor reads it back on the next start. Each check builds a new FakeCmd and CreateOutput,
 * so no comparison state carries over between checks.
 */
namespace TestsHelp {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Markup;


/// <summary>
/// MainWindow
/// </summary>
public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// The framework check runs before InitializeComponent, so no window is built when it
        /// fails. After that the constructor restores the saved interpreter path and lists the
        /// scenarios.
        /// </summary>
        public MainWindow()
        {
            /* this is for Microsoft .Net Framework 4.0 ... and we MUST show about it, before we run the window */
            string output = string.Empty;
            bool framework_ok = false;
            // OpenSubKey returns null for a missing key, so a missing key surfaces here as a
            // NullReferenceException. The empty catch leaves output empty, and the comparison
            // below then fails.
            try
            {
                output = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Microsoft").OpenSubKey(".NETFramework").OpenSubKey("Policy").OpenSubKey("v4.0").GetValue("30319").ToString();
            }
            catch (Exception)
            {
            }
            // Only this exact string passes. Any other value, or a failed lookup, leads to the
            // prompt.
            framework_ok = (output == "30319-30319");
            if (!framework_ok)
            {
                string message = "Kahjuks pole teie arvutisse installeeritud Microsoft .Net Framework v4.0!" + Environment.NewLine + Environment.NewLine + "Kas soovite minna Microsoft .Net Framework v4.0 allalaadimise lehele?";
                var answer = MessageBox.Show(message, "Ilmnes viga!", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                if (answer == MessageBoxResult.Yes)
                {
                    Process.Start("http://www.microsoft.com/en-us/download/details.aspx?id=17851");
                }
                // Exits with code 0 whether or not the user chose to open the download page, so
                // the window never opens when the check fails.
                Environment.Exit(0);
            }
            InitializeComponent();
            // A saved path means the interpreter was already chosen in an earlier session, so the
            // check button can be enabled without browsing again.
            if (Properties.Settings.Default.sLocation != string.Empty)
            {
                txbPath.Text = Properties.Settings.Default.sLocation;
                if (cmbS.SelectedIndex != -1)
                {
                    btnCheck.IsEnabled = true;
                }
            }
            // Scenario names come from the embedded resource names. Input files are the .txt
            // resources whose name lacks "output", which also leaves out both expected-output
            // variants.
            string[] f_array = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string res in f_array)
            {
                if (res.Contains(".txt") && !res.Contains("output"))
                {
                    // Takes the 11 characters just before the trailing ".txt". For
                    // "TestsHelp.Resources.fake_abcdefghijk.txt" the start is Length - 15 and the
                    // result is "abcdefghijk". Button_Click_2 uses the same slicing.
                    string name = res.Substring(res.Length - 15, 11);
                    cmbS.Items.Add(name);
                }
            }
        }

        /// <summary>
        /// Check flow: verify the script exists, run it with the scenario's input as stdin, show
        /// stderr in red, then compare stdout with the expected output and delete andmebaas.txt
        /// from the working directory.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            lbl.Text = string.Empty;
            try
            {
                // The script is looked up in the working directory under the window title, so
                // renaming the window changes which file is run.
                string tests_path = Environment.CurrentDirectory + "\\" + this.Title + ".py";
                if (!System.IO.File.Exists(tests_path))
                {
                    throw new System.Exception("Could not find file '" + this.Title + ".py'");
                }
                string output = string.Empty;
                // With no scenario selected, SelectedValue is null and the name becomes
                // "TestsHelp.Resources.fake_.txt". The resource stream is then null, the
                // StreamReader constructor throws, and the outer catch shows the message.
                string verify_name = "TestsHelp.Resources.fake_" + cmbS.SelectedValue + ".txt";
                string[] inputs;
                try
                {
                    using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(verify_name))
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(stream))
                    {
                        // The same input resource is opened a second time. One reader is split
                        // into the inputs array for CreateOutput, and the other is fed line by
                        // line to the process.
                        using (System.IO.Stream stream_out = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(verify_name))
                        using (System.IO.StreamReader sr_out = new System.IO.StreamReader(stream_out))
                        {
                            inputs = Helper.SplitAtNewline(sr_out.ReadToEnd());
                            // This action runs on the process output event thread, not the UI
                            // thread. It only appends to a local string, which is read after Run
                            // returns.
                            Action<string> o = x => output += x + Environment.NewLine;
                            var proc = new FakeCmd(txbPath.Text, tests_path);
                            // stdout lines are appended to output through o. stderr lines go to
                            // proc.errorLines, which is then shown in red under the panels.
                            proc.Run(o, sr);
                            string f_out = "";
                            foreach (string item in proc.errorLines)
                            {
                                f_out += item + Environment.NewLine;
                            }
                            // The label is set even when stderr was empty, which clears any text
                            // left from an earlier run.
                            lbl.Foreground = Brushes.Red;
                            lbl.Text = f_out;
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                // Correct
                string correctOut = string.Empty;
                // Expected output lives in a parallel resource named "output_fake_" plus the
                // scenario name.
                using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TestsHelp.Resources.output_fake_" + cmbS.SelectedValue + ".txt"))
                using (System.IO.StreamReader sr = new System.IO.StreamReader(stream))
                {
                    correctOut = sr.ReadToEnd();
                    // CreateOutput splits both texts on CRLF and compares them. It also takes
                    // rtxbCorrect and cmbS, because a tolerated prompt line can make it load
                    // another expected-output resource.
                    CreateOutput c = new CreateOutput(output, correctOut, rtxbCorrect, cmbS, inputs);
                    c.ShowResults(rtxbActual, rtxbCorrect);
                }
                // delete andmebaas.txt
                System.IO.File.Delete(Environment.CurrentDirectory + "\\andmebaas.txt");
            }
            catch (Exception ex)
            {
                // Any failure in the check is reported here, whether the script, a resource or the
                // interpreter was not found, or the process could not be started.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shared text conventions for splitting output, locating prompt separators and numbering
        /// displayed lines.
        /// </summary>
        public class Helper
        {

            /// <summary>
            /// Splits only on CRLF, so a bare LF stays inside a line. Text ending in CRLF yields a
            /// trailing empty element: "a\r\nb\r\n" gives ["a", "b", ""].
            /// </summary>
            static public  string[] SplitAtNewline(string value)
            {
                return value.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            }

            /// <summary>
            /// "? " and ": " mark where a prompt ends. On a mismatch only the text up to and
            /// including the separator is shown. Each get returns a new array.
            /// </summary>
            static public string[] SymbolsWhereSplit
            {
                get { return new string[] { "? ", ": " }; }
            }

            static public string Newline
            {
                get { return "\n"; }
            }

            static public string LineNumberFormat
            {
                get { return "{0:000}. |  "; }
            }
        }

        /// <summary>
        /// Starts a process with stdout, stderr and stdin redirected. Stdout lines go to a caller
        /// action and stderr lines go to errorLines.
        /// </summary>
        public class FakeCmd
        {
            private string exe;
            private string[] args;

            /// <summary>
            /// exe may be a full path, a path with environment variables or a bare name found
            /// through PATH. args are joined into one command line.
            /// </summary>
            public FakeCmd(string exe, params string[] args)
            {
                this.exe = exe;
                this.args = args;
            }

            /// <summary>
            /// Builds a command line in which each argument is parsed back as one argument under
            /// the usual Windows quoting rules.
            /// </summary>
            private string EscapeArguments(params string[] args)
            {
                StringBuilder builder = new StringBuilder();
                Regex ctrlChars = new Regex(@"[\x00\x0A\x0D]"); //These can not be escaped
                Regex needQuotes = new Regex(@"\s|""");         //Contains whitespace or a quote character
                Regex escape = new Regex(@"(\\*)(""|$)");       //One or more backslashes followed by a quote character or the end of the string

                // A null args array gives an empty command line.
                for (int i = 0; args != null && i < args.Length; i++)
                {
                    if (args[i] == null) {
                        throw new ArgumentNullException("args[" + i + "]");
                    }
                    // NUL, LF and CR cannot be carried inside a quoted argument, so such arguments
                    // are rejected instead of quoted.
                    if (ctrlChars.IsMatch(args[i])) {
                        throw new ArgumentOutOfRangeException("args[" + i + "]");
                    }
                    // An empty argument is written as "" so it still counts as an argument.
                    if (args[i] == string.Empty){
                        builder.Append("\"\"");
                    }else{
                        if(needQuotes.IsMatch(args[i])){
                            builder.Append('"');
                            // Backslashes before a quote or before the closing quote are doubled,
                            // and each quote becomes \". For example, a b\ becomes "a b\\", and
                            // say "hi" becomes "say \"hi\"".
                            builder.Append(escape.Replace(args[i], m => m.Groups[1].Value + m.Groups[1].Value + (m.Groups[2].Value == "\"" ? "\\\"" : "")) );
                            builder.Append('"');
                        }
                        else
                        {
                            builder.Append(args[i]);
                        }
                    }
                    // Adds a space between arguments but not after the last one.
                    if(i + 1 < args.Length) builder.Append(' ');
                }
                return builder.ToString();
            }

            /// <summary>
            /// Filled from the stderr event handler and never cleared, so one FakeCmd instance
            /// covers one run.
            /// </summary>
            public List<string> errorLines = new List<string>();

            /// <summary>
            /// Resolves exe to a full path. An existing file is used as is, and a bare name is
            /// searched in each PATH entry in order.
            /// </summary>
            private string FindExePath(string exe)
            {
                exe = Environment.ExpandEnvironmentVariables(exe);
                if(!File.Exists(exe))
                {
                    if(Path.GetDirectoryName(exe) == string.Empty)
                    {
                        foreach(string test in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(';'))
                        {
                            string path = test.Trim();
                            if(!string.IsNullOrEmpty(path) && File.Exists(path = Path.Combine(path, exe))) return Path.GetFullPath(path);
                        }
                    }
                    // Reached for a path with a directory that does not exist, or for a bare name
                    // not found in any PATH entry. The exception carries the expanded name.
                    throw new FileNotFoundException(new FileNotFoundException().Message, exe);
                }
                return Path.GetFullPath(exe);
            }

            /// <summary>
            /// Blocks until the child exits and both redirected output streams have ended.
            /// </summary>
            public string Run(Action<string> output, System.IO.StreamReader input)
            {
                if(string.IsNullOrEmpty(exe)) throw new FileNotFoundException();
                if(output == null) throw new ArgumentNullException("output");
                // UseShellExecute must be false for stream redirection. The hidden-window options
                // keep a console from appearing.
                using(Process p = Process.Start(new ProcessStartInfo
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    ErrorDialog = false,
                    WorkingDirectory = Environment.CurrentDirectory,
                    FileName = FindExePath(exe),
                    Arguments = EscapeArguments(args)
                }))
                {
                    // Each event is set when its stream reports null data, which marks end of
                    // stream.
                    using(ManualResetEvent mreOut = new ManualResetEvent(false), mreErr = new ManualResetEvent(false))
                    {
                        // Handlers are attached before the asynchronous reads begin, so no early
                        // line is lost. They run on thread-pool threads.
                        p.OutputDataReceived += (o, e) => {if(e.Data == null) mreOut.Set(); else output(e.Data); };
                        p.BeginOutputReadLine();
                        p.ErrorDataReceived += (o, e) => {if(e.Data == null) mreErr.Set(); else errorLines.Add(e.Data);};
                        p.BeginErrorReadLine();

                        string aString;
                        // Input is written only after both asynchronous reads have started. A
                        // child that writes a lot while input is still being sent can then drain
                        // its pipes instead of blocking. A null input sends nothing.
                        while (input != null && null != (aString = input.ReadLine()))
                        {
                            p.StandardInput.WriteLine(aString);
                        }
                        // Closing stdin signals end of input. Without it, a script waiting for
                        // more input would never exit, and WaitForExit would hang.
                        p.StandardInput.Close();
                        // Waiting on both events as well ensures the end-of-stream callbacks have
                        // run. Every line has therefore reached output and errorLines before Run
                        // returns.
                        p.WaitForExit();
                        mreOut.WaitOne();
                        mreErr.WaitOne();
                        // Output reaches the caller through the output action, so this is always empty.
                        return string.Empty;
                    }
                }
            }
        }

        public partial class CreateOutput
        {
            /// <summary>
            /// Captured and expected output lines. generateActual may replace correct with an
            /// alternate expected text.
            /// </summary>
            private string[] actual;
            private string[] correct;
            private string[] inputs;
            /// <summary>
            /// The 1-based index of the first real mismatch, or -1 when none is found.
            /// generateCorrect uses it to decide where to stop.
            /// </summary>
            private int errorLocation = -1;
            private RichTextBox rtxbCorrect;
            private ComboBox cmbS;

            public CreateOutput(string actual, string correct, RichTextBox rtxbCorrect, ComboBox cmbS, string[] inputs)
            {
                this.actual = Helper.SplitAtNewline(actual);
                this.correct = Helper.SplitAtNewline(correct);
                this.rtxbCorrect = rtxbCorrect;
                this.cmbS = cmbS;
                this.inputs = inputs;
            }

            /// <summary>
            /// For example, AddLineNumber(3, "x") returns "003. |  x\n".
            /// </summary>
            private string AddLineNumber(int lineNumber, string value)
            {
                return string.Format(Helper.LineNumberFormat, lineNumber) + value + Helper.Newline;
            }

            /// <summary>
            /// Colours a differing line longer than 20 characters. Green means an accepted
            /// alternate prompt, yellow means a tolerated timestamp line, and red means a real
            /// difference.
            /// </summary>
            private Run redOrYellow(Run run, string actual, string last = "")
            {
                // Checks characters 1 to 20 for a timestamp shape: two digits, any character, two
                // digits, any character, four digits, a space, then three colon-separated digit
                // pairs. Such lines are tolerated as yellow. Callers pass only lines over 20
                // characters, as Substring(1, 20) requires.
                bool tolerated = Regex.IsMatch(actual.Substring(1, 20), @"\d\d.\d\d.\d{4} \d\d:\d\d:\d\d");
                // When the previous line is this index prompt ending in "-" and the current line
                // repeats the prompt, the line counts as an accepted alternate path and turns
                // green.
                if (last.Contains("Sisestage sademe indeks, mida soovite muuta (C): -"))
                {
                    tolerated = actual.Contains("Sisestage sademe indeks, mida soovite muuta (C): ");
                    if (tolerated)
                    {
                        run.Foreground = Brushes.Green;
                        return run;
                    }
                }
                if (!tolerated)
                {
                    run.Foreground = Brushes.Red;
                }
                else
                {
                    run.Foreground = Brushes.Yellow;
                }
                return run;
            }

            /// <summary>
            /// Walks the captured lines in order. Matching lines are green and tolerated lines
            /// yellow, and the first real mismatch is red and ends the walk.
            /// </summary>
            private FlowDocument generateActual()
            {
                Paragraph p = new Paragraph();
                // Stops one short of the last element, which after a trailing CRLF is the empty
                // string.
                for (int i = 0; i < actual.Length - 1; i++)
                {
                    Run r = new Run();
                    // A line past the end of correct counts as differing.
                    if (i >= correct.Length || !actual[i].Equals(correct[i]))
                    {
                        // A differing line of 20 characters or fewer skips redOrYellow. It keeps
                        // its default foreground and falls through to the red branch.
                        if (actual[i].Length > 20)
                        {
                            r = redOrYellow(r, actual[i], i > 0 ? actual[i - 1] : "");
                        }
                        // After a tolerated index prompt, the expected output is replaced by the
                        // "_output_fake_" variant of the scenario and the right pane is redrawn.
                        // Later lines in this loop compare against the new lines, and ShowResults
                        // redraws the pane from them again.
                        if (r.Foreground == Brushes.Green)
                        {
                            r.Text += AddLineNumber(i, actual[i]);
                            p.Inlines.Add(r);
                            string inp =  "TestsHelp.Resources._output_fake_" + cmbS.SelectedValue + ".txt";
                            using(Stream sr_out = Assembly.GetExecutingAssembly().GetManifestResourceStream(inp))
                            using (StreamReader temp_f = new StreamReader(sr_out))
                            {
                                string s = temp_f.ReadToEnd();
                                correct = Helper.SplitAtNewline(s);
                                this.rtxbCorrect.Document = generateCorrect();
                                this.rtxbCorrect.ScrollToEnd();
                            }
                        }
                        else if(r.Foreground == Brushes.Yellow)
                        {
                            r.Text += AddLineNumber(i, actual[i]);
                            p.Inlines.Add(r);
                        }
                        else
                        {
                            r.Foreground = Brushes.Red;
                            // Stored 1-based, so the initial -1 never matches a line in
                            // generateCorrect. Each check has its own CreateOutput, so the value
                            // never carries over to the next check.
                            errorLocation = i + 1;
                            // Cuts at the separator so only the prompt shows. "? " wins because it
                            // is checked last: for "Enter a: b? c", pos is 10 and the shown text
                            // is "Enter a: b? ".
                            if (actual[i].Contains(Helper.SymbolsWhereSplit[1]) || actual[i].Contains(Helper.SymbolsWhereSplit[0]))
                            {
                                int pos = -1;
                                if (actual[i].Contains(Helper.SymbolsWhereSplit[1]))
                                {
                                    pos = actual[i].IndexOf(Helper.SymbolsWhereSplit[1]);
                                }
                                if(actual[i].Contains(Helper.SymbolsWhereSplit[0]))
                                {
                                    pos = actual[i].IndexOf(Helper.SymbolsWhereSplit[0]);
                                }
                                r.Text += AddLineNumber(i, actual[i].Substring(0, pos + 2));
                            }
                            else
                            {
                                r.Text += AddLineNumber(i, actual[i]);
                            }
                            p.Inlines.Add(r);
                            break;
                        }
                    }
                    else
                    {
                        // A matching line is green, and the walk continues.
                        r.Foreground = Brushes.Green;
                        r.Text += AddLineNumber(i, actual[i]);
                        p.Inlines.Add(r);
                    }
                }
                return new FlowDocument() { Blocks = { p } };
            }

            /// <summary>
            /// Renders the expected lines in green as one Run. It stops at the line of the first
            /// mismatch, or shows all lines when errorLocation is -1.
            /// </summary>
            private FlowDocument generateCorrect()
            {
                FlowDocument d = new FlowDocument();
                Paragraph p = new Paragraph();
                Run r = new Run();
                r.Foreground = Brushes.Green;
                for (int i = 0; i <= correct.Length - 1; i++)
                {
                    // For example, errorLocation 5 stops at correct[4], the same index shown red
                    // in the actual pane.
                    if (errorLocation == i + 1)
                    {
                        if (correct[i].Contains(Helper.SymbolsWhereSplit[1]) || correct[i].Contains(Helper.SymbolsWhereSplit[0]))
                        {
                            int pos = -1;
                            if (correct[i].Contains(Helper.SymbolsWhereSplit[1]))
                            {
                                pos = correct[i].IndexOf(Helper.SymbolsWhereSplit[1]);
                            }
                            if (correct[i].Contains(Helper.SymbolsWhereSplit[0]))
                            {
                                pos = correct[i].IndexOf(Helper.SymbolsWhereSplit[0]);
                            }
                            
                            // The truncated prompt gets no trailing newline, since it is the last
                            // text shown.
                            r.Text += string.Format(Helper.LineNumberFormat, i) + correct[i].Substring(0, pos + 2);
                        }
                        else
                        {
                            r.Text += string.Format(Helper.LineNumberFormat, i) + correct[i] + Helper.Newline;
                        }
                        break;
                    }
                    else
                    {
                        r.Text += string.Format(Helper.LineNumberFormat, i) + correct[i] + Helper.Newline;
                    }
                }
                p.Inlines.Add(r);
                d.Blocks.Add(p);
                return d;
            }

            /// <summary>
            /// The actual pane is built first because generateActual sets errorLocation and may
            /// replace correct, and generateCorrect depends on both.
            /// </summary>
            public void ShowResults(RichTextBox rtxbActual, RichTextBox rtxbCorrect)
            {
                rtxbActual.Document = generateActual();
                rtxbCorrect.Document = generateCorrect();
                rtxbActual.ScrollToEnd();
                rtxbCorrect.ScrollToEnd();
            }
        }

        /// <summary>
        /// Lets the user pick the interpreter executable and stores its path.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            lbl.Text = string.Empty;
            var ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.DefaultExt = ".exe";
            ofd.Filter = "Executable Files (*.exe)|*.exe";
            var ok = ofd.ShowDialog();
            if (ok == true)
            {
                // Only a file named exactly python.exe is accepted, compared ordinally and
                // case-sensitively. Any other name shows an error and leaves the saved path
                // unchanged.
                if (ofd.SafeFileName != "python.exe")
                {
                    MessageBox.Show("    File name is wrong!                              \n    Please choose \"pyhton.exe\"..\n\n", "Wrong file name", MessageBoxButton.OK, MessageBoxImage.Error);
                    ok = false;
                }
                if (ok == true)
                {
                    txbPath.Text = ofd.FileName;
                    // The path is saved to user settings, so the constructor restores it on the
                    // next start.
                    TestsHelp.Properties.Settings.Default.sLocation = ofd.FileName;
                    TestsHelp.Properties.Settings.Default.Save();
                    btnCheck.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Resets both panes to placeholders whenever the scenario changes, so results from the
        /// previous scenario are never left beside another one's.
        /// </summary>
        private void cmbS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lbl.Text = string.Empty;
            rtxbActual.Document.Blocks.Clear();
            rtxbCorrect.Document.Blocks.Clear();
            FlowDocument d = new FlowDocument();
            Paragraph p = new Paragraph();
            Run r = new Run();
            r.Foreground = Brushes.Black;
            r.Text = "[NothingToShow] - [PressCheckButton]";
            p.Inlines.Add(r);
            d.Blocks.Add(p);
            rtxbActual.Document = d;
            d = new FlowDocument();
            p = new Paragraph();
            r = new Run();
            r.Foreground = Brushes.Black;
            r.Text = "[NothingToShow] - [ChooseScenarioInCombobox]";
            p.Inlines.Add(r);
            d.Blocks.Add(p);
            rtxbCorrect.Document = d;
            // The expected output is previewed only once an interpreter path is saved and a
            // scenario is selected, which are the same conditions that enable the check button.
            if (Properties.Settings.Default.sLocation != string.Empty)
            {
                if (cmbS.SelectedIndex != -1)
                {
                    rtxbCorrect.Document.Blocks.Clear();
                    btnCheck.IsEnabled = true;
                    FlowDocument flowDocument = new FlowDocument();
                    Paragraph paragraph = new Paragraph();
                    string output_name = "TestsHelp.Resources.output_fake_" + cmbS.SelectedValue + ".txt";
                    string[] lines;
                    using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(output_name))
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(stream))
                    {
                        // Splits on LF only, unlike SplitAtNewline, so each displayed line keeps
                        // its trailing CR and a final empty line is shown as well.
                        lines = sr.ReadToEnd().Split(new char[] { '\n' });
                    }
                    Run run = new Run();
                    run.Foreground = Brushes.Green;
                    for (int i = 0; i <= lines.Length - 1; i++)
                    {
                        run.Text += string.Format(Helper.LineNumberFormat, i) + lines[i] + Helper.Newline;
                    }
                    paragraph.Inlines.Add(run);
                    flowDocument.Blocks.Add(paragraph);
                    rtxbCorrect.Document = flowDocument;
                    rtxbCorrect.ScrollToEnd();
                }
            }
        }

        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the ends of both panes in view after a resize, where the last or mismatching lines
        /// are.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            rtxbActual.ScrollToEnd();
            rtxbCorrect.ScrollToEnd();
        }

        /// <summary>
        /// For each scenario resource, loads its input lines and deletes andmebaas.txt from the
        /// working directory. File.Delete does nothing when the file is absent.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            string[] f_array = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames();
            foreach (string res in f_array)
            {
                if (res.Contains(".txt") && !res.Contains("output"))
                {
                    string number = res.Substring(res.Length - 15, 11);
                    string verify_name =  "TestsHelp.Resources.fake_" + number + ".txt";
                    string[] input_lines;
                    using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(verify_name))
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(stream))
                    {
                        input_lines = Helper.SplitAtNewline(sr.ReadToEnd());
                    }
                    System.IO.File.Delete(Environment.CurrentDirectory + "\\andmebaas.txt");
                }
            }
        }
    }
}
