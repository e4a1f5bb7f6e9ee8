// Stand-in for the maker's NnmMessaging library: only the members that the launcher calls.
using System;
using System.Linq;
using System.Net;

namespace NnmMessaging
{
    /// <summary>
    /// A connection token: 16 bytes from a new Guid; two tokens are equal when their bytes are.
    /// </summary>
    public class Tuuid
    {
        public byte[] val = Guid.NewGuid().ToByteArray();

        public override bool Equals(object obj)
        {
            return obj is Tuuid other && val.SequenceEqual(other.val);
        }

        public override int GetHashCode()
        {
            return BitConverter.ToInt32(val, 0);
        }
    }
}

namespace NnmMessaging.Util
{
    public static class ComEnum
    {
        public enum DeviceTypeEnum
        {
        }
    }

    public static class CommonConfig
    {
        public enum SORT_TYPE
        {
            ASCENDING,
            NUMBERICAL
        }
    }
}

namespace NnmMessaging.Connections
{
    public class NtiConnectionArgs
    {
        public string ConnectionName { get; set; }
    }

    public class NtiSocketConnectionArgs : NtiConnectionArgs
    {
        public string Host { get; set; }
        public IPAddress IpAddress { get; set; }
        public int Port { get; set; }
        public Util.ComEnum.DeviceTypeEnum Device { get; set; }
    }

    public class NtiSerialConnectionArgs : NtiConnectionArgs
    {
        public int BaudRate { get; set; }
        public bool EnableModem { get; set; }
        public string PortName { get; set; }
        public Util.ComEnum.DeviceTypeEnum Device { get; set; }
    }

    public class NtiModemConnectionArgs : NtiConnectionArgs
    {
        public int BaudRate { get; set; }
        public string DialNumber { get; set; }
        public bool EnableModem { get; set; }
        public bool IsSwitchPort { get; set; }
        public string PortName { get; set; }
        public int SwitchPortDelay { get; set; }
        public string SwitchPortExpect { get; set; }
        public string SwitchPortSend { get; set; }
    }
}
