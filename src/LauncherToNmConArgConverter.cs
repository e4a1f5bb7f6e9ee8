/*
 * Turns launcher connection settings into the matching messaging connection arguments. Convert
 * maps a single entry to socket, modem or serial arguments according to its runtime type, then
 * copies the name onto the result. ConvertGroupArg runs Convert over every entry of a group and
 * collects the results.
 */
using NnmMessaging.Connections;
using System.Collections.Generic;

namespace XRC_9000_Launcher
{
    public class LauncherToNmConArgConverter
    {
        public List<NtiConnectionArgs> ConvertGroupArg(ControllerConnectionGroupArgs groupArgs)
        {
            List<NtiConnectionArgs> nmConArgsList = new List<NtiConnectionArgs>();
            NtiConnectionArgs nmConArgs;

            // The result follows the enumeration order of GrpIpConArgs.Values.
            foreach (ControllerConnectionArgs conArgs in groupArgs.GrpIpConArgs.Values)
            {
                nmConArgs = Convert(conArgs);
                // Convert returns null for a null entry, so null entries are skipped and the list
                // can be shorter than the group.
                if (nmConArgs != null)
                {
                    nmConArgsList.Add(nmConArgs);
                }
            }
            return nmConArgsList;
        }

        public NtiConnectionArgs Convert(ControllerConnectionArgs args)
        {
            NtiConnectionArgs nmConArgs = null;            

            if (args != null)
            {
                // The type checks run in order (IP, then modem, then serial), and the first match
                // decides the argument type.
                if (args is ControllerConnectionIpArgs)
                {
                    NtiSocketConnectionArgs nmSocketArgs = new NtiSocketConnectionArgs();
                    ControllerConnectionIpArgs con = args as ControllerConnectionIpArgs;

                    // Host gets the string form of the same address, so the socket arguments carry
                    // the endpoint both as text and as IpAddress.
                    nmSocketArgs.Host = con.IpAddress.ToString();
                    nmSocketArgs.IpAddress = con.IpAddress;
                    nmSocketArgs.Port = con.Port;
                    nmSocketArgs.Device = con.DeviceType;

                    nmConArgs = nmSocketArgs;
                }
                else if (args is ControllerConnectionModemArgs)
                {
                    NtiModemConnectionArgs nmModemArgs = new NtiModemConnectionArgs();
                    ControllerConnectionModemArgs con = args as ControllerConnectionModemArgs;

                    nmModemArgs.BaudRate = con.Baudrate;
                    nmModemArgs.DialNumber = con.DialNumber;
                    nmModemArgs.EnableModem = con.EnableModem;
                    nmModemArgs.IsSwitchPort = con.IsSwitchPort;
                    nmModemArgs.DialNumber = con.PhoneNumber;
                    nmModemArgs.PortName = con.ComPort;
                    nmModemArgs.SwitchPortDelay = con.SwitchPortDelay;
                    nmModemArgs.SwitchPortExpect = con.SwitchPortExpect;
                    nmModemArgs.SwitchPortSend = con.SwitchPortSend;

                    nmConArgs = nmModemArgs;
                }
                else if (args is ControllerConnectionSerialArgs)
                {
                    NtiSerialConnectionArgs nmSerialArgs = new NtiSerialConnectionArgs();
                    ControllerConnectionSerialArgs con = args as ControllerConnectionSerialArgs;

                    nmSerialArgs.BaudRate = con.Baudrate;
                    nmSerialArgs.EnableModem = con.EnableModem;
                    nmSerialArgs.PortName = con.ComPort;
                    nmSerialArgs.Device = con.DeviceType;

                    nmConArgs = nmSerialArgs;
                }
                // The name is copied after the branch because ConnectionName is set through the
                // shared NtiConnectionArgs reference.
                nmConArgs.ConnectionName = args.Name;
            }
            return nmConArgs;
        }

    }
}
