using System.Net;

namespace XRC_9000_Launcher
{
    public class ControllerConnectionIpArgs : ControllerConnectionSingularArgs
    {
        public override Launcher.ConnectionType ConnectionType
        {
            get { return Launcher.ConnectionType.IP; }
        }

        public IPAddress IpAddress;
        public int Port = 0;
        public override string ToString()
        {
            return Name;
        }
    }
}
