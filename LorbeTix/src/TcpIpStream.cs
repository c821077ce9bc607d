/*
 * Carries the stream contract over a TCP connection described by an "address[:port]" connection
 * string. Open connects within a three-second limit and keeps the client's NetworkStream. Write
 * only queues bytes in _bufferedTxData, and WriteNow sends the whole queue in one write, so
 * nothing leaves until WriteNow runs. Read and ReadByte poll DataAvailable against ReadTimeout
 * themselves.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Collections.Generic;

using System.Net.Sockets;
using System.Threading;

namespace LorbeTix
{
  public class TcpIpStream : TelreTecStream
  {
    protected TcpClient _client;
    protected NetworkStream _stream;
    protected List<byte> _bufferedTxData;

    public string TargetIPAddr { get; set; }
    public int Port { get; set; }

    public TcpIpStream() {
      TargetIPAddr = null;
      Port = -1;
      _bufferedTxData = new List<byte>();
    }

    public override bool DataAvailable {
      get { return _stream.DataAvailable; }
    }

    public override bool IsSetUp {
      get { return (TargetIPAddr != null && Port != -1) ? true : false; }
    }

    public override bool SetConnectionString(string conStr) {
      string[] opts;
      bool valid = false;

      opts = conStr.Split(':');
      if (opts.Length > 0) {
        IPAddress addr;

        if (IPAddress.TryParse(opts[0], out addr)) {
          TargetIPAddr = opts[0];
          valid = true;
        }

        int port;
        if (opts.Length > 1 && int.TryParse(opts[1], out port)) {
          Port = port;
        }
      }

      return valid && IsSetUp;
    }

    public override bool Open() {
      bool connect = true;

      try {
        // An existing connection is always dropped and rebuilt, and errors while closing it are
        // ignored.
        if (_client != null && _client.Connected) {
          Close();
        }
      }
      catch {}

      if (connect) {
        _client = new TcpClient();
        IAsyncResult ar = _client.BeginConnect(TargetIPAddr, Port, null, null);

        bool completed = ar.AsyncWaitHandle.WaitOne(3000, true);

        if (!_client.Connected) { 
          // EndConnect is called on a finished failure too so the socket error surfaces instead of
          // the generic exception; a still pending attempt is not waited for.
          try {
            if (completed) {
              _client.EndConnect(ar);
            }
          }
          finally {
            Close();
          }
          throw new ApplicationException("Failed to connect");
        }else{
          _client.EndConnect(ar);
        }

        _stream = _client.GetStream();

        // False keeps Nagle's algorithm on, letting the socket coalesce small writes.
        _client.Client.NoDelay = false;
      }

      return _client.Connected;
    
    }

    public override void Close() {
      _client.Client.Close();
      _client.Close();
    }

    public override void Flush() {
      byte[] buffer = new byte[1024];
      int timeout = ReadTimeout;

      WriteNow();
      _stream.Flush();

      // With a zero timeout each Read makes a single pass, so the loop stops as soon as no data is
      // waiting; the caller's timeout is restored afterwards.
      ReadTimeout = 0;
      // Really just want to empty the stream
      while (_stream.DataAvailable) {
        Read(buffer, 0, buffer.Length);
      }

      ReadTimeout = timeout;
    }

    public override int Read(byte[] buffer, int offset, int count) {
      Stopwatch timer = new Stopwatch();
      timer.Start();
      int gotTotal = 0;

      do {
        // Each socket read gets the time still left, with 1 ms as the floor once the budget is
        // spent.
        if (ReadTimeout - timer.ElapsedMilliseconds > 0) {
          _stream.ReadTimeout = ReadTimeout - (int)timer.ElapsedMilliseconds;
        }
        else {
          _stream.ReadTimeout = 1;
        }

        if (_stream.DataAvailable) {
          int got = _stream.Read(buffer, offset + gotTotal, count - gotTotal);
          gotTotal += got;
        }
        else {
          Thread.Sleep(1);
        }

      } while (timer.ElapsedMilliseconds < ReadTimeout && gotTotal < count);

      // Read waits for the full count or the whole ReadTimeout and returns partial data: with
      // ReadTimeout 500 and count 10, four bytes arriving at 100 ms are returned at about 500 ms.
      // Only a call that gets no bytes throws.
      if (gotTotal == 0) {
        throw new TimeoutException("Timed out waiting for data");
      }

      return gotTotal;
    }

    public override void Write(byte[] buffer, int offset, int count) {
      for (int i = offset; i < offset + count; i++) {
        _bufferedTxData.Add(buffer[i]);
      }
    }

    public override void WriteNow() {
      _stream.WriteTimeout = WriteTimeout;
      _stream.Write(_bufferedTxData.ToArray(), 0, _bufferedTxData.Count);
      // The queue is cleared only after the write returns, so a failed write leaves the bytes
      // queued.
      _bufferedTxData.Clear();
    }
    
    /* ZALNOMEX Overloads*/
    public override byte ReadByte() {
      Stopwatch timer = new Stopwatch();
      timer.Start();
      // -2 marks that no byte arrived before ReadTimeout; -1 comes from the stream at end of data.
      // The loop spins without sleeping.
      int returnVal = -2;
      do {
        if (_stream.DataAvailable) {
          returnVal = _stream.ReadByte();
          break;
        }
      } while (timer.ElapsedMilliseconds < ReadTimeout);

      if (returnVal == -1) {
        throw new System.IO.EndOfStreamException();
      }

      if (returnVal == -2) {
        throw new System.TimeoutException("Timed out waiting for data");
      }

      if (returnVal < 0) {
        throw new Exception("Unknown response from ReadByte");
      }
      
      return (byte)returnVal;
    }

    public override bool IsValidConnectionString(string conStr) {
      string[] opts;
      bool isValid = false;
      opts = conStr.Split(':');
      
      IPAddress addr;
      ushort port;

      if (opts.Length > 0 && IPAddress.TryParse(opts[0], out addr)) {
        if (opts.Length > 1) {
          if (ushort.TryParse(opts[1],out port)) {
            isValid = true;
          }
        }
        else {
          isValid = true;
        }
      }
      return isValid;
    }
  }
}
