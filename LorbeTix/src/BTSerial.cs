using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace LorbeTix
{
  /// <summary>
  /// Bluetooth serial ports, named in lower case, e.g. "com5".
  /// </summary>
  public static class BTSerial
  {
    /// <summary>
    /// btList holds every Bluetooth serial port (the "BthModem" entries of the serial port map);
    /// btBondedList those of them bound to a paired device, whose instance ends in the device's
    /// address, e.g. "8&amp;2e6c5e2f&amp;0&amp;000666C0AA94_C00000000" (an incoming port has all zeros).
    /// </summary>
    public static void GetBTSerialPorts(out List<string> btList, out List<string> btBondedList) {
      btList = new List<string>();
      btBondedList = new List<string>();
      using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm")) {
        if (rk != null) {
          foreach (string value in rk.GetValueNames()) {
            string port = rk.GetValue(value) as string;
            if (port != null && value.ToLowerInvariant().Contains("bthmodem")) {
              btList.Add(port.ToLower());
            }
          }
        }
      }
      using (RegistryKey bthEnum = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\BTHENUM")) {
        if (bthEnum != null) {
          foreach (string service in bthEnum.GetSubKeyNames()) {
            using (RegistryKey serviceKey = bthEnum.OpenSubKey(service)) {
              foreach (string instance in serviceKey.GetSubKeyNames()) {
                string[] ids = instance.Split('&');
                string address = ids[ids.Length - 1].Split('_')[0];
                using (RegistryKey parameters = serviceKey.OpenSubKey(instance + "\\Device Parameters")) {
                  string port = parameters == null ? null : parameters.GetValue("PortName") as string;
                  if (port != null && address.Trim('0') != "" && btList.Contains(port.ToLower())) {
                    btBondedList.Add(port.ToLower());
                  }
                }
              }
            }
          }
        }
      }
    }
  }
}
