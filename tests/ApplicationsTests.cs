using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlvoTra;
using HMI_DataLogger;
using HMI_DataLogger.Properties;
using LorbeTix;
using SolroVia;
using Xunit;

namespace JalreVel.Tests
{
    /// <summary>
    /// These tests change the shared Settings.Default, the thread's synchronization context and the
    /// set of open forms, so they share one xUnit collection, which keeps them from running in
    /// parallel with each other.
    /// </summary>
    [Collection("Windows")]
    public class ApplicationsTests
    {
        /// <summary>
        /// An app file as the tool stores it: two description lines, the units, then five lines per
        /// preset (two description lines, torque, an angle line, bolt count). The assertions below
        /// read Bolt B's "90 5 30" as angle 90 with min and max angle torque 5 and 30, and expect
        /// Bolt A's bare "0" to show Min Angle Torque 0.
        /// </summary>
        const string App0 = "Line one\r\nLine two\r\n1\r\nBolt A\r\nside\r\n10\r\n0\r\n4\r\nBolt B\r\n\r\n20\r\n90 5 30\r\n2";
        /// <summary>
        /// An app with empty second description line, units 2 and no presets; the app list shows it
        /// as "Other " because its two description lines are joined with a space.
        /// </summary>
        const string App1 = "Other\r\n\r\n2";

        /// <summary>The Application Presets window on the device stand-in; it answers the window's message boxes.</summary>
        sealed class AppsWindow : IDisposable
        {
            public readonly StandIn Tool = new StandIn();
            public readonly string Dir = Path.Combine(Path.GetTempPath(), "jv-apps-" + Guid.NewGuid().ToString("N"));
            /// <summary>
            /// Text of each message box, in the order the timer answered them.
            /// </summary>
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Button texts to press, one taken per message box; when the queue is empty the box
            /// gets "OK".
            /// </summary>
            public readonly Queue<string> Answers = new Queue<string>();
            public ApplicationsForm Form;
            readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
            /// <summary>
            /// Saved before the constructor replaces it, so Dispose can put the thread's previous
            /// context back.
            /// </summary>
            readonly SynchronizationContext _context = SynchronizationContext.Current;
            /// <summary>
            /// The last box clicked; a box that is still listed in Application.OpenForms on a later
            /// tick is neither recorded nor clicked again.
            /// </summary>
            Form _answered;

            public AppsWindow(params string[] toolFiles)
            {
                for (int i = 0; i < toolFiles.Length; i += 2)
                    File.WriteAllText(Tool.PathOf(toolFiles[i]), toolFiles[i + 1]);
                Directory.CreateDirectory(Dir);
                // Saved apps then land in Dir/Data/Apps and downloaded ones in Dir/Temp/Apps,
                // where the tests look for them and Dispose deletes them.
                Settings.Default.AppDataPath = Path.Combine(Dir, "Data");
                Settings.Default.TempPath = Path.Combine(Dir, "Temp");
                // Work posted to SynchronizationContext.Current then runs on this test thread, but
                // only while Until, Select or a message loop pumps messages.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // A Windows Forms timer ticks from the message loop, so boxes are answered only
                // while messages are pumped, including by any loop running while a box is open.
                _timer.Tick += Answer;
                _timer.Start();
            }

            /// <summary>
            /// Flattens the control tree depth-first, each control before its own children, so
            /// buttons nested in panels of a box are found.
            /// </summary>
            static IEnumerable<Control> All(Control c)
            {
                return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
            }

            /// <summary>
            /// Answers at most one box per tick: the first unanswered MsgBox. First throws if no
            /// visible button carries the queued text.
            /// </summary>
            void Answer(object sender, EventArgs e)
            {
                foreach (Form f in Application.OpenForms)
                    if (f is MsgBox && f != _answered)
                    {
                        _answered = f;
                        Messages.Add(f.Controls.Find("MessageLabel", true)[0].Text);
                        string press = Answers.Count > 0 ? Answers.Dequeue() : "OK";
                        ((Button)All(f).First(c => c is Button && c.Visible && c.Text == press)).PerformClick();
                        return;
                    }
            }

            /// <summary>
            /// Controls.Find searches every descendant; [0] throws when no control has that name.
            /// </summary>
            public T Get<T>(string name) where T : Control { return (T)Form.Controls.Find(name, true)[0]; }
            public TreeView Tree { get { return Get<TreeView>("AppTreeView"); } }
            /// <summary>
            /// The label-edit box is a TextBox child of the tree view; First throws when no edit
            /// has created one.
            /// </summary>
            public TextBox EditBox { get { return Tree.Controls.OfType<TextBox>().First(); } }
            public string Status { get { return ((StatusStrip)Get<Control>("ToolStatusBar")).Items["ToolStatusLabel"].Text; } }

            public string[] Apps()
            {
                return Get<ListBox>("LoadedAppsLB").Items.Cast<object>().Select(o => o.ToString()).ToArray();
            }

            /// <summary>
            /// Gives up after 2000 rounds of pumping and a 10 ms sleep, so about 20 s or more.
            /// done() is checked once more so that a condition met on the last round still passes.
            /// </summary>
            public void Until(Func<bool> done)
            {
                for (int i = 0; i < 2000 && !done(); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.True(done());
            }

            public void Show()
            {
                var streams = new TelreTecStreamCollection { new SerialStream(), new TcpIpStream() };
                var main = new JALREVELThreadedWrapper(streams);
                main.Device = new NormeTec { ConnectionString = Tool.ConnectionString };
                Form = new ApplicationsForm(main, streams, Dir);
                Form.Show();
                // The list's first item reads "Loading..." until the download ends; Apps()[0]
                // throws if the list is ever empty.
                Until(() => Apps()[0] != "Loading...");
            }

            /// <summary>
            /// Setting SelectedIndex raises the selection change; DoEvents runs what it queued,
            /// such as a save prompt when leaving a changed app.
            /// </summary>
            public void Select(int app)
            {
                Get<ListBox>("LoadedAppsLB").SelectedIndex = app;
                Application.DoEvents();
            }

            // Starts editing the node's label, types the text and presses Enter (the edit box's end of edit).
            public void Edit(TreeNode node, string text)
            {
                Tree.SelectedNode = node;
                node.BeginEdit();
                Type(text);
            }

            public void Type(string text)
            {
                // The text is put straight into the edit box, and EndEdit(false) ends the edit
                // without cancelling, as Enter would.
                EditBox.Text = text;
                Tree.SelectedNode.EndEdit(false);
                // Waits only while queued answers remain; with nothing queued it returns at once.
                Until(() => Answers.Count == 0);
            }

            public void Dispose()
            {
                // The timer goes first so that no box is clicked while the form is being torn
                // down.
                _timer.Dispose();
                if (Form != null)
                    Form.Dispose();
                SynchronizationContext.SetSynchronizationContext(_context);
                Tool.Dispose();
                // Deletes the temp folder recursively; Settings.Default keeps the paths into it,
                // and the next AppsWindow sets them anew.
                Directory.Delete(Dir, true);
            }
        }

        [Fact]
        public void ToolWithoutPresetsFileDoesNotSupportApplications()
        {
            using (var w = new AppsWindow("App000.app", App0))
            {
                w.Show();
                // Without Presets.4fn on the tool, the expected result is this one error message
                // and an error entry in place of the list.
                Assert.Equal(new[] { "Error Downloading Apps\r\nTool does not support Applications" }, w.Messages);
                Assert.Equal(new[] { "Error loading applications" }, w.Apps());
            }
        }

        [Fact]
        public void ToolApplicationsAreShownWithTheirPresets()
        {
            // Other.txt is not an app file and, per the assertions, is neither listed nor
            // downloaded into Temp/Apps.
            using (var w = new AppsWindow("Presets.4fn", "", "App000.app", App0, "App001.app", App1, "Other.txt", "x"))
            {
                w.Show();
                Assert.Empty(w.Messages);
                Assert.Equal(new[] { "Line one Line two", "Other " }, w.Apps());
                Assert.Equal(new[] { "App000.app", "App001.app" }, Directory.GetFiles(Path.Combine(w.Dir, "Temp", "Apps")).Select(Path.GetFileName).OrderBy(n => n));
                w.Select(0);
                // Top-level nodes 0 to 3 are the app's fields and nodes 4 and 5 its presets, each
                // preset labelled with its two description lines.
                Assert.Equal(new[] { "Filename: 'App000.app'", "Description Line 1: 'Line one'", "Description Line 2: 'Line two'",
                    "Units: '1'", "Preset 1 - Bolt A side", "Preset 2 - Bolt B " }, w.Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Description Line 1: 'Bolt B'", "Description Line 2: ''", "Torque: 20", "Angle: 90",
                    "Min Angle Torque: 5", "Max Angle Torque: 30", "Number of Bolts: 2" }, w.Tree.Nodes[5].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Bolt A's angle line has no min or max angle torque, and node 4 under it shows 0.
                Assert.Equal("Min Angle Torque: 0", w.Tree.Nodes[4].Nodes[4].Text);
            }
        }

        [Fact]
        public void RefusedEditShowsTheMessageAndStaysOpenWithTheTypedText()
        {
            using (var w = new AppsWindow("Presets.4fn", "", "App000.app", App0))
            {
                w.Show();
                w.Select(0);
                TreeNode torque = w.Tree.Nodes[4].Nodes[2];
                // "12x" fails as a number, so a message is expected and the edit box stays open
                // holding the typed text.
                w.Edit(torque, "12x");
                Assert.Equal("12x is not a valid number", w.Messages.Last());
                Assert.True(w.EditBox.Visible);
                Assert.Equal("12x", w.EditBox.Text);
                w.Type("25");
                Assert.False(w.EditBox.Visible);
                Assert.Equal("Torque: 25", torque.Text);

                TreeNode description = w.Tree.Nodes[1];
                string longText = new string('d', 101);
                w.Edit(description, longText);
                Assert.Equal("Description must be at most 100 characters long", w.Messages.Last());
                Assert.True(w.EditBox.Visible);
                // A 101-character description is refused, and the box is expected to reopen with
                // only its first 100 characters.
                Assert.Equal(longText.Substring(0, 100), w.EditBox.Text);
                w.Type("New line");
                Assert.Equal("Description Line 1: 'New line'", description.Text);
                // Only the two refusals added messages; the accepted edits "25" and "New line"
                // showed none.
                Assert.Equal(2, w.Messages.Count);

                // Units are a number too: saving other text would not parse.
                TreeNode units = w.Tree.Nodes[3];
                w.Edit(units, "x");
                Assert.Equal("x is not a valid number", w.Messages.Last());
                w.Type("2");
                Assert.Equal("Units: '2'", units.Text);
            }
        }

        // Escape in the edit box ends a label edit with a null label: each node keeps its value, and the app is
        // left unchanged (a change prompt on leaving it would be answered No).
        [Fact]
        public void EscapeKeepsTheValueAndTheAppUnchanged()
        {
            using (var w = new AppsWindow("Presets.4fn", "", "App000.app", App0, "App001.app", App1))
            {
                w.Show();
                w.Select(0);
                foreach (TreeNode node in new[] { w.Tree.Nodes[1], w.Tree.Nodes[4].Nodes[2] })
                {
                    w.Tree.SelectedNode = node;
                    node.BeginEdit();
                    // OnKeyDown is protected on Control, so reflection delivers the Escape key to
                    // the edit box as if it were typed.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w.EditBox, new object[] { new KeyEventArgs(Keys.Escape) });
                    Assert.False(w.EditBox.Visible);
                }
                Assert.Equal("Description Line 1: 'Line one'", w.Tree.Nodes[1].Text);
                Assert.Equal("Torque: 10", w.Tree.Nodes[4].Nodes[2].Text);
                // Queued in case leaving the app asks to save; the empty Messages after Select(1)
                // show that no prompt appeared, and the "No" stays unused.
                w.Answers.Enqueue("No");
                w.Select(1);
                Assert.Empty(w.Messages);
            }
        }

        // Copy to the PC's list after an edit, saved at the prompt: the copy has the edit.
        [Fact]
        public void CopyAfterSavingAnEditCopiesTheEditedApp()
        {
            using (var w = new AppsWindow("Presets.4fn", "", "App000.app", App0))
            {
                w.Show();
                w.Select(0);
                w.Edit(w.Tree.Nodes[4].Nodes[2], "42");
                w.Answers.Enqueue("Yes");
                w.Get<Button>("CopyLeftButton").PerformClick();
                Assert.Equal(new[] { "The selected application has changed. Save it now?" }, w.Messages);
                // The saved copy is expected to hold torque 42 in place of 10, with line ends
                // written as Environment.NewLine.
                Assert.Equal(App0.Replace("\r\n10\r\n", "\r\n42\r\n").Replace("\r\n", Environment.NewLine), File.ReadAllText(Path.Combine(w.Dir, "Data", "Apps", "App000.app")));
            }
        }

        [Fact]
        public void UpdateLeavesTheToolWithExactlyTheEditedApplications()
        {
            using (var w = new AppsWindow("Presets.4fn", "", "App000.app", App0, "App001.app", App1))
            {
                w.Show();
                w.Select(1);
                // "Yes" confirms the delete; the next "Yes" answers the save prompt that the
                // upload shows.
                w.Answers.Enqueue("Yes");
                w.Get<Button>("AppDeleteButton").PerformClick();
                Assert.Equal("Are you sure you wish to delete this application from the Tool's Memory?", w.Messages.Last());
                w.Select(0);
                w.Edit(w.Tree.Nodes[4].Nodes[2], "42");
                w.Answers.Enqueue("Yes");
                w.Get<Button>("UploadButton").PerformClick();
                // The upload ends asynchronously; the form is disabled until it finishes and the
                // status label reports success.
                w.Until(() => w.Form.Enabled && w.Status == "Applications Updated Successfully");
                Assert.Equal("Some applications may have changed\r\nSave before uploading?", w.Messages.Last());
                // Dir.lst is left out of the comparison; App001.app must be gone from the tool and
                // only the edited App000.app and Presets.4fn remain.
                Assert.Equal(new[] { "App000.app", "Presets.4fn" }, Directory.GetFiles(w.Tool.Folder).Select(Path.GetFileName).Where(n => n != "Dir.lst").OrderBy(n => n));
                Assert.Equal(App0.Replace("\r\n10\r\n", "\r\n42\r\n").Replace("\r\n", Environment.NewLine), File.ReadAllText(w.Tool.PathOf("App000.app")));
                Assert.Equal(new[] { "Line one Line two" }, w.Apps());
            }
        }

        // Options > Edit Applications: a saved folder that is gone gives the desktop, and OK hands the window's
        // folder back to the main window's settings.
        [Fact]
        public void EditApplicationsReturnsTheFolderToTheMainWindow()
        {
            TestDatabase.Use();
            string dataDir = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
            string oldHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // Sets XDG_DATA_HOME to DataDirectory with its last AppDataFolder part and separator
            // cut off. For example, DataDirectory /tmp/x/App with AppDataFolder "App" gives
            // /tmp/x.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataDir.Substring(0, dataDir.Length - Settings.Default.AppDataFolder.Length - 1));
            using (var w = new AppsWindow("Presets.4fn", ""))
            {
                // Presses OK once the tool's applications are shown; a window still open after that is closed.
                bool pressed = false;
                var ok = new System.Windows.Forms.Timer { Interval = 50 };
                ok.Tick += (s, e) =>
                {
                    // ToList copies the open windows first, since Close changes
                    // Application.OpenForms while it is being walked.
                    foreach (var apps in Application.OpenForms.OfType<ApplicationsForm>().ToList())
                        if (pressed)
                            apps.Close();
                        else if (((ListBox)apps.Controls.Find("LoadedAppsLB", true)[0]).Items[0].ToString() != "Loading...")
                        {
                            pressed = true;
                            ((Button)apps.Controls.Find("MyOKButton", true)[0]).PerformClick();
                        }
                };
                var main = new DataLogger();
                try
                {
                    main.Show();
                    Func<string, object> field = name => typeof(DataLogger).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                    ((JALREVELThreadedWrapper)field("JalreVelDataRetriever")).Device = new NormeTec { ConnectionString = w.Tool.ConnectionString };
                    // A folder that does not exist; after OK the main window's FilePath is
                    // expected to be the desktop.
                    Settings.Default.FilePath = Path.Combine(w.Dir, "gone");
                    ok.Start();
                    ((ToolStripMenuItem)field("editApplicationsToolStripMenuItem")).PerformClick();
                    Assert.Equal(new[] { "Please ensure that the JALREVEL\r\nis in PC Mode" }, w.Messages);
                    Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Settings.Default.FilePath);
                }
                finally
                {
                    ok.Dispose();
                    main.Close();
                    // Restores XDG_DATA_HOME even when an assertion fails; the using block then
                    // disposes w, which deletes the temp folder.
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldHome);
                }
            }
        }
    }
}
