/*
 * Reads five-byte framed messages from a stream on a background thread that the constructor
 * starts, and turns them into a list of torque readings plus peak, shutoff and units values.
 * DoComms fills a buffer, and ParseData checks each frame and acts on it. Readings raise NewTrq on
 * that thread, and the first reading of a run also raises NewGraph. Torques, Shutoff and
 * ShutoffIdx are shared with the drawing side under _threadLock, and GetDetails hands out a copy.
 * A second with no data clears the values so the next reading starts a fresh run, and StopComms
 * ends the loop and waits for the thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LorbeTix;


namespace TorqueGraph
{
    /// <summary>
    /// Carries one torque reading from a frame to NewTrq handlers.
    /// </summary>
    public class TrqEventArgs : EventArgs
    {
        public TrqEventArgs() : base() { }
        public short Trq { get; set; }
    }

    public class Comms
    {
        public event EventHandler<TrqEventArgs> NewTrq;
        public event EventHandler<EventArgs> NewGraph;
        private enum Units : int
        {
            INOZ,
            INLB,
            FTLB,
            NM,
            CNM,
            GFCM,
            KGFCM,
            KGFM
        };

        /// <summary>
        /// A frame has two data bytes, two message-id bytes, and a fifth byte that makes the XOR of
        /// all five zero.
        /// </summary>
        private const int MSG_LEN = 5;
        private readonly object _threadLock;

        private readonly TelreTecStream _commsStream;
        private readonly SimpleTimer _trqStartTimer;
        private bool _stop;
        private Thread ThisThread { get; set; }
        private ThreadStart StartComms { get; set; }
        public List<short> Torques { get; set; }
        public List<short> OldTorques { get; set; }
        public short Peak { get; set; }
        public short Shutoff { get; set; }
        public int ShutoffIdx { get; set; }
        public string UnitsText { get; set; }
        public bool Broken { get; set; }
        /// <summary>
        /// Opens the stream and starts the reading thread before returning; the one-second timer is
        /// the idle limit after which DoComms clears a run.
        /// </summary>
        public Comms(TelreTecStream commsStream)
        {
            _threadLock = new object();
            _commsStream = commsStream;
            _commsStream.Open();
            _trqStartTimer = new SimpleTimer(1000);
            StartComms = new ThreadStart(StartCommsEntryPoint);
            ThisThread = new Thread(StartComms);
            Torques = new List<short>();
            OldTorques = new List<short>();
            _stop = false;
            ThisThread.Start();
        }

        /// <summary>
        /// Clears and refills the caller's list rather than handing out the shared one, so drawing
        /// never iterates a list the reading thread is adding to.
        /// </summary>
        public void GetDetails(ref List<short> torques, out short peak, out short shutoff, out int shutoffIdx, out string unitsText)
        {
            // copy the details in a thread safe way for the graph to draw
            lock (_threadLock)
            {
                peak = Peak;
                shutoff = Shutoff;
                shutoffIdx = ShutoffIdx;
                unitsText = UnitsText;
                torques.Clear();
                torques.AddRange(Torques);
            }
        }

        private void RaiseTrqEvent(short trq)
        {
            // Copying to a local keeps the null check and the call on the same delegate if a
            // handler unsubscribes in between.
            EventHandler<TrqEventArgs> e = NewTrq;
            if (e != null)
                e(this, new TrqEventArgs { Trq = trq });
        }

        private void RaiseNewGraphEvent(EventArgs e)
        {
            EventHandler<EventArgs> eve = NewGraph;
            if (eve != null)
                eve(this, e);
        }

        /// <summary>
        /// True when the XOR of the five bytes at iOffset is zero; for example 0x12, 0x34, 0x56,
        /// 0x78 need a fifth byte of 0x08.
        /// </summary>
        private bool CheckLRC(byte[] abBuf, int iOffset)
        {
            byte bCRC = 0x00;
            for (int i = 0; i < MSG_LEN; ++i)
                bCRC ^= abBuf[iOffset + i];

            if (bCRC == 0)
                return true;

            return false;
        }
        /// <summary>
        /// Consumes whole frames from the front of abBuf and returns how many bytes are left, moved
        /// to the start; iLen 12 with two valid frames leaves 2, which DoComms keeps so the next
        /// read completes that frame.
        /// </summary>
        private int ParseData(byte[] abBuf, int iLen)
        {
            int i = 0;
            while (iLen - i >= MSG_LEN)
            {
                // Both fields are little-endian: the id comes from bytes 2 and 3, and the signed
                // data from bytes 0 and 1.
                UInt16 wMessage = (UInt16)(abBuf[i + 2] + (abBuf[i + 3] << 8));
                short wData = (short)(abBuf[i] + (abBuf[i + 1] << 8));
                if (CheckLRC(abBuf, i))
                {
                    i += MSG_LEN;
                    switch (wMessage)
                    {
                        case 0xBABE: break;
                        case 0xFEDD: break;
                        case 0xFEEC: //Reading
                            lock (_threadLock)
                            {
                                // An empty list marks the first reading of a run, so listeners are
                                // told to start a new graph before the reading is added.
                                if (Torques.Count == 0)
                                    RaiseNewGraphEvent(new EventArgs());
                                RaiseTrqEvent(wData);
                                Torques.Add(wData);
                            }
                            break;

                        case 0xABCD: //Peak
                            Peak = wData;
                            break;

                        case 0xDCBA: //Units
                            // The value picks an enum name by position, so 0 gives INOZ and 3
                            // gives NM.
                            UnitsText = Enum.GetName(typeof(Units), wData);
                            break;

                        case 0xBEEF:
                            lock (_threadLock)
                            {
                                Shutoff = wData;
                                // Records how many readings came before this frame, which the
                                // graph uses as the x position of its shutoff mark.
                                ShutoffIdx = Torques.Count;
                            }
                            break;

                        default:
                            // An unknown id with a passing check undoes all but one byte of the
                            // advance, so the scan resumes one byte on, the same as after a failed
                            // check.
                            i -= (MSG_LEN - 1);
                            break;

                    }

                }
                else
                {
                    // A failed check moves on by one byte to find the next frame boundary after a
                    // lost or garbled byte.
                    i++;
                }
            }

            // The leftover bytes are moved down to the buffer start.
            Array.Copy(abBuf, i, abBuf, 0, iLen - i);
            return iLen - i;
        }
        /// <summary>
        /// Keeps the last non-empty run in OldTorques and swaps in a new list, so an idle period
        /// does not wipe the saved run; the empty Torques makes the next reading raise NewGraph.
        /// </summary>
        private void ClearValues()
        {
            lock (_threadLock)
            {
                if (Torques.Count > 0)
                {
                    OldTorques.Clear();
                    OldTorques.AddRange(Torques);
                }
                Torques = new List<short>();
                Peak = 0;
                Shutoff = 0;
                ShutoffIdx = 0;
            }
        }
        private void DoComms()
        {
            // Room for twenty frames; leftover bytes from ParseData stay at the start.
            Byte[] abBuf = new Byte[MSG_LEN * 20];
            int iLen = 0;
            while (!_stop)
            {

                // A second with no data ends the run, and stale stream bytes and any partial frame
                // are dropped along with the values.
                if (_trqStartTimer.Expired)
                {
                    _trqStartTimer.Restart();
                    _commsStream.Flush();
                    ClearValues();
                    iLen = 0;
                }

                if (_commsStream.DataAvailable)
                {
                    try
                    {
                        // Fills the buffer byte by byte; a 10 ms gap raises TimeoutException,
                        // which ends the fill early with iLen counting the bytes read.
                        _commsStream.ReadTimeout = 10;
                        for (; iLen < abBuf.Length; iLen++)
                        {
                            abBuf[iLen] = _commsStream.ReadByte();
                        }
                    }
                    catch (TimeoutException) {}

                    iLen = ParseData(abBuf, iLen);
                    // Restarting after every read keeps the idle timer measuring time since the
                    // last data.
                    _trqStartTimer.Restart();

                }

                // The short sleep keeps the loop from spinning while idle.
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Thread body: it resets the run and the timer, then loops in DoComms until stopped; any
        /// exception sets Broken and closes the stream, which ends the thread.
        /// </summary>
        public void StartCommsEntryPoint()
        {
            try
            {
                _commsStream.WriteTimeout = 1000;
                _commsStream.Flush();
                lock (_threadLock)
                {
                    if (Torques.Count > 0)
                    {
                        OldTorques.Clear();
                        OldTorques.AddRange(Torques);
                    }
                    Torques = new List<short>();
                }
                _trqStartTimer.Restart();

                DoComms();
            }
            catch (System.Exception)
            {
                Broken = true;
                try { _commsStream.Close(); }
                catch { }
            }
        }

        /// <summary>
        /// Sets the flag DoComms checks on each pass, then blocks until the reading thread has
        /// finished.
        /// </summary>
        public void StopComms()
        {
            _stop = true;
            if (ThisThread != null)
            {
                if (ThisThread.IsAlive)
                    ThisThread.Join();
            }
        }
    }
}
