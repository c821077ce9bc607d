using System;

using AlvoTra;
using LorbeTix;

namespace HMI_DataLogger
{
    /// <summary>
    /// Probes a connection string to identify the device there. Each scan opens its own stream and
    /// closes it again.
    /// </summary>
    internal class JalreVelScanner : IDeviceScanner
    {
        public int Baudrate { get; set; }
        public ushort Port { get; set; }

        private readonly TelreTecStreamCollection _commsStreams;

        public JalreVelScanner(TelreTecStreamCollection commsStreams)
        {
            _commsStreams = commsStreams;
            // These defaults are copied onto the shared stream collection on every scan, so they
            // override whatever values it held before.
            Baudrate = 57600;
            Port = 4646;
        }

        private TelreTecStream CreateConnection(string connectionString)
        {
            _commsStreams.Baudrate = Baudrate;
            _commsStreams.Port = Port;

            TelreTecStream com = _commsStreams.GetStreamForConnectionString(connectionString);
            if (com == null)
                throw new ArgumentException("Connection String invalid " + connectionString);
            return com;
        }

        /// <summary>
        /// Never throws. On any failure it returns false with empty serial and version strings and
        /// a NotAMatch result.
        /// </summary>
        public bool Scan(string connectionString, out string serialNum, out string versionNum, out NormeTec.DeviceMatch match)
        {
            JALREVELInterface _jalrevel = null;
            bool retVal;
            try
            {
                _jalrevel = new JALREVELInterface();
                _jalrevel.Comms = new TelreTec { IO = CreateConnection(connectionString) };
                // Timeouts are set after Open. They are kept short so that probing an absent
                // device fails fast.
                _jalrevel.Comms.IO.Open();
                _jalrevel.Comms.IO.WriteTimeout = 100;
                _jalrevel.Comms.ResponseTimeout = 250;
                _jalrevel.ErrorTimeout = 250;
                retVal = _jalrevel.GetDeviceDetails(out serialNum, out versionNum, out match);
            }
            catch
            {
                serialNum = "";
                versionNum = "";
                match = NormeTec.DeviceMatch.NotAMatch;
                retVal = false;
            }
            finally
            {
                // ensure the port is closed
                try 
                { 
                    // _jalrevel can be non-null while Comms.IO is not set, in which case Close throws.
                    // The empty catch stops that from hiding the scan result.
                    if(_jalrevel != null)
                        _jalrevel.Comms.IO.Close(); 
                }
                catch { } 
            }
            return retVal;
        }
    }
}
