/*
 * Lists the devices currently attached through each registered connection type except Serial by
 * asking each connection for its connection strings and looking each one up in the shared device
 * cache. StartGetConnectedDevices runs this work on a background thread guarded by IsRunning.
 * ScanThread calls the same worker directly with clearRunningFlag false, so the scan keeps the
 * flag until its own cleanup. The gathered devices go out through DevicesUpdated, and FindComplete
 * then always fires from the finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LorbeTix;

namespace AlvoTra
{
    public partial class NormeTecFinder
    {
        #region ConnectedDevices

        #region Thread Control

        /// <summary>
        /// The check and the flag set happen under IsRunningLock, so two callers cannot both start
        /// a thread. A call made while any job is running is silently ignored.
        /// </summary>
        public void StartGetConnectedDevices()
        {
            lock (IsRunningLock)
            {
                if (!IsRunning)
                {
                    // Resets StopThreads so that an earlier Stop does not cancel this new run at
                    // once.
                    StopThreads = false;
                    IsRunning = true;
                    _thread = new Thread(() => 
                    {
                        // Passing true makes the worker clear IsRunning itself when it finishes.
                        GetConnectedDevicesThread(true);
                    });
                    _thread.Start();
                }
            }
        }
        #endregion


        private void GetConnectedDevicesThread(bool clearRunningFlag)
        {
            bool success = false;
            try
            {
                NormeTecCollection connectedDevices = new NormeTecCollection();
                List<NormeTecConnection> cons = new List<NormeTecConnection>();

                // Takes a snapshot under the lock so the slow GetConnectedDevices calls run
                // without holding ConnectionsLock.
                lock (ConnectionsLock)
                {
                    foreach (NormeTecConnection con in _connections.Values)
                    {
                        cons.Add(con);
                    }
                }


                foreach (NormeTecConnection con in cons)
                {   
                    if (con.ConType != "Serial")// Serial (Legacy) is not supported
                    {
                        Status = "Get Devices from " + con.ConType;
                        List<string> conList = con.GetConnectedDevices();
                        for (int i = 0; i < conList.Count; i++ )
                        {
                            string conStr = conList[i];
                            if (con.ConType == "CP210x")
                            {
                                // A null lookup means the connection string is not a cached
                                // device, and it is skipped.
                                NormeTec d = _cache[conStr];
                                if (d != null)
                                {
                                    connectedDevices.Add(d);
                                }

                                // This break leaves only the inner loop; the check after the loop
                                // then leaves the outer one.
                                if (StopThreads)
                                    break;
                            }
                            else
                            {
                                NormeTec d = _cache[conStr];
                                if (d != null)
                                    connectedDevices.Add(d);

                                if (StopThreads)
                                    break;
                            }
                        }
                        if (StopThreads)
                            break;
                    }
                }
                // Raised even after cancellation, carrying whatever was gathered up to that point.
                RaiseDevicesUpdated(connectedDevices);

                if (StopThreads)
                {
                    Progress = 0;
                    Status = "Get Active Transducers Cancelled";
                }
                else
                {
                    string msg;
                    // Success needs at least one device and no cancellation; an empty result still
                    // sets Progress to 100.
                    if (connectedDevices.Count() != 0)
                    {
                        msg = "Get Active Transducers Complete";
                        success = true;
                    }
                    else
                        msg = "No Active Transducers Found";

                    Status = msg;
                    Progress = 100;
                }
            }
            finally
            {
                // Runs even if an exception escapes. In that case success stays false and Status
                // holds the last message set.
                RaiseCompletedEvent(Status, success);

                // This is false when ScanThread is the caller, because its own finally clears
                // IsRunning.
                if (clearRunningFlag)
                {
                    lock (IsRunningLock)
                    {
                        IsRunning = false;
                    }
                }
            }
        }
        

        private void RaiseDevicesUpdated(NormeTecCollection devices)
        {
            NewDeviceArgs args = new NewDeviceArgs() { Devices = devices, Success = true };
            // Copies the handler to a local so the null check and the call see the same value;
            // handlers run on the worker thread.
            EventHandler<NewDeviceArgs> del = DevicesUpdated;
            if (del != null)
                del(this, args);
        }

        private void RaiseCompletedEvent(string message, bool success)
        {
            CompletedEventArgs args = new CompletedEventArgs() { Message = message, Success = success };
            EventHandler<CompletedEventArgs> del = FindComplete;
            if (del != null)
                del(this, args);
        }

        private void RaiseDevicesNeedUpdate()
        {
            // Raised by Update when the cache or a connection's scanned list changes.
            EventHandler del = DevicesNeedUpdate;
            if (del != null)
                del(this, new EventArgs());
        }
        #endregion
    }
}
