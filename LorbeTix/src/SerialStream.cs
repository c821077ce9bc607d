/*
 * Carries the stream contract over a System.IO.Ports serial port described by a "comN[,baud]"
 * connection string. SetConnectionString fills PortName and BaudRate, and Open builds an 8N1 port
 * from them. Read, Write and ReadByte copy the stream's timeouts onto the port and then go through
 * its base stream. Port stays null until Open runs, so Close, Flush, DataAvailable and the I/O
 * members need a prior Open.
 */
using System;

using System.IO.Ports;

namespace LorbeTix
{
  public class SerialStream : TelreTecStream
  {
    protected SerialPort Port { get; private set; }

    public string PortName { get; set; }
    public int BaudRate { get; set; }

    public SerialStream() {
      PortName = null;
      // Null and -1 mark the values as unset, which IsSetUp checks.
      BaudRate = -1;
    }

    public override bool DataAvailable
    {
      get { return Port.BytesToRead > 0; }
    }

    public override bool IsSetUp
    {
      get { return (PortName != null && BaudRate != -1) ? true : false; }
    }

    public override bool SetConnectionString(string conStr) {
      string[] opts;
      bool valid = false;

      opts = conStr.Split(',');

      // The first field must start with "com" in any case, and a baud in the second field is
      // optional. So "COM3" alone succeeds only if a baud was already set, as BTSerialStream does.
      if (opts.Length > 0 && String.Compare(opts[0],0,"com",0,3,true) == 0) {
        PortName = opts[0];
        valid = true;

        int baud;
        if (opts.Length > 1 && int.TryParse(opts[1], out baud)) {
          BaudRate = baud;
        }
      }
      return valid && IsSetUp;
    }

    public override bool Open()
    {
      try {
        bool connect = true;
        if (Port != null && Port.IsOpen) {

          // An open port with the same name and baud is reused; the name comparison is
          // case-sensitive.
          if (PortName == Port.PortName && BaudRate == Port.BaudRate) {
            connect = false;
          }
          else {
            Close();
          }
        }

        if (connect) {
          Port = new SerialPort(PortName, BaudRate, Parity.None, 8, StopBits.One);
          Port.Open();
        }

        return Port.IsOpen;

      }

      catch (Exception) {
        // Any failure in this block surfaces as this exception, without the original kept as inner
        // exception.
        throw new Exception("Failed to connect on " + PortName);
      }
    }

    public override void Close() {
      Port.Close();
    }

    public override void Flush() {
      int qty;
      byte[] buffer = new byte[1024];

      Port.DiscardInBuffer();
      Port.DiscardOutBuffer();

      qty = Port.BytesToRead;
      // The zero timeout stays on the port; Read and ReadByte reset it from ReadTimeout on each
      // call.
      Port.ReadTimeout = 0; // Really just want to empty the stream

      while (qty > 0) {
        Port.Read(buffer, 0, qty);
        qty = Port.BytesToRead;
      }
    }

    public override int Read(byte[] buffer, int offset, int count) {
      Port.ReadTimeout = ReadTimeout;
      return Port.BaseStream.Read(buffer, offset, count);
    }

    public override void Write(byte[] buffer, int offset, int count) {
      Port.WriteTimeout = WriteTimeout;
      Port.BaseStream.Write(buffer, offset, count);
    }

    /// <summary>
    /// Write already reaches the port immediately, so there is nothing queued to send.
    /// </summary>
    public override void WriteNow() { /* do nothing */ }

    /* ZALNOMEX Overloads*/
    public override byte ReadByte() {
      Port.ReadTimeout = ReadTimeout;
      int returnVal = Port.BaseStream.ReadByte();
      if (returnVal < 0) {
        throw new System.IO.EndOfStreamException();
      }
      return (byte)returnVal;
    }


    public override bool IsValidConnectionString(string conStr) {
      bool isValid = false;
      if (conStr != null) {
        conStr = conStr.ToLower();
        // Legacy Connection String
        if (conStr.StartsWith("bt", StringComparison.OrdinalIgnoreCase)) {
          isValid = true;
        }
        // COM Port
        uint comInt;
        // Only "com" followed by an unsigned number, such as "com4", is accepted; a baud may follow
        // after a comma, as in "com4,9600".
        if (conStr.StartsWith("com") && uint.TryParse(conStr.Split(',')[0].Substring(3), out comInt)) {
          isValid = true;
        }
      }
      return isValid;
    }
  }
}
