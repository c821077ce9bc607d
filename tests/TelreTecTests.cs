using System;
using System.Text;
using LorbeTix;
using Xunit;

namespace JalreVel.Tests
{
  public class TelreTecTests
  {
    static TelreTec Link(MemoryTelreTecStream io) { return new TelreTec { IO = io }; }

    [Fact]
    public void SendCommandFramesLengthAddressAndCommand() {
      var io = new MemoryTelreTecStream();
      var tt = Link(io);
      tt.SendCommand('Z', "Log001.log");
      tt.SendCommand('N', "");
      Assert.Equal("M15FF01ZLog001.logM05FF01N", io.SentText);
    }

    [Fact]
    public void GetReplyReadsAckHeaderAndData() {
      var io = new MemoryTelreTecStream();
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
      io.Reply(0x06); io.Reply("M-1FF01La.log\nb.log");
      var data = new byte[100];
      int len;
      Assert.True(Link(io).GetReply('L', out len, data, false));
      Assert.Equal("a.log\nb.log", Encoding.ASCII.GetString(data, 0, len));
    }

    [Fact]
    public void GetReplyFailures() {
      var data = new byte[100];
      int len;

      var io = new MemoryTelreTecStream();
      io.Reply(0x15); io.Reply("M05FF01N");
      var tt = Link(io);
      Assert.False(tt.GetReply('N', out len, data, false));
      Assert.Equal("No ACK detected", tt.LastError);

      io = new MemoryTelreTecStream();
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
      io.Reply(0x06); io.Reply("M04FF01N");
      tt = Link(io);
      Assert.False(tt.GetReply('N', out len, data, false));
      Assert.Equal("Invalid length in header: 4", tt.LastError);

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
      streams.Port = 4646;

      Assert.IsType<SerialStream>(streams.GetStreamForConnectionString("com3"));
      Assert.IsType<BTSerialStream>(streams.GetStreamForConnectionString("btCOM5"));
      var tcp = (TcpIpStream)streams.GetStreamForConnectionString("127.0.0.1");
      Assert.Equal(4646, tcp.Port);
      tcp = (TcpIpStream)streams.GetStreamForConnectionString("127.0.0.1:5000");
      Assert.Equal("127.0.0.1", tcp.TargetIPAddr);
      Assert.Equal(5000, tcp.Port);
      Assert.Null(streams.GetStreamForConnectionString("not a device"));
      Assert.Throws<ArgumentException>(() => streams.Add(new TcpIpStream()));
    }
  }
}
