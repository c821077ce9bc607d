using System;
using System.Collections.Generic;

namespace LorbeTix
{
  /// <summary>
  /// TelreTecStreamCollection
  /// Collection of streams that can be used to quickly get to the proper stream
  /// based upon connection string.
  /// Also handles variables that should be synchronized between streams, such as port and baud rate
  /// </summary>
  public class TelreTecStreamCollection : System.Collections.ICollection
  {
    private readonly List<TelreTecStream> _streams;
    private int _baudrate;
    public int Baudrate { 
      get {
        return _baudrate;
      }
      set {
        _baudrate = value;
        // The lookup matches the exact type, so a BTSerialStream does not get this baud.
        var serialStream = this[typeof(SerialStream)] as SerialStream;
        if (serialStream != null) {
          serialStream.BaudRate = value;
        }
      }
    }
    private ushort _port;
    public ushort Port { 
      get { 
        return _port;
      }
      set {
        _port = value;
        // Only a stream of exactly TcpIpStream receives the port.
        var tcpStream = this[typeof(TcpIpStream)] as TcpIpStream;
        if (tcpStream != null) {
          tcpStream.Port = value;
        }
      }
    }

    public TelreTecStreamCollection() {
      _streams = new List<TelreTecStream>();

      SyncRoot = new Object();
      IsSynchronized = false;
    }

    public void Add(TelreTecStream stream) {
      
      // Only add a type once
      TelreTecStream exists = this[stream.GetType()];
      if (exists != null) {
        throw new ArgumentException("Stream is already in collection");
      }
      _streams.Add(stream);
    }

    public TelreTecStream this[Type type] {
      get {
        foreach (var stream in _streams) {
          if (stream.GetType() == type) {
            return stream;
          }
        }
        return null;
      }
    }

    /// <summary>
    /// GetStreamForConnectionString
    /// Takes a connection string and returns the appropriate stream for connecting
    /// in that string is valid.  Null is returned if no compatible string can be found.
    /// </summary>
    /// <param name="connectionString">
    /// A valid connection string to make a connection in the format accepted by TelreTec module
    /// </param>
    /// <returns>
    ///The compatible TelreTecStream object with valid connection string set
    ///Null if none can be found
    ///</returns>
    public TelreTecStream GetStreamForConnectionString(string connectionString) {
      TelreTecStream comStream = null;
      // The first stream in insertion order that accepts the string wins, so order matters where
      // formats overlap, as SerialStream also accepts "bt".
      foreach(var stream in _streams) {
        if (stream.IsValidConnectionString(connectionString)) {
          comStream = stream;
          // The result of SetConnectionString is ignored, so the returned stream may still not be
          // set up.
          comStream.SetConnectionString(connectionString);
          break;
        }
      }
      return comStream;
    }

    #region ICollection Members

    public System.Collections.IEnumerator GetEnumerator() {
      return _streams.GetEnumerator();
    }

    public void CopyTo(Array array, int index) {
      // Copies through a typed array so the target array gets TelreTecStream elements.
      TelreTecStream[] tmp = new TelreTecStream[_streams.Count];
      _streams.CopyTo(tmp, 0);
      tmp.CopyTo(array, index);
    }

    #endregion


    public int Count {
      get { return _streams.Count;}
    }

    public object SyncRoot { get; private set; }

    public bool IsSynchronized { get; private set; }
  }
}
