/*
 * Sends commands and reads replies in an ASCII-framed format over whichever TelreTecStream is
 * assigned to IO. A frame is "M", a two-digit length, a four-character address and a command
 * character, followed by data. SendCommand writes the header and data and then calls WriteNow.
 * GetReply reads an optional ACK, then the header via GetHeader, a second header after an
 * in-progress notice, and finally the data via GetData. Failures return false with the reason in
 * LastError, and LastErrorCode keeps the tool's error byte.
 */
using System;
using System.Windows.Forms;

namespace LorbeTix {
  /// <summary>
  ///TelreTec
  /// </summary>
  /// 
  public class TelreTec
  {
    public bool WaitAck { get; set; }
    public string MatchAddr { get; set; }
    public string LastError { get; set; }
    public bool ProgressMessagesEnabled { get; set; }
    public int LastErrorCode { get; set; }


    public int Progress { 
      get {
        return _progress;
      } 
      set
      {
        // Clamps to 0..100, so setting 150 stores 100 and -5 stores 0.
        if (value > 100) {
          _progress = 100;
        }
        else if (value < 0) {
          _progress = 0;
        }
        else {
          _progress = value;
        }
      }
    }

    public int InProgressTimeout { get; set; }
    public int ResponseTimeout { get; set; }
    public int ICTTimeout { get; set; }
    public int HeaderLen { get; private set; }
    public string HeaderSrcDest { get; private set; }


    public TelreTecStream IO {
      get { return _io; }
      set {
        // Replacing the stream closes the old one first, ignoring any error from it.
        if (_io != null) {
          try {
            _io.Close();
          }
          catch (Exception) { }
        }
        _io = value;
      }
    }

    public TelreTec() {
      _ascii = new System.Text.ASCIIEncoding();
      WaitAck = true;
      MatchAddr = "";
      HeaderSrcDest = "FF01";
      ProgressMessagesEnabled = false;
      ResponseTimeout = RESPONSE_TIMEOUT;
      InProgressTimeout = RESPONSE_TIMEOUT;
      ICTTimeout = ICT_TIMEOUT;
    }

    public static byte CalcLRC(byte[] data, int offset, int length) {
      byte lrc = 0;

      for (int i = offset; i < offset + length; i++) {
        // XOR of every byte in the range, e.g. 0x01, 0x02 and 0x04 give 0x07.
        lrc ^= data[i];
      }

      return lrc;
    }

    public static byte CalcLRC(char[] data, int offset, int length) {
      byte lrc = 0;

      for (int i = offset; i < offset + length; i++) {
        lrc ^= (byte)data[i];
      }
      return lrc;
    }

    public void Flush()
    {
      IO.Flush();
    }

    public void Connect() {
      // The bool from Open is not passed on to the caller.
      IO.Open();
    }

    public void Close() {
      if (IO != null) {
        IO.Close();
      }
    }

    private void SendHeader(char cmd, byte len) {
      // Example: cmd 'X' with 3 data bytes gives len 8 and, with the default address, the header
      // "M08FF01X".
      string hdr = String.Format("M{0:00}{1}{2}", len, HeaderSrcDest, cmd);
      IO.Write(_ascii.GetBytes(hdr), 0, _ascii.GetByteCount(hdr));
    }

    public void SendCommand(char cmd, byte[] data, int length) {
      // The length field counts the data plus the address and command fields (4 + 1), matching the
      // 5 that GetLength subtracts on receipt.
      byte len = (byte)(length + HDR_SRCDEST_LEN + HDR_CMD_LEN);//data, 4 src dst, 1 cmd

      SendHeader(cmd, len);

      if (data.Length > 0) {
        IO.Write(data, 0, length);
      }

      IO.WriteNow();
    }

    public void SendCommand(char cmd, string data) {
      SendCommand(cmd, _ascii.GetBytes(data), _ascii.GetByteCount(data));
    }

    public void SendCommand(char cmd, byte[] data) {
      SendCommand(cmd, data, data.Length);
    }

    private bool GetLength(byte[] header, int idx, out int length) {
      bool valid = true;

      // Two ASCII characters are parsed. "-1" parses to -1, which is kept as the unknown-length
      // marker that GetData handles, and non-numeric text throws FormatException, which GetReply
      // does not catch.
      length = System.Int32.Parse(_ascii.GetString(header, idx, HDR_LEN_LEN));

      if (length != -1) {
        if (length < HDR_LEN_MEASURED) {
          LastError = "Invalid length in header: " + length;
          valid = false;
        }

        length -= HDR_LEN_MEASURED;

      }

      return valid;
    }

    private bool CheckCommand(char cmd, int length, byte[] header, int idx, out bool inProgress) {
      bool valid = false;
      byte comp = header[idx];

      inProgress = false;
      if (cmd == comp) {
        valid = true;
      }
      else if ((cmd + 0x20) == comp) {
        LastError = "Error Received from tool";
        if (length > 0) {
          byte lastError = IO.ReadByte();
          LastError += ": " + lastError;
          LastErrorCode = lastError;
        }
      }
      else {
        //In Progress
        if (comp == 'A' && ProgressMessagesEnabled) {
          IO.ReadTimeout = ICTTimeout;
          comp = IO.ReadByte();
          if (comp == cmd) {
            inProgress = true;
            return true;
          }
          LastError = "Invalid Delayed Command: " + comp;
          return false;
        }
        LastError = "Invalid Command: " + comp;
      }
      return valid;
    }

    private bool CheckAddr(byte[] hdrBuf, int hdrIdx) {
      bool valid = true;

      if (!String.IsNullOrEmpty(MatchAddr)) {
        string addr = System.Text.Encoding.ASCII.GetString(hdrBuf, hdrIdx, HDR_SRCDEST_LEN);
        if (String.Compare(addr, MatchAddr, StringComparison.OrdinalIgnoreCase) != 0) {
          LastError = String.Format("Cmd Addr Failed, {0} instead of {1}", addr, MatchAddr);
          valid = false;
        }
      }

      return valid;
    }

    private bool GetHeader(char cmd, int timeout, out int length, out bool inProgress) {
      bool success = false;
      int idx = 0;
      byte[] header = new byte[HDR_LEN];
      length = 0;
      inProgress = false;

      IO.ReadTimeout = timeout;

      // With WaitAck set, the byte before the header must be ACK (0x06).
      if (!WaitAck || IO.ReadByte() == ACK) {

        int data = IO.ReadByte();
        if (data < 0) {
          return false;
        }

        header[0] = (byte)data;
        int total = 1;

        // Only the first header byte gets the full timeout; the rest of the eight bytes must
        // follow within ICTTimeout.
        IO.ReadTimeout = ICTTimeout;

        while (total < header.Length) {

          int got = IO.Read(header, total, header.Length - total);
          total += got;
        }
        
        if (header[idx] != START_BYTE) {
          LastError = string.Format("Start byte mismatch, {0} instead of {1}", header[idx], START_BYTE);
          return false;
        }
        idx++; //Start Byte

        if (!GetLength(header, idx, out length)) {
          return false;
        }
        // HeaderLen keeps the data length after the 5 is subtracted, or -1.
        HeaderLen = length;
        idx += HDR_LEN_LEN;

        success = CheckAddr(header, idx);
        idx += HDR_SRCDEST_LEN;
        if (!success) {
          return false;
        }

        //Calc the cmd byte next
        if (!CheckCommand(cmd, length, header, idx, out inProgress)) {
          // This replaces the message CheckCommand set, so for an error reply only LastErrorCode
          // keeps the tool's byte.
          LastError = String.Format("Cmd Check Failed, {0} instead of {1}", cmd, (char)header[idx]);
          return false;
        }

      }
      else {
        LastError = "No ACK detected";
      }

      return success;
    }

    private bool GetData(ref int length, byte[] data ) {
      bool retVal;
      int total = 0;
      int got;

      retVal = false;

      IO.ReadTimeout = ICTTimeout;

      /*
       * This "feature" is to try to handle A3xx and A85 too. They don't
       * set the length value correctly.
       */
      if (length == -1 && data.Length < 100) {
        LastError = "data buffer too small";
        return retVal;
      }
      else if (data.Length < length) {
        LastError = "data buffer too small";
        return retVal;
      }
      else if (length == -1) {
        // With unknown length, bytes are read until the buffer is full or a read times out: a
        // 100-byte buffer that receives 37 bytes and then silence yields length 37.
        try {
          while (total < data.Length) {
            got = IO.Read(data, total, data.Length - total);
            total += got;
          }
        }
        catch (TimeoutException) {
        }
        if (total < 0) {
          return retVal;
        }
        else {
          length = total;
          return true;
        }
      }


      // A known length must arrive in full, and a timeout here propagates to GetReply; a length of
      // 0 reads nothing.
      while (total < length) {
        got = IO.Read(data, total, length - total);
        total += got;
      }

      return true;
    }

    public bool GetReply(char cmd, out int length, byte[] data, bool updateProgress) {
      bool inProgress = false;
      bool success = false;
      length = 0;
      LastErrorCode = -1;

      try {
        if (GetHeader(cmd, ResponseTimeout, out length, out inProgress)) {
          success = true;

          //If in progress, then need to check for the header again
          if (inProgress) {
            IO.ReadTimeout = InProgressTimeout;

            // With WaitAck, another ACK must precede this second header, and a second in-progress
            // notice makes the reply fail.
            success = GetHeader(cmd, InProgressTimeout, out length, out inProgress);
          }
          if (!success || inProgress || !GetData(ref length, data)) {
            success = false;
          }
        }
      }
      catch (TimeoutException) {
        // Only timeouts are caught; other exceptions from the stream or from parsing propagate.
        LastError = "Timed out waiting for response";
      }

      return success;
    }

    #region Private Members

    const byte HDR_START_LEN = 1;
    const byte HDR_LEN_LEN = 2;
    const byte HDR_SRCDEST_LEN = 4;
    const byte HDR_CMD_LEN = 1;
    const byte HDR_LEN = HDR_START_LEN + HDR_LEN_LEN + HDR_SRCDEST_LEN + HDR_CMD_LEN;
    
    const byte HDR_LEN_MEASURED = 5; //Header sent should always be 5

    const byte START_BYTE = (byte)'M';
    const int RESPONSE_TIMEOUT = 2000;

    const int ICT_TIMEOUT = 500;

    const byte ACK = 0x06;

    private int _progress;
    private readonly System.Text.ASCIIEncoding _ascii;

    private TelreTecStream _io;

    #endregion

  }

}
