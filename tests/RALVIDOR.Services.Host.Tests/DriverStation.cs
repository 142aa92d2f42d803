using RALVIDOR.Common.Base.Enums;
using RALVIDOR.WindowsServices.Base.DriverStation.Tags;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace RALVIDOR.Services.Host.Tests
{
    /// <summary>
    /// A driver station laptop at 127.0.0.1 (team 0 by its address), or at another loopback address
    /// given for its TCP link, speaking the field's TCP tags
    /// (two-byte big-endian length, tag id, payload) and UDP packets: it listens for control
    /// packets on the field's send port and sends its status every 100 ms once started.
    /// </summary>
    public sealed class DriverStation : IDisposable
    {
        private TcpClient tcp;
        private readonly UdpClient control;
        private readonly UdpClient status = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        private readonly int statusPort;
        private Timer statusTimer;
        private ushort index;

        public DriverStation(Field field, IPAddress address = null)
        {
            try
            {
                control = new UdpClient(new IPEndPoint(IPAddress.Loopback, field.DsControlPort)) { Client = { ReceiveTimeout = 5000 } };
                statusPort = field.DsStatusPort;
                // The field opens its listener on a task of its own once given the stations: a refused connect is tried again, up to 5 s.
                var watch = Stopwatch.StartNew();
                while (true)
                {
                    tcp?.Close();
                    tcp = new TcpClient(new IPEndPoint(address ?? IPAddress.Loopback, 0)) { ReceiveTimeout = 5000 };
                    try { if (tcp.ConnectAsync(IPAddress.Loopback, field.DsTcpPort).Wait(5000)) break; }
                    catch (AggregateException) when (watch.ElapsedMilliseconds < 5000) { Thread.Sleep(100); continue; }
                    throw new TimeoutException("TCP connect");
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Send(TCPDSTags tag, params byte[] payload)
        {
            byte[] frame = Frame(tag, payload);
            tcp.GetStream().Write(frame, 0, frame.Length);
        }

        /// <summary>A tag frame written in two parts, the rest 300 ms after its first bytes, so the field receives them apart.</summary>
        public void SendInTwo(TCPDSTags tag, int firstBytes, byte[] payload)
        {
            byte[] frame = Frame(tag, payload);
            tcp.GetStream().Write(frame, 0, firstBytes);
            Thread.Sleep(300);
            tcp.GetStream().Write(frame, firstBytes, frame.Length - firstBytes);
        }

        private static byte[] Frame(TCPDSTags tag, byte[] payload)
            => new byte[] { (byte)((payload.Length + 1) >> 8), (byte)(payload.Length + 1), (byte)tag }.Concat(payload).ToArray();

        /// <summary>Whole tag frames from the field, up to and including the first of the given tag.</summary>
        public List<byte[]> ReadUntil(TCPDSTags last)
        {
            var frames = new List<byte[]>();
            while (frames.Count == 0 || frames.Last()[2] != (byte)last)
            {
                byte[] header = Read(3);
                frames.Add(header.Concat(Read((header[0] << 8 | header[1]) - 1)).ToArray());
            }
            return frames;
        }

        private byte[] Read(int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = tcp.GetStream().Read(buffer, read, count - read);
                Assert.True(n > 0, "TCP closed by the field");
                read += n;
            }
            return buffer;
        }

        /// <summary>
        /// Status every 100 ms: index, comm version, robot comms, radio and RIO up, team 0, battery
        /// 0x0C80 (12.5 V).
        /// </summary>
        public void StartStatus()
        {
            statusTimer = new Timer(_ =>
            {
                byte[] packet = { (byte)(index >> 8), (byte)index++, 0, 0x38, 0, 0, 0x0C, 0x80 };
                status.Send(packet, packet.Length, new IPEndPoint(IPAddress.Loopback, statusPort));
            }, null, 0, 100);
        }

        /// <summary>The first control packet from the field that meets the condition, within 5 s.</summary>
        public byte[] Control(Func<byte[], bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 5000)
            {
                IPEndPoint from = null;
                byte[] packet = control.Receive(ref from);
                if (condition(packet)) return packet;
            }
            throw new TimeoutException("no control packet as expected");
        }

        /// <summary>A tag as the field's own tag class writes it (the tag classes are the field's encoders).</summary>
        public static byte[] Tag(TCPDSTags type, params (string Name, object Value)[] values)
        {
            TCPTagBase tag = TCPTagBase.CreateTCPTagObject(type);
            foreach (var value in values) tag.GetType().GetProperty(value.Name).SetValue(tag, value.Value);
            return tag.TagData;
        }

        public void Dispose()
        {
            statusTimer?.Dispose();
            tcp?.Close();
            control?.Close();
            status.Close();
        }
    }
}
