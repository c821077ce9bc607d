/*
 * Base for each connection kind. It keeps a locked list of scanned device IDs and writes device
 * details into a shared NormeTecCollection cache. Subclasses supply ConType, which starts every
 * cache key they build, and the list of connections to scan. CachePointer must be assigned before
 * any update or cache-based scan. DevicesConnected is raised through RaiseConnectedEvent when a
 * subclass sees a hardware change.
 */
using System;
using System.Collections.Generic;

namespace AlvoTra
{
    public abstract class NormeTecConnection
    {
        /// <summary>
        /// Public delegate field, not an event, so any holder can assign or invoke it;
        /// RaiseConnectedEvent invokes it.
        /// </summary>
        public EventHandler DevicesConnected;

        internal object ScannedDevicesLock { get; set; }
        /// <summary>
        /// Unique IDs recorded during a scan; read and written only under ScannedDevicesLock.
        /// </summary>
        internal List<string> ScannedDevices { get; set; }

        public abstract string ConType { get; }

        public abstract List<string> GetScannableConnections();

        /// <summary>
        /// Shared cache used by the update methods and the TcpIp scan. It has no default, so it
        /// must be set before they run, or they throw NullReferenceException.
        /// </summary>
        internal NormeTecCollection CachePointer { get; set; }

        protected NormeTecConnection()
        {
            ScannedDevicesLock = new object();
            ScannedDevices = new List<string>();
        }

        /// <summary>
        /// Returns true only when the ID was newly added; an empty ID or one already recorded
        /// returns false.
        /// </summary>
        public virtual bool AddScannedDevice(string uniqueID)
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

        public virtual void ClearScannedDevices()
        {
            lock (ScannedDevicesLock)
            {
                ScannedDevices.Clear();
            }
        }

        /// <summary>
        /// Returns a copy made under the lock, so the caller can iterate while other threads keep
        /// adding or clearing.
        /// </summary>
        public virtual List<string> GetConnectedDevices()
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
        /// An Unknown match changes nothing and returns an empty string. Otherwise the key is
        /// ConType and serial joined by a space: for example, "Serial" and "A12" give "Serial A12".
        /// </summary>
        public virtual string UpdateDevice(string connectionString, string serialNum, string version, NormeTec.DeviceMatch match)
        {
            string uniqueID = "";
            bool update = false;
            if (match != NormeTec.DeviceMatch.Unknown)
            {
                uniqueID = String.Format("{0} {1}", ConType, serialNum);
                NormeTec device = CachePointer[uniqueID];
                // A new entry is added, which also sets Changed through Add. An existing entry is
                // overwritten in place and keeps its UniqueID.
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
                    // Connection strings are compared ignoring case, so "com3" against "COM3"
                    // alone does not mark the cache changed, though the new spelling is still
                    // stored.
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

        public virtual string UpdateDevice(NormeTec device)
        {
            return UpdateDevice(device.ConnectionString, device.SerialNum, device.Version, device.Match);
        }

        /// <summary>
        /// Ignores the serialNum and version passed in and always adds a new entry whose serial is
        /// the upper-cased connection string, with version "ZALNOMEX RT".
        /// </summary>
        public virtual string UpdateDeviceToCache(string connectionString, string serialNum, string version, NormeTec.DeviceMatch match)
        {
            //Currently a duplicate update device for the purpose of loading devices from cache.

            string uniqueID = "";
            NormeTec device = null;

            //setting these manually to load the device as a custom device
            serialNum = connectionString.ToUpper();
            version = "ZALNOMEX RT";

            // The key has three parts: for example, ConType "Serial" and "com4" give "Serial COM4
            // ZALNOMEX RT". Calling twice with the same connection string adds a second entry with
            // the same key, and the indexer then returns the later one.
            uniqueID = String.Format("{0} {1} {2}", ConType, connectionString.ToUpper(), version);
            if (device == null)
            {
                device = new NormeTec
                {
                    UniqueID = uniqueID,
                    ConnectionString = connectionString.ToUpper(),
                    ConnectionType = ConType,
                    Version = "ZALNOMEX RT",
                    Match = match,
                    SerialNum = connectionString.ToUpper()
                };
                CachePointer.Add(device);
                CachePointer.Changed = true;
            }
            return uniqueID;
        }

        protected virtual void RaiseConnectedEvent()
        {
            // Subscribers receive an empty EventArgs; with no subscriber, nothing happens.
            var e = new EventArgs();
            if (DevicesConnected != null)
            {
                DevicesConnected(this, e);
            }
        }
    }
}
