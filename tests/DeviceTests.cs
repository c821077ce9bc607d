using System;
using System.IO;
using System.Threading;
using LorbeTix;
using Xunit;

namespace JalreVel.Tests
{
  /// <summary>The device stand-in on a free loopback port, serving its own temp folder.</summary>
  public sealed class StandIn : IDisposable
  {
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "jv-dev-" + Guid.NewGuid().ToString("N"));
    public readonly JalreVelDevice.Device Device;
    public string ConnectionString { get { return "127.0.0.1:" + Device.Port; } }

    public StandIn(string serial = "SN4711", string version = "31") {
      Directory.CreateDirectory(Folder);
      Device = new JalreVelDevice.Device(Folder, serial, version, 0);
      Device.Start();
    }

    public string PathOf(string name) { return Path.Combine(Folder, name); }

    public void Dispose() {
      Device.Stop();
      Directory.Delete(Folder, true);
    }
  }

  public class DeviceTests
  {
    [Fact]
    public void GraphCommsGetsLiveTorqueFromAQuietConnection() {
      using (var dev = new StandIn()) {
        File.WriteAllLines(dev.PathOf("Torque.txt"), new[] { "DCBA 3", "FEEC 10", "FEEC 50", "FEEC 120", "ABCD 120", "BEEF 118" });
        var stream = new TcpIpStream();
        stream.SetConnectionString(dev.ConnectionString);
        var comms = new TorqueGraph.Comms(stream);
        try {
          for (int i = 0; i < 300 && (comms.Peak == 0 || comms.Shutoff == 0); i++) Thread.Sleep(10);
          Assert.Equal(120, comms.Peak);
          Assert.Equal(118, comms.Shutoff);
          Assert.Equal("NM", comms.UnitsText);
          Assert.Equal(new short[] { 10, 50, 120 }, comms.Torques);
        }
        finally {
          comms.StopComms();
          stream.Close();
        }
      }
    }
  }
}
