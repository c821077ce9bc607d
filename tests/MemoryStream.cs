/*
 * Implements TelreTecStream in memory so that protocol code can run against queued replies. A test
 * queues bytes with Reply and the code under test reads them. Bytes it writes stay in Pending
 * until WriteNow moves them to Sent, and SentText shows Sent as ASCII.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LorbeTix;

namespace JalreVel.Tests
{
  /// <summary>In-memory TelreTecStream: reads come from a queued reply, writes are kept.</summary>
  public class MemoryTelreTecStream : TelreTecStream
  {
    public readonly Queue<byte> Incoming = new Queue<byte>();
    public readonly List<byte> Sent = new List<byte>();
    public readonly List<byte> Pending = new List<byte>();

    public void Reply(params byte[] bytes) { foreach (var b in bytes) Incoming.Enqueue(b); }
    public void Reply(string text) { Reply(Encoding.ASCII.GetBytes(text)); }
    public string SentText { get { return Encoding.ASCII.GetString(Sent.ToArray()); } }

    public override bool IsSetUp { get { return true; } }
    public override bool Open() { return true; }
    public override void Close() { }
    /// <summary>
    /// Flush also discards queued replies, so replies have to be queued after any Flush the tested
    /// code makes first.
    /// </summary>
    public override void Flush() { Incoming.Clear(); }
    public override bool SetConnectionString(string conStr) { return true; }
    public override bool IsValidConnectionString(string conStr) { return true; }
    public override bool DataAvailable { get { return Incoming.Count > 0; } }

    public override int Read(byte[] buffer, int offset, int count) {
      // An empty queue throws TimeoutException. Otherwise up to count bytes are returned, and
      // possibly fewer.
      if (Incoming.Count == 0) throw new TimeoutException();
      int n = 0;
      while (n < count && Incoming.Count > 0) buffer[offset + n++] = Incoming.Dequeue();
      return n;
    }
    public override byte ReadByte() {
      if (Incoming.Count == 0) throw new TimeoutException();
      return Incoming.Dequeue();
    }
    public override void Write(byte[] buffer, int offset, int count) {
      // Writes only buffer into Pending; nothing reaches Sent until WriteNow.
      for (int i = 0; i < count; i++) Pending.Add(buffer[offset + i]);
    }
    public override void WriteNow() { Sent.AddRange(Pending); Pending.Clear(); }
  }
}
