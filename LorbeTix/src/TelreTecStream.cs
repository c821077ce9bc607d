/*
 * Abstract transport that TelreTec writes frames to and reads replies from; each subclass also
 * parses and validates its own connection string.
 */
namespace LorbeTix {
  public abstract class TelreTecStream
  {
    public virtual int ReadTimeout { get; set; }
    public virtual int WriteTimeout { get; set; }

    public abstract bool IsSetUp { get; }

    public abstract bool Open();
    public abstract void Close();
    public abstract void Flush();

    public abstract bool SetConnectionString(string conStr);

    public abstract int Read(byte[] buffer, int offset, int count);
    public abstract byte ReadByte();
    public abstract void Write(byte[] buffer, int offset, int count);
    /// <summary>
    /// Sends anything Write has queued; transports that write directly may do nothing.
    /// </summary>
    public abstract void WriteNow();

    public abstract bool IsValidConnectionString(string conStr);

    public abstract bool DataAvailable { get; }
  }
}
