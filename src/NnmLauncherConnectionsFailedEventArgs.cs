using System;

namespace XRC_9000_Launcher
{
    public class NnmLauncherConnectionsFailedEventArgs : EventArgs
    {
    }
}
