// A STAND-IN for the ABAK controller (a device), not the real thing: just enough of a Modbus slave
// for the configurator to be run and tested on one machine. Modbus TCP on 127.0.0.1, and Modbus
// RTU frames on a second TCP port (for socat, which gives the program a pty as its COM port).
// It answers only its own address; functions 03, 06 and 16; 65536 registers, zero at start.
// The archive request block (day, month, year, hour, archive, interval, trigger) is answered at
// once with made-up values: column c = archive + c + (day + hour) % 4.
//
// Usage: mono AbakController.exe [tcpport=502] [rtuport=5020] [adr=1] [mod1|mod2]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace AbakController
{
    public class AbakController
    {
        private readonly ushort[] regs = new ushort[65536];
        private readonly byte adr;
        private readonly int arhblock;      // zero-based start of the archive request block
        private string lastrequest;
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<TcpClient> clients = new List<TcpClient>();

        public int TcpPort, RtuPort;

        public AbakController(byte adr, int arhblock)
        {
            this.adr = adr;
            this.arhblock = arhblock;
        }

        /// <summary>Listens on 127.0.0.1; a port of 0 takes a free one (see TcpPort, RtuPort).</summary>
        public void Start(int tcpPort, int rtuPort)
        {
            TcpPort = Listen(tcpPort, false);
            RtuPort = Listen(rtuPort, true);
        }

        public void Stop()
        {
            lock (listeners)
            {
                foreach (TcpListener l in listeners)
                    l.Stop();
                foreach (TcpClient c in clients)
                    c.Close();
                listeners.Clear();
                clients.Clear();
            }
        }

        private int Listen(int port, bool rtu)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            lock (listeners)
                listeners.Add(l);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = l.AcceptTcpClient();
                        lock (listeners)
                            clients.Add(c);
                        new Thread(() => Serve(c, rtu)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { }   // stopped
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        private void Serve(TcpClient c, bool rtu)
        {
            try
            {
                NetworkStream s = c.GetStream();
                while (true)
                {
                    if (rtu)
                        ServeRTU(s);
                    else
                        ServeTCP(s);
                }
            }
            catch (Exception) { }   // closed
            c.Close();
        }

        private void ServeTCP(NetworkStream s)
        {
            byte[] head = ReadExact(s, 7);
            byte[] pdu = ReadExact(s, ((head[4] << 8) | head[5]) - 1);
            byte[] reply = Process(head[6], pdu);
            if (reply == null)
                return;
            byte[] frame = new byte[7 + reply.Length];
            Array.Copy(head, frame, 4);
            frame[4] = (byte)((reply.Length + 1) >> 8);
            frame[5] = (byte)(reply.Length + 1);
            frame[6] = head[6];
            reply.CopyTo(frame, 7);
            s.Write(frame, 0, frame.Length);
        }

        private void ServeRTU(NetworkStream s)
        {
            // The frame length follows from the function: 03/06 have 8 bytes, 16 has 9 + count.
            byte[] head = ReadExact(s, 2);
            int rest = head[1] == 16 ? 5 : 6;
            byte[] body = ReadExact(s, rest);
            if (head[1] == 16)
                body = Concat(body, ReadExact(s, body[4] + 2));
            byte[] frame = Concat(head, body);
            ushort crc = CRC16(frame, frame.Length - 2);
            if (frame[frame.Length - 2] != (byte)crc || frame[frame.Length - 1] != (byte)(crc >> 8))
            {
                while (s.DataAvailable)
                    s.ReadByte();
                return;
            }
            byte[] pdu = new byte[frame.Length - 3];
            Array.Copy(frame, 1, pdu, 0, pdu.Length);
            byte[] reply = Process(frame[0], pdu);
            if (reply == null)
                return;
            byte[] outf = new byte[reply.Length + 3];
            outf[0] = adr;
            reply.CopyTo(outf, 1);
            crc = CRC16(outf, outf.Length - 2);
            outf[outf.Length - 2] = (byte)crc;
            outf[outf.Length - 1] = (byte)(crc >> 8);
            s.Write(outf, 0, outf.Length);
        }

        // Answers one request (function code first); null = stay silent (another address).
        private byte[] Process(byte unit, byte[] pdu)
        {
            // A Modbus slave carries out writes sent to broadcast address 0 without answering, but
            // this stub ignores such requests entirely and serves only its own address.
            if (unit != adr)
                return null;
            int start = (pdu[1] << 8) | pdu[2];
            int val = (pdu[3] << 8) | pdu[4];
            lock (regs)
            {
                switch (pdu[0])
                {
                    case 3:
                        // The stub makes no count check: the Modbus standard has a slave answer
                        // exception 3 to a read of fewer than 1 or more than 125 registers, while
                        // this stub answers any count.
                        byte[] r = new byte[2 + val * 2];
                        r[0] = 3;
                        r[1] = (byte)(val * 2);
                        for (int i = 0; i < val; i++)
                        {
                            ushort w = regs[(start + i) & 0xFFFF];
                            r[2 + i * 2] = (byte)(w >> 8);
                            r[3 + i * 2] = (byte)w;
                        }
                        return r;
                    case 6:
                        regs[start] = (ushort)val;
                        Archive(start, 1);
                        return pdu;
                    case 16:
                        for (int i = 0; i < val; i++)
                            regs[(start + i) & 0xFFFF] = (ushort)((pdu[6 + i * 2] << 8) | pdu[7 + i * 2]);
                        Archive(start, val);
                        byte[] a = new byte[5];
                        Array.Copy(pdu, a, 5);
                        return a;
                    default:
                        return new byte[] { (byte)(pdu[0] | 0x80), 1 };
                }
            }
        }

        // After a write that set the trigger to 1: the answer block follows at once.
        private void Archive(int start, int count)
        {
            int trig = arhblock + 6;
            if (trig < start || trig >= start + count || regs[trig] != 1)
                return;
            string req = string.Join(",", new ArraySegment<ushort>(regs, arhblock, 6));
            bool repeat = req == lastrequest;
            lastrequest = req;
            int day = regs[arhblock], hour = regs[arhblock + 3], archive = regs[arhblock + 4];
            regs[trig] = 0;
            regs[trig + 1] = 0;
            regs[trig + 2] = (ushort)(repeat ? 0 : 1);
            for (int c = 0; c < 15; c++)
            {
                long bits = BitConverter.DoubleToInt64Bits(archive + c + (day + hour) % 4);
                for (int i = 0; i < 4; i++)
                    regs[trig + 3 + c * 4 + i] = (ushort)(bits >> (48 - 16 * i));
            }
        }

        private static byte[] ReadExact(Stream s, int n)
        {
            byte[] buf = new byte[n];
            for (int got = 0; got < n; )
            {
                int r = s.Read(buf, got, n - got);
                if (r == 0)
                    throw new IOException("closed");
                got += r;
            }
            return buf;
        }

        private static byte[] Concat(byte[] a, byte[] b)
        {
            byte[] r = new byte[a.Length + b.Length];
            a.CopyTo(r, 0);
            b.CopyTo(r, a.Length);
            return r;
        }

        private static ushort CRC16(byte[] buf, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= buf[i];
                for (int b = 0; b < 8; b++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        public static void Main(string[] args)
        {
            int tcpport = args.Length > 0 ? int.Parse(args[0]) : 502;
            int rtuport = args.Length > 1 ? int.Parse(args[1]) : 5020;
            byte address = args.Length > 2 ? byte.Parse(args[2]) : (byte)1;
            int block = args.Length > 3 && args[3] == "mod2" ? 2101 - 1 : 1243 - 1;
            new AbakController(address, block).Start(tcpport, rtuport);
            Console.WriteLine("ABAK controller stand-in: TCP 127.0.0.1:{0}, RTU 127.0.0.1:{1}, address {2}, archive block {3}",
                tcpport, rtuport, address, block + 1);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
