using System;
using System.Linq;
using System.Windows.Forms;
using HMI_DataLogger;
using HMI_DataLogger.Database.JalreVelDataSetTableAdapters;
using Xunit;

namespace JalreVel.Tests
{
    [Collection("Windows")]
    public class ReportTests
    {
        // Two logs of one tool, stored as the program stores downloads; returns the first log's ID.
        static int StoreLogs(string serial)
        {
            TestDatabase.Use();
            Assert.True(DatabaseTests.Store(string.Join("\r\n", "Log001.log", serial, "400",
                DatabaseTests.Record(126, "BID:00000", "UNITS:3", "ST:120", "APT:121", "SA:30", "AA:31", "AAT:118", "STAT:A", "TS:143015061524", "W:Ann", "SN:H1", "PD:123", "TS:M"),
                DatabaseTests.Record(103, "BID:00000", "UNITS:0", "ST:100", "APT:99", "SA:0", "AA:0", "AAT:0", "STAT:U", "TS:143010061524", "W:Bob")), "Bench tool"));
            Assert.True(DatabaseTests.Store(string.Join("\r\n", "Log002.log", serial, "200",
                DatabaseTests.Record(103, "BID:00000", "UNITS:3", "ST:100", "APT:777", "SA:0", "AA:0", "AAT:0", "STAT:A", "TS:150000061524", "W:Cy")), null));
            return (int)(long)new BoltLogCollectionTableAdapter().LogExists(serial, "Log001.log");
        }

        [Fact]
        public void ViewShowsALinePerBoltOfTheLogWithTheDescriptions()
        {
            string serial = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int id = StoreLogs(serial);

            // As DataLogger.ProcessReport fills the report.
            var dtBLC = new BoltLogCollectionTableAdapter().GetDataById(id);
            var report = new LogReport();
            report.DataSource = dtBLC;
            report.ReportParameters["ToolDescription"].Value = new ToolTableTableAdapter().GetDataBySerial(serial)[0].Description;
            report.ReportParameters["LogDescription"].Value = dtBLC[0].Description;
            var rv = new Viewer();
            rv.Show();
            try
            {
                rv.initialise(report, "Log001.log");
                Assert.Equal("Log001.log", rv.Text);
                string[] lines = rv.Controls.OfType<Telerik.Reporting.ReportViewer>().Single().Lines;
                Assert.Contains(lines, l => l.Contains("Bench tool") && l.Contains(serial));
                Assert.Contains(lines, l => l.Contains(dtBLC[0].Description) && l.Contains("Log001.log"));
                string[] bolts = lines.SkipWhile(l => !l.StartsWith("ID ")).Skip(1).ToArray();
                Assert.Equal(2, bolts.Length);
                string time = new DateTime(2024, 6, 15, 14, 30, 15).ToString("F");
                Assert.StartsWith("1 ", bolts[0]);
                Assert.Equal(new[] { "Nm", "Accept", "120", "121", "0", "30", "31", "118", "Ann", "H1", "12.3", "M" },
                    bolts[0].Substring(bolts[0].IndexOf(time) + time.Length).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                Assert.StartsWith("2 ", bolts[1]);
                Assert.Contains("in-oz", bolts[1]);
                Assert.Contains("Unknown", bolts[1]);
            }
            finally { rv.Close(); }
        }
    }
}
