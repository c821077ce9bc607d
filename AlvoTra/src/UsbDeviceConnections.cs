/*
 * Connection kinds for Bluetooth serial, plain serial, TCP/IP and CP210x USB devices. Serial port
 * names come from the Windows registry SerialComm map, with one trailing non-digit trimmed and the
 * result lower-cased. The Bluetooth scan keeps only its ports found in that list. The serial scan
 * removes ports listed as unavailable and ports claimed by a CP210x connection. TCP/IP connections
 * are read from the cache rather than discovered. The CP210x connection enumerates devices through
 * the CP210x class, relays USB attach and removal as DevicesConnected, and can write a serial
 * number and product string onto a device.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SolroVia;
using LorbeTix;

namespace AlvoTra
{
    public class BTSerialDeviceConnection : NormeTecConnection
    {
        public override string ConType
        {
            get { return "Bluetooth"; }
        }

        public override List<string> GetScannableConnections()
        {
            List<string> connections = new List<string>();
            List<string> realComPortNames = SerialDeviceConnection.GetFixedPortNames();
            List<string> btList;
            List<string> btBondedList;
            BTSerial.GetBTSerialPorts(out btList, out btBondedList);
            // Names are matched case-sensitively against the lower-cased registry list, and each
            // hit is returned with a "bt" prefix: for example, "com7" becomes "btcom7".
            foreach (var btname in btList)
            {
                //Only return the com port name with the 'bt' prefix if the associated com port is in the normal 'GetFixedPortNames'.
                if (realComPortNames.Contains(btname))
                {
                    connections.Add("bt" + btname);
                }
            }

            return connections;
        }
    }

    public class SerialDeviceConnection : NormeTecConnection
    {
        /// <summary>
        /// Ports always excluded from the serial scan; never null after construction. The list
        /// passed in is stored by reference, so later changes by the caller affect later scans.
        /// </summary>
        private readonly List<string> _unavailablePorts;

        /// <summary>
        /// Optional. When set, every port it can scan is left out of the serial scan, so the two
        /// connection kinds do not both list a port.
        /// </summary>
        private CP210xDeviceConnection _cp210xCon;
        public override string ConType
        {
            get { return "Serial"; }
        }


        #region Constructors

        public SerialDeviceConnection(CP210xDeviceConnection cp210xCon) : this(cp210xCon, null)
        {

        }

        public SerialDeviceConnection(CP210xDeviceConnection cp210xCon, List<string> unavailablePorts)
        {
            // A null list is replaced with an empty one, so GetScannableConnections can always
            // copy it.
            if (unavailablePorts != null)
            {
                _unavailablePorts = unavailablePorts;
            }
            else
            {
                _unavailablePorts = new List<string>();
            }

            _cp210xCon = cp210xCon;
        }


        #endregion

        public override List<string> GetScannableConnections()
        {
            List<string> serialNames = GetFixedPortNames();

            //remove any unavailable ports we know to be used upfront, 
            //as well as the ports handled by the CP210x connection
            var rmList = new List<string>(_unavailablePorts);
            if (_cp210xCon != null)
            {
                //Add the CP210X CON unavailable ports to the custom list of unavailable ports from the current connection.
                rmList.AddRange(_cp210xCon.GetScannableConnections());
            }

            foreach (var rm in rmList)
            {
                // Lower-cased to match the registry names: an unavailable "COM3" removes "com3".
                // Remove drops only the first occurrence.
                string rm0 = rm.ToLower();
                if (serialNames.Contains(rm0))
                {
                    serialNames.Remove(rm0);
                }
            }
            return serialNames;
        }

        /// <summary>
        /// For each connected name, drops trailing characters until its lower-cased form equals a
        /// remaining good name. The shortened name keeps its original case: "COM7a" against good
        /// "com7" yields "COM7". A matched good name is removed so it pairs at most once, and
        /// connected names with no match add nothing. The sort reorders the caller's list in place.
        /// </summary>
        private static List<string> MatchPortsInLists(List<string> goodBTNames, List<string> connectedBTNames)
        {
            //sort descending
            List<string> matchingPorts = new List<string>();
            List<string> goodMatches = new List<string>();
            goodBTNames.Sort(StrComparison);
            //convert to lowercase
            foreach (var candidate in goodBTNames)
            {
                goodMatches.Add(candidate.ToLower());
            }
            foreach (var connectedBTName in connectedBTNames)
            {
                //try removing the last character until we have matched a good bt device name, or we are left with nothing
                string workString = connectedBTName;
                while (workString.Length > 0)
                {
                    if (goodMatches.Contains(workString.ToLower()))
                    {
                        matchingPorts.Add(workString);
                        goodMatches.Remove(workString.ToLower());
                        break;
                    }
                    workString = workString.Substring(0, workString.Length - 1);
                }
            }
            return matchingPorts;
        }

        /// <summary>
        /// Orders by length only: longer strings come first, nulls last, and equal lengths tie
        /// whatever their content. For example, "com10" sorts before "com3".
        /// </summary>
        private static int StrComparison(string s, string s1)
        {
            if (s == null && s1 == null)
            {
                return 0;
            }
            else if (s == null)
            {
                return 1;
            }
            else if (s1 == null)
            {
                return -1;
            }
            else
            {
                if (s.Length == s1.Length)
                {
                    return 0;
                }
                else if (s.Length > s1.Length)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Keeps every registry serial entry whose data starts with "COM", Bluetooth ones too:
        /// the Bluetooth scan looks its ports up in this list.
        /// </summary>
        private static string[] GetPortNames()
        {
            //grab potential serial number candidates
            //which are determined by the com port names in the registry
            //find the windows registry directory containing serial ports
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            List<string> candidateDevicePorts = new List<string>();
            List<string> candidateBTPorts = new List<string>();
            // A missing SerialComm key gives an empty result.
            if (rk != null)
            {
                //cycle through all values containing serial ports on this system
                //and determine serial port numbers and port url associations based on the
                //port descriptors
                string[] valueNames = rk.GetValueNames();
                string rPort;

                foreach (string value in valueNames)
                {
                    rPort = (string)rk.GetValue(value);
                    Microsoft.Win32.RegistryValueKind kind = rk.GetValueKind(value);

                    // Only the value data is tested, in any case; the value name plays no part
                    // here, unlike in the CP210x filter below.
                    if (rPort != null && rPort.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
                    {
                        candidateDevicePorts.Add(rPort);
                    }
                }
                rk.Close();
            }
            //convert generic list to string array

            return candidateDevicePorts.ToArray();
        }

        private static string[] GetCP210xPortNames()
        {
            //grab potential serial number candidates
            //which are determined by the com port names in the registry
            //find the windows registry directory containing serial ports
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            List<string> candidateDevicePorts = new List<string>();
            List<string> candidateBTPorts = new List<string>();
            if (rk != null)
            {
                //cycle through all values containing serial ports on this system
                //and determine serial port numbers and port url associations based on the
                //port descriptors
                string[] valueNames = rk.GetValueNames();
                string rPort;

                foreach (string value in valueNames)
                {
                    rPort = (string)rk.GetValue(value);
                    Microsoft.Win32.RegistryValueKind kind = rk.GetValueKind(value);

                    // Value names are tested here: any name containing bthmodem is skipped.
                    // Otherwise the entry is kept only if its name contains silab or vcp and its
                    // data starts with COM.
                    if (!value.ToLowerInvariant().Contains("bthmodem"))
                    {
                        if (value.ToLowerInvariant().Contains("silab"))
                        {
                            if (rPort != null && rPort.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
                            {
                                candidateDevicePorts.Add(rPort);
                            }
                        }
                        else if (value.ToLowerInvariant().Contains("vcp"))
                        {
                            if (rPort != null && rPort.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
                            {
                                candidateDevicePorts.Add(rPort);
                            }
                        }
                    }
                }
                rk.Close();
            }
            //convert generic list to string array
            //remove any bluetooth ports

            return candidateDevicePorts.ToArray();
        }



        //removes extra path information in the port names
        //on certain versions of windows
        public static List<string> GetFixedPortNames()
        {
            List<string> returnVal = new List<string>();
            //grab all the possible com port names
            string[] candidates = GetPortNames();
            foreach (string candidate in candidates)
            {
                string tempString = candidate;

                // Drops exactly one trailing non-digit, then lower-cases. "COM5A" gives "com5" and
                // "COM12" gives "com12", but a name ending in two non-digits keeps one of them.
                // Every candidate starts with COM, so it is never empty here.
                if (tempString[tempString.Length - 1] < '0' || tempString[tempString.Length - 1] > '9')
                {
                    tempString = tempString.Substring(0, tempString.Length - 1);
                }
                returnVal.Add(tempString.ToLower());

            }
            return returnVal;
        }

        //removes extra path information in the port names
        //on certain versions of windows
        public static List<string> GetFixedCP210xPortNames()
        {
            List<string> returnVal = new List<string>();
            //grab all the possible com port names
            string[] candidates = GetCP210xPortNames();
            foreach (string candidate in candidates)
            {
                string tempString = candidate;
                // Same trimming and lower-casing as GetFixedPortNames, applied to the
                // CP210x-filtered names.
                if (tempString[tempString.Length - 1] < '0' || tempString[tempString.Length - 1] > '9')
                {
                    tempString = tempString.Substring(0, tempString.Length - 1);
                }
                returnVal.Add(tempString.ToLower());

            }

            return returnVal;
        }




    }



    public class TcpIpConnection : NormeTecConnection
    {
        public override string ConType
        {
            get { return "TcpIp"; }
        }

        /// <summary>
        /// Not discovered. Returns the connection strings of cached entries whose ConnectionType is
        /// "TcpIp", holding ThreadLock while enumerating the collection.
        /// </summary>
        public override List<string> GetScannableConnections()
        {
            var tcpConns = new List<string>();
            lock (CachePointer.ThreadLock)
            {
                foreach (NormeTec dev in CachePointer)
                {
                    if (dev.ConnectionType == ConType)
                    {
                        tcpConns.Add(dev.ConnectionString);
                    }
                }
            }
            return tcpConns;
        }
    }

    public class CP210xDeviceConnection : NormeTecConnection
    {
        /// <summary>
        /// Static, so shared by every instance. ProgramDetails writes it onto one-time programmable
        /// devices when it is non-empty.
        /// </summary>
        public static string ProductString { get; set; }
        /// <summary>
        /// Prefixes checked by ProgramDetails: a one-time programmable device whose serial or
        /// product string starts with any entry, ignoring case, is left alone.
        /// </summary>
        public static List<string> PrevProductStrings { get; private set; }
        public static List<string> PrevSerialNumStrings { get; private set; }
        private readonly CP210x _usbUpdateNotifier;  // for usb device attach / detach notifications
        private readonly Regex _idMatch;

        //PrevProductStrings and PrevSerialNumStrings can be used to determine if adding the product string is a no-no.

        static CP210xDeviceConnection()
        {
            PrevProductStrings = new List<string>();
            PrevSerialNumStrings = new List<string>();
            ProductString = "";
        }

        public override string ConType
        {
            get { return "CP210x"; }
        }

        /// <summary>
        /// Registers for device-change notification on the form and sends both attach and removal
        /// to one handler, so either raises DevicesConnected.
        /// </summary>
        public CP210xDeviceConnection(Form form, Regex idMatch)
        {
            _usbUpdateNotifier = new CP210x();
            _usbUpdateNotifier.RegisterForDeviceChange(true, form);
            _usbUpdateNotifier.USBDeviceAttached += _usbUpdateNotifier_USBDeviceChanged;
            _usbUpdateNotifier.USBDeviceRemoved += _usbUpdateNotifier_USBDeviceChanged;
            _idMatch = idMatch;
        }

        void _usbUpdateNotifier_USBDeviceChanged(object sender, CP210x.USBDeviceEventArgs e)
        {
            //Some other manager subscribes to this event.
            RaiseConnectedEvent();
        }

        public void ProcessWindowMessage(ref Message m)
        {

            // pass on to USB Update Notifier
            _usbUpdateNotifier.ProcessWindowsMessage(ref m);
        }

        /// <summary>
        /// Same behaviour as the base: true only for a new, non-empty ID.
        /// </summary>
        public override bool AddScannedDevice(string uniqueID)
        {
            bool returnVal = false;
            if (uniqueID != "")
            {
                lock (ScannedDevicesLock)
                {
                    if (!ScannedDevices.Contains(uniqueID))
                    {
                        ScannedDevices.Add(uniqueID);
                        returnVal = true;
                    }
                }
            }
            return returnVal;
        }

        public override void ClearScannedDevices()
        {
            lock (ScannedDevicesLock)
            {
                ScannedDevices.Clear();
            }
        }

        private void GetDeviceDetails(CP210x cp210xDevice, out string uniqueID, out string serial, out string product)
        {
            serial = cp210xDevice.GetSerialNum();
            product = cp210xDevice.GetProductString();
            // The ID joins ConType, serial and product with spaces: for example, "CP210x 0001
            // ABC".
            uniqueID = String.Format("{0} {1} {2}", ConType, serial, product);
        }

        public override List<string> GetConnectedDevices()
        {
            var devices = new List<string>();
            lock (ScannedDevicesLock)
            {
                foreach (var device in ScannedDevices)
                {
                    devices.Add(device);
                }
            }
            return devices;
        }

        /// <summary>
        /// Returns an empty string for an Unknown match. Otherwise the cache key joins ConType,
        /// serialNum and version, so "S1" and "2.0" give "CP210x S1 2.0". The entry is created or
        /// overwritten as in the base UpdateDevice, then ProgramDetails may write to the hardware,
        /// and a change from either step marks the cache changed.
        /// </summary>
        private string UpdateDeviceInt(CP210x cp210xDevice, string connectionString, string serialNum, string version, NormeTec.DeviceMatch match)
        {
            string uniqueID = "";
            bool update = false;
            if (match != NormeTec.DeviceMatch.Unknown)
            {
                string cp210xSerial;
                string cp210xProduct;
                GetDeviceDetails(cp210xDevice, out uniqueID, out cp210xSerial, out cp210xProduct);

                //Default this to have some sort of unique ID, so we can ensure cache loaded devices are not overwritten.
                uniqueID = String.Format("{0} {1} {2}", ConType, serialNum, version);

                NormeTec device = CachePointer[uniqueID];
                if (device == null)
                {

                    device = new NormeTec
                    {
                        UniqueID = String.Format("{0} {1} {2}", ConType, serialNum, version),
                        ConnectionString = connectionString,
                        ConnectionType = ConType,
                        Version = version,
                        Match = match,
                        SerialNum = serialNum
                    };
                    CachePointer.Add(device);
                    update = true;
                }
                else
                {
                    // As in the base version, a change in Match also counts as an update.
                    if (String.Compare(device.ConnectionString, connectionString, StringComparison.OrdinalIgnoreCase) != 0 || device.SerialNum != serialNum || device.Version != version || device.Match != match)
                    {
                        update = true;
                    }

                    device.ConnectionString = connectionString;
                    device.SerialNum = serialNum;
                    device.Version = version;
                    device.Match = match;
                }

                // Runs even when the cache entry is unchanged, so a device whose stored values
                // differ still gets programmed; a successful write sets update.
                ProgramDetails(cp210xDevice, serialNum, version, out cp210xSerial, ref update, out cp210xProduct);

                if (update)
                {
                    CachePointer.Changed = true;
                    device.UniqueID = String.Format("{0} {1} {2}", ConType, serialNum, version);
                    uniqueID = device.UniqueID;
                }
            }
            return uniqueID;
        }

        /// <summary>
        /// Programs serial number and version (product string)
        /// Flags the change if programmed successfuly
        /// For one time programmable devices, will update the product string
        /// if the current serial number and product string are not in the lists.
        /// </summary>
        /// <param name="cp210xDevice"></param>
        /// <param name="serialNum"></param>
        /// <param name="version"></param>
        /// <param name="cp210xSerial"></param>
        /// <param name="changed"></param>
        /// <param name="cp210xProductStr"></param>
        private static void ProgramDetails(CP210x cp210xDevice, string serialNum, string version, out string cp210xSerial, ref bool changed, out string cp210xProductStr)
        {
            bool updateMessage = false;   // whether the "updated message" should be shown


            // Current values are read first. The out parameters end up holding what the device
            // carries after any successful write.
            cp210xSerial = cp210xDevice.GetSerialNum();
            cp210xProductStr = cp210xDevice.GetProductString();


            
            //Check whether serial number and version want to update
            if (cp210xDevice.IsOneTimeProgrammable())
            {
                // On a one-time programmable device, serialNum and version play no part. The
                // static ProductString is written only if neither the current serial nor the
                // current product string starts with a listed prefix, so with both lists empty it
                // is written whenever it is set.
                bool exists = false;
                foreach (var dev in PrevSerialNumStrings)
                {
                    if (cp210xSerial.StartsWith(dev, StringComparison.OrdinalIgnoreCase))
                        exists = true;
                }
                foreach (var prod in PrevProductStrings)
                {
                    if (cp210xProductStr.StartsWith(prod, StringComparison.OrdinalIgnoreCase))
                        exists = true;
                }

                if (!exists && !string.IsNullOrEmpty(ProductString))
                {
                    MsgBox.Show("Loading product string onto tool...\n");
                    updateMessage = true;
                    if (cp210xDevice.SetProductString(ProductString))
                    {
                        changed = true;
                        cp210xProductStr = ProductString;
                    }
                }
            }
            else
            {
                // Otherwise each field is written only when it differs and the new value is
                // non-empty; an empty serialNum or version leaves that field alone.
                if (cp210xSerial != serialNum && serialNum != "")
                {
                    MsgBox.Show("Loading serial number onto tool...\n");
                    updateMessage = true;
                    if (cp210xDevice.SetSerialNumber(serialNum))
                    {
                        changed = true;
                        cp210xSerial = serialNum;
                    }
                }
                if (cp210xProductStr != version && version != "")
                {
                    // Keeps to a single loading message when both fields are written.
                    if (!updateMessage)
                    {
                        MsgBox.Show("Loading version onto tool...\n");
                        updateMessage = true;
                    }
                    if (cp210xDevice.SetProductString(version))
                    {
                        changed = true;
                        cp210xProductStr = version;
                    }
                }
            }
            // Shown whenever a write was attempted, even if it failed, because updateMessage is
            // set before the write.
            if (updateMessage)
                MsgBox.Show("Tool has been updated\nPlease disconnect it from your PC before continuing!", MessageBoxButtons.OK);
        }





        /// <summary>
        /// Same keying and merge as the base UpdateDevice, with the key "CP210x &lt;serial&gt;"; no
        /// hardware access.
        /// </summary>
        public override string UpdateDevice(string connectionString, string serialNum, string version, NormeTec.DeviceMatch match)
        {
            string uniqueID = "";
            bool update = false;
            if (match != NormeTec.DeviceMatch.Unknown)
            {
                uniqueID = String.Format("{0} {1}", ConType, serialNum);
                NormeTec device = CachePointer[uniqueID];
                if (device == null)
                {
                    device = new NormeTec
                    {
                        UniqueID = uniqueID,
                        ConnectionString = connectionString,
                        ConnectionType = ConType,
                        Version = version,
                        Match = match,
                        SerialNum = serialNum
                    };
                    CachePointer.Add(device);
                    update = true;
                }
                else
                {
                    if (String.Compare(device.ConnectionString, connectionString, StringComparison.OrdinalIgnoreCase) != 0 || device.SerialNum != serialNum || device.Version != version || device.Match != match)
                    {
                        update = true;
                    }

                    device.ConnectionString = connectionString;
                    device.SerialNum = serialNum;
                    device.Version = version;
                    device.Match = match;
                }

                if (update)
                {
                    CachePointer.Changed = true;
                }
            }
            return uniqueID;
        }

        /// <summary>
        /// Opens each device by index, from 0 to count minus 1, with one reused CP210x object,
        /// collecting its port name lower-cased. A CP210xException skips that device, and Close
        /// runs in finally for every index.
        /// </summary>
        public override List<string> GetScannableConnections()
        {
            List<string> connectedPorts = new List<string>();

            uint devs = CP210x.GetNumDevices();
            CP210x cp210xDevice = new CP210x();

            for (uint i = 0; i < devs; i++)
            {
                try
                {
                    cp210xDevice.Open(i);
                    string port = cp210xDevice.GetComPortName();
                    if (!string.IsNullOrEmpty(port))
                    {
                        connectedPorts.Add(port.ToLower());
                    }
                }
                catch (CP210x.CP210xException) { }
                finally
                {
                    cp210xDevice.Close();
                }
            }
            // Then adds registry CP210x ports not already found. For example, devices reporting
            // "com3" and a registry giving "com3" and "com9" yield com3 and com9.
            List<string> portNames = SerialDeviceConnection.GetFixedCP210xPortNames();
            foreach (var name in portNames)
            {
                if (name.Length > 0 && !connectedPorts.Contains(name.ToLower()))
                {
                    connectedPorts.Add(name);
                }
            }
            return connectedPorts;
        }
    }
}
