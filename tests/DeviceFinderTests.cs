using System;
using System.Windows.Forms;
using LorbeTix;
using Xunit;

namespace JalreVel.Tests
{
  public class DeviceFinderTests
  {
    [Fact]
    public void CP210xFindsNoChipAndRaisesAttachAndRemove() {
      Assert.Equal(0u, CP210x.GetNumDevices());
      var chip = new CP210x();
      Assert.Throws<CP210x.CP210xException>(() => chip.Open(0));
      chip.Close();

      string seen = "";
      using (var form = new Form()) {
        Assert.True(chip.RegisterForDeviceChange(true, form));
        chip.USBDeviceAttached += (s, e) => seen += "A";
        chip.USBDeviceRemoved += (s, e) => seen += "R";
        foreach (int wParam in new[] { 0x8000, 0x8004, 0x0007 }) {
          var m = Message.Create(form.Handle, 0x0219, (IntPtr)wParam, IntPtr.Zero);
          chip.ProcessWindowsMessage(ref m);
        }
        Assert.True(chip.RegisterForDeviceChange(false, form));
      }
      Assert.Equal("AR", seen);
    }
  }
}
