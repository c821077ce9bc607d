/*
 * Checks NormeTecFinder and the serial, Bluetooth and CP210x connections that feed it. The finder
 * reads DeviceCache.xml from its data folder, scans each cached connection through an
 * IDeviceScanner and reports back through DevicesUpdated, FindComplete and DevicesNeedUpdate. Each
 * finder test gets its own temp folder, and the cache is written there before the finder is
 * constructed. A Form is created for CP210xDeviceConnection, which takes one in its constructor,
 * and is disposed at the end of the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlvoTra;
using Xunit;

namespace JalreVel.Tests
{
    [Collection("Windows")]
    public class DeviceFinderTests
    {
        // Answers each connection string from a table; records what it was asked.
        class TableScanner : IDeviceScanner
        {
            /// <summary>
            /// Keyed by connection string: Item1 is Scan's return value, Item2 the serial, Item3
            /// the version and Item4 the match. If a connection is not in the table, the indexer
            /// throws KeyNotFoundException inside Scan.
            /// </summary>
            public readonly Dictionary<string, Tuple<bool, string, string, NormeTec.DeviceMatch>> Answers =
                new Dictionary<string, Tuple<bool, string, string, NormeTec.DeviceMatch>>();
            /// <summary>
            /// Holds every connection string Scan was called with, in call order, so a test can
            /// check which cached entries were visited.
            /// </summary>
            public readonly List<string> Asked = new List<string>();

            public bool Scan(string connectionString, out string serialNum, out string versionNum, out NormeTec.DeviceMatch match)
            {
                Asked.Add(connectionString);
                var a = Answers[connectionString];
                serialNum = a.Item2;
                versionNum = a.Item3;
                match = a.Item4;
                return a.Item1;
            }
        }

        static string NewDataDir()
        {
            // The GUID's "N" format is 32 hex digits with no dashes, which gives each test a
            // folder that no other run shares.
            string dir = Path.Combine(Path.GetTempPath(), "finder" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static NormeTec Tcp(string address)
        {
            // UniqueID takes the "<type> <key>" form that the asserts expect of found devices,
            // such as "TcpIp 1001", but here it is keyed by address because no serial is known
            // yet.
            return new NormeTec { UniqueID = "TcpIp " + address, ConnectionType = "TcpIp", ConnectionString = address, Match = NormeTec.DeviceMatch.Match };
        }

        [Fact]
        public void ScanAllRecordsFoundDevicesSavesCacheAndRaisesDevicesUpdated()
        {
            string dir = NewDataDir();
            var cache = new NormeTecCollection();
            foreach (var a in new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3", "127.0.0.4", "127.0.0.5" })
                cache.Add(Tcp(a));
            // Saved before the finder exists, so these five addresses are what StartScanAll asks
            // the scanner about, in this order.
            cache.Save(Path.Combine(dir, "DeviceCache.xml"));

            var scanner = new TableScanner();
            scanner.Answers["127.0.0.1"] = Tuple.Create(true, "1001", "3.1", NormeTec.DeviceMatch.Match);
            scanner.Answers["127.0.0.2"] = Tuple.Create(true, "10\r02", "3.1", NormeTec.DeviceMatch.Match);  // garbled: dropped
            scanner.Answers["127.0.0.3"] = Tuple.Create(false, "", "3.0", NormeTec.DeviceMatch.NotAMatch); // kept as NO_SERIAL
            scanner.Answers["127.0.0.4"] = Tuple.Create(false, "", "", NormeTec.DeviceMatch.NotAMatch);    // nothing there
            scanner.Answers["127.0.0.5"] = Tuple.Create(true, "1005", "3.1", NormeTec.DeviceMatch.Unknown); // unchecked: skipped

            using (var form = new Form())
            {
                var finder = new NormeTecFinder(dir);
                Assert.True(finder.RegisterConnection(new CP210xDeviceConnection(form, new Regex("cp210x"))));
                Assert.True(finder.RegisterConnection(new TcpIpConnection()));
                // A second TcpIpConnection is refused because one is already registered.
                Assert.False(finder.RegisterConnection(new TcpIpConnection()));

                NormeTecCollection updated = null;
                var done = new ManualResetEvent(false);
                // DevicesUpdated must fire before FindComplete; otherwise updated is still null
                // when the asserts run after the wait.
                finder.DevicesUpdated += (s, e) => updated = e.Devices;
                finder.FindComplete += (s, e) => done.Set();
                finder.StartScanAll(scanner);
                // The wait is bounded at 10 seconds, so a finder that never completes fails the
                // test instead of hanging it.
                Assert.True(done.WaitOne(10000));

                Assert.Equal(new[] { "127.0.0.1", "127.0.0.2", "127.0.0.3", "127.0.0.4", "127.0.0.5" }, scanner.Asked);
                // Only two of the five answers yield devices: serial 1001, and the failed scan
                // that still gave version 3.0, which is stored as NO_SERIAL.
                Assert.Equal(new[] { "TcpIp 1001", "TcpIp NO_SERIAL" }, updated.Select(d => d.UniqueID));
                Assert.Equal("Get Active Transducers Complete", finder.Status);
            }
            var saved = NormeTecCollection.Load(Path.Combine(dir, "DeviceCache.xml"));
            // Seven entries: the five address-keyed ones saved at the start remain, and the two
            // found devices are added to them.
            Assert.Equal(7, saved.Count());
            Assert.Equal("3.0", saved["TcpIp NO_SERIAL"].Version);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UpdateOfKnownConnectionRaisesDevicesNeedUpdateOnlyOnChange()
        {
            string dir = NewDataDir();
            var finder = new NormeTecFinder(dir);
            finder.RegisterConnection(new TcpIpConnection());
            int raised = 0;
            finder.DevicesNeedUpdate += (s, e) => raised++;

            // A new serial on a registered connection type raises DevicesNeedUpdate once and
            // writes the cache to disk straight away, keyed by type and serial.
            finder.Update(Tcp("127.0.0.1"), "1001", "3.1", NormeTec.DeviceMatch.Match);
            Assert.Equal(1, raised);
            Assert.Equal("127.0.0.1", NormeTecCollection.Load(Path.Combine(dir, "DeviceCache.xml"))["TcpIp 1001"].ConnectionString);

            finder.Update(Tcp("127.0.0.1"), "1001", "3.1", NormeTec.DeviceMatch.Match);  // nothing new
            finder.Update(Tcp("127.0.0.1"), "1002", "3.1", NormeTec.DeviceMatch.Unknown); // not checked yet
            // ConnectionType "Serial" has no registered connection in this finder, so this update
            // changes nothing.
            finder.Update(new NormeTec { ConnectionType = "Serial", ConnectionString = "com3", SerialNum = "7" }); // not registered
            Assert.Equal(1, raised);

            // The same serial 1001 at a new address counts as a change and raises the event again.
            finder.Update(Tcp("127.0.0.2"), "1001", "3.1", NormeTec.DeviceMatch.Match);   // moved
            Assert.Equal(2, raised);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SerialAndBluetoothScansListOrdinaryPorts()
        {
            // The test run keeps Mono's HKLM in its own folder (test.runsettings: MONO_REGISTRY_PATH).
            using (var ports = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Hardware\\DeviceMap\\SerialComm"))
            {
                // Each value maps a device name to a port name. The serial list is expected to
                // hold only the Serial0 and BthModem0 ports, lowercased, and the Bluetooth list
                // only BthModem0, with a "bt" prefix.
                ports.SetValue("\\Device\\Serial0", "COM1");
                ports.SetValue("\\Device\\BthModem0", "COM5");
                ports.SetValue("\\Device\\Silabser0", "COM3");
            }
            try
            {
                using (var form = new Form())
                {
                    var serial = new SerialDeviceConnection(new CP210xDeviceConnection(form, new Regex("cp210x")));
                    // OrderBy is needed because the registry gives no fixed value order. COM3,
                    // registered under \Device\Silabser0, is expected to be left out.
                    Assert.Equal(new[] { "com1", "com5" }, serial.GetScannableConnections().OrderBy(p => p));
                    Assert.Equal(new[] { "btcom5" }, new BTSerialDeviceConnection().GetScannableConnections());
                }
            }
            finally
            {
                // Removes the whole Hardware tree this test created, so later runs start without
                // these values.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree("Hardware");
            }
        }

        [Fact]
        public void CP210xConnectionRaisesDevicesConnectedOnAttachAndRemove()
        {
            using (var form = new Form())
            {
                var con = new CP210xDeviceConnection(form, new Regex("cp210x"));
                int raised = 0;
                con.DevicesConnected += (s, e) => raised++;
                foreach (int wParam in new[] { 0x8000, 0x8004, 0x0007 })
                {
                    // Of the three wParam values sent with message 0x0219, exactly two must raise
                    // DevicesConnected and the third must not.
                    var m = Message.Create(form.Handle, 0x0219, (IntPtr)wParam, IntPtr.Zero);
                    con.ProcessWindowMessage(ref m);
                }
                Assert.Equal(2, raised);
            }
        }
    }
}
