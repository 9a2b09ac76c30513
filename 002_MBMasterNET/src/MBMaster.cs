using System.IO.Ports;

namespace MBMasterNET
{
    public partial class MBMaster
    {
        unsafe public void Disconnect()
        {
            if (Module1.PortHandle != null)
                Module1.CloseHandle(Module1.PortHandle);

            if (Module1.ConnectSocket != 0)
            {
                Module1.closesocket(Module1.ConnectSocket);
                // WSACleanup runs only when a socket was open, pairing the network-layer startup
                // with this close.
                Module1.WSACleanup();
            }
        }

        /// <summary>
        /// The chosen handling of two-register values is stored in Module1.Trans2Regs.
        /// </summary>
        public void TransTwoRegs(ushort trans)
        {
            Module1.Trans2Regs = trans;
        }
    }
}
