/*
 * Feeds byte streams to the torque Comms reader and its graph window, and checks what they collect
 * and draw. ChunkedStream hands queued chunks to Comms' own reading thread and ends each chunk
 * with a read timeout, so messages split across reads can be tested. Msg builds the five-byte
 * messages. Until pumps the WinForms message loop while polling, because Comms reads on another
 * thread and the graph redraws from the UI; Field and Shows look into private fields and the
 * graph's picture.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HMI_DataLogger;
using LorbeTix;
using TorqueGraph;
using Xunit;

namespace JalreVel.Tests
{
  /// <summary>
  /// Tests in one xUnit collection run one after another, so these windows never overlap the other
  /// window tests.
  /// </summary>
  [Collection("Windows")]
  public class TorqueGraphTests
  {
    /// <summary>Delivers each queued chunk as one read: a read timeout ends it.</summary>
    class ChunkedStream : MemoryTelreTecStream
    {
      /// <summary>
      /// The lock guards the queue, position and flag, because the test enqueues chunks while Comms
      /// reads on its own thread.
      /// </summary>
      readonly Queue<byte[]> _chunks = new Queue<byte[]>();
      int _pos;
      bool _ended;
      public void Chunk(byte[] all, params int[] sizes) {
        lock (_chunks) {
          int at = 0;
          foreach (int n in sizes) { var c = new byte[n]; Array.Copy(all, at, c, 0, n); _chunks.Enqueue(c); at += n; }
        }
      }
      /// <summary>
      /// Starts set, so Flush returns at once unless a test resets it to hold the reader.
      /// </summary>
      public readonly ManualResetEvent Flushing = new ManualResetEvent(true);
      public override void Flush() { Flushing.WaitOne(); }
      public override bool DataAvailable { get { lock (_chunks) return _chunks.Count > 0; } }
      public override byte ReadByte() {
        lock (_chunks) {
          // After a chunk's last byte, the next read throws TimeoutException once and clears
          // _ended, so every chunk ends as if the line went quiet. An empty queue times out on
          // every read.
          if (_ended || _chunks.Count == 0) { _ended = false; throw new TimeoutException(); }
          byte[] c = _chunks.Peek();
          byte b = c[_pos++];
          if (_pos == c.Length) { _chunks.Dequeue(); _pos = 0; _ended = true; }
          return b;
        }
      }
    }

    static void Msg(List<byte> to, short data, ushort type) {
      // Data and type are written low byte first, then a checksum XORs the four bytes. For
      // example, data 3 with type 0xDCBA gives 03 00 BA DC and a checksum of 0x65.
      byte[] m = { (byte)data, (byte)(data >> 8), (byte)type, (byte)(type >> 8), 0 };
      m[4] = (byte)(m[0] ^ m[1] ^ m[2] ^ m[3]);
      to.AddRange(m);
    }

    static void Until(Func<bool> done) {
      var sw = Stopwatch.StartNew();
      // Polls every 20 ms for up to 8 seconds, pumping messages so timers and control updates run,
      // then asserts the condition one last time.
      while (!done() && sw.ElapsedMilliseconds < 8000) { Application.DoEvents(); Thread.Sleep(20); }
      Assert.True(done());
    }

    static T Field<T>(object o, string name) {
      // GetField searches only the object's own runtime class for this non-public instance field,
      // so a private field declared in a base class is not found.
      return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    static bool Shows(GraphControl graph, Color color) {
      var image = (Bitmap)graph.Controls.OfType<PictureBox>().Single().Image;
      // Looks for a pixel with an exact ARGB match anywhere in the graph's single PictureBox
      // image.
      return Enumerable.Range(0, image.Width * image.Height).Any(i => image.GetPixel(i % image.Width, i / image.Width).ToArgb() == color.ToArgb());
    }

    [Fact]
    public void CommsHoldsRunsSplitAcrossReads() {
      var run = new List<byte> { 0x55 };        // a stray byte before the first message
      Msg(run, 3, 0xDCBA);                      // units NM
      Msg(run, 0, 0xBABE);
      foreach (short t in new short[] { 10, 20, -3, 35 }) Msg(run, t, 0xFEEC);
      Msg(run, 34, 0xBEEF);
      Msg(run, 33, 0xFEEC);
      Msg(run, 35, 0xABCD);
      var io = new ChunkedStream();
      int graphs = 0;
      var comms = new Comms(io);
      comms.NewGraph += (s, e) => graphs++;
      try {
        // The 46 bytes, one stray byte and nine messages, are cut into reads of 3, 8, 1, 12, 7, 4
        // and 11 bytes, so several messages straddle a read boundary.
        io.Chunk(run.ToArray(), 3, 8, 1, 12, 7, 4, 11);
        var torques = new List<short>();
        short peak = 0, shutoff; int idx; string units;
        // A nonzero peak shows the 0xABCD message was handled, and GetDetails is then called once
        // more to read the settled values.
        Until(() => { comms.GetDetails(ref torques, out peak, out shutoff, out idx, out units); return peak != 0; });
        comms.GetDetails(ref torques, out peak, out shutoff, out idx, out units);
        // The readings are the five 0xFEEC values in order, including the one after 0xBEEF. The
        // peak and shutoff come from the 0xABCD and 0xBEEF messages.
        Assert.Equal(new short[] { 10, 20, -3, 35, 33 }, torques);
        Assert.Equal(35, peak);
        Assert.Equal(34, shutoff);
        Assert.Equal(4, idx);
        Assert.Equal("NM", units);

        // A second of silence ends the run; the next reading starts a new one.
        Until(() => comms.OldTorques.Count > 0);
        Assert.Equal(new short[] { 10, 20, -3, 35, 33 }, comms.OldTorques);
        var next = new List<byte>();
        Msg(next, 7, 0xFEEC);
        io.Chunk(next.ToArray(), 2, 3);
        Until(() => comms.Torques.Count > 0);
        // The new run holds only the 7 and no peak yet, the old run keeps its five readings, and
        // NewGraph has fired once per run.
        Assert.Equal(new short[] { 7 }, comms.Torques);
        Assert.Equal(0, comms.Peak);
        Assert.Equal(5, comms.OldTorques.Count);
        Assert.Equal(2, graphs);
      }
      finally {
        comms.StopComms();
      }
    }

    [Fact]
    public void CommsStopsWhenStoppedBeforeItsThreadRuns() {
      var io = new ChunkedStream();
      io.Flushing.Reset();                      // holds the thread before its loop
      var comms = new Comms(io);
      var stopper = new Thread(comms.StopComms);
      try {
        stopper.Start();
        // The test waits until StopComms has set _stop while the thread is held, then releases the
        // thread. StopComms must then return within three seconds.
        Until(() => Field<bool>(comms, "_stop"));
        io.Flushing.Set();
        Assert.True(stopper.Join(3000));
      }
      finally {
        io.Flushing.Set();
        // Setting _stop directly lets the reading thread end even if StopComms never returned.
        typeof(Comms).GetField("_stop", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(comms, true);
      }
    }

    [Fact]
    public void GraphKeepsTheCurveWhenThePeakWidensTheScale() {
      var run = new List<byte>();
      foreach (short t in new short[] { 10, 20, 30 }) Msg(run, t, 0xFEEC);
      Msg(run, 200, 0xABCD);                    // above the 105 of the default scale
      var io = new ChunkedStream();
      var window = new TrqGraphWindow(io);
      var graph = (GraphControl)window.Controls[0];
      try {
        window.Show();
        io.Chunk(run.ToArray(), run.Count);
        // Both colours must appear in the picture after the peak has widened the scale.
        Until(() => Shows(graph, Color.Green) && Shows(graph, Color.BlueViolet));
      }
      finally {
        window.Close();
        window.Dispose();
      }
    }

    [Fact]
    public void GraphWindowDrawsLiveTorqueAndRecoversTheLink() {
      using (var dev = new StandIn()) {
        File.WriteAllLines(dev.PathOf("Torque.txt"), new[] { "DCBA 1", "FEEC 40", "FEEC 90", "FEEC 130", "ABCD 130", "BEEF 125" });
        var stream = new TcpIpStream();
        stream.SetConnectionString(dev.ConnectionString);
        var window = new TrqGraphWindow(stream);
        var graph = (GraphControl)window.Controls[0];
        var text = graph.Controls.OfType<RichTextBox>().Single();
        try {
          window.Show();
          Until(() => text.Text.Contains("130"));
          // Each reading shows on its own line of the text box, and unit code 1 labels the axis in
          // INLB.
          Assert.Equal(new[] { "40", "90", "130" }, text.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
          Assert.Equal("Torque (INLB)", graph.Controls.OfType<VerticalLabel>().Single().Text);
          // The text can be shown (on a resize) before the timer draws the curve.
          Until(() => Shows(graph, Color.BlueViolet));

          // A link closed under the graph is reopened with a new Comms.
          var comms = Field<Comms>(graph, "_comms");
          // Closing the stream under the running graph must make it swap in a new Comms, which
          // then collects readings again.
          stream.Close();
          Until(() => Field<Comms>(graph, "_comms") != comms);
          comms = Field<Comms>(graph, "_comms");
          Until(() => comms.Torques.Count + comms.OldTorques.Count > 0);

          window.Close();
          // After the window closes, the new Comms' thread, read through its non-public ThisThread
          // property, must have ended.
          Assert.False(((Thread)typeof(Comms).GetProperty("ThisThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(comms)).IsAlive);
        }
        finally {
          // Ends a Comms thread left running by a failure, so the stand-in can stop.
          window.Dispose();
          stream.Close();
        }
      }
    }
  }
}
