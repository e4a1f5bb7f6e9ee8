/*
 * Serial arguments extended with dial and switch-port settings, cloneable as a shallow copy.
 */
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
            // MemberwiseClone copies fields one by one, so the clone and the original share the
            // same ConToken object.
            return this.MemberwiseClone();
        }
    }
}
