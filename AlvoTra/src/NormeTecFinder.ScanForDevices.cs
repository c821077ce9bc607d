/*
 * Scans the requested connection types for devices on a background thread, probing each scannable
 * connection string with a caller-supplied IDeviceScanner. Each device found is recorded through
 * the connection's UpdateDevice, which returns a cache ID that is then added with
 * AddScannedDevice. The cache is saved once if it changed, and then the connected-devices listing
 * runs on the same thread to publish the result. IsRunning, StopThreads, Progress and Status are
 * shared with the other parts of NormeTecFinder, and only one scan or listing runs at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;


namespace AlvoTra
{
    public partial class NormeTecFinder
    {
        #region ScanDevices
        /// <summary>
        /// Uses a snapshot of the connection types registered at the moment of the call.
        /// </summary>
        public void StartScanAll(IDeviceScanner scanner)
        {
            StartScan(RegisteredConnectionTypes, scanner);
        }

        /// <summary>
        /// Uses the same guard as StartGetConnectedDevices. A call made while a job runs is
        /// ignored, and no return value reports this.
        /// </summary>
        public void StartScan(IList<String> connectionTypesToScan, IDeviceScanner scanner)
        {
            lock (IsRunningLock)
            {
                if (!IsRunning)
                {
                    StopThreads = false;
                    IsRunning = true;
                    _thread = new Thread(()=>
                    {
                        ScanThread(connectionTypesToScan, scanner);
                    });
                    _thread.Start();
                }
            }
        }

        private void ScanThread(IList<String> connectionTypesToScan, IDeviceScanner scanner)
        {
            try
            {
                List<String> devConns;
                NormeTecConnection devCon;

                List<string> ports = SerialDeviceConnection.GetFixedPortNames();

                // Counts connection strings across all scanned types, so Progress carries on from
                // one type to the next instead of restarting.
                int curConProgress = 0;
                
                int max;
                // Both branches give the same value, so max starts as the number of fixed ports,
                // whatever types are scanned.
                if (connectionTypesToScan.Count == 3)
                    max = ports.Count();
                else
                    max = ports.Count();
                
                foreach (string conName in connectionTypesToScan)
                {
                    if (conName != "Serial")//Serial is not supported anymore
                    {
                        Status = "Scanning " + conName;
                        // A type name that is not registered yields null and is skipped.
                        lock (ConnectionsLock)
                        {
                            if (_connections.ContainsKey(conName))
                                devCon = _connections[conName];
                            else
                                devCon = null;
                        }


                        if (devCon != null)
                        {
                            devConns = devCon.GetScannableConnections();
                            // Connections beyond the fixed ports raise max, so Progress stays below 100.
                            max = Math.Max(max, curConProgress + devConns.Count);
                            // Clears the connection's earlier scanned list before this pass
                            // rebuilds it with AddScannedDevice.
                            devCon.ClearScannedDevices();

                            for (int i = 0; i < devConns.Count; i++)
                            {
                                string serial = "";
                                string version = "0";
                                NormeTec.DeviceMatch match;

                                string curConStr = devConns[i];

                                //Progress is computed by the ratio curConProgress / max + 1
                                curConProgress++;
                                // Adding 1 to max keeps a single-type scan below 100 until the
                                // final lookup sets it. For example, with 4 ports the values are
                                // 20, 40, 60 and 80.
                                Progress = 100 * curConProgress / (max + 1);

                                if (conName == "CP210x")
                                    Status = "Scanning tool with Wired USB Connection to " + curConStr.ToUpper();
                                else if (conName == "TcpIp")
                                    Status = "Scanning tool with TcpIp Connection to " + curConStr.ToUpper();

                                // A serial containing a NUL character or a carriage return is not
                                // recorded, even when Scan returns true.
                                if (scanner.Scan(curConStr, out serial, out version, out match))
                                {
                                    if (!serial.Contains(UTF8Encoding.ASCII.GetString(new byte[] {0}))
                                        && !serial.Contains("\r"))
                                    {
                                        Status = "Scanning " + conName + " " + curConStr + " - Transducer Found in this port";

                                        string cacheID = devCon.UpdateDevice(curConStr, serial, version, match);

                                        devCon.AddScannedDevice(cacheID);
                                    }
                                }
                                else
                                {
                                    // A failed scan still records the device under the serial
                                    // NO_SERIAL if it reported a version other than "0" or empty.
                                    // For example, version "2" gives a NO_SERIAL entry.
                                    if (version != "0" && version != "")
                                    {
                                        serial = "NO_SERIAL";
                                        string cacheID = devCon.UpdateDevice(curConStr, serial, version, match);
                                        devCon.AddScannedDevice(cacheID);
                                    }
                                    else
                                        Status = "Scanning " + conName + " " + curConStr + " - Transducer was not Found";
                                }
                                // Checked after each probe. The check after the loop then ends the
                                // loop over types as well.
                                if (StopThreads)
                                    break;
                            }
                            if (StopThreads)
                                break;
                        }
                    }
                }
                // Saved under the cache lock once after all types, including after a cancelled
                // scan, and only if something changed.
                lock (_cache.ThreadLock)
                {
                    if (_cache.Changed)
                        _cache.Save();
                }
                Status = "Scan Complete";
                // Passing false keeps IsRunning set until this method's finally block, so no other
                // job can start between the scan and the listing. FindComplete fires from the
                // listing.
                GetConnectedDevicesThread(false);
            }
            finally
            {
                lock (IsRunningLock)
                {
                    IsRunning = false;
                }
            }
                
                
        }
        #endregion

        public delegate bool ScanSetup(string connectionString);

    }

    /// <summary>
    /// Implemented by the caller to probe one connection string. A true result means serialNum,
    /// versionNum and match describe a found device. On false, a non-empty versionNum other than
    /// "0" still gets the device recorded.
    /// </summary>
    public interface IDeviceScanner
    {
        bool Scan(string connectionString, out string serialNum, out string versionNum, out NormeTec.DeviceMatch match);
    }
}
