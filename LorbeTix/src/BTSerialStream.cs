/*
 * Serial transport for connection strings prefixed with "bt": it strips the prefix, hands the rest
 * to SerialStream, defaults to 115200 baud and pauses after a successful open.
 */
using System;
using System.Threading;

namespace LorbeTix
{
  public class BTSerialStream : SerialStream {
    const int AFTER_OPEN_TIMEOUT = 500;
    public BTSerialStream() {
      BaudRate = 115200;
    }

    public override bool Open() {
      bool success = base.Open();

      if (success) {
        // Blocks the caller 500 ms after a successful open; a failed open returns at once.
        Thread.Sleep(AFTER_OPEN_TIMEOUT);
      }

      return success;
    }

    public override bool SetConnectionString(string conStr) {
      bool success = false;
      if (IsValidConnectionString(conStr)) {
        // Example: "btCOM4,9600" passes "COM4,9600" to the base class.
        success = base.SetConnectionString(conStr.Substring(2));
      }
      return success;
    }

    public override bool IsValidConnectionString(string conStr) {
      bool isValid = false;
      if (conStr != null) {
        conStr = conStr.ToLower();
        if (conStr.StartsWith("bt",StringComparison.OrdinalIgnoreCase)) {
          isValid = base.IsValidConnectionString(conStr.Substring(2));
        }
      }
      return isValid;
    }
  }
}
