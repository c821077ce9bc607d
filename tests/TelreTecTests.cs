/*
 * Checks how TelreTec frames commands and parses replies, using an in-memory stream that records
 * sent bytes and queues replies. It then checks how a stream collection picks a transport from a
 * connection string, and that a TCP open gives up in time. Most reply fixtures start with the
 * ASCII ACK byte 0x06, followed by a frame of M, a two-character length, the address FF01, the
 * command letter and its data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LorbeTix;
using Xunit;

namespace JalreVel.Tests
{
  public class TelreTecTests
  {
    /// <summary>
    /// Only IO is set, so every other TelreTec setting keeps its default.
    /// </summary>
    static TelreTec Link(MemoryTelreTecStream io) { return new TelreTec { IO = io }; }

    [Fact]
    public void SendCommandFramesLengthAddressAndCommand() {
      var io = new MemoryTelreTecStream();
      var tt = Link(io);
      tt.SendCommand('Z', "Log001.log");
      tt.SendCommand('N', "");
      // The length counts the address, command and data, but not M or itself. FF01 plus Z plus the
      // ten characters of Log001.log gives 15, and FF01 plus N alone gives 05.
      Assert.Equal("M15FF01ZLog001.logM05FF01N", io.SentText);
    }

    [Fact]
    public void GetReplyReadsAckHeaderAndData() {
      var io = new MemoryTelreTecStream();
      // A length of 08 covers FF01, N and three data bytes, so len comes back as 3.
      io.Reply(0x06); io.Reply("M08FF01NABC");
      var data = new byte[100];
      int len;
      Assert.True(Link(io).GetReply('N', out len, data, false));
      Assert.Equal(3, len);
      Assert.Equal("ABC", Encoding.ASCII.GetString(data, 0, len));
    }

    [Fact]
    public void GetReplyWithoutLengthReadsUntilSilence() {
      var io = new MemoryTelreTecStream();
      // A length of -1 gives no byte count, so the data is read until the stream has nothing more.
      io.Reply(0x06); io.Reply("M-1FF01La.log\nb.log");
      var data = new byte[100];
      int len;
      Assert.True(Link(io).GetReply('L', out len, data, false));
      Assert.Equal("a.log\nb.log", Encoding.ASCII.GetString(data, 0, len));
    }

    [Fact]
    public void GetReplyWaitsInProgressTimeoutForDelayedReply() {
      // The first frame answers with command A rather than N. The real reply is queued only when a
      // read waits longer than 2000 ms, so the test passes only if GetReply then reads with a
      // longer timeout, such as the 9000 ms InProgressTimeout.
      var io = new DelayedReplyStream();
      io.Reply(0x06); io.Reply("M06FF01AN");
      var tt = new TelreTec { IO = io, ProgressMessagesEnabled = true, InProgressTimeout = 9000 };
      var data = new byte[100];
      int len;
      Assert.True(tt.GetReply('N', out len, data, false));
      Assert.Equal("ABC", Encoding.ASCII.GetString(data, 0, len));
    }

    /// <summary>Sends the delayed reply only to a read that waits longer than the response timeout.</summary>
    class DelayedReplyStream : MemoryTelreTecStream
    {
      bool _delayed;
      public override byte ReadByte() {
        // _delayed keeps the reply from being queued twice.
        if (Incoming.Count == 0 && !_delayed && ReadTimeout > 2000) { _delayed = true; Reply(0x06); Reply("M08FF01NABC"); }
        return base.ReadByte();
      }
    }

    [Fact]
    public void GetReplyFailures() {
      var data = new byte[100];
      int len;

      var io = new MemoryTelreTecStream();
      // 0x15 is the ASCII NAK, so no ACK is seen even though a frame follows.
      io.Reply(0x15); io.Reply("M05FF01N");
      var tt = Link(io);
      Assert.False(tt.GetReply('N', out len, data, false));
      Assert.Equal("No ACK detected", tt.LastError);

      io = new MemoryTelreTecStream();
      // A lowercase e where E was sent fails the check, and the byte after it, 7, becomes
      // LastErrorCode. The length 06 covers FF01, e and that byte.
      io.Reply(0x06); io.Reply("M06FF01e"); io.Reply(7);
      tt = Link(io);
      Assert.False(tt.GetReply('E', out len, data, false));
      Assert.Equal(7, tt.LastErrorCode);
      Assert.Equal("Cmd Check Failed, E instead of e", tt.LastError);

      io = new MemoryTelreTecStream();
      io.Reply(0x06); io.Reply("X05FF01N");
      tt = Link(io);
      Assert.False(tt.GetReply('N', out len, data, false));
      Assert.StartsWith("Start byte mismatch", tt.LastError);

      io = new MemoryTelreTecStream();
      // A length of 4 holds the address but no command, so the header is rejected.
      io.Reply(0x06); io.Reply("M04FF01N");
      tt = Link(io);
      Assert.False(tt.GetReply('N', out len, data, false));
      Assert.Equal("Invalid length in header: 4", tt.LastError);

      // With nothing queued, the read times out.
      tt = Link(new MemoryTelreTecStream());
      Assert.False(tt.GetReply('N', out len, data, false));
      Assert.Equal("Timed out waiting for response", tt.LastError);
    }

    [Fact]
    public void CollectionChoosesStreamForConnectionString() {
      var streams = new TelreTecStreamCollection();
      streams.Add(new TcpIpStream());
      streams.Add(new BTSerialStream());
      streams.Add(new SerialStream());
      // Port is the default for addresses given without one.
      streams.Port = 4646;

      // A com prefix picks the serial stream, btCOM the Bluetooth serial one, and an IP address
      // the TCP stream. A comma adds a baud rate and a colon a port, and a string that matches
      // none returns null. A second stream of a type already held is refused.
      Assert.IsType<SerialStream>(streams.GetStreamForConnectionString("com3"));
      Assert.IsType<BTSerialStream>(streams.GetStreamForConnectionString("btCOM5"));
      var tcp = (TcpIpStream)streams.GetStreamForConnectionString("127.0.0.1");
      Assert.Equal(4646, tcp.Port);
      tcp = (TcpIpStream)streams.GetStreamForConnectionString("127.0.0.1:5000");
      Assert.Equal("127.0.0.1", tcp.TargetIPAddr);
      Assert.Equal(5000, tcp.Port);
      Assert.Equal(9600, ((SerialStream)streams.GetStreamForConnectionString("com3,9600")).BaudRate);
      Assert.Equal(9600, ((BTSerialStream)streams.GetStreamForConnectionString("btCOM5,9600")).BaudRate);
      Assert.Null(streams.GetStreamForConnectionString("not a device"));
      Assert.Throws<ArgumentException>(() => streams.Add(new TcpIpStream()));
    }

    [Fact]
    public void TcpIpOpenGivesUpAfterItsTimeout() {
      // A listener whose backlog is full leaves the next connect pending.
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start(0);
      int port = ((IPEndPoint)listener.LocalEndpoint).Port;
      var fill = new List<TcpClient>();
      try {
        // Clients are added until one does not finish connecting within 500 ms, or until four
        // exist, so the open that follows has to wait.
        for (int i = 0; i < 4; i++) {
          var c = new TcpClient();
          fill.Add(c);
          if (!c.ConnectAsync(IPAddress.Loopback, port).Wait(500)) break;
        }
        var tcp = new TcpIpStream();
        tcp.SetConnectionString("127.0.0.1:" + port);
        var timer = Stopwatch.StartNew();
        Assert.Throws<ApplicationException>(() => tcp.Open());
        // Open must give up with ApplicationException, and within six seconds.
        Assert.True(timer.ElapsedMilliseconds < 6000, "Open took " + timer.ElapsedMilliseconds + " ms");
      }
      finally {
        // Closing the clients and stopping the listener in finally frees the port even when an
        // assertion fails.
        foreach (var c in fill) c.Close();
        listener.Stop();
      }
    }
  }
}
