/*
 * Holds the cached device list and persists it as XML. ThreadLock guards the Devices list. The
 * Changed dirty flag has its own lock, so it can be set or read from inside a ThreadLock section,
 * as Save does. Add and Clear set Changed. Load resets it after reading a file and remembers the
 * path, so the parameterless Save writes back to the same file.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace AlvoTra
{
    [XmlRoot("AlvoTraCollection")]
    public class NormeTecCollection : IEnumerable<NormeTec>
    {
        #region Variables

        [XmlArray("Devices")]
        [XmlArrayItem(typeof(NormeTec), ElementName = "NormeTec")]
        public List<NormeTec> Devices;

        private readonly object _changeLock;

        [XmlIgnore]
        public object ThreadLock { get; set; }

        private bool _changed;
        [XmlIgnore]
        public bool Changed
        {
            get
            {
                lock (_changeLock)
                {
                    return _changed;
                }
            }

            set
            {
                lock (_changeLock)
                {
                    _changed = value;
                }
            }
        }

        private string _filename;
        #endregion

        #region Class-Specific Stuff

        /// <summary>
        /// Built once and shared by Load and every Save.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(NormeTecCollection));

        public NormeTecCollection()
        {
            ThreadLock = new object();
            _changeLock = new object();
            Devices = new List<NormeTec>();
            Changed = false;
            _filename = "";
        }
        #endregion

        #region Accessor Methods

        /// <summary>
        /// Linear scan with an exact, case-sensitive comparison. If several entries share the ID,
        /// the last one wins; if none matches, null is returned.
        /// </summary>
        public NormeTec this[string uniqueID]
        {
            get
            {
                NormeTec returnVal = null;
                lock (ThreadLock)
                {
                    foreach (var device in Devices)
                    {
                        if (device.UniqueID == uniqueID)
                        {
                            returnVal = device;
                        }
                    }
                }
                return returnVal;
            }
        }

        /// <summary>
        /// Does not check for an existing UniqueID, so duplicates are kept; callers look up first
        /// when they need uniqueness.
        /// </summary>
        public void Add(NormeTec device)
        {
            lock (ThreadLock)
            {
                Devices.Add(device);
            }
            // Set after leaving ThreadLock; Changed takes its own lock.
            Changed = true;
        }

        public bool Contains(string uniqueID)
        {
            var device = this[uniqueID];
            return device != null;
        }

        #endregion

        public void Clear()
        {
            lock (ThreadLock)
            {
                Devices.Clear();
            }
            Changed = true;
        }

        public static NormeTecCollection Load(string filename)
        {
            NormeTecCollection collection;

            // A missing file, or any failure while opening or parsing, yields an empty collection
            // instead of an exception.
            if (File.Exists(filename))
            {
                try
                {
                    using (var stream = new FileStream(filename, FileMode.Open))
                    {
                        collection = (NormeTecCollection)Serializer.Deserialize(stream);
                        // Resets the flag so a freshly loaded collection reads as unchanged.
                        collection.Changed = false;
                    }
                }
                catch
                {
                    collection = new NormeTecCollection();
                }
            }
            else
            {
                collection = new NormeTecCollection();
            }

            // Stored even when loading failed, so the parameterless Save creates the file at that
            // path.
            collection._filename = filename;
            return collection;
        }

        public void Save(string filename)
        {
            // FileMode.Create creates the file, or truncates an existing one, before writing.
            using (var stream = new FileStream(filename, FileMode.Create))
            {
                // Holding ThreadLock keeps Add and Clear waiting while the list is serialized.
                lock (ThreadLock)
                {
                    // Cleared before writing, so a change made meanwhile stays flagged for the next save.
                    Changed = false;
                    Serializer.Serialize(stream, this);
                }
            }
        }

        public void Save()
        {
            // Uses the path remembered by Load. On a collection made with the constructor that
            // path is empty, and FileStream throws.
            Save(_filename);
        }

        #region IEnumerable<NormeTec> Members

        /// <summary>
        /// Hands out the list's own enumerator without locking. Callers hold ThreadLock while
        /// iterating, as TcpIpConnection does, because a concurrent Add or Clear makes List
        /// enumeration throw.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Devices.GetEnumerator();
        }

        IEnumerator<NormeTec> IEnumerable<NormeTec>.GetEnumerator()
        {
            return Devices.GetEnumerator();
        }

        #endregion
    }
}
