/*
 * Serial connection arguments that report SERIAL as their type, which is what SetConArgs and the
 * encoder switch on; ToString shows only the name.
 */
using NnmMessaging;
using System;

namespace XRC_9000_Launcher
{
    public class ControllerConnectionSerialArgs : ControllerConnectionSingularArgs
    {
        public override Launcher.ConnectionType ConnectionType
        {
            get { return Launcher.ConnectionType.SERIAL; }
        }

        public String ComPort = "";
        /// <summary>
        /// Both binary formats store this as a 16-bit field.
        /// </summary>
        public int Baudrate = 0;
        public String PhoneNumber = "";
        public Boolean EnableModem = false;
        public override string ToString()
        {
            return Name;
        }
    }
}
