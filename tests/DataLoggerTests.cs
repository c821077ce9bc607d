/*
 * Drives the program's main window through xUnit tests against the shared test database. Window
 * sets XDG_DATA_HOME to the test database's home, can save a device connection string, shows
 * DataLogger and pumps messages until its private connection_status flag clears. While messages
 * are pumped, a 50 ms timer answers MsgBox and DescriptionForm dialogs. Tests read private fields
 * by reflection through Get, press items through Click and wait with Until. DatabaseTests.Store
 * and Record supply stored logs, and StandIn supplies a device. The "Windows" collection keeps
 * these tests from running alongside DatabaseTests, which share the same settings and database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HMI_DataLogger;
using Xunit;
using Settings = HMI_DataLogger.Properties.Settings;

namespace JalreVel.Tests
{
    /// <summary>
    /// The program's main window on the test database, shown. Message boxes it opens get OK (their text
    /// is kept in Boxes); description forms a download opens get OK.
    /// </summary>
    sealed class Window : IDisposable
    {
        public readonly DataLogger Main;
        public readonly List<string> Boxes = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread only while messages are pumped, by Until or
        /// by a modal dialog's own loop, which is how it can answer boxes that block the window.
        /// </summary>
        readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Kept so Dispose can restore the variable for the tests that follow.
        /// </summary>
        readonly string _oldHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        // device: the connection string saved as the last device (null keeps the saved one).
        public Window(string device = null)
        {
            TestDatabase.Use();
            // DataLogger finds the database under LocalApplicationData, the test database's home.
            string dataDir = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
            // Strips AppDataFolder and one separator off DataDirectory: with "/tmp/h/F" and folder
            // "F", 8 - 1 - 1 = 6 gives "/tmp/h". This has to happen before DataLogger is
            // constructed.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataDir.Substring(0, dataDir.Length - Settings.Default.AppDataFolder.Length - 1));
            if (device != null)
            {
                // An empty string saves no device at all, which is what the "not selected" and
                // typed-address tests rely on; the saved ID is cleared along with it.
                Settings.Default.JalreVelConString = device;
                Settings.Default.JalreVelID = "";
            }
            _timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot, because setting DialogResult ends the modal box and
                // changes OpenForms during the loop. Texts are added in the order the boxes are
                // met.
                foreach (var box in Application.OpenForms.OfType<SolroVia.MsgBox>().Where(f => f.Visible).ToList())
                {
                    Boxes.Add(box.Controls.Find("MessageLabel", true)[0].Text);
                    box.DialogResult = DialogResult.OK;
                }
                try
                {
                    // BeginInvoke runs the OK click after the tick returns. It throws
                    // InvalidOperationException while the form has no handle yet, and the next
                    // tick retries.
                    foreach (var f in Application.OpenForms.OfType<DescriptionForm>().Where(f => f.Visible).ToList())
                        f.BeginInvoke(new Action(() => ((Button)f.Controls.Find("MyOKButton", true)[0]).PerformClick()));
                }
                catch (InvalidOperationException) { }
            };
            // Started before DataLogger is built, so dialogs opened during its construction or
            // load are answered too.
            _timer.Start();
            Main = new DataLogger();
            Main.Show();
            // The constructor returns only once connection_status reads false; if it stays true,
            // Until fails the test after 60 s.
            Until(() => !Get<bool>("connection_status"));
        }

        public T Get<T>(string field)
        {
            // A wrong field name makes GetField return null and throw NullReferenceException; a
            // wrong T throws InvalidCastException.
            return (T)typeof(DataLogger).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main);
        }

        public string Status { get { return Get<ToolStripStatusLabel>("DataLoggerStatusLabel").Text; } }

        public void Click(string field)
        {
            object item = Get<object>(field);
            // Anything that is neither a ToolStripItem nor a Button fails the Button cast.
            if (item is ToolStripItem menu) menu.PerformClick();
            else ((Button)item).PerformClick();
        }

        // The key a user types into the TcpIp address box.
        public void Type(char key)
        {
            // Calls the inner TextBox's protected OnKeyPress, which raises its KeyPress handlers
            // as a typed key would; '\r' stands for Enter.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Get<ToolStripTextBox>("tbIPAddr").TextBox, new object[] { new KeyPressEventArgs(key) });
        }

        // Runs the window's messages until done() holds.
        public void Until(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            // Polls done, pumps pending messages, then sleeps 10 ms. After 60 s it fails, putting
            // the status label's text in the message.
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 60, "timed out; status: " + Status);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Choose(string comboBox, Func<DataRowView, bool> row)
        {
            var box = Get<ComboBox>(comboBox);
            // If no row matches, FindIndex gives -1 and the box ends up with no selection. Setting
            // SelectedIndex raises the box's selection handlers right away.
            box.SelectedIndex = box.Items.Cast<DataRowView>().ToList().FindIndex(r => row(r));
        }

        public void Dispose()
        {
            // The test may already have closed the window, as the settings test does.
            if (!Main.IsDisposed) Main.Close();
            _timer.Dispose();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _oldHome);
        }
    }

    [Collection("Windows")]
    public class DataLoggerTests
    {
        static string NewSerial()
        {
            // "L" followed by 8 hex digits of a new GUID, so each test's tool serial is distinct
            // in the shared database.
            return "L" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static string Bolt(string bid, string apt)
        {
            // A 103-character record; only the bolt id and actual torque vary between calls.
            return DatabaseTests.Record(103, "BID:" + bid, "UNITS:3", "ST:100", "APT:" + apt, "SA:0", "AA:0", "AAT:0", "STAT:A", "TS:150000061524", "W:Ann");
        }

        [Fact]
        public void WindowShowsTheToolsTheirLogsAndTheChosenLogsResults()
        {
            TestDatabase.Use();
            string serial = NewSerial();
            // A batch header line of 14 five-digit fields, worker and one more field, padded to
            // 103 like the bolt records.
            string batchLine = ("= " + string.Join(" ", "00003", "00100", "00000", "00000", "65535", "00002", "00007", "00002",
                "00000", "00000", "00000", "00000", "00000", "00000") + " Ann X").PadRight(103);
            // Three logs for one serial: a plain log of three bolts with description "Bench", and
            // two batch logs of two bolts and one bolt.
            Assert.True(DatabaseTests.Store(string.Join("\n", "Log001.log", serial, "300", Bolt("00000", "101"), Bolt("00000", "102"), Bolt("00000", "103")), "Bench"));
            Assert.True(DatabaseTests.Store(string.Join("\n", "Batch01.btc", serial, "200", batchLine, Bolt("00001", "101"), Bolt("00002", "99")), null));
            Assert.True(DatabaseTests.Store(string.Join("\n", "Batch02.bti", serial, "100", batchLine, Bolt("00001", "100")), null));

            using (var w = new Window())
            {
                w.Choose("toolTableComboBox", r => (string)r["SerialNumber"] == serial);
                // The list is sorted before comparing, so the order the combo box fills in is not
                // checked.
                Assert.Equal(new[] { "Batch01.btc", "Batch02.bti", "Log001.log" },
                    w.Get<ComboBox>("boltLogCollectionComboBox").Items.Cast<DataRowView>().Select(r => (string)r["LogFileName"]).OrderBy(n => n));
                var grid = w.Get<DataGridView>("LogDataView");
                var label = w.Get<Label>("BatchCompleteLabel");
                // Each tuple gives a file name, its expected row count and the batch label text.
                // An empty text means a plain log, for which the label and the boltNum column are
                // hidden.
                foreach (var log in new[] { Tuple.Create("Log001.log", 3, ""), Tuple.Create("Batch01.btc", 2, "Batch Complete"), Tuple.Create("Batch02.bti", 1, "Batch Incomplete") })
                {
                    w.Choose("boltLogCollectionComboBox", r => (string)r["LogFileName"] == log.Item1);
                    Assert.Equal(log.Item2, grid.Rows.Count);
                    Assert.Equal(log.Item3 != "", w.Get<DataGridViewColumn>("boltNum").Visible);
                    Assert.Equal(log.Item3 != "", label.Visible);
                    if (log.Item3 != "")
                        Assert.Equal(log.Item3, label.Text);
                }
                // The loop ends on Batch02.bti, whose single bolt has APT 100.
                Assert.Equal("100", grid.Rows[0].Cells["ActualTorque"].FormattedValue);
            }
        }

        // The manual address goes to the port of the TargetIPPort setting (tests/App.config leaves it 4646).
        [Fact]
        public void TypedAddressConnectsToTheToolOrIsRefused()
        {
            // Listens on 4646, the port the manual address connects to.
            using (var dev = new StandIn("SN4646", "31", 4646))
            using (var w = new Window(""))
            {
                var address = w.Get<ToolStripTextBox>("tbIPAddr");
                address.Text = "127.0.0";
                // A three-part address is refused with one message box.
                w.Type('\r');
                Assert.Equal(new[] { "127.0.0 not valid IP Address\r\n" }, w.Boxes);

                address.Text = "127.0.0.1";
                w.Type('\r');
                // The label reads "..." until the connection attempt settles.
                w.Until(() => w.Get<Label>("lblConnected").Text != "...");
                Assert.Equal("Connected to SN: SN4646", w.Get<Label>("lblConnected").Text);
                Assert.Equal("Please ensure that the JALREVEL\r\nis in PC Mode", w.Boxes.Last());
            }
        }

        // A saved COM port that is not present is listed, checked, when the Com Port menu opens: that neither
        // connects to it nor replaces the selected device.
        [Fact]
        public void MissingSavedComPortIsListedWithoutConnecting()
        {
            using (var w = new Window("COM7"))
            {
                // Kept so Assert.Same can show that opening the menu did not replace the selected
                // device.
                var device = w.Get<JALREVELThreadedWrapper>("JalreVelDataRetriever").Device;
                var ports = w.Get<ToolStripMenuItem>("comPortToolStripMenuItem");
                // Opening the drop-down runs the menu's handlers that list the ports.
                ports.ShowDropDown();
                ports.HideDropDown();
                Assert.True(ports.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "COM7").Checked);
                Assert.Empty(w.Boxes);
                Assert.Same(device, w.Get<JALREVELThreadedWrapper>("JalreVelDataRetriever").Device);
            }
        }

        [Fact]
        public void DeviceJobWithoutASelectedToolIsRefused()
        {
            using (var w = new Window(""))
            {
                // Run with an empty saved device, so the job has no tool to talk to.
                w.Click("setRTCToolStripMenuItem");
                Assert.Equal(new[] { "Operation Failed\r\nERROR: JALREVEL not selected" }, w.Boxes);
                Assert.Equal("ERROR: JALREVEL not selected", w.Status);
            }
        }

        [Fact]
        public void DownloadLogsStoresTheToolsLogsAndCancelStopsIt()
        {
            string serial = NewSerial();
            using (var dev = new StandIn(serial))
            using (var w = new Window(dev.ConnectionString))
            {
                File.WriteAllText(dev.PathOf("Log001.log"), Bolt("00000", "101") + "\r\n" + Bolt("00000", "99") + "\r\n");
                w.Click("downloadLogsToDatabasetoolStripMenuItem");
                // The update button is enabled again once the download job ends.
                w.Until(() => w.Get<Button>("LogUpdateButton").Enabled);
                Assert.Equal("Log Files Stored Successfully", w.Status);
                Assert.Equal(new[] { "Please ensure that the JALREVEL\r\nis in PC Mode" }, w.Boxes);
                w.Choose("toolTableComboBox", r => (string)r["SerialNumber"] == serial);
                Assert.Equal(2, w.Get<DataGridView>("LogDataView").Rows.Count);
            }

            // A tool that takes the connection but never answers keeps the job running until Cancel.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                using (var w = new Window("127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port))
                {
                    w.Click("LogUpdateButton");
                    var accepted = silent.AcceptTcpClientAsync();
                    // Waits up to 30 s for the program to open the connection.
                    Assert.True(accepted.Wait(30000));
                    // Disposing the accepted client closes the connection after Cancel has been
                    // pressed.
                    using (accepted.Result)
                    {
                        w.Click("StopButton");
                        // Boxes[1] holds the cancel failure; the first box is not checked.
                        w.Until(() => w.Boxes.Count == 2);
                    }
                    Assert.Equal("Operation Failed!\nCancelled by user", w.Boxes[1]);
                }
            }
            finally { silent.Stop(); }
        }

        // The item is hidden in the menu (as the designer has it); its click opens the graph on the selected tool.
        [Fact]
        public void TorqueGraphsShowsTheSelectedToolsTorqueAndKeepsTheWindowSize()
        {
            using (var dev = new StandIn())
            using (var w = new Window(dev.ConnectionString))
            using (var check = new System.Windows.Forms.Timer { Interval = 100 })
            {
                File.WriteAllLines(dev.PathOf("Torque.txt"), new[] { "DCBA 3", "FEEC 40", "FEEC 120", "ABCD 120", "BEEF 118" });
                string seen = null;
                var watch = Stopwatch.StartNew();
                // Waits for text containing "120", or for 60 s, then sets the size and closes the
                // graph, so the closing code saves 640 by 480.
                check.Tick += (s, e) =>
                {
                    var graph = Application.OpenForms.OfType<TrqGraphWindow>().SingleOrDefault();
                    if (graph == null) return;
                    seen = graph.Controls[0].Controls.OfType<RichTextBox>().Single().Text;
                    if (seen.Contains("120") || watch.Elapsed.TotalSeconds > 60)
                    {
                        graph.Size = new Size(640, 480);
                        graph.Close();
                    }
                };
                check.Start();
                w.Click("torqueGraphsToolStripMenuItem");
                // Relies on the check timer having set seen before Click returns.
                Assert.Equal(new[] { "40", "120" }, seen.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                Assert.Equal(480, Settings.Default.GraphHeight);
                Assert.Equal(640, Settings.Default.GraphWidth);
            }
        }

        [Fact]
        public void ClosingSavesTheSettingsAndTheNextStartRestoresThem()
        {
            TestDatabase.Use();
            string serial = NewSerial();
            Assert.True(DatabaseTests.Store(string.Join("\n", "Log001.log", serial, "100", Bolt("00000", "101")), "Kept"));
            Assert.True(DatabaseTests.Store(string.Join("\n", "Log002.log", serial, "100", Bolt("00000", "102")), null));
            int tool, log;
            using (var w = new Window("127.0.0.9"))
            {
                // Window bounds, both selections, a column width and the typed address are all
                // changed before closing, so each one can be checked after restart.
                w.Main.Location = new Point(31, 42);
                w.Main.Size = new Size(900, 600);
                w.Choose("toolTableComboBox", r => (string)r["SerialNumber"] == serial);
                w.Choose("boltLogCollectionComboBox", r => (string)r["LogFileName"] == "Log002.log");
                tool = w.Get<ComboBox>("toolTableComboBox").SelectedIndex;
                log = w.Get<ComboBox>("boltLogCollectionComboBox").SelectedIndex;
                w.Get<DataGridView>("LogDataView").Columns["Worker"].Width = 77;
                w.Get<ToolStripTextBox>("tbIPAddr").Text = "127.0.0.8";
                // Closing the window is what saves the settings.
                w.Main.Close();
            }

            // Reload drops the in-memory settings and reads the saved ones, so the second window
            // proves they were stored.
            Settings.Default.Reload();
            using (var w = new Window())
            {
                Assert.Equal(new Rectangle(31, 42, 900, 600), w.Main.Bounds);
                Assert.Equal(tool, w.Get<ComboBox>("toolTableComboBox").SelectedIndex);
                Assert.Equal(log, w.Get<ComboBox>("boltLogCollectionComboBox").SelectedIndex);
                Assert.Equal(77, w.Get<DataGridView>("LogDataView").Columns["Worker"].Width);
                Assert.Equal("127.0.0.8", w.Get<ToolStripTextBox>("tbIPAddr").Text);
                // The device connection string given to the first window is restored as the
                // retriever's device.
                Assert.Equal("127.0.0.9", w.Get<JALREVELThreadedWrapper>("JalreVelDataRetriever").Device.ConnectionString);
            }
        }
    }
}
