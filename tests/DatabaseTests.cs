/*
 * Installs and checks the database through the DBSetup installer, in fresh temp folders.
 * TestDatabase installs once per process by running InstallUtil in a child process with
 * XDG_DATA_HOME pointing at a new home. It then sets DataDirectory to AppDataFolder under that
 * home, as DataLogger does. DatabaseTests checks three things: a repeated install keeps rows and
 * makes one backup, a corrupt database file makes the install throw and log, and logs stored
 * through Log land once in the tables and the Torque Result view. Record and Store are shared with
 * DataLoggerTests to build bolt records and store log texts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Configuration.Install;
using HMI_DataLogger;
using HMI_DataLogger.Database;
using HMI_DataLogger.Database.JalreVelDataSetTableAdapters;
using Xunit;

namespace JalreVel.Tests
{
    /// <summary>
    /// A database that DBSetup installed through the README's command, with LocalApplicationData in a
    /// fresh temp folder, and DataDirectory set from it as DataLogger sets it. Tests that store data
    /// call Use() and run in the "Windows" collection.
    /// </summary>
    static class TestDatabase
    {
        public const string DbFolder = "Example Instruments Inc\\JalreVel Touch Data Logger\\Database\\";
        /// <summary>
        /// Null until the first Use succeeds; static, so one installed database serves every test
        /// in the process.
        /// </summary>
        static string _home;

        public static string NewFolder()
        {
            // A GUID in the name gives every call its own empty folder.
            string folder = Path.Combine(Path.GetTempPath(), "jvdb" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // mono InstallUtil.exe /TargetDir=<target>/ DBSetup.dll, with LocalApplicationData = home.
        public static void Install(string home, string target)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Each argument is quoted, and TargetDir is given with a trailing "/".
            var start = new ProcessStartInfo("mono", string.Format("\"{0}\" \"/TargetDir={1}/\" \"{2}\"",
                Path.Combine(bin, "InstallUtil.exe"), target, Path.Combine(bin, "DBSetup.dll")))
            { UseShellExecute = false, RedirectStandardOutput = true };
            // The child process takes LocalApplicationData from XDG_DATA_HOME, so the database
            // lands under home.
            start.EnvironmentVariables["XDG_DATA_HOME"] = home;
            using (Process p = Process.Start(start))
            {
                // Reading all output before waiting keeps a full pipe from blocking the child.
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
                Assert.Equal(0, p.ExitCode);
                Assert.Contains("Installed DBSetup.DBSetup", output);
            }
        }

        public static void Use()
        {
            // Only the first call installs. _home is set last, so a failed install is retried on
            // the next call.
            if (_home == null)
            {
                string home = NewFolder();
                Install(home, NewFolder());
                AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(home, HMI_DataLogger.Properties.Settings.Default.AppDataFolder));
                _home = home;
            }
        }

        public static SQLiteConnection Open(string home)
        {
            var con = new SQLiteConnection("Data Source=" + Path.Combine(home, DbFolder + "JalreVelDataLite.db"));
            con.Open();
            return con;
        }

        public static object Scalar(SQLiteConnection con, string sql)
        {
            // ExecuteScalar returns the first column of the first row. SQLite counts come back as
            // long, hence the 1L and 6L asserts.
            using (var cmd = new SQLiteCommand(sql, con)) return cmd.ExecuteScalar();
        }
    }

    [Collection("Windows")]
    public class DatabaseTests
    {
        [Fact]
        public void InstallCreatesTheDatabaseAndAgainKeepsItsRowsWithABackup()
        {
            string home = TestDatabase.NewFolder(), target = TestDatabase.NewFolder();
            // A file shipped in the target's Database folder, which the install is expected to
            // copy into the home's database folder.
            Directory.CreateDirectory(Path.Combine(target, "Database\\"));
            File.WriteAllText(Path.Combine(Path.Combine(target, "Database\\"), "Shipped.txt"), "shipped");
            string shippedCopy = Path.Combine(Path.Combine(home, TestDatabase.DbFolder), "Shipped.txt");

            TestDatabase.Install(home, target);
            Assert.True(File.Exists(Path.Combine(home, TestDatabase.DbFolder + "DBUpdate.txt")));
            Assert.Equal("shipped", File.ReadAllText(shippedCopy));
            using (var con = TestDatabase.Open(home))
            {
                foreach (string table in new[] { "ToolTable", "BoltLogCollection", "BoltLogs", "SetValues", "UnitStrings", "ResultStrings" })
                    Assert.Equal(1L, TestDatabase.Scalar(con, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = '" + table + "'"));
                Assert.Equal(1L, TestDatabase.Scalar(con, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'view' AND name = 'Torque Result'"));
                Assert.Equal(6L, TestDatabase.Scalar(con, "SELECT COUNT(*) FROM pragma_table_info('BoltLogs') WHERE name IN ('HandleSerialNumber', 'PullDuration', 'TorqueSource', 'MotorTorque', 'X2', 'X3')"));
                // A marker row for checking that the second install keeps existing data.
                TestDatabase.Scalar(con, "INSERT INTO ToolTable (SerialNumber, ToolType, Description) VALUES ('KEEP', 0, 'kept')");
            }
            // Changes the copy, so the second install can be shown to leave the user's file alone.
            File.WriteAllText(shippedCopy, "user's");

            TestDatabase.Install(home, target);
            using (var con = TestDatabase.Open(home))
                Assert.Equal("kept", TestDatabase.Scalar(con, "SELECT Description FROM ToolTable WHERE SerialNumber = 'KEEP'"));
            // Exactly one backup file, from the second install only.
            Assert.Single(Directory.GetFiles(home, "*BACKUP_*JalreVelDataLite.db"));
            Assert.Equal("user's", File.ReadAllText(shippedCopy));
        }

        [Fact]
        public void FailingBaseScriptRollsBackTheInstall()
        {
            string home = TestDatabase.NewFolder();
            // A file that is not a database, placed where the installer expects the database.
            File.WriteAllText(Path.Combine(home, TestDatabase.DbFolder + "JalreVelDataLite.db"), "this is no database file, this is no database file");
            var boxes = new List<string>();
            // Closes the installer's message boxes, keeping their text.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The installer's boxes are found by type name, and their text is read from a
                // private field by reflection.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    boxes.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = DialogResult.OK;
                }
            };
            string oldHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            timer.Start();
            try
            {
                // Runs the installer in-process, with only TargetDir in its context.
                var setup = new DBSetup.DBSetup { Context = new InstallContext() };
                setup.Context.Parameters["TargetDir"] = TestDatabase.NewFolder() + "/";
                Assert.Throws<InstallException>(() => setup.Install(new Hashtable()));
            }
            finally
            {
                // Restores the variable even when the install does not throw.
                timer.Dispose();
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldHome);
            }
            // Both error boxes are expected, in this order.
            Assert.Equal(new[] { "Error updating database, install may not be complete", "Error in setup, install may not be complete" }, boxes);
            Assert.Contains("SQL Line Failed", File.ReadAllText(Path.Combine(home, TestDatabase.DbFolder + "DBUpdate.txt")));
        }

        // Fields joined by spaces and padded to one of the record lengths BoltLog accepts.
        internal static string Record(int length, params string[] fields)
        {
            // For example, Record(85, ...) joins nine fields and pads them with spaces to 85
            // characters; a longer join fails the assert.
            string record = string.Join(" ", fields);
            Assert.True(record.Length <= length);
            return record.PadRight(length);
        }

        // Stores a log text as the program does; DescriptionForm gets the description typed in it.
        internal static bool Store(string text, string description)
        {
            // Fills in and confirms DescriptionForm; a null description leaves the box's text as
            // it is.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.OfType<DescriptionForm>().Where(f => f.Visible).ToList())
                {
                    if (description != null)
                        f.Controls.Find("DescriptionTextBox", true)[0].Text = description;
                    ((Button)f.Controls.Find("MyOKButton", true)[0]).PerformClick();
                }
            };
            timer.Start();
            try
            {
                var log = new Log();
                bool skip = false;
                // Parsing must succeed. UpdateDatabase's result is returned, with skip starting
                // false.
                Assert.True(log.PopulateFromLocalData(text, null));
                return log.UpdateDatabase(ref skip);
            }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void DownloadedLogsAreStoredOnceAndClosed()
        {
            TestDatabase.Use();
            string serial = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Four records, 85, 103, 126 and 153 characters long, each one adding fields to the
            // previous length.
            string plain = string.Join("\r\n", "Log001.log", serial, "400",
                Record(85, "BID:00000", "UNITS:3", "ST:100", "APT:101", "SA:0", "AA:0", "AAT:0", "STAT:A", "TS:143005061524"),
                Record(103, "BID:00000", "UNITS:3", "ST:100", "APT:99", "SA:0", "AA:0", "AAT:0", "STAT:A", "TS:143010061524", "W:Ann"),
                Record(126, "BID:00000", "UNITS:3", "ST:120", "APT:121", "SA:30", "AA:31", "AAT:118", "STAT:Z", "TS:143015061524", "W:Ann", "SN:H1", "PD:123", "TS:M"),
                Record(153, "BID:00000", "UNITS:3", "ST:120", "APT:122", "SA:30", "AA:32", "AAT:119", "STAT:A", "TS:143020061524", "W:Bob", "SN:H2", "PD:45", "TS:T", "X1:55", "X2:b", "X3:c"));

            // The same text is stored twice; the asserts then expect one tool whose description is
            // still the first one.
            Assert.True(Store(plain, "Bench tool"));
            Assert.True(Store(plain, null));

            var tools = new ToolTableTableAdapter();
            var logs = new BoltLogCollectionTableAdapter();
            Assert.Equal(1L, tools.ToolExists(serial));
            Assert.Equal("Bench tool", tools.GetDataBySerial(serial)[0].Description);
            // LogExists returns a boxed long, so it is unboxed before narrowing to int.
            int id = (int)(long)logs.LogExists(serial, "Log001.log");
            Assert.Equal(400, (int)logs.GetDataById(id)[0]["FileSize"]);
            var results = new JalreVelDataSet().Torque_Result;
            new Torque_ResultTableAdapter().FillByBoltLogCollectionID(results, id);
            Assert.Equal(4, results.Count);
            DataRow[] r = results.Rows.Cast<DataRow>().ToArray();
            Assert.Equal(new object[] { 1, 2, 3, 4 }, r.Select(x => x["BoltNum"]));
            // The third record's STAT:Z comes back as "Unknown", and its units as "in-oz".
            Assert.Equal(new object[] { "Accept", "Accept", "Unknown", "Accept" }, r.Select(x => x["Result"]));
            Assert.Equal(new object[] { "Nm", "Nm", "in-oz", "Nm" }, r.Select(x => x["Units"]));
            Assert.Equal(new DateTime(2024, 6, 15, 14, 30, 20), r[3]["Timestamp"]);
            // A plain log gives ActualBoltNum -1. PD:45 reads back as "4.5", and PD:123 as "12.3"
            // below.
            Assert.Equal(new object[] { -1, 120, 122, 30, 32, 119, 55, "Bob", "H2", "4.5", "T", "b", "c" },
                new[] { "ActualBoltNum", "SetTorque", "ActualTorque", "SetAngle", "ActualAngle", "ActualAngleTorque", "MotorTorque", "Worker", "HandleSerialNumber", "PullDuration", "TorqueSource", "X2", "X3" }.Select(c => r[3][c]));
            Assert.Equal("12.3", r[2]["PullDuration"]);

            string batchLine = ("= " + string.Join(" ", "00003", "00100", "00000", "00000", "65535", "00002", "00007", "00002",
                "00000", "00000", "00000", "00000", "00000", "00000") + " Ann X").PadRight(103);
            string batch = string.Join("\n", "Batch01.btc", serial, "300", batchLine,
                Record(103, "BID:00001", "UNITS:3", "ST:100", "APT:101", "SA:0", "AA:0", "AAT:0", "STAT:A", "TS:150000061524", "W:Ann"),
                Record(103, "BID:00002", "UNITS:3", "ST:100", "APT:102", "SA:0", "AA:0", "AAT:0", "STAT:A", "TS:150100061524", "W:Ann"));
            Assert.True(Store(batch, null));
            var batchLog = logs.GetDataByToolSerialNumber(serial).Single(x => (string)x["LogFileName"] == "Batch01.btc");
            // The header line makes this a batch, complete with its two bolts.
            Assert.True((bool)batchLog["IsBatch"] && (bool)batchLog["BatchComplete"]);
            Assert.Contains("2 Bolts @ 100 Nm", batchLog.Description);
            new Torque_ResultTableAdapter().FillByBoltLogCollectionID(results, (int)batchLog["BoltLogCollectionID"]);
            // In a batch, ActualBoltNum follows each record's BID: 1 and 2.
            Assert.Equal(new object[] { 1, 2 }, results.Rows.Cast<DataRow>().Select(x => x["ActualBoltNum"]));

            // Close succeeds once. The log no longer counts as existing, its row stays with Closed
            // set, and a second Close returns false.
            Assert.True(Log.Close(serial, "Log001.log"));
            Assert.Null(logs.LogExists(serial, "Log001.log"));
            Assert.True((bool)logs.GetDataById(id)[0]["Closed"]);
            Assert.False(Log.Close(serial, "Log001.log"));
        }
    }
}
