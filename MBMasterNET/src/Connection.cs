using System.IO.Ports;
using System.Net.Sockets;

namespace MBMasterNET
{
    /// <summary>
    /// The connection state shared by the master: the open serial port or the TCP connection, and
    /// the word order of two- and four-register values.
    /// </summary>
    internal static class Connection
    {
        /// <summary>Reply timeout in milliseconds; the library is given none.</summary>
        public const int ReplyTimeout = 1000;

        public static SerialPort PortHandle;
        public static TcpClient Client;
        public static int ConnectSocket;
        public static ushort Trans2Regs;

        public static void CloseHandle(SerialPort port)
        {
            port.Close();
            PortHandle = null;
        }

        public static void closesocket(int s)
        {
            Client.Close();
            Client = null;
            ConnectSocket = 0;
        }

        public static void WSACleanup()
        {
        }
    }
}
