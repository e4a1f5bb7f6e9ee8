using System;

namespace XRC_9000_Launcher
{
    public class ControllerConnectionModemArgs : ControllerConnectionSerialArgs, ICloneable
    {
        public string DialNumber;
        public bool IsSwitchPort;
        public string SwitchPortSend = null;
        public string SwitchPortExpect = null;
        public int SwitchPortDelay = 0;

        public object Clone()
        {
            ControllerConnectionModemArgs o = (ControllerConnectionModemArgs)this.MemberwiseClone();
            if (DialNumber != null) o.DialNumber = (string)DialNumber.Clone();
            if (SwitchPortSend != null) o.SwitchPortSend = (string)SwitchPortSend.Clone();
            if (SwitchPortExpect != null) o.SwitchPortExpect = (string)SwitchPortExpect.Clone();
            o.IsSwitchPort = this.IsSwitchPort;
            o.SwitchPortDelay = this.SwitchPortDelay;
            return o;
        }
    }
}
