/*
 * Chooses a decoder by peeking at the first four bytes of a stream, and always encodes in the Sr28
 * format. Whatever was decoded, in any format, is therefore written back as Sr28 by Encode.
 */
using System.Collections.Generic;
using System.IO;
using Trident;

namespace XRC_9000_Launcher.DataEncoding
{
    public class DataEncodingFactory
    {
        public static DecodeResults Decode(Stream ios)
        {
            var cin = ios;
            // The header is read and then the stream is rewound, so a non-seekable source is first
            // buffered into memory.
            if (!ios.CanSeek)
            {
                cin = new MemoryStream();
                ios.CopyTo(cin);
                cin.Seek(0, SeekOrigin.Begin);
            }
            IDataEncodingStrategy strategy = null;
            var val = ByteShift.GetUint32(cin);
            switch (val)
            {
                case DataEncodingStrategySr28.MAGIC_NUMBER:
                    strategy = new DataEncodingStrategySr28();
                    break;
                case DataEncodingStrategySr15.MAGIC_NUMBER:
                    strategy = new DataEncodingStrategySr15();
                    break;
                // Any leading value that matches neither magic number is treated as legacy data,
                // which has no header and begins directly with a record type byte.
                default:
                    strategy = new DataEncodingStrategyLegacy();
                    break;
            }
            if (cin.CanSeek)
            {
                // Rewinds so the chosen strategy re-reads its own magic number; the legacy
                // strategy instead reads these bytes as records.
                cin.Seek(0, SeekOrigin.Begin);
            }
            return strategy.Decode(cin);
        }

        public static void Encode(List<ControllerConnectionArgs> records, Stream os)
        {
            var strategy = new DataEncodingStrategySr28();
            strategy.Encode(records, os);
        }
    }
}
