/*
 * Acts as a Modbus master that keeps a local image of 65536 holding registers and exchanges it
 * with one slave unit over a serial RTU link or a TCP socket. A Connect method opens the link and
 * stores it in the shared Connection state, and every later read or write goes through Request,
 * which uses RTU when a serial port is stored and TCP otherwise. Function 03 replies are copied
 * into the image, while the typed Set methods fill the image and UpdateRegs sends a block of it
 * with function 16. Multi-word values are packed and unpacked by GetWords and SetWords, whose word
 * order follows Connection.Trans2Regs.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;

namespace MBMasterNET
{
    public class MBMaster
    {
        public void Disconnect()
        {
            if (Connection.PortHandle != null)
                Connection.CloseHandle(Connection.PortHandle);

            // ConnectIP stores the socket handle here, so a nonzero value marks an open TCP link.
            if (Connection.ConnectSocket != 0)
            {
                Connection.closesocket(Connection.ConnectSocket);
                // WSACleanup runs only when a socket was open, pairing the network-layer startup
                // with this close.
                Connection.WSACleanup();
            }
        }

        /// <summary>
        /// The chosen handling of two-register values is stored in Connection.Trans2Regs.
        /// </summary>
        public void TransTwoRegs(ushort trans)
        {
            Connection.Trans2Regs = trans;
        }

        // The register image: reads fill it, Set* fill it, UpdateRegs sends from it.
        private ushort[] regs = new ushort[65536];
        /// <summary>
        /// Modbus TCP transaction id, raised before each TCP request and wrapping from 65535 to 0.
        /// </summary>
        private ushort transid;

        /// <summary>
        /// Opens serial port "COM"+port at the given speed, 8N1, Modbus RTU. Nonzero when open.
        /// </summary>
        public ushort ConnectPort(ushort port, uint speed)
        {
            return OpenSerial("COM" + port, speed);
        }

        /// <summary>
        /// Opens the USB adapter: the first port name containing "USB" or "ACM", RTU at 115200.
        /// </summary>
        public ushort ConnectUSB()
        {
            // A return of 0 means no port name matched and nothing was opened.
            foreach (string name in SerialPort.GetPortNames())
                if (name.Contains("USB") || name.Contains("ACM"))
                    return OpenSerial(name, 115200);
            return 0;
        }

        /// <summary>
        /// Opens a Modbus TCP connection; the unit id of each request is the controller address.
        /// </summary>
        public ushort ConnectIP(string adr, ushort port)
        {
            // Any open serial port or socket is closed before the new connection is made.
            Disconnect();
            TcpClient client = new TcpClient();
            try
            {
                // The connect is bounded by ReplyTimeout, read as milliseconds. A timeout or a
                // thrown connect error both close the client and return 0.
                if (!client.ConnectAsync(adr, port).Wait(Connection.ReplyTimeout))
                {
                    client.Close();
                    return 0;
                }
            }
            catch (Exception)
            {
                client.Close();
                return 0;
            }
            Connection.Client = client;
            // Storing the handle makes ConnectSocket nonzero, which Disconnect checks before
            // closing the socket.
            Connection.ConnectSocket = client.Client.Handle.ToInt32();
            return 1;
        }

        private ushort OpenSerial(string name, uint speed)
        {
            Disconnect();
            SerialPort port = new SerialPort(name, (int)speed, Parity.None, 8, StopBits.One);
            // Timeouts are set before Open. They make SerialPort.Read and Write throw
            // TimeoutException, which Request catches and turns into null.
            port.ReadTimeout = Connection.ReplyTimeout;
            port.WriteTimeout = Connection.ReplyTimeout;
            try
            {
                port.Open();
            }
            catch (Exception)
            {
                return 0;
            }
            Connection.PortHandle = port;
            return 1;
        }

        /// <summary>
        /// Function 03 into the image: 2 = read, 1 = failed.
        /// </summary>
        public ushort RefreshRead(ushort adr, ushort start, ushort count)
        {
            // A good reply is the function code, a byte count and count*2 data bytes. For count =
            // 2 that is 6 bytes with reply[1] = 4.
            byte[] reply = Request((byte)adr, new byte[] { 3, (byte)(start >> 8), (byte)start, (byte)(count >> 8), (byte)count });
            if (reply == null || reply.Length != 2 + count * 2 || reply[1] != (byte)(count * 2))
                return 1;
            // The (ushort) cast wraps the index, so a block starting at 65535 continues at
            // register 0.
            for (int i = 0; i < count; i++)
                regs[(ushort)(start + i)] = (ushort)((reply[2 + i * 2] << 8) | reply[3 + i * 2]);
            return 2;
        }

        /// <summary>
        /// Function 16 from the image: nonzero = written, 0 = failed.
        /// </summary>
        public ushort UpdateRegs(byte adr, ushort start, ushort count)
        {
            // The PDU is function 16, start (2 bytes), count (2 bytes), byte count (1 byte), then
            // each register high byte first. For count = 2 it is 10 bytes.
            byte[] pdu = new byte[6 + count * 2];
            pdu[0] = 16;
            pdu[1] = (byte)(start >> 8);
            pdu[2] = (byte)start;
            pdu[3] = (byte)(count >> 8);
            pdu[4] = (byte)count;
            pdu[5] = (byte)(count * 2);
            for (int i = 0; i < count; i++)
            {
                ushort w = regs[(ushort)(start + i)];
                pdu[6 + i * 2] = (byte)(w >> 8);
                pdu[7 + i * 2] = (byte)w;
            }
            return Request(adr, pdu) != null ? (ushort)1 : (ushort)0;
        }

        /// <summary>
        /// Function 06: nonzero = written.
        /// </summary>
        public ushort WriteReg(byte adr, ushort reg, ushort val)
        {
            // The image is updated before sending, so it keeps the new value even if the write
            // fails.
            regs[reg] = val;
            return Request(adr, new byte[] { 6, (byte)(reg >> 8), (byte)reg, (byte)(val >> 8), (byte)val }) != null ? (ushort)1 : (ushort)0;
        }

        public ushort WriteFloat(byte adr, ushort reg, float val)
        {
            SetFloat(reg, val);
            return UpdateRegs(adr, reg, 2);
        }

        public ushort WriteULong(byte adr, ushort reg, uint val)
        {
            SetULong(reg, val);
            return UpdateRegs(adr, reg, 2);
        }

        public ushort WriteDouble(byte adr, ushort reg, double val)
        {
            SetDouble(reg, val);
            return UpdateRegs(adr, reg, 4);
        }

        /// <summary>
        /// Reads the register, changes the masked bits only and writes it back with function 06.
        /// </summary>
        public ushort WriteMaskReg(byte adr, ushort reg, ushort mask, ushort val)
        {
            // RefreshRead returns 1 on failure, so the check is against 2. The mask is then
            // applied to the freshly read value, not to a stale one.
            if (RefreshRead(adr, reg, 1) != 2)
                return 0;
            SetMaskReg(reg, mask, val);
            return WriteReg(adr, reg, regs[reg]);
        }

        public ushort GetReg(ushort reg)
        {
            return regs[reg];
        }

        public void SetReg(ushort reg, ushort val)
        {
            regs[reg] = val;
        }

        public ushort GetMaskReg(ushort reg, ushort mask)
        {
            return (ushort)(regs[reg] & mask);
        }

        public void SetMaskReg(ushort reg, ushort mask, ushort val)
        {
            // Bits set in mask come from val and the rest are kept. For regs = 0x00F0, mask =
            // 0x000F and val = 0x0005, the result is 0x00F5.
            regs[reg] = (ushort)((regs[reg] & ~mask) | (val & mask));
        }

        public uint GetULong(ushort reg)
        {
            return (uint)GetWords(reg, 2);
        }

        public void SetULong(ushort reg, uint val)
        {
            SetWords(reg, 2, val);
        }

        public float GetFloat(ushort reg)
        {
            // The 32 bits are reinterpreted as an IEEE float, not converted numerically. Both
            // BitConverter calls use the same machine byte order, so they cancel out.
            return BitConverter.ToSingle(BitConverter.GetBytes((uint)GetWords(reg, 2)), 0);
        }

        public void SetFloat(ushort reg, float val)
        {
            SetWords(reg, 2, BitConverter.ToUInt32(BitConverter.GetBytes(val), 0));
        }

        public double GetDouble(ushort reg)
        {
            // The 64 bits are reinterpreted as a double. SetDouble does the reverse.
            return BitConverter.Int64BitsToDouble((long)GetWords(reg, 4));
        }

        public void SetDouble(ushort reg, double val)
        {
            SetWords(reg, 4, (ulong)BitConverter.DoubleToInt64Bits(val));
        }

        // Word i of an n-word value (0 = the highest) sits at reg + i while Trans2Regs is 0, and at
        // reg + n - 1 - i otherwise.
        private ulong GetWords(ushort reg, int n)
        {
            // Each pass shifts in one more word below the previous ones. With regs[10] = 0x1234
            // and regs[11] = 0x5678, reg = 10 and n = 2 give 0x12345678 when Trans2Regs is 0, and
            // 0x56781234 otherwise.
            ulong v = 0;
            for (int i = 0; i < n; i++)
                v = (v << 16) | regs[(ushort)(reg + (Connection.Trans2Regs == 0 ? i : n - 1 - i))];
            return v;
        }

        private void SetWords(ushort reg, int n, ulong v)
        {
            // The loop runs from the lowest word (i = n - 1) upward, storing the low 16 bits of v
            // each time. With Trans2Regs nonzero, the lowest word therefore lands at reg.
            for (int i = n - 1; i >= 0; i--, v >>= 16)
                regs[(ushort)(reg + (Connection.Trans2Regs == 0 ? i : n - 1 - i))] = (ushort)v;
        }

        // Sends one request (function code first) to the unit and returns the reply's function code
        // and data, or null on a timeout, a bad frame, an exception reply or no connection.
        private byte[] Request(byte adr, byte[] pdu)
        {
            try
            {
                byte[] reply = null;
                if (Connection.PortHandle != null)
                    reply = RequestRTU(Connection.PortHandle, adr, pdu);
                else if (Connection.Client != null)
                    reply = RequestTCP(Connection.Client.Client, adr, pdu);
                // An exception reply has the function code with bit 0x80 set, so the function
                // check rejects it along with a reply for a different function.
                if (reply == null || reply.Length < 2 || reply[0] != pdu[0])
                    return null;
                return reply;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private byte[] RequestRTU(SerialPort port, byte adr, byte[] pdu)
        {
            byte[] frame = new byte[pdu.Length + 3];
            frame[0] = adr;
            pdu.CopyTo(frame, 1);
            // The CRC covers the address and the PDU and is appended low byte first, as Modbus RTU
            // requires.
            ushort crc = CRC16(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            // Stale bytes from an earlier exchange are dropped so that the reply is read from its
            // first byte.
            port.DiscardInBuffer();
            port.Write(frame, 0, frame.Length);
            // Address, function, then the byte count (03), the exception code, or the echoed start.
            byte[] head = ReadPort(port, 3);
            // The remaining length depends on the reply kind. An exception needs only the 2 CRC
            // bytes. Function 03 needs its byte count plus the CRC, so a byte count of 4 gives 6.
            // Echo replies such as 06 and 16 are 8 bytes, so 5 bytes remain.
            int rest = (head[1] & 0x80) != 0 ? 2 : head[1] == 3 ? head[2] + 2 : 5;
            byte[] reply = new byte[3 + rest];
            head.CopyTo(reply, 0);
            ReadPort(port, rest).CopyTo(reply, 3);
            crc = CRC16(reply, reply.Length - 2);
            if (reply[0] != adr || reply[reply.Length - 2] != (byte)crc || reply[reply.Length - 1] != (byte)(crc >> 8))
                return null;
            // The address and the CRC are stripped, leaving the function code and data in the same
            // layout that RequestTCP returns.
            byte[] res = new byte[reply.Length - 3];
            Array.Copy(reply, 1, res, 0, res.Length);
            return res;
        }

        private static byte[] ReadPort(SerialPort port, int n)
        {
            byte[] buf = new byte[n];
            // Read may return fewer bytes than asked for, so the loop keeps reading until n bytes
            // have arrived or a timeout throws.
            for (int got = 0; got < n; )
                got += port.Read(buf, got, n - got);
            return buf;
        }

        private byte[] RequestTCP(Socket s, byte adr, byte[] pdu)
        {
            transid++;
            byte[] frame = new byte[pdu.Length + 7];
            frame[0] = (byte)(transid >> 8);
            frame[1] = (byte)transid;
            // The length field counts the unit id plus the PDU. Bytes 2 and 3, the protocol id,
            // stay 0 from array initialisation.
            frame[4] = (byte)((pdu.Length + 1) >> 8);
            frame[5] = (byte)(pdu.Length + 1);
            frame[6] = adr;
            pdu.CopyTo(frame, 7);
            // A late reply to an earlier request is dropped.
            while (s.Available > 0)
                s.Receive(new byte[s.Available]);
            s.Send(frame);
            byte[] head = ReadSocket(s, 7);
            // The body is read in full before the header is checked, so a mismatched reply is
            // consumed rather than left in the stream. The length minus the unit id byte leaves
            // the function code and data.
            byte[] reply = ReadSocket(s, ((head[4] << 8) | head[5]) - 1);
            if (head[0] != frame[0] || head[1] != frame[1] || head[6] != adr)
                return null;
            return reply;
        }

        private static byte[] ReadSocket(Socket s, int n)
        {
            byte[] buf = new byte[n];
            for (int got = 0; got < n; )
            {
                // Poll takes microseconds, so ReplyTimeout in milliseconds is multiplied by 1000.
                if (!s.Poll(Connection.ReplyTimeout * 1000, SelectMode.SelectRead))
                    throw new TimeoutException();
                int r = s.Receive(buf, got, n - got, SocketFlags.None);
                // Receive returning 0 means the peer closed the connection, so the read cannot
                // finish.
                if (r == 0)
                    throw new IOException("closed");
                got += r;
            }
            return buf;
        }

        private static ushort CRC16(byte[] buf, int len)
        {
            // This is the Modbus CRC-16: start value 0xFFFF, shifted right bit by bit with the
            // reflected polynomial 0xA001.
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= buf[i];
                for (int b = 0; b < 8; b++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }
}
