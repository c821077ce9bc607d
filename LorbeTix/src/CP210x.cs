/*
 * Wraps the vendor manufacturing library's calls for CP210x chips and turns Windows device-change
 * messages into USB attach and remove events. A chip is chosen by an index below GetNumDevices.
 * Open stores both the native handle and that index, because GetComPortName works by index while
 * the serial, product, part-number and set calls work on the handle, so Open must come first and
 * Close releases it. Failing status codes become CP210xException through Check, except in the two
 * setters, which report success as a bool. Device notifications need RegisterForDeviceChange with
 * a form whose WndProc passes its messages to ProcessWindowsMessage.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LorbeTix
{
  /// <summary>
  /// Silicon Labs CP210x USB-to-UART bridge: the attached chips through the vendor's
  /// CP210xManufacturing library, and USB attach/remove through Windows' device-change messages.
  /// </summary>
  public class CP210x
  {
    public class CP210xException : Exception {
      public CP210xException(string message) : base(message) { }
    }

    public class USBDeviceEventArgs : EventArgs { }

    public event EventHandler<USBDeviceEventArgs> USBDeviceAttached;
    public event EventHandler<USBDeviceEventArgs> USBDeviceRemoved;

    /// <summary>
    /// Status the library returns for a successful call; Check treats any other value as a failure.
    /// </summary>
    const int CP210x_SUCCESS = 0x00;
    /// <summary>
    /// Option passed to CP210x_GetProductString so it fills the buffer with the device path that
    /// GetComPortName splits.
    /// </summary>
    const uint CP210x_RETURN_FULL_PATH = 0x02;
    /// <summary>
    /// Buffer sizes in bytes for strings read from the library; GetComPortName trims trailing NULs,
    /// while the getters decode only the length the library reports.
    /// </summary>
    const int CP210x_MAX_DEVICE_STRLEN = 256;
    const int CP210x_MAX_STRLEN = 256;
    // Parts whose configuration is in one-time programmable EPROM.
    const byte CP210x_CP2104_VERSION = 0x04;
    const byte CP210x_CP2105_VERSION = 0x05;
    const byte CP210x_CP2109_VERSION = 0x09;

    const int WM_DEVICECHANGE = 0x0219;
    const int DBT_DEVICEARRIVAL = 0x8000;
    const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
    const int DBT_DEVTYP_DEVICEINTERFACE = 5;
    const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
    static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");

    /// <summary>
    /// Native handle from Open; IntPtr.Zero means nothing is open, which Close checks before
    /// releasing it.
    /// </summary>
    private IntPtr _handle = IntPtr.Zero;
    /// <summary>
    /// Index given to Open, kept because GetComPortName queries by index rather than by handle.
    /// </summary>
    private uint _deviceNum;
    /// <summary>
    /// Registration handle from RegisterDeviceNotification, kept so the same registration can be
    /// removed later.
    /// </summary>
    private IntPtr _notification = IntPtr.Zero;

    public static uint GetNumDevices() {
      uint numDevices;
      // A failing count call reads as zero devices rather than throwing.
      return CP210x_GetNumDevices(out numDevices) == CP210x_SUCCESS ? numDevices : 0;
    }

    public void Open(uint deviceNum) {
      IntPtr handle;
      // Check throws before the fields change, so a failed Open leaves the previous handle and
      // index in place.
      Check(CP210x_Open(deviceNum, out handle));
      _handle = handle;
      _deviceNum = deviceNum;
    }

    /// <summary>
    /// Safe to call when nothing is open, as after a failed Open.
    /// </summary>
    public void Close() {
      if (_handle != IntPtr.Zero) {
        CP210x_Close(_handle);
        _handle = IntPtr.Zero;
      }
    }

    /// <summary>
    /// The device path, e.g. \\?\usb#vid_10c4&amp;pid_ea60#0001#{...}, names the USB instance whose
    /// Device Parameters hold the port name Windows gave it, e.g. "COM5"; "" when there is none.
    /// </summary>
    public string GetComPortName() {
      byte[] path = new byte[CP210x_MAX_DEVICE_STRLEN];
      Check(CP210x_GetProductString(_deviceNum, path, CP210x_RETURN_FULL_PATH));
      string[] parts = Encoding.ASCII.GetString(path).TrimEnd('\0').Split('#');
      // Fewer than three pieces means there is no hardware id and instance id to look up.
      if (parts.Length < 3) {
        return "";
      }
      using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB\\" + parts[1] + "\\" + parts[2] + "\\Device Parameters")) {
        // A missing key and a PortName that isn't a string both give "".
        return key == null ? "" : (key.GetValue("PortName") as string ?? "");
      }
    }

    public string GetSerialNum() {
      byte[] serial = new byte[CP210x_MAX_STRLEN];
      byte length = 0;
      // The library sets length to the number of bytes it wrote, and only that many bytes are
      // decoded; true asks for ASCII rather than Unicode.
      Check(CP210x_GetDeviceSerialNumber(_handle, serial, ref length, true));
      return Encoding.ASCII.GetString(serial, 0, length);
    }

    public string GetProductString() {
      byte[] product = new byte[CP210x_MAX_STRLEN];
      byte length = 0;
      Check(CP210x_GetDeviceProductString(_handle, product, ref length, true));
      return Encoding.ASCII.GetString(product, 0, length);
    }

    public bool IsOneTimeProgrammable() {
      byte part;
      Check(CP210x_GetPartNumber(_handle, out part));
      // Only the three part numbers listed as one-time programmable return true; any other part
      // number returns false.
      return part == CP210x_CP2104_VERSION || part == CP210x_CP2105_VERSION || part == CP210x_CP2109_VERSION;
    }

    public bool SetProductString(string product) {
      byte[] bytes = Encoding.ASCII.GetBytes(product);
      // Returns false on a failing status instead of throwing; the length passed is the byte count
      // of the ASCII encoding.
      return CP210x_SetProductString(_handle, bytes, (byte)bytes.Length, true) == CP210x_SUCCESS;
    }

    public bool SetSerialNumber(string serial) {
      byte[] bytes = Encoding.ASCII.GetBytes(serial);
      return CP210x_SetSerialNumber(_handle, bytes, (byte)bytes.Length, true) == CP210x_SUCCESS;
    }

    /// <summary>
    /// Registers (or unregisters) the form's window for USB device-interface arrival and removal
    /// messages, which its WndProc must hand to ProcessWindowsMessage.
    /// </summary>
    public bool RegisterForDeviceChange(bool register, Form form) {
      if (register) {
        // The filter limits notifications to the USB device interface class, and dbcc_size is set
        // to the struct's marshalled size as the API requires.
        var filter = new DEV_BROADCAST_DEVICEINTERFACE();
        filter.dbcc_size = Marshal.SizeOf(filter);
        filter.dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE;
        filter.dbcc_classguid = GUID_DEVINTERFACE_USB_DEVICE;
        // Reading form.Handle creates the window handle if it doesn't exist yet; a zero return
        // means the registration failed.
        _notification = RegisterDeviceNotification(form.Handle, ref filter, DEVICE_NOTIFY_WINDOW_HANDLE);
        return _notification != IntPtr.Zero;
      }
      // The stored handle is cleared whether or not unregistering succeeds.
      bool success = UnregisterDeviceNotification(_notification);
      _notification = IntPtr.Zero;
      return success;
    }

    public void ProcessWindowsMessage(ref Message m) {
      if (m.Msg == WM_DEVICECHANGE) {
        // The event is copied to a local so that a handler removed between the null check and the
        // call can't leave it null.
        EventHandler<USBDeviceEventArgs> handler = null;
        // WParam holds the kind of change; other kinds of change, and messages that aren't
        // WM_DEVICECHANGE, raise nothing.
        if ((int)m.WParam == DBT_DEVICEARRIVAL) {
          handler = USBDeviceAttached;
        }
        else if ((int)m.WParam == DBT_DEVICEREMOVECOMPLETE) {
          handler = USBDeviceRemoved;
        }
        if (handler != null) {
          handler(this, new USBDeviceEventArgs());
        }
      }
    }

    private static void Check(int status) {
      if (status != CP210x_SUCCESS) {
        // Example: a status of 2 gives a message ending in "0x02".
        throw new CP210xException("CP210x call failed with status 0x" + status.ToString("X2"));
      }
    }

    /// <summary>
    /// Sequential layout matching the Win32 device-interface broadcast header; dbcc_name marks the
    /// start of the variable-length name, which the filter leaves empty.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct DEV_BROADCAST_DEVICEINTERFACE {
      public int dbcc_size;
      public int dbcc_devicetype;
      public int dbcc_reserved;
      public Guid dbcc_classguid;
      public short dbcc_name;
    }

    /// <summary>
    /// Each library import returns a status code, equal to CP210x_SUCCESS when the call worked.
    /// </summary>
    [DllImport("CP210xManufacturing.dll")]
    private static extern int CP210x_GetNumDevices(out uint numDevices);
    [DllImport("CP210xManufacturing.dll")]
    private static extern int CP210x_Open(uint deviceNum, out IntPtr handle);
    [DllImport("CP210xManufacturing.dll")]
    private static extern int CP210x_Close(IntPtr handle);
    [DllImport("CP210xManufacturing.dll")]
    private static extern int CP210x_GetProductString(uint deviceNum, byte[] deviceString, uint options);
    [DllImport("CP210xManufacturing.dll")]
    private static extern int CP210x_GetDeviceSerialNumber(IntPtr handle, byte[] serialNumber, ref byte length, bool convertToAscii);
    [DllImport("CP210xManufacturing.dll")]
    private static extern int CP210x_GetDeviceProductString(IntPtr handle, byte[] product, ref byte length, bool convertToAscii);
    [DllImport("CP210xManufacturing.dll")]
    private static extern int CP210x_GetPartNumber(IntPtr handle, out byte partNum);
    [DllImport("CP210xManufacturing.dll")]
    private static extern int CP210x_SetProductString(IntPtr handle, byte[] product, byte length, bool convertToUnicode);
    [DllImport("CP210xManufacturing.dll")]
    private static extern int CP210x_SetSerialNumber(IntPtr handle, byte[] serialNumber, byte length, bool convertToUnicode);

    [DllImport("user32.dll", EntryPoint = "RegisterDeviceNotificationW", SetLastError = true)]
    private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, ref DEV_BROADCAST_DEVICEINTERFACE filter, int flags);
    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool UnregisterDeviceNotification(IntPtr handle);
  }
}
