// Stand-in for the amplifier, a device that can't be had here: a plain OCP.1 server on 127.0.0.1
// that holds one value per object, answers Get and Set, keeps subscriptions and sends
// PropertyChanged notifications, answers keep-alives and runs the preset agent's Load and
// BackupAndLoad. Starting values come from amplifier.txt beside it.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AmplifierStandIn
{
    public class Amplifier
    {
        private const byte SYNC = 0x3B;
        private const byte COMMAND = 0, COMMAND_RESPONSE_REQUIRED = 1, NOTIFICATION = 2, RESPONSE = 3, KEEP_ALIVE = 4;
        private const byte OK = 0, BAD_ONO = 5, OUT_OF_RANGE = 7, NOT_IMPLEMENTED = 8;
        private const uint SUBSCRIPTION_MANAGER = 4;
        private const uint TYPE_BITS = 1u << 28;

        private class Entry
        {
            public string Type;
            public bool IsChannel;
            public byte[] Value;
        }

        private class Connection
        {
            public Socket Socket;
            // emitter object number to the subscriber's object number and method, and its context blob
            public Dictionary<uint, byte[][]> Subscriptions = new Dictionary<uint, byte[][]>();
        }

        private readonly object m_lock = new object();
        private readonly Dictionary<uint, Entry> m_objects = new Dictionary<uint, Entry>();
        private readonly List<Connection> m_connections = new List<Connection>();
        private uint m_presetAgent, m_selectedPreset, m_presetModified, m_presetState;
        private TcpListener m_listener;

        public Amplifier(uint model)
        {
            string family = null;
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "amplifier.txt")))
            {
                string[] f = line.Split(' ', 5, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                if (f.Length == 0 || f[0].StartsWith("#")) continue;
                if (f[0] == "family")
                {
                    if (line.Split(' ').Skip(3).Contains(model.ToString())) { family = f[1]; Port = int.Parse(f[2]); }
                }
                else if (f[0] == family)
                {
                    Add(Convert.ToUInt32(f[1], 16), f[2], f[3], f.Length > 4 ? f[4].Split('|') : new string[0]);
                }
            }
            if (family == null) throw new ArgumentException("no such model: " + model);
        }

        public int Port { get; private set; }

        /// <summary>
        /// Where each change is told; the console when run as a program.
        /// </summary>
        public Action<string> Print = text => { };

        private void Add(uint ono, string type, string scope, string[] values)
        {
            if (type == "presets")
            {
                m_presetAgent = ono;
                m_selectedPreset = TYPE_BITS | Convert.ToUInt32(values[0], 16);
                m_presetModified = TYPE_BITS | Convert.ToUInt32(values[1], 16);
                m_presetState = TYPE_BITS | Convert.ToUInt32(values[2], 16);
                return;
            }
            int records = scope == "device" ? 1 : scope == "preset" ? 15 : 4;
            for (uint r = 1; r <= records; r++)
            {
                uint full = TYPE_BITS | ono | (scope == "channel" ? r << 16 : scope == "device" ? 0 : r << 22);
                string text = r <= values.Length ? values[r - 1] : (type == "string" ? "" : "0");
                m_objects[full] = new Entry { Type = type, IsChannel = scope == "channel", Value = Encode(type, text) };
            }
        }

        public void Start()
        {
            m_listener = new TcpListener(IPAddress.Loopback, Port);
            m_listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            m_listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        Socket socket = m_listener.AcceptSocket();
                        new Thread(() => Serve(socket)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception)
                {
                    // the listener was stopped
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_listener.Stop();
            lock (m_lock)
            {
                foreach (Connection connection in m_connections) connection.Socket.Close();
                m_connections.Clear();
            }
        }

        /// <summary>
        /// Changes a value as the amplifier itself would, and notifies its subscribers.
        /// </summary>
        public void Set(uint ono, string value)
        {
            lock (m_lock) { Change(ono, Encode(m_objects[ono].Type, value)); }
        }

        public string Value(uint ono)
        {
            lock (m_lock) { return Decode(m_objects[ono]); }
        }

        private void Serve(Socket socket)
        {
            Connection connection = new Connection { Socket = socket };
            lock (m_lock) { m_connections.Add(connection); }
            try
            {
                NetworkStream stream = new NetworkStream(socket);
                byte[] header = new byte[10];
                while (true)
                {
                    stream.ReadExactly(header, 0, 10);
                    if (header[0] != SYNC) break;
                    byte[] body = new byte[BinaryPrimitives.ReadUInt32BigEndian(header.AsSpan(3)) - 9];
                    stream.ReadExactly(body, 0, body.Length);
                    lock (m_lock) { Handle(connection, header[7], BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(8)), body); }
                }
            }
            catch (Exception)
            {
                // the controller closed the link, or the stand-in stopped
            }
            lock (m_lock) { m_connections.Remove(connection); }
            socket.Close();
        }

        private void Handle(Connection connection, byte type, int pduCount, byte[] body)
        {
            if (type == KEEP_ALIVE)
            {
                Send(connection, KEEP_ALIVE, body);
                return;
            }
            if (type != COMMAND && type != COMMAND_RESPONSE_REQUIRED) return;
            int offset = 0;
            for (int i = 0; i < pduCount; i++)
            {
                int size = (int)BinaryPrimitives.ReadUInt32BigEndian(body.AsSpan(offset));
                uint handle = BinaryPrimitives.ReadUInt32BigEndian(body.AsSpan(offset + 4));
                uint target = BinaryPrimitives.ReadUInt32BigEndian(body.AsSpan(offset + 8));
                ushort level = BinaryPrimitives.ReadUInt16BigEndian(body.AsSpan(offset + 12));
                ushort index = BinaryPrimitives.ReadUInt16BigEndian(body.AsSpan(offset + 14));
                byte[] parameters = body.Skip(offset + 17).Take(size - 17).ToArray();
                byte parameterCount = 0;
                byte[] answer = new byte[0];
                byte status = Execute(connection, target, level, index, parameters, ref parameterCount, ref answer);
                if (type == COMMAND_RESPONSE_REQUIRED)
                {
                    Send(connection, RESPONSE, Concat(Be((uint)(10 + answer.Length)), Be(handle), new[] { status, parameterCount }, answer));
                }
                offset += size;
            }
        }

        private byte Execute(Connection connection, uint target, ushort level, ushort index, byte[] parameters, ref byte parameterCount, ref byte[] answer)
        {
            if (target == SUBSCRIPTION_MANAGER && level == 3 && (index == 1 || index == 2))
            {
                uint emitter = BinaryPrimitives.ReadUInt32BigEndian(parameters);
                if (index == 2) connection.Subscriptions.Remove(emitter);
                else connection.Subscriptions[emitter] = new[] { parameters.Skip(8).Take(8).ToArray(), parameters.Skip(16).Take(2 + BinaryPrimitives.ReadUInt16BigEndian(parameters.AsSpan(16))).ToArray() };
                return OK;
            }
            if (target == m_presetAgent && target != 0 && level == 3 && (index == 1 || index == 3))
            {
                if (parameters.Any(p => p < 1 || p > 15)) return OUT_OF_RANGE;
                // BackupAndLoad (3.1, preset, slot) marks the slot valid, then loads the preset
                if (index == 1) Change(m_presetState | ((uint)parameters[1] << 22), new byte[] { 1 });
                Change(m_selectedPreset, Be((uint)parameters[0]));
                Change(m_presetModified, Be(0u));
                return OK;
            }
            Entry entry;
            if (!m_objects.TryGetValue(target, out entry)) return BAD_ONO;
            // The stub answers only Get (index 1) and Set (index 2) at the entry's own definition
            // level; any other level gets NOT_IMPLEMENTED. A real OCA object also answers the
            // methods it inherits, such as those of OcaRoot at level 1.
            if (level != Level(entry.Type)) return NOT_IMPLEMENTED;
            if (index == 1)
            {
                // an Int32 sensor's reading comes with its minimum and maximum
                parameterCount = (byte)(entry.Type == "int32" ? 3 : 1);
                answer = entry.Type == "int32" ? Concat(entry.Value, Be(0x80000000u), Be(0x7FFFFFFFu)) : entry.Value;
                return OK;
            }
            if (index != 2) return NOT_IMPLEMENTED;
            // The parameters are stored as sent, with no length or range check, so an out-of-range
            // value is accepted here. A real OCA actuator answers such a value with the
            // out-of-range status.
            Change(target, parameters);
            if (entry.IsChannel && m_presetModified != 0) Change(m_presetModified, Be(1u));
            return OK;
        }

        private void Change(uint ono, byte[] value)
        {
            Entry entry = m_objects[ono];
            entry.Value = value;
            Print(ono.ToString("X8") + " = " + Decode(entry));
            // PropertyChanged (event 1.1): emitter, event id, property id, value, change type
            byte[] eventData = Concat(Be(ono), Be16(1), Be16(1), Be16(Level(entry.Type)), Be16(1), value, new byte[] { 1 });
            foreach (Connection connection in m_connections)
            {
                byte[][] subscriber;
                if (!connection.Subscriptions.TryGetValue(ono, out subscriber)) continue;
                byte[] rest = Concat(subscriber[0], new byte[] { 2 }, subscriber[1], eventData);
                Send(connection, NOTIFICATION, Concat(Be((uint)(4 + rest.Length)), rest));
            }
        }

        private static void Send(Connection connection, byte type, byte[] pdu)
        {
            try
            {
                connection.Socket.Send(Concat(new byte[] { SYNC, 0, 1 }, Be((uint)(9 + pdu.Length)), new byte[] { type, 0, 1 }, pdu));
            }
            catch (Exception)
            {
                // the link is gone; its reader ends it
            }
        }

        private static ushort Level(string type)
        {
            return (ushort)(type == "boolean" || type == "int32" || type == "string" ? 5 : 4);
        }

        private static byte[] Encode(string type, string text)
        {
            switch (type)
            {
                case "switch": return Be16(ushort.Parse(text));
                case "mute": return new byte[] { (byte)(text == "1" ? 1 : 2) };
                case "boolean": return new byte[] { byte.Parse(text) };
                case "int32": return Be((uint)int.Parse(text));
                case "string": return Concat(Be16((ushort)Encoding.UTF8.GetByteCount(text)), Encoding.UTF8.GetBytes(text));
                default:
                    byte[] bytes = new byte[4];
                    BinaryPrimitives.WriteSingleBigEndian(bytes, float.Parse(text, System.Globalization.CultureInfo.InvariantCulture));
                    return bytes;
            }
        }

        private static string Decode(Entry entry)
        {
            byte[] v = entry.Value;
            switch (entry.Type)
            {
                case "switch": return BinaryPrimitives.ReadUInt16BigEndian(v).ToString();
                case "mute": return v[0] == 1 ? "1" : "0";
                case "boolean": return v[0].ToString();
                case "int32": return BinaryPrimitives.ReadInt32BigEndian(v).ToString();
                case "string": return Encoding.UTF8.GetString(v, 2, v.Length - 2);
                default: return BinaryPrimitives.ReadSingleBigEndian(v).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        private static byte[] Be(uint value)
        {
            byte[] bytes = new byte[4];
            BinaryPrimitives.WriteUInt32BigEndian(bytes, value);
            return bytes;
        }

        private static byte[] Be16(ushort value)
        {
            byte[] bytes = new byte[2];
            BinaryPrimitives.WriteUInt16BigEndian(bytes, value);
            return bytes;
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            uint model = args.Length > 0 ? uint.Parse(args[0]) : 7;
            Amplifier amplifier;
            try
            {
                amplifier = new Amplifier(model);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
            amplifier.Print = Console.WriteLine;
            amplifier.Start();
            Console.WriteLine("amplifier stand-in: model " + model + " on 127.0.0.1:" + amplifier.Port + ". Type 'set <object number in hex> <value>' or 'quit'.");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    if (parts.Length < 2 || parts[0] != "set") throw new FormatException("type 'set <object number in hex> <value>' or 'quit'");
                    amplifier.Set(Convert.ToUInt32(parts[1], 16), parts.Length > 2 ? parts[2] : "");
                }
                catch (Exception e)
                {
                    Console.WriteLine(e is KeyNotFoundException ? "no such object: " + parts[1] : e.Message);
                }
            }
            amplifier.Stop();
            return 0;
        }
    }
}
