/*
 * Holds the finder's shared state: connections keyed by connection type, the device cache loaded
 * from DeviceCache.xml in the data directory, and the IsRunning, StopThreads, Progress and Status
 * values the background jobs use. Connections must be registered before scans or listings can find
 * anything, and each one receives the shared cache. Stop sets the cancel flag and waits for the
 * worker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections.ObjectModel;
using System.IO;
using LorbeTix;

namespace AlvoTra
{
    public partial class NormeTecFinder
    {
        private const string CACHE_FILE = "DeviceCache.xml";

        #region ThreadControl
        private object IsRunningLock = new object();
        private Thread _thread = null;
        public EventHandler<NewDeviceArgs> DevicesUpdated;
        public EventHandler DevicesNeedUpdate;
        public EventHandler <CompletedEventArgs> FindComplete;
        /// <summary>
        /// Copies the keys under the lock and returns them read-only, so callers can enumerate them
        /// while registrations change.
        /// </summary>
        public IList<String> RegisteredConnectionTypes
        { get
            {
                List<string> keys = new List<string>();
                lock(ConnectionsLock)
                {
                    foreach (string s in _connections.Keys) 
                    {
                        keys.Add(s);
                    }
                }
                return new ReadOnlyCollection<string>(keys);
            }  
        }
        public bool StopThreads { get; set; }
        public bool IsRunning { get; private set; }
        #endregion

        private Dictionary<string, NormeTecConnection> _connections { get; set; }
        private NormeTecCollection _cache { get; set; }
        public int Progress { get; set; }
        public string Status { get; set; }

        public void Stop()
        {
            StopThreads = true;

            bool stillRunning;
            lock (IsRunningLock)
            {
                stillRunning = IsRunning;
            }

            if (stillRunning)
            {
                if (_thread != null && _thread.IsAlive)
                {
                    // Waits up to 5000 ms for the worker to see StopThreads. If the thread is
                    // still alive after that, it is aborted.
                    _thread.Join(5000);
                    if (_thread.IsAlive)
                        _thread.Abort();
                }
            }
        }

        public NormeTecFinder(string dataDir) 
        {
            _connections = new Dictionary<string,NormeTecConnection>() ;
            _cacheFile = Path.Combine(dataDir, CACHE_FILE);
            _cache = NormeTecCollection.Load(_cacheFile);
        }

        #region Other Stuff
        private string _cacheFile;
        private object ConnectionsLock = new object();
        public bool RegisterConnection(NormeTecConnection con)
        {
            bool ret;
            lock (ConnectionsLock)
            {
                // Only one connection is kept per ConType. Registering a second one of the same
                // type returns false and leaves the first in place.
                if (!_connections.ContainsKey(con.ConType))
                {
                    con.CachePointer = _cache;
                    _connections.Add(con.ConType, con);
                    ret = true;
                }
                else
                    ret = false;
            }
            return ret;

        }
        #endregion
    }
}
