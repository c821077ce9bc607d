/*
 * Runs JALREVELThreadedWrapper, NormeTecFinder and TorqueGraph.Comms against a
 * JalreVelDevice.Device served on loopback from a temp folder, then checks each tool command by
 * the files and status it leaves behind. StandIn owns the device and its folder. Wrapper and
 * Finder build the objects under test with the finder's cache kept inside that folder. Run starts
 * one wrapper job, answers any description form it opens and waits for CompletedEvent. Tests that
 * use the database call TestDatabase.Use and take a fresh tool serial.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlvoTra;
using HMI_DataLogger;
using HMI_DataLogger.Database.JalreVelDataSetTableAdapters;
using LorbeTix;
using Xunit;

namespace JalreVel.Tests
{
  /// <summary>The device stand-in on a free loopback port, serving its own temp folder.</summary>
  public sealed class StandIn : IDisposable
  {
    /// <summary>
    /// Unique per instance, so tests never share tool files; Dispose deletes the folder.
    /// </summary>
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "jv-dev-" + Guid.NewGuid().ToString("N"));
    public readonly JalreVelDevice.Device Device;
    /// <summary>
    /// Reads Device.Port on every call, and the constructor has already started the device by then.
    /// </summary>
    public string ConnectionString { get { return "127.0.0.1:" + Device.Port; } }

    public StandIn(string serial = "SN4711", string version = "31", int port = 0) {
      Directory.CreateDirectory(Folder);
      // The defaults SN4711 and "31" are what the connection tests expect back from the tool; the
      // version is reported as "JALREVEL 3.1".
      Device = new JalreVelDevice.Device(Folder, serial, version, port);
      Device.Start();
    }

    public string PathOf(string name) { return Path.Combine(Folder, name); }

    public void Dispose() {
      // Stops the device before deleting the folder it serves from.
      Device.Stop();
      Directory.Delete(Folder, true);
    }
  }

  [Collection("Windows")]
  public class DeviceTests
  {
    /// <summary>
    /// 300 bytes of i*7 mod 256. Because 7 and 256 share no factor, the first 256 bytes already
    /// cover every byte value once; for example, i=40 gives 280, which is stored as 24.
    /// </summary>
    static readonly byte[] Binary = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();

    // The wrapper joined as DataLogger joins it: both streams, the finder with the TcpIp connection.
    static JALREVELThreadedWrapper Wrapper(StandIn dev, string serial = "") {
      var wrapper = new JALREVELThreadedWrapper(new TelreTecStreamCollection { new SerialStream(), new TcpIpStream() });
      wrapper.TargetIPPort = 4646;
      wrapper.Baudrate = 57600;
      // The serial is empty by default, so GetConnectionStatus has to fill it in from the tool.
      // Tests that run jobs pass the tool's serial instead.
      wrapper.Device = new NormeTec { ConnectionString = dev.ConnectionString, ConnectionType = "TcpIp", SerialNum = serial };
      wrapper.Finder = Finder(dev);
      return wrapper;
    }

    // A finder with its cache in a folder beside the stand-in's files.
    static NormeTecFinder Finder(StandIn dev, params NormeTec[] cached) {
      // The cache goes in a "finder" subfolder of the device's folder, so StandIn.Dispose removes
      // it too.
      string dataDir = Directory.CreateDirectory(dev.PathOf("finder")).FullName;
      var cache = new NormeTecCollection();
      foreach (var d in cached) cache.Add(d);
      // Written before the finder is built, so the finder starts with these cached entries.
      cache.Save(Path.Combine(dataDir, "DeviceCache.xml"));
      var finder = new NormeTecFinder(dataDir);
      finder.RegisterConnection(new TcpIpConnection());
      return finder;
    }

    // Starts a job and waits for its CompletedEvent; description forms the job opens get OK.
    static ThreadCompletedEventArgs Run(JALREVELThreadedWrapper wrapper, Action start) {
      ThreadCompletedEventArgs result = null;
      var done = new ManualResetEvent(false);
      // A handler is added on every call, and each one sets only the result and event of its own
      // call.
      wrapper.CompletedEvent += (s, e) => { result = e; done.Set(); };
      // Every 100 ms, starting after 100 ms, clicks OK on each visible DescriptionForm through
      // BeginInvoke, so the click runs on the form's own thread.
      using (new System.Threading.Timer(_ => {
        try {
          // ToList copies OpenForms before the loop. InvalidOperationException is swallowed
          // because an exception escaping a thread-pool timer callback ends the process.
          foreach (var f in Application.OpenForms.OfType<DescriptionForm>().Where(f => f.Visible).ToList())
            f.BeginInvoke(new Action(() => ((Button)f.Controls.Find("MyOKButton", true)[0]).PerformClick()));
        }
        catch (InvalidOperationException) { }
      }, null, 100, 100)) {
        // CompletedEvent comes just before the last run's thread ends, and a start while it runs is ignored.
        while (wrapper.IsRunning) Thread.Sleep(1);
        start();
        // Waits up to 60 seconds for the job's CompletedEvent.
        Assert.True(done.WaitOne(60000));
      }
      return result;
    }

    // A bolt record of 85 characters, or 103 with a worker (batch records are never 85).
    static string Bolt(string bid, string apt, string ts, string worker = null) {
      // With a 5-character BID, a 3-character APT and a 12-character TS, the record is 71
      // characters, and " W:Ann" makes it 77. PadRight only lengthens, so a longer record stays as
      // it is.
      string record = "BID:" + bid + " UNITS:3 ST:100 APT:" + apt + " SA:0 AA:0 AAT:0 STAT:A TS:" + ts;
      return worker == null ? record.PadRight(85) : (record + " W:" + worker).PadRight(103);
    }

    [Fact]
    public void ConnectionCheckFindsTheToolOrReportsItMissing() {
      using (var dev = new StandIn()) {
        var wrapper = Wrapper(dev);
        // An empty string means the tool answered. The check also fills Device's serial, version
        // and match from the tool's reply.
        Assert.Equal("", wrapper.GetConnectionStatus());
        Assert.Equal("Ready", wrapper.Status);
        Assert.Equal("SN4711", wrapper.Device.SerialNum);
        Assert.Equal("JALREVEL 3.1", wrapper.Device.Version);
        Assert.Equal(NormeTec.DeviceMatch.Match, wrapper.Device.Match);

        dev.Device.Stop();
        // With the device stopped, the check returns a message instead of an empty string.
        Assert.NotEqual("", wrapper.GetConnectionStatus());
        Assert.Equal("Device not found", wrapper.Status);
      }
    }

    // A tool that gives no version to V has it read from the first 512 bytes of Startup.4fn, where the
    // text after a continuation marker may run past them.
    [Fact]
    public void OlderToolsVersionIsReadFromItsStartupFile() {
      // An empty version makes the device give none, so the wrapper has to read the startup file.
      using (var dev = new StandIn(version: "")) {
        byte[] marker = { 36, 1, 22, 104, 247, 255, 52, 1 };
        // 17 bytes of text and null, 8 marker bytes and 600 dots make 625 bytes, so the first 512
        // end inside the dots.
        File.WriteAllBytes(dev.PathOf("Startup.4fn"), System.Text.Encoding.ASCII.GetBytes("Touch Version 31\0")
          .Concat(marker).Concat(Enumerable.Repeat((byte)'.', 600)).ToArray());
        var wrapper = Wrapper(dev);
        Assert.Equal("", wrapper.GetConnectionStatus());
        Assert.Equal("JALREVEL 3.1", wrapper.Device.Version);
      }
    }

    [Fact]
    public void ScanFindsTheCachedToolAsAFullMatch() {
      using (var dev = new StandIn()) {
        // The cached entry has the device's address but an arbitrary UniqueID. The scan must
        // report the tool's own serial, version and match.
        var finder = Finder(dev, new NormeTec { UniqueID = "TcpIp old", ConnectionType = "TcpIp", ConnectionString = dev.ConnectionString, Match = NormeTec.DeviceMatch.Match });
        NormeTecCollection found = null;
        var done = new ManualResetEvent(false);
        finder.DevicesUpdated += (s, e) => { found = e.Devices; done.Set(); };

        // Uses the real JalreVelScanner with both stream kinds, as the wrapper gets them.
        finder.StartScanAll(new JalreVelScanner(new TelreTecStreamCollection { new SerialStream(), new TcpIpStream() }));
        Assert.True(done.WaitOne(30000));
        // Single fails unless exactly one device was found.
        NormeTec tool = found.Cast<NormeTec>().Single();
        Assert.Equal("SN4711", tool.SerialNum);
        Assert.Equal("JALREVEL 3.1", tool.Version);
        Assert.Equal(NormeTec.DeviceMatch.Match, tool.Match);
        Assert.Equal(dev.ConnectionString, tool.ConnectionString);
      }
    }

    [Fact]
    public void LogsAreDownloadedIntoTheDatabaseAndClosed() {
      TestDatabase.Use();
      // A fresh serial per run, so the queries below, which select by serial, see only this run's
      // rows.
      string serial = "D" + Guid.NewGuid().ToString("N").Substring(0, 8);
      using (var dev = new StandIn(serial)) {
        // Log001 holds two bolt records ended by CRLF and Log002 one ended by LF, so both line
        // endings have to be read.
        File.WriteAllText(dev.PathOf("Log001.log"), Bolt("00000", "101", "143005061524") + "\r\n" + Bolt("00000", "99", "143010061524") + "\r\n");
        File.WriteAllText(dev.PathOf("Log002.log"), Bolt("00000", "102", "143015061524") + "\n");
        // Fourteen 5-digit fields joined by spaces make 83 characters. "= " and " Ann X" bring it
        // to 91, and padding makes it 103, the same length as a bolt record with a worker.
        string batchLine = ("= " + string.Join(" ", "00003", "00100", "00000", "00000", "65535", "00001", "00001", "00001",
          "00000", "00000", "00000", "00000", "00000", "00000") + " Ann X").PadRight(103);
        File.WriteAllText(dev.PathOf("Batch01.btc"), batchLine + "\n" + Bolt("00001", "100", "150000061524", "Ann") + "\n");
        // App001.app's lines supply the text expected in the batch log's description below.
        File.WriteAllText(dev.PathOf("App001.app"), "Wheel\nNuts\n3\nFront\nleft\n100\n0\n4");
        // Points the program's temp folder inside the device folder, so whatever it writes there
        // is deleted along with that folder.
        HMI_DataLogger.Properties.Settings.Default.TempPath = Path.Combine(dev.Folder, "pc");
        var wrapper = Wrapper(dev, serial);

        var result = Run(wrapper, wrapper.Start);
        Assert.True(result.Success, result.LastError);
        Assert.Equal("Log Files Stored Successfully", wrapper.Status);
        Assert.Equal("", wrapper.Errors);
        var logs = new BoltLogCollectionTableAdapter();
        // Keyed by LogFileName; ToDictionary throws if one file name was stored twice.
        var stored = logs.GetDataByToolSerialNumber(serial).ToDictionary(r => (string)r["LogFileName"]);
        Assert.Equal(new[] { "Batch01.btc", "Log001.log", "Log002.log" }, stored.Keys.OrderBy(k => k));
        // The stored FileSize must equal the file's size on the tool.
        Assert.Equal((int)new FileInfo(dev.PathOf("Log001.log")).Length, (int)stored["Log001.log"]["FileSize"]);
        Assert.Equal(2, new BoltLogsTableAdapter().GetDataByLogFile(serial, "Log001.log").Rows.Count);
        Assert.Contains("Wheel Nuts\r\nFront left\r\n1 Bolt @ 100", stored["Batch01.btc"].Description);

        // Closing needs the tool's own serial number; a wrong one fails and deletes nothing.
        result = Run(wrapper, () => wrapper.StartCloseLog("WRONG", new StringCollection { "Log001.log" }));
        // A rejected close still raises CompletedEvent, with Success false.
        Assert.False(result.Success);
        Assert.StartsWith("ERROR", wrapper.Status);
        Assert.True(File.Exists(dev.PathOf("Log001.log")));

        result = Run(wrapper, () => wrapper.StartCloseLog(serial, new StringCollection { "Log001.log" }));
        Assert.True(result.Success, result.LastError);
        Assert.Equal("Logs closed successfully", wrapper.Status);
        Assert.False(File.Exists(dev.PathOf("Log001.log")));
        Assert.True(File.Exists(dev.PathOf("Log002.log")));
        // LogExists gives no ID for the closed log but still gives one for Log002.
        Assert.Null(logs.LogExists(serial, "Log001.log"));
        Assert.NotNull(logs.LogExists(serial, "Log002.log"));

        // Closes two files in one call. Only the status and the files left on the tool are
        // checked.
        result = Run(wrapper, () => wrapper.StartCloseLog(serial, new StringCollection { "Log002.log", "Batch01.btc" }));
        Assert.Equal("Logs closed successfully", wrapper.Status);
        Assert.Empty(Directory.GetFiles(dev.Folder, "*.log").Concat(Directory.GetFiles(dev.Folder, "*.btc")));
        Assert.True(logs.GetDataByToolSerialNumber(serial).All(r => (bool)r["Closed"]));
      }
    }

    [Fact]
    public void ClockIsSetOnTheTool() {
      using (var dev = new StandIn()) {
        var wrapper = Wrapper(dev, "SN4711");
        var time = new DateTime(2031, 5, 6, 7, 8, 9);
        Assert.True(Run(wrapper, () => wrapper.StartUpdateRTC(time)).Success);
        Assert.Equal("RTC Set Successfully", wrapper.Status);
        Assert.Equal(time, dev.Device.Clock);
      }
    }

    [Fact]
    public void FilesAreUploadedByteForByte() {
      using (var dev = new StandIn()) {
        string local = Path.Combine(dev.Folder, "pc");
        Directory.CreateDirectory(local);
        // Binary holds every byte value, so any byte altered or dropped in transfer would show.
        // Small.txt checks a one-byte file.
        File.WriteAllBytes(Path.Combine(local, "App002.app"), Binary);
        File.WriteAllText(Path.Combine(local, "Small.txt"), "x");
        var wrapper = Wrapper(dev, "SN4711");
        var files = new StringCollection { Path.Combine(local, "App002.app"), Path.Combine(local, "Small.txt") };
        Assert.True(Run(wrapper, () => wrapper.UploadFiles(files)).Success);
        Assert.Equal("Files transferred successfully", wrapper.Status);
        Assert.Equal(Binary, File.ReadAllBytes(dev.PathOf("App002.app")));
        Assert.Equal("x", File.ReadAllText(dev.PathOf("Small.txt")));
      }
    }

    [Fact]
    public void BitmapIsListedDownloadedAndRemovedFromTheTool() {
      using (var dev = new StandIn()) {
        File.WriteAllBytes(dev.PathOf("Pic.bmp"), Binary);
        File.WriteAllBytes(dev.PathOf("Other.BMP"), new byte[0]);
        File.WriteAllText(dev.PathOf("Log001.log"), "");
        string dest = Path.Combine(dev.Folder, "pc");
        var wrapper = Wrapper(dev, "SN4711");

        Assert.True(Run(wrapper, () => wrapper.StartGetFileNames("*.bmp")).Success);
        Assert.Equal("Filenames downloaded successfully", wrapper.Status);
        // *.bmp also matches Other.BMP, so matching ignores case. The empty file is listed and
        // Log001.log is not.
        Assert.Equal(new[] { "Other.BMP", "Pic.bmp" }, wrapper.Files.Cast<string>());

        Directory.CreateDirectory(dest);
        Assert.True(Run(wrapper, () => wrapper.StartDownloadOneFile(dest, "Pic.bmp")).Success);
        Assert.Equal("File downloaded successfully", wrapper.Status);
        Assert.Equal(Binary, File.ReadAllBytes(Path.Combine(dest, "Pic.bmp")));
        // Downloading moves the file: it is gone from the tool afterwards.
        Assert.False(File.Exists(dev.PathOf("Pic.bmp")));

        // The tool answers a file it does not have with an error reply.
        Assert.False(Run(wrapper, () => wrapper.StartDownloadOneFile(dest, "Pic.bmp")).Success);
        Assert.StartsWith("ERROR", wrapper.Status);
      }
    }

    [Fact]
    public void ApplicationsAreDownloadedAndDeleted() {
      using (var dev = new StandIn()) {
        File.WriteAllText(dev.PathOf("App001.app"), "Wheel\nNuts\n3\nFront\nleft\n100\n0\n4");
        // WriteAllText writes UTF-8, so ö takes two bytes. Comparing raw bytes checks that
        // non-ASCII content survives the download.
        File.WriteAllText(dev.PathOf("App002.app"), "B\u00f6dy\n\n3");
        // Presets.4fn falls outside *.app and must survive both the download and the delete.
        File.WriteAllText(dev.PathOf("Presets.4fn"), "p");
        string dest = Path.Combine(dev.Folder, "pc");
        var wrapper = Wrapper(dev, "SN4711");

        Assert.True(Run(wrapper, () => wrapper.StartDownloadFiles(dest, "*.app")).Success);
        Assert.Equal("Files downloaded successfully", wrapper.Status);
        foreach (string app in new[] { "App001.app", "App002.app" })
          Assert.Equal(File.ReadAllBytes(dev.PathOf(app)), File.ReadAllBytes(Path.Combine(dest, app)));

        // A file that cannot be saved (a folder holds its name) fails the download.
        File.Delete(Path.Combine(dest, "App002.app"));
        Directory.CreateDirectory(Path.Combine(dest, "App002.app"));
        Assert.False(Run(wrapper, () => wrapper.StartDownloadFiles(dest, "*.app")).Success);
        Assert.Equal("ERROR: Failed to write file to disk", wrapper.Status);

        Assert.True(Run(wrapper, () => wrapper.StartDeleteFiles("*.app")).Success);
        Assert.Equal("Files deleted successfully", wrapper.Status);
        Assert.Empty(Directory.GetFiles(dev.Folder, "*.app"));
        Assert.True(File.Exists(dev.PathOf("Presets.4fn")));
      }
    }

    [Fact]
    public void GraphCommsGetsLiveTorqueFromAQuietConnection() {
      using (var dev = new StandIn()) {
        // Supplies the device's torque data; the expected peak, shutoff, units and torque list
        // below are checked against it.
        File.WriteAllLines(dev.PathOf("Torque.txt"), new[] { "DCBA 3", "FEEC 10", "FEEC 50", "FEEC 120", "ABCD 120", "BEEF 118" });
        var stream = new TcpIpStream();
        stream.SetConnectionString(dev.ConnectionString);
        var comms = new TorqueGraph.Comms(stream);
        try {
          // Polls for up to 300 × 10 ms, about 3 seconds, until Peak and Shutoff are both
          // non-zero.
          for (int i = 0; i < 300 && (comms.Peak == 0 || comms.Shutoff == 0); i++) Thread.Sleep(10);
          Assert.Equal(120, comms.Peak);
          Assert.Equal(118, comms.Shutoff);
          Assert.Equal("NM", comms.UnitsText);
          Assert.Equal(new short[] { 10, 50, 120 }, comms.Torques);
        }
        finally {
          // Stops the Comms before closing the stream it reads from.
          comms.StopComms();
          stream.Close();
        }
      }
    }
  }
}
