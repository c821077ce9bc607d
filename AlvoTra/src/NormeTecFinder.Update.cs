using System;
using System.Linq;
using LorbeTix;

namespace AlvoTra
{
    public partial class NormeTecFinder
    {
        /// <summary>
        /// This should be called when you get a new device from a device that has already been scanned for devices.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="serialNum"></param>
        /// <param name="version"></param>
        /// <param name="match"></param>
        public void Update(NormeTec device, string serialNum, string version, NormeTec.DeviceMatch match)
        {
            // Update does nothing when the device's connection type has not been registered.
            NormeTecConnection con;
            lock (ConnectionsLock)
            {
                if (!_connections.ContainsKey(device.ConnectionType))
                    return;

                con = _connections[device.ConnectionType];
            }

            string cacheID = con.UpdateDevice(device.ConnectionString, serialNum, version, match);

            bool updated = con.AddScannedDevice(cacheID);

            // A changed cache is saved before listeners are told to refresh, so they read the
            // updated file contents.
            if (_cache.Changed)
            {
                _cache.Save();
                RaiseDevicesNeedUpdate();
            }
            else if (updated)
                RaiseDevicesNeedUpdate();
        }

        /// <summary>
        /// This should be called when you get a new device from a device that has not already been scanned for devices.
        /// </summary>
        /// <param name="device"></param>
        public void Update(NormeTec device)
        {
            Update(device, device.SerialNum, device.Version, device.Match);
        }

        /// <summary>
        /// Returns true only for a device that was not in the cache. A known device is re-added as
        /// Match unless its cached entry is NotAMatch, and the result is false in both cases.
        /// </summary>
        public bool CheckInCache(NormeTec device)
        {
            bool updated = false;
            NormeTec d = _cache[device.UniqueID];
            if (d != null)
            {
                if (d.Match != NormeTec.DeviceMatch.NotAMatch)
                {
                    device.Match = NormeTec.DeviceMatch.Match;
                    _cache.Add(device);
                    _cache.Save();
                }
            }
            else
            {
                device.Match = NormeTec.DeviceMatch.Match;
                _cache.Add(device);
                _cache.Save();
                updated = true;
            }
            return updated;
        }

        /// <summary>
        /// Lets a caller mark the finder busy so that StartScan and StartGetConnectedDevices ignore
        /// calls. UnLockIsRunning must be called to release it.
        /// </summary>
        public void LockIsRunning()
        {
            lock (IsRunningLock)
            {
                IsRunning = true;
            }
        }

        public void UnLockIsRunning()
        {
            lock (IsRunningLock)
            {
                IsRunning = false;
            }
        }
    }
}
