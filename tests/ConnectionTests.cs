using NnmMessaging.Connections;
using NnmMessaging.Util;
using System;
using System.IO;
using System.Linq;
using System.Net;
using XRC_9000_Launcher;
using Xunit;

namespace Tests
{
    public class ConnectionTests
    {
        private readonly LauncherToNmConArgConverter converter = new LauncherToNmConArgConverter();

        [Fact]
        public void ConvertsEachKindOfConnection()
        {
            var socket = Assert.IsType<NtiSocketConnectionArgs>(converter.Convert(DataEncodingTests.Ip("Press", "192.0.2.1", 502)));
            Assert.Equal(new object[] { "Press", "192.0.2.1", IPAddress.Parse("192.0.2.1"), 502, 4 },
                new object[] { socket.ConnectionName, socket.Host, socket.IpAddress, socket.Port, (int)socket.Device });

            var serialArgs = new ControllerConnectionSerialArgs
            {
                Name = "Line", ComPort = "COM1", Baudrate = 9600, EnableModem = true, DeviceType = (ComEnum.DeviceTypeEnum)5
            };
            var serial = Assert.IsType<NtiSerialConnectionArgs>(converter.Convert(serialArgs));
            Assert.Equal(new object[] { "Line", "COM1", 9600, true, 5 },
                new object[] { serial.ConnectionName, serial.PortName, serial.BaudRate, serial.EnableModem, (int)serial.Device });

            var modemArgs = new ControllerConnectionModemArgs
            {
                Name = "Remote", ComPort = "COM2", Baudrate = 2400, PhoneNumber = "555-0199", EnableModem = true,
                IsSwitchPort = true, SwitchPortSend = "AT", SwitchPortExpect = "OK", SwitchPortDelay = 3
            };
            var modem = Assert.IsType<NtiModemConnectionArgs>(converter.Convert(modemArgs));
            Assert.Equal(new object[] { "Remote", "COM2", 2400, "555-0199", true, true, "AT", "OK", 3 },
                new object[] { modem.ConnectionName, modem.PortName, modem.BaudRate, modem.DialNumber, modem.EnableModem,
                    modem.IsSwitchPort, modem.SwitchPortSend, modem.SwitchPortExpect, modem.SwitchPortDelay });

            Assert.Null(converter.Convert(null));
        }

        [Fact]
        public void ConvertsTheMembersOfADecodedGroup()
        {
            var group = new ControllerConnectionGroupArgs { Name = "Cell" };
            foreach (var member in new[] { DataEncodingTests.Ip("A1", "192.0.2.7", 503), DataEncodingTests.Ip("A2", "192.0.2.8", 504) })
            {
                group.GrpIpConArgs.Add(member.ConToken, member);
            }
            var decoded = (ControllerConnectionGroupArgs)DataEncodingTests.Decode(DataEncodingTests.EncodeSr28(group)).Records[0];

            var nm = converter.ConvertGroupArg(decoded);

            Assert.Equal(new[] { "A1 192.0.2.7:503", "A2 192.0.2.8:504" },
                nm.Cast<NtiSocketConnectionArgs>().Select(a => a.ConnectionName + " " + a.Host + ":" + a.Port));
        }

        [Fact]
        public void DisplayNameIsTheLongerNameAndIsSharedWithTheOther()
        {
            var args = new ConnectionArgs();
            args.SetConArgs(DataEncodingTests.Ip("Press", "192.0.2.1", 502));

            Assert.Equal("Press", args.ToString());
            Assert.Equal("Press", args.GetSerialArgs().Name);

            args.SetConArgs(new ControllerConnectionSerialArgs { Name = "Press line" });
            Assert.Equal("Press line", args.ToString());
            Assert.Equal("Press line", args.GetIpArgs().Name);
        }

        [Fact]
        public void ModemCloneCopiesEverySetting()
        {
            var modem = new ControllerConnectionModemArgs
            {
                Name = "Remote", ComPort = "COM2", Baudrate = 2400, PhoneNumber = "555-0100", EnableModem = true,
                DeviceType = (ComEnum.DeviceTypeEnum)5,
                DialNumber = "555-0199", IsSwitchPort = true, SwitchPortSend = "AT", SwitchPortExpect = "OK", SwitchPortDelay = 3
            };

            var clone = (ControllerConnectionModemArgs)modem.Clone();

            Assert.NotSame(modem, clone);
            Assert.Equal(new object[] { "Remote", modem.ConToken, "COM2", 2400, "555-0100", true, 5, "555-0199", true, "AT", "OK", 3 },
                new object[] { clone.Name, clone.ConToken, clone.ComPort, clone.Baudrate, clone.PhoneNumber, clone.EnableModem,
                    (int)clone.DeviceType, clone.DialNumber, clone.IsSwitchPort, clone.SwitchPortSend, clone.SwitchPortExpect, clone.SwitchPortDelay });
            Assert.Null(((ControllerConnectionModemArgs)new ControllerConnectionModemArgs().Clone()).DialNumber);
        }

        [Fact]
        public void TeaEncryptsABlock()
        {
            // Worked out apart from this code: 32 rounds, delta 0x511533E9, the all-zero key,
            // words read and written most significant byte first.
            var block = new Tea().Encrypt(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });

            Assert.Equal("2F-08-DD-82-49-24-1E-3D", BitConverter.ToString(block));
        }

        [Fact]
        public void UserSettingsLieInTheUsersDocuments()
        {
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "GARLEVIK Connect Plus Network Manager", "User Settings", "NM_UserSettings.config"),
                NmctCurrentUserSettings.Instance.CurrentUserSettingsPath);
        }
    }
}
