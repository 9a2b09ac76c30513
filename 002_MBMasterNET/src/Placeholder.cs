// PLACEHOLDER so the program compiles until the Modbus master lands; the mb branch deletes this file.
namespace MBMasterNET
{
    internal static class Module1
    {
        public static System.IO.Ports.SerialPort PortHandle;
        public static int ConnectSocket;
        public static ushort Trans2Regs;
        public static void CloseHandle(System.IO.Ports.SerialPort p) { }
        public static void closesocket(int s) { }
        public static void WSACleanup() { }
    }
    public partial class MBMaster
    {
        public ushort ConnectPort(ushort port, uint speed) { return 0; }
        public ushort ConnectIP(string adr, ushort port) { return 0; }
        public ushort ConnectUSB() { return 0; }
        public ushort RefreshRead(ushort adr, ushort start, ushort count) { return 1; }
        public ushort UpdateRegs(byte adr, ushort start, ushort count) { return 0; }
        public ushort WriteReg(byte adr, ushort reg, ushort val) { return 0; }
        public ushort WriteFloat(byte adr, ushort reg, float val) { return 0; }
        public ushort WriteULong(byte adr, ushort reg, uint val) { return 0; }
        public ushort WriteDouble(byte adr, ushort reg, double val) { return 0; }
        public ushort WriteMaskReg(byte adr, ushort reg, ushort mask, ushort val) { return 0; }
        public ushort GetReg(ushort reg) { return 0; }
        public float GetFloat(ushort reg) { return 0; }
        public uint GetULong(ushort reg) { return 0; }
        public double GetDouble(ushort reg) { return 0; }
        public ushort GetMaskReg(ushort reg, ushort mask) { return 0; }
        public void SetReg(ushort reg, ushort val) { }
        public void SetFloat(ushort reg, float val) { }
        public void SetULong(ushort reg, uint val) { }
        public void SetDouble(ushort reg, double val) { }
        public void SetMaskReg(ushort reg, ushort mask, ushort val) { }
    }
}
