/*
 * Decodes the oldest, header-less connection format: a flat sequence of records, read until the
 * stream ends. Each record is a type byte (1 IP, 2 serial, 3 group) followed by that type's
 * fields. The field decoders are virtual, so the Sr15 strategy can append its extra field while
 * reusing this loop. There is no CRC, so results from this loop report CRC as unsupported and
 * IsGoodCrc stays false.
 */
using NnmMessaging;
using NnmMessaging.Util;
using System.IO;
using System.Net;
using Trident;

namespace XRC_9000_Launcher.DataEncoding
{
    public class DataEncodingStrategyLegacy : IDataEncodingStrategy
    {
        public bool IsCrcSupported => false;

        public virtual DecodeResults Decode(Stream ios)
        {
            DecodeResults result = new DecodeResults();
            result.IsCrcSupported = IsCrcSupported;
            int tmp = -1;
            while ((tmp = ios.ReadByte()) > -1)
            {
                ControllerConnectionArgs sArgs = null;
                // A byte that is not 1, 2 or 3 produces no record, and the loop moves on to the
                // next byte, so stray bytes are skipped one at a time.
                switch (tmp)
                {
                    case 0x01:
                        sArgs = DecodeIpArgs(ios);
                        break;
                    case 0x02:
                        sArgs = DecodeSerialArgs(ios);
                        break;
                    case 0x03:
                        sArgs = DecodeGroupArgs(ios);
                        break;
                }
                if (sArgs != null)
                    result.Records.Add(sArgs);
            }  // while

            return result;
        }

        private ControllerConnectionGroupArgs DecodeGroupArgs(Stream ios)
        {
            ControllerConnectionGroupArgs groupArgs = new ControllerConnectionGroupArgs();
            // Token bytes come first, then the name string, in the same order as in
            // DecodeSingularArgs.
            ios.Read(groupArgs.ConToken.val, 0, groupArgs.ConToken.val.Length);  // Token read in = from input data stream

            groupArgs.Name = StringByteShift.GetString(ios);  // Name read in = from input data stream

            // The member count is a single byte, so at most 255 members. At end of stream ReadByte
            // returns -1, and the loop runs zero times.
            int count = ios.ReadByte();

            for (int a = 0; a < count; a++)
            {
                // Each member carries its own type byte, which is consumed here. The member is
                // then read with the virtual DecodeIpArgs, so under Sr15 members also get the
                // device type field.
                Launcher.ConnectionType conType = (Launcher.ConnectionType)ios.ReadByte();
                ControllerConnectionIpArgs ipArgs = DecodeIpArgs(ios);
                groupArgs.GrpIpConArgs.Add(ipArgs.ConToken, ipArgs);
            }
            return groupArgs;

        }

    private void DecodeSingularArgs(ControllerConnectionSingularArgs arg, Stream ios)
    {
        ios.Read((arg.ConToken.val), 0, (arg.ConToken.val.Length));  // Token read in = from input data stream

        arg.Name = StringByteShift.GetString(ios);  // Name read in = from input data stream
    }

        protected virtual ControllerConnectionIpArgs DecodeIpArgs(Stream ios)
        {
            ControllerConnectionIpArgs ipConf = new ControllerConnectionIpArgs();

            DecodeSingularArgs(ipConf, ios);

            // The address is stored as text; when it does not parse, TryParse leaves IpAddress
            // null.
            IPAddress.TryParse(StringByteShift.GetString(ios), out ipConf.IpAddress);
            ipConf.Port = ByteShift.GetUint16(ios);
            return ipConf;
        }

            protected virtual ControllerConnectionSerialArgs DecodeSerialArgs(Stream ios)
        {
            ControllerConnectionSerialArgs serialConf = new ControllerConnectionSerialArgs();
            DecodeSingularArgs(serialConf, ios);
            serialConf.ComPort = StringByteShift.GetString(ios);
            serialConf.Baudrate = ByteShift.GetUint16(ios);
            serialConf.PhoneNumber = StringByteShift.GetString(ios);
            // Only a byte equal to 1 enables the modem; 0, any other value or end of stream (-1)
            // leave it off.
            serialConf.EnableModem = (ios.ReadByte() == 1 ? true : false);
            return serialConf;
        }

    }

}
