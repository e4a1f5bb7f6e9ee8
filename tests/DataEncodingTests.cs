using NnmMessaging.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using XRC_9000_Launcher;
using XRC_9000_Launcher.DataEncoding;
using Xunit;

namespace Tests
{
    public class DataEncodingTests
    {
        internal static ControllerConnectionIpArgs Ip(string name, string address, int port)
        {
            return new ControllerConnectionIpArgs
            {
                Name = name,
                IpAddress = IPAddress.Parse(address),
                Port = port,
                DeviceType = (ComEnum.DeviceTypeEnum)4
            };
        }

        internal static byte[] EncodeSr28(params ControllerConnectionArgs[] records)
        {
            var os = new MemoryStream();
            DataEncodingFactory.Encode(records.ToList(), os);
            return os.ToArray();
        }

        internal static DecodeResults Decode(byte[] data)
        {
            return DataEncodingFactory.Decode(new MemoryStream(data));
        }

        // The legacy and SR15 records, as the launcher of those releases wrote them.
        private static byte[] Legacy(bool withDeviceType)
        {
            var os = new MemoryStream();
            Action<int> u16 = v => { os.WriteByte((byte)(v >> 8)); os.WriteByte((byte)v); };
            Action<string> str = s => { u16(s.Length); os.Write(Encoding.ASCII.GetBytes(s), 0, s.Length); };
            byte token = 0;
            Action tok = () => os.Write(Enumerable.Repeat(++token, 16).ToArray(), 0, 16);
            Action<string, string, int> ip = (name, address, port) =>
            {
                tok();
                str(name);
                str(address);
                u16(port);
                if (withDeviceType) u16(7);
            };
            os.WriteByte(0x01);
            ip("Press", "10.0.0.1", 502);
            os.WriteByte(0x02);
            tok();
            str("Line");
            str("COM2");
            u16(19200);
            str("555-0100");
            os.WriteByte(1);
            if (withDeviceType) u16(9);
            os.WriteByte(0x03);
            tok();
            str("Cell");
            os.WriteByte(2);
            os.WriteByte(0x01);
            ip("A1", "10.0.0.2", 503);
            os.WriteByte(0x01);
            ip("A2", "10.0.0.3", 504);
            // An unknown record type byte is skipped.
            os.WriteByte(0x07);
            return os.ToArray();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DecodesLegacyAndSr15Records(bool sr15)
        {
            var data = Legacy(sr15);
            if (sr15)
            {
                data = new byte[] { 0xCA, 0xBE, 0xD0, 0x0D }.Concat(data).ToArray();
            }

            var results = Decode(data);

            Assert.False(results.IsCrcSupported);
            Assert.Equal(3, results.Records.Count);
            var ip = Assert.IsType<ControllerConnectionIpArgs>(results.Records[0]);
            Assert.Equal("Press", ip.Name);
            Assert.Equal(IPAddress.Parse("10.0.0.1"), ip.IpAddress);
            Assert.Equal(502, ip.Port);
            Assert.Equal(sr15 ? 7 : 0, (int)ip.DeviceType);
            var serial = Assert.IsType<ControllerConnectionSerialArgs>(results.Records[1]);
            Assert.Equal(new object[] { "Line", "COM2", 19200, "555-0100", true, sr15 ? 9 : 0 },
                new object[] { serial.Name, serial.ComPort, serial.Baudrate, serial.PhoneNumber, serial.EnableModem, (int)serial.DeviceType });
            var group = Assert.IsType<ControllerConnectionGroupArgs>(results.Records[2]);
            Assert.Equal("Cell", group.Name);
            Assert.Equal(new[] { "A1:503", "A2:504" }, group.GrpIpConArgs.Values.Select(m => m.Name + ":" + m.Port));
        }

        [Fact]
        public void Sr28ReadsBackWhatEncodeWrites()
        {
            var serial = new ControllerConnectionSerialArgs
            {
                Name = "Line ü", ComPort = "COM4", Baudrate = 38400, PhoneNumber = "", EnableModem = false,
                DeviceType = (ComEnum.DeviceTypeEnum)2
            };
            var group = new ControllerConnectionGroupArgs { Name = "Cell" };
            var member = Ip("A1", "192.0.2.9", 80);
            group.GrpIpConArgs.Add(member.ConToken, member);

            var results = Decode(EncodeSr28(Ip("Press", "192.0.2.1", 502), serial, group));

            Assert.True(results.IsCrcSupported);
            Assert.True(results.IsGoodCrc);
            Assert.Empty(results.BadRecordIndexes);
            var ip = Assert.IsType<ControllerConnectionIpArgs>(results.Records[0]);
            Assert.Equal(new object[] { "Press", IPAddress.Parse("192.0.2.1"), 502, 4 },
                new object[] { ip.Name, ip.IpAddress, ip.Port, (int)ip.DeviceType });
            var s = Assert.IsType<ControllerConnectionSerialArgs>(results.Records[1]);
            Assert.Equal(new object[] { "Line ü", "COM4", 38400, "", false, 2 },
                new object[] { s.Name, s.ComPort, s.Baudrate, s.PhoneNumber, s.EnableModem, (int)s.DeviceType });
            var g = Assert.IsType<ControllerConnectionGroupArgs>(results.Records[2]);
            Assert.Equal(group.ConToken, g.ConToken);
            var m = Assert.Single(g.GrpIpConArgs);
            Assert.Equal(member.ConToken, m.Key);
            Assert.Equal(IPAddress.Parse("192.0.2.9"), m.Value.IpAddress);
        }

        [Fact]
        public void Sr28WithWrongFileCrcStillReadsRecords()
        {
            var data = EncodeSr28(Ip("Press", "192.0.2.1", 502));
            data[7] ^= 0x01;

            var results = Decode(data);

            Assert.False(results.IsGoodCrc);
            Assert.Single(results.Records);
        }

        [Fact]
        public void Sr28DamagedRecordIsReportedAndTheRestRead()
        {
            var data = EncodeSr28(Ip("Press", "192.0.2.1", 502), Ip("Robot", "192.0.2.2", 503));
            // Header (8), version (1), count (2), record magic (4), record CRC (2), length (2),
            // then the first record's type byte and device type: change its device type.
            data[20] ^= 0x01;

            var results = Decode(data);

            Assert.Equal(new List<long> { 3 }, results.BadRecordIndexes);
            Assert.Equal("Robot", Assert.Single(results.Records).Name);
        }

        [Fact]
        public void Sr28UnsupportedVersionThrows()
        {
            var data = EncodeSr28(Ip("Press", "192.0.2.1", 502));
            data[8] = 2;

            Assert.Throws<IOException>(() => Decode(data));
        }

        [Fact]
        public void Sr28RefusesAnAddressItCannotReadBack()
        {
            var os = new MemoryStream();

            Assert.Throws<IOException>(() => DataEncodingFactory.Encode(
                new List<ControllerConnectionArgs> { Ip("Press", "192.0.2.1", 502), Ip("Six", "fd00::5", 503) }, os));
            Assert.Equal(0, os.Length);
        }
    }
}
