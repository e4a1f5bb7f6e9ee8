/*
 * Keeps one IP, one serial and one group argument object side by side, each starting as an empty
 * default instance, so the getters return an object before anything is set. The abstract base
 * below gives every argument type a name, a token and a ConnectionType. Both this holder and the
 * encoders switch on ConnectionType to choose the concrete type.
 */
using NnmMessaging;
using NnmMessaging.Util;
using System;

namespace XRC_9000_Launcher
{
    public class ConnectionArgs
    {
        private ControllerConnectionIpArgs ipArgs = new ControllerConnectionIpArgs();
        private ControllerConnectionSerialArgs serialArgs = new ControllerConnectionSerialArgs();
        private ControllerConnectionGroupArgs groupArgs = new ControllerConnectionGroupArgs();

        /// <summary>
        /// Dispatches on ConnectionType and replaces only the matching slot. A type not listed
        /// leaves all three slots as they were, and a null argument throws before any check.
        /// </summary>
        public void SetConArgs(ControllerConnectionArgs args)
        {
            if (args.ConnectionType == Launcher.ConnectionType.IP)
                ipArgs = (ControllerConnectionIpArgs)args;
            else if (args.ConnectionType == Launcher.ConnectionType.SERIAL)
                serialArgs = (ControllerConnectionSerialArgs)args;
            else if (args.ConnectionType == Launcher.ConnectionType.GROUP)
                groupArgs = (ControllerConnectionGroupArgs)args;
        }

        public ControllerConnectionIpArgs GetIpArgs()
        {
            return this.ipArgs;
        }

        public ControllerConnectionSerialArgs GetSerialArgs()
        {
            return this.serialArgs;
        }

        public ControllerConnectionGroupArgs GetGroupArgs()
        {
            return this.groupArgs;
        }

        /// <summary>
        /// Picks the longer of the IP and serial names, with ties going to the serial one, and
        /// copies it into the other object so both end up equal. For example, IP "Cell A" and
        /// serial "" return "Cell A" and set the serial name to it. Group args are not consulted.
        /// </summary>
        public override string ToString()
        {
            string displayConName = "";
            if (ipArgs.Name.Length > serialArgs.Name.Length)
            {
                displayConName = ipArgs.Name;
                serialArgs.Name = displayConName;
            }
            else
            {
                displayConName = serialArgs.Name;
                ipArgs.Name = displayConName;
            }
            return displayConName;
        }

        } // Class ConnectionArgs

    public abstract class ControllerConnectionArgs
    {
        private String name = "";
        public String Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Decoders read raw bytes straight into ConToken.val, so the length of a new Tuuid's array
        /// sets how many token bytes each record carries.
        /// </summary>
        private Tuuid conToken = new Tuuid();
        public Tuuid ConToken
        {
            get
            {
                return conToken;
            }
            set
            {
                conToken = value;
            }
        }


        public abstract Launcher.ConnectionType ConnectionType { get; }

        public abstract override String ToString();

    }   // Class ControllerConnectionArgs

    public abstract class ControllerConnectionSingularArgs : ControllerConnectionArgs
    {
        /// <summary>
        /// Defaults to 0. The Sr15 and Sr28 formats read it as a 16-bit value, and the legacy
        /// format leaves it at 0.
        /// </summary>
        public NnmMessaging.Util.ComEnum.DeviceTypeEnum DeviceType = 0;
    }  //Class ControllerConnectionSingularArgs

}
