/*
 * Exercises MBMaster over Modbus TCP, and over RTU through a socat pty, against an in-process
 * AbakController that each test instance starts on construction and stops in Dispose. A writer
 * instance pushes values, and a second, unconnected MBMaster reads them back. That works because
 * all instances share the connection and the two-register word order. Success codes differ by
 * call: connects, writes and UpdateRegs return nonzero on success and 0 on failure, while
 * RefreshRead returns 2 on a reply and 1 when none comes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MBMasterNET;
using Xunit;

// The master keeps one connection for the whole process (Connection is static), as the program does:
// tests that connect must not run side by side.

namespace ConfiguratorEldaza.Tests
{
    /// <summary>
    /// MBMaster against the controller stand-in, run in-process on free ports: Modbus TCP, and RTU
    /// through socat's pty linked as ./COM&lt;n&gt; (needs socat and the pty shim in LD_PRELOAD).
    /// </summary>
    public class MBMasterTests : IDisposable
    {
        /// <summary>
        /// The tests address unit 1; requests to unit 2 get no reply.
        /// </summary>
        private readonly AbakController.AbakController abak = new AbakController.AbakController(1, 1242);
        private readonly MBMaster master = new MBMaster();
        private Process socat;
        private string comlink;

        public MBMasterTests()
        {
            // Zero ports let the controller pick free ones, which are read back through TcpPort
            // and RtuPort.
            abak.Start(0, 0);
        }

        public void Dispose()
        {
            // Every MBMaster decodes with the same word order, so it is reset here so that a
            // failed test cannot leave it reversed for the next one.
            master.TransTwoRegs(0);
            // Closes the shared connection so the next test connects afresh.
            master.Disconnect();
            abak.Stop();
            if (socat != null)
            {
                socat.Kill();
                socat.WaitForExit();
                // The link is removed so that a later wait in ConnectRTU cannot end early on a
                // stale file.
                File.Delete(comlink);
            }
        }

        private void ConnectRTU()
        {
            // The RTU port number is both socat's TCP target and the COM number of the link, so
            // ConnectPort(n) opens ./COMn.
            ushort n = (ushort)abak.RtuPort;
            comlink = Path.Combine(Environment.CurrentDirectory, "COM" + n);
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + comlink + " tcp:127.0.0.1:" + n) { UseShellExecute = false });
            // Waits at most 50 × 100 ms = 5 s for socat to create the link before connecting.
            for (int i = 0; i < 50 && !File.Exists(comlink); i++)
                Thread.Sleep(100);
            Assert.NotEqual(0, master.ConnectPort(n, 9600));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void GroupWriteReadsBackEveryType(bool rtu)
        {
            if (rtu)
                ConnectRTU();
            else
                Assert.NotEqual(0, master.ConnectIP("127.0.0.1", (ushort)abak.TcpPort));
            // Layout: 100 is one register, 101-102 the float, 103-104 the ULong, 105-108 the
            // double and 109 the masked register; all ten go out together in UpdateRegs(1, 100,
            // 10).
            master.SetReg(100, 12345);
            master.SetFloat(101, 1.5f);
            master.SetULong(103, 0x12345678);
            master.SetDouble(105, -2.25);
            master.SetReg(109, 0xFFFF);
            // Mask 0x0004 with value 0 clears bit 2, so 0xFFFF becomes 0xFFFB; the next call sets
            // bit 8, which is already 1, so 0xFFFB stays.
            master.SetMaskReg(109, 0x0004, 0);
            master.SetMaskReg(109, 0x0100, 0xFFFF);
            Assert.NotEqual(0, master.UpdateRegs(1, 100, 10));

            MBMaster reader = new MBMaster();
            Assert.Equal(2, reader.RefreshRead(1, 100, 10));
            Assert.Equal(12345, reader.GetReg(100));
            Assert.Equal(1.5f, reader.GetFloat(101));
            // With the default word order the high word comes first: 0x12345678 puts 0x1234 at
            // 103.
            Assert.Equal(0x1234, reader.GetReg(103));
            Assert.Equal(0x12345678u, reader.GetULong(103));
            // 0xC002 is the top 16 bits of the IEEE-754 double -2.25 (0xC002000000000000), stored
            // at the first register.
            Assert.Equal(0xC002, reader.GetReg(105));
            Assert.Equal(-2.25, reader.GetDouble(105));
            Assert.Equal(0xFFFB, reader.GetReg(109));
            Assert.Equal(0, reader.GetMaskReg(109, 0x0004));
            Assert.Equal(0x0100, reader.GetMaskReg(109, 0x0100));
        }

        [Fact]
        public void SingleWritesAndReversedWordOrder()
        {
            Assert.NotEqual(0, master.ConnectIP("127.0.0.1", (ushort)abak.TcpPort));
            Assert.NotEqual(0, master.WriteReg(1, 200, 0x00F0));
            // Only bits in the mask change: 0x00F0 with 0x0011 cleared is 0x00E0, and adding
            // 0x0001 from the value gives 0x00E1.
            Assert.NotEqual(0, master.WriteMaskReg(1, 200, 0x0011, 0x0001));
            Assert.NotEqual(0, master.WriteFloat(1, 201, 1.5f));
            // Reversed order applies from here on, so the float at 201 is written in the default
            // order, while the ULong and the double are written low word first.
            master.TransTwoRegs(1);
            Assert.NotEqual(0, master.WriteULong(1, 203, 0x12345678));
            Assert.NotEqual(0, master.WriteDouble(1, 205, -2.25));

            MBMaster reader = new MBMaster();
            Assert.Equal(2, reader.RefreshRead(1, 200, 9));
            // Reversed: the low word 0x5678 lands at 203, and the double's high word 0xC002 lands
            // at its last register, 208.
            Assert.Equal(0x5678, reader.GetReg(203));
            Assert.Equal(0x12345678u, reader.GetULong(203));
            Assert.Equal(0xC002, reader.GetReg(208));
            Assert.Equal(-2.25, reader.GetDouble(205));
            // Switching back changes how the reader decodes the same registers it already holds:
            // the ULong now reads as 0x56781234, and the float written before the switch decodes
            // as 1.5.
            master.TransTwoRegs(0);
            Assert.Equal(0x00E1, reader.GetReg(200));
            Assert.Equal(1.5f, reader.GetFloat(201));
            Assert.Equal(0x56781234u, reader.GetULong(203));
        }

        [Fact]
        public void NoAnswerOrNoPeerFails()
        {
            Assert.NotEqual(0, master.ConnectIP("127.0.0.1", (ushort)abak.TcpPort));
            // Another address: the controller stays silent until the reply timeout.
            Assert.Equal(1, master.RefreshRead(2, 0, 1));
            Assert.Equal(0, master.UpdateRegs(2, 0, 1));
            Assert.Equal(0, master.WriteReg(2, 0, 1));
            Assert.Equal(0, master.WriteMaskReg(2, 0, 1, 1));
            // The right address still answers after the silent ones.
            Assert.Equal(2, master.RefreshRead(1, 0, 1));

            // With the controller stopped, reads give 1 and writes give 0 rather than throwing.
            abak.Stop();
            Assert.Equal(1, master.RefreshRead(1, 0, 1));
            Assert.Equal(0, master.WriteDouble(1, 0, 1));
            master.Disconnect();
            // A second Disconnect must be harmless.
            master.Disconnect();
            Assert.Equal(1, master.RefreshRead(1, 0, 1));
            // Connecting fails with 0 once nothing listens, and ConnectPort fails for a COM number
            // with no link.
            Assert.Equal(0, master.ConnectIP("127.0.0.1", (ushort)abak.TcpPort));
            Assert.Equal(0, master.ConnectPort(65535, 9600));
        }
    }
}
