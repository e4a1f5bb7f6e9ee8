/*
 * Defines what a connection-details control must offer: loading IP or serial connection arguments,
 * returning the edited arguments, validating them and checking for duplicate connection names,
 * plus an event carrying a boolean.
 */
using System.Collections.Generic;
using NnmMessaging;

namespace XRC_9000_Launcher
{
    public interface ConDetailsUserControl
    {
        event SaveConnectionHandler SaveConnectionChanged;
        void BringToFront();
        ControllerConnectionArgs GetConArgs();
        void UpdateWithIpConArgs(ControllerConnectionIpArgs args);
        void UpdateWithSerialConArgs(ControllerConnectionSerialArgs args);
        bool IsExistSameConnectionName(Dictionary<Tuuid, ControllerConnectionIpArgs> ipConDic);
        bool IsExistSameConnectionName(Dictionary<Tuuid, ControllerConnectionSerialArgs> serialConDic);
        bool ValConnectionParameters(bool save);
        void UpdateWithConArgs(ControllerConnectionArgs args);
    }
}
