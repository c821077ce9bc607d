// Stand-in for the JALREVEL torque tool (no tool exists on this machine): a TCP/IP listener on 127.0.0.1 that
// answers the tool's framed commands from a folder of files and streams live torque from <folder>/Torque.txt
// to a connection that sends no command. Start: mono JalreVelDevice.exe <folder> <serial> <version x10> [port]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace JalreVelDevice
{
    public class Device
    {
        private const string LIST_FILE = "Dir.lst";
        private readonly TcpListener _listener;
        private Thread _thread;

        public string Folder { get; private set; }
        public string SerialNumber { get; private set; }
        public string Version { get; private set; }
        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }
        public DateTime? Clock { get; private set; }

        public Device(string folder, string serialNumber, string version, int port)
        {
            Folder = folder;
            SerialNumber = serialNumber;
            Version = version;
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: JalreVelDevice.exe <folder> <serial> <version x10, e.g. 31> [port, default 4646]");
                return;
            }
            var device = new Device(args[0], args[1], args[2], args.Length > 3 ? int.Parse(args[3]) : 4646);
            device.Start();
            Console.WriteLine("JALREVEL stand-in SN {0} on 127.0.0.1:{1}, files in {2}", args[1], device.Port, Path.GetFullPath(args[0]));
            device._thread.Join();
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            _thread.Join();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = _listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                try
                {
                    using (client)
                    {
                        if (client.Client.Poll(500000, SelectMode.SelectRead))
                            Answer(client.GetStream());
                        else
                            StreamTorque(client.GetStream());
                    }
                }
                catch (IOException) { }
                catch (SocketException) { }
            }
        }

        private static byte[] ReadBytes(NetworkStream s, int count)
        {
            byte[] buf = new byte[count];
            for (int got = 0, n; got < count; got += n)
                if ((n = s.Read(buf, got, count - got)) == 0)
                    throw new IOException("closed");
            return buf;
        }

        // Frames: 'M', two length digits (data + 5), four address chars, command char, data.
        private void Answer(NetworkStream s)
        {
            string listing = "";
            int b;
            while ((b = s.ReadByte()) >= 0)
            {
                if (b != 'M')
                    continue;
                byte[] hdr = ReadBytes(s, 7);
                char cmd = (char)hdr[6];
                byte[] data = ReadBytes(s, int.Parse(Encoding.ASCII.GetString(hdr, 0, 2)) - 5);
                byte[] reply;
                try
                {
                    reply = Run(cmd, data, ref listing);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0}: {1}", cmd, ex.Message);
                    Send(s, (char)(cmd + 0x20), new byte[] { 1 });
                    continue;
                }
                Send(s, cmd, reply);
            }
        }

        private static void Send(NetworkStream s, char cmd, byte[] data)
        {
            var frame = new List<byte> { 0x06 };
            frame.AddRange(Encoding.ASCII.GetBytes(string.Format("M{0:00}01FF{1}", data.Length + 5, cmd)));
            frame.AddRange(data);
            s.Write(frame.ToArray(), 0, frame.Count);
        }

        private static byte Lrc(byte[] data, int length)
        {
            byte lrc = 0;
            for (int i = 0; i < length; i++)
                lrc ^= data[i];
            return lrc;
        }

        // "HHHHH LLLLL " offset, as the PC writes it for D and F
        private static uint Offset(string text)
        {
            return (uint.Parse(text.Substring(0, 5)) << 16) + uint.Parse(text.Substring(6, 5));
        }

        private byte[] Run(char cmd, byte[] data, ref string listing)
        {
            string text = Encoding.ASCII.GetString(data);
            switch (cmd)
            {
                case 'N':
                    return Encoding.ASCII.GetBytes(SerialNumber);
                case 'V':
                    return Encoding.ASCII.GetBytes("JALREVEL " + Version);
                case 'n':
                    return new byte[0];
                case 'L':
                    // The list goes in a device file whose name is the reply; the PC reads it with Z and D.
                    var match = new Regex("^" + Regex.Escape(text).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
                    listing = string.Join("\n", Directory.GetFiles(Folder).Select(Path.GetFileName)
                        .Where(f => match.IsMatch(f)).OrderBy(f => f, StringComparer.Ordinal));
                    Console.WriteLine("L {0}: {1}", text, listing.Replace('\n', ' '));
                    return Encoding.ASCII.GetBytes(LIST_FILE);
                case 'Z':
                    uint size = (uint)Content(text, listing).Length;
                    return Encoding.ASCII.GetBytes(string.Format("{0:00000}{1:00000}", size >> 16, size & 0xFFFF));
                case 'D':
                    byte[] file = Content(text.Substring(12), listing);
                    uint offset = Offset(text);
                    int count = (int)Math.Max(0, Math.Min(81, file.Length - offset));
                    byte[] chunk = new byte[12 + count + 1];
                    Array.Copy(data, chunk, 12);
                    Array.Copy(file, offset, chunk, 12, count);
                    chunk[12 + count] = Lrc(chunk, 12 + count);
                    return chunk;
                case 'E':
                    Console.WriteLine("E {0}", text);
                    File.Delete(FilePath(text));
                    return new byte[0];
                case 'R':
                    int[] v = data.Select(x => (x >> 4) * 10 + (x & 0x0F)).ToArray();
                    Clock = new DateTime(2000 + v[5], v[4], v[3], v[0], v[1], v[2]);
                    Console.WriteLine("R {0:yyyy-MM-dd HH:mm:ss} weekday {1}", Clock, v[6]);
                    return new byte[0];
                case 'F':
                    if (Lrc(data, data.Length - 1) != data[data.Length - 1])
                        throw new InvalidDataException("LRC mismatch");
                    string name = text.Substring(12, 12).TrimEnd('\0');
                    using (var fs = new FileStream(FilePath(name), Offset(text) == 0 ? FileMode.Create : FileMode.Open))
                    {
                        fs.Seek(Offset(text), SeekOrigin.Begin);
                        fs.Write(data, 24, data.Length - 25);
                    }
                    return new byte[0];
            }
            throw new NotSupportedException("Unknown command");
        }

        private string FilePath(string name)
        {
            return Path.Combine(Folder, name);
        }

        private byte[] Content(string name, string listing)
        {
            return name == LIST_FILE ? Encoding.ASCII.GetBytes(listing) : File.ReadAllBytes(FilePath(name));
        }

        // Torque.txt lines: message type in hex (FEEC sample, ABCD peak, DCBA units, BEEF shutoff) and a value.
        // Sent as 5-byte messages, 10 ms apart; a pause of 1.5 s ends each run, then the file starts again.
        private void StreamTorque(NetworkStream s)
        {
            string[] lines = File.ReadAllLines(Path.Combine(Folder, "Torque.txt"));
            while (true)
            {
                foreach (string line in lines.Where(l => l.Trim().Length > 0))
                {
                    string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    ushort type = ushort.Parse(parts[0], NumberStyles.HexNumber);
                    short value = short.Parse(parts[1]);
                    byte[] msg = { (byte)value, (byte)(value >> 8), (byte)type, (byte)(type >> 8), 0 };
                    msg[4] = Lrc(msg, 4);
                    s.Write(msg, 0, 5);
                    Thread.Sleep(10);
                }
                Thread.Sleep(1500);
            }
        }
    }
}
