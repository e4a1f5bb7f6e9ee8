/*
 * Reads and writes the current format, which has a payload CRC32 and a CRC16 per record. A file is
 * the file magic number, the CRC32 of the payload, then the payload: a version byte, a 16-bit
 * record count and the records. Each record is the record magic number, the CRC16-CCITT of its
 * body, a 16-bit body length and the body, whose first byte is the connection type. Decode scans
 * for the record magic number between records, so a damaged record is skipped rather than ending
 * the read.
 */
using NnmMessaging;
using NnmMessaging.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Trident;

namespace XRC_9000_Launcher.DataEncoding
{
    public class DataEncodingStrategySr28 : IDataEncodingStrategy
    {
        /// <summary>
        /// Decode accepts any version byte up to this value, and Encode writes exactly this value.
        /// </summary>
        private const int ENCODING_FILE_VERSION = 1;
        public const long MAGIC_NUMBER = 0xC1A551C1L;
        public const long RECORD_MAGIC_NUMBER = 0x80DECADEL;

        /// <summary>
        /// Each value is the right-shift that isolates one byte of RECORD_MAGIC_NUMBER, from the
        /// most significant byte (24) down to the least (0), so ReadTillNextRecord can match the
        /// marker one byte at a time.
        /// </summary>
        private enum ReaderState
        {
            FIRST = 24,
            SECOND = 16,
            THIRD = 8,
            FOURTH = 0
        }

        public bool IsCrcSupported => true;

        public DecodeResults Decode(Stream ios)
        {
            var result = new DecodeResults();
            result.IsCrcSupported = IsCrcSupported;
            Stream cin = null;
            if (ios.CanSeek)
            {
                cin = ios;
            }
            else
            {
                cin = new MemoryStream();
                ios.CopyTo(cin);
                cin.Seek(0, SeekOrigin.Begin);
            }
            // A wrong magic number throws an IOException; the CRC checks below only mark results
            // and never throw.
            if (ByteShift.GetUint32(cin).Equals(MAGIC_NUMBER))
            {
                // The stored CRC32 covers every byte after this header, so the rest of the stream
                // is copied out and checked as one array.
                var crc = ByteShift.GetUint32(cin);
                var payload = new MemoryStream();
                cin.CopyTo(payload);
                payload.Seek(0, SeekOrigin.Begin);
                var actCrc = ByteShift.GetCrc32(payload.ToArray());
                // A mismatch is only recorded; decoding still continues and recovers what records
                // it can.
                result.IsGoodCrc = actCrc.Equals(crc);
                var ver = payload.ReadByte();
                if (ver <= ENCODING_FILE_VERSION)
                {
                    var cnt = ByteShift.GetUint16(payload);
                    // The count bounds how many markers are examined, and a record that fails its
                    // CRC or throws still uses up one count.
                    for (var i = 0; i < cnt; ++i)
                    {
                        if (ReadTillNextRecord(payload))
                        {
                            // headerStart is just past the four marker bytes, so recovery can seek
                            // back here and rescan from the byte after the marker.
                            var headerStart = payload.Position;
                            try
                            {
                                var recordCrc = ByteShift.GetUint16(payload);
                                var len = ByteShift.GetUint16(payload);
                                var b = new byte[len];
                                payload.Read(b, 0, len);
                                // The CRC16 covers the body only, not the marker, CRC or length
                                // fields.
                                var actRecordCrc = ByteShift.GetCrc16CCITT(b);
                                if (recordCrc == actRecordCrc)
                                {
                                    ControllerConnectionArgs record = null;
                                    var mis = new MemoryStream(b);
                                    // The body gets its own stream, so a field decoder cannot read
                                    // past the declared length into the next record.
                                    switch (mis.ReadByte())
                                    {
                                        case 0x01:
                                            record = DecodeIpArgs(mis);
                                            break;
                                        case 0x02:
                                            record = DecodeSerialArgs(mis);
                                            break;
                                        case 0x03:
                                            record = DecodeGroupArgs(mis);
                                            break;
                                    }
                                    if (record != null)
                                        result.Records.Add(record);
                                }
                                else
                                {
                                    // Stores where this record's marker began, as an offset in the
                                    // payload. Seeking back lets the next scan find a real marker
                                    // that had been read as part of the bad body.
                                    result.BadRecordIndexes.Add(headerStart - 4);
                                    payload.Seek(headerStart, SeekOrigin.Begin);
                                }
                            }
                            catch (Exception)
                            {
                                // A failure inside the record, such as a truncated body or a
                                // duplicate group member token, is not reported. The position goes
                                // back to just past the marker, and scanning resumes.
                                payload.Seek(headerStart, SeekOrigin.Begin);
                            }
                        }
                        else
                        {
                            // If no further marker appears before the end of the payload, decoding
                            // ends, even when the count says more records follow.
                            break;
                        }
                    }

                }
                else
                {
                    throw new IOException("Unsupported file version!");
                }
            } else
            {
                throw new IOException("Magic number not found!");
            }
            return result;
        }

        /// <summary>
        /// Consumes bytes until the four marker bytes have been seen in sequence and leaves the
        /// stream just past them. It returns false if the stream ends first.
        /// </summary>
        private bool ReadTillNextRecord(Stream ios)
        {
            var foundMatch = false;
            ReaderState state = ReaderState.FIRST;
            int tmp = -1;

            while (!foundMatch && (tmp = ios.ReadByte()) > -1)
            {
                // For example, in state SECOND the shift is 16, so this takes the second most
                // significant byte of the marker.
                var val = (RECORD_MAGIC_NUMBER >> (int)state) & 0xFF;
                if (tmp == val)
                {
                    switch (state)
                    {
                        case ReaderState.FIRST:
                            state = ReaderState.SECOND;
                            break;
                        case ReaderState.SECOND:
                            state = ReaderState.THIRD;
                            break;
                        case ReaderState.THIRD:
                            state = ReaderState.FOURTH;
                            break;
                        case ReaderState.FOURTH:
                            foundMatch = true;
                            break;
                    }
                }
                else
                {
                    // Any mismatch restarts the match from the marker's first byte.
                    state = ReaderState.FIRST;
                }
            }  // while

            return foundMatch;
        }

        private ControllerConnectionGroupArgs DecodeGroupArgs(Stream ios)
        {
            ControllerConnectionGroupArgs groupArgs = new ControllerConnectionGroupArgs();
            ios.Read(groupArgs.ConToken.val, 0, groupArgs.ConToken.val.Length);  // Token read in = from input data stream

            groupArgs.Name = ByteShift.NtiUtf8.Decode(ios);  // Name read in = from input data stream

            // Unlike in the legacy format, the member count here is 32-bit.
            var count = ByteShift.GetUint32(ios);

            for (var a = 0; a < count; a++)
            {
                // Consumes the member's type byte written by EncodeIpArgs, because DecodeIpArgs
                // expects to start at the device type.
                Launcher.ConnectionType conType = (Launcher.ConnectionType)ios.ReadByte();
                ControllerConnectionIpArgs ipArgs = DecodeIpArgs(ios);
                groupArgs.GrpIpConArgs.Add(ipArgs.ConToken, ipArgs);
            }
            return groupArgs;

        }

        /// <summary>
        /// Body field order after the type byte is a 16-bit device type, the token bytes, then the
        /// name, mirroring EncodeBaseSingularArgs.
        /// </summary>
        private void DecodeBaseSingularArgs(ControllerConnectionSingularArgs args, Stream ios)
        {
            args.DeviceType = (ComEnum.DeviceTypeEnum)(ByteShift.GetUint16(ios));
            ios.Read((args.ConToken.val), 0, (args.ConToken.val.Length));  // Token read in = from input ios

            args.Name = ByteShift.NtiUtf8.Decode(ios);  // Name read in = from input ios
        }

        protected virtual ControllerConnectionIpArgs DecodeIpArgs(Stream ios)
        {
            ControllerConnectionIpArgs ipConf = new ControllerConnectionIpArgs();

            DecodeBaseSingularArgs(ipConf, ios);
            // Exactly four bytes are read because Encode only accepts IPv4 addresses.
            var buffer = new byte[4];
            ios.Read(buffer, 0, 4);
            ipConf.IpAddress = new IPAddress(buffer);
            ipConf.Port = ByteShift.GetUint16(ios);
            return ipConf;
        }

            protected virtual ControllerConnectionSerialArgs DecodeSerialArgs(Stream ios)
        {
            ControllerConnectionSerialArgs serialConf = new ControllerConnectionSerialArgs();
            DecodeBaseSingularArgs(serialConf, ios);
            serialConf.ComPort = ByteShift.NtiUtf8.Decode(ios);
            serialConf.Baudrate = ByteShift.GetUint16(ios);
            serialConf.PhoneNumber = ByteShift.NtiUtf8.Decode(ios);
            serialConf.EnableModem = (ios.ReadByte() == 1 ? true : false);
            return serialConf;
        }

        /// <summary>
        /// Each record body is built in its own stream first, so its length and CRC16 can be
        /// written before it. The whole payload is then buffered so its CRC32 can precede it. If an
        /// exception is thrown, for example for a non-IPv4 address, nothing has been written to os.
        /// </summary>
        public void Encode(List<ControllerConnectionArgs> arguments, Stream os)
        {
            MemoryStream payload = new MemoryStream();
            payload.WriteByte(ENCODING_FILE_VERSION);
            // The count written is that of the input list, and it comes before the records.
            ByteShift.PutUint16(arguments.Count, payload);
            foreach (ControllerConnectionArgs args in arguments)
            {
                MemoryStream row = new MemoryStream();
                switch (args.ConnectionType)
                {
                    case Launcher.ConnectionType.IP:
                        EncodeIpArgs((ControllerConnectionIpArgs)args, row);
                        break;
                    case Launcher.ConnectionType.SERIAL:
                        EncodeSerialArgs((ControllerConnectionSerialArgs)args, row);
                        break;
                    case Launcher.ConnectionType.GROUP:
                        EncodeGroupArgs((ControllerConnectionGroupArgs)args, row);
                        break;
                }
                var record = row.ToArray();
                ByteShift.PutUint32(RECORD_MAGIC_NUMBER, payload);
                ByteShift.PutUint16(ByteShift.GetCrc16CCITT(record), payload);
                ByteShift.PutUint16(record.Length, payload);
                payload.Write(record);
            }

            ByteShift.PutUint32(MAGIC_NUMBER, os);
            ByteShift.PutUint32(ByteShift.GetCrc32(payload.ToArray()), os);

            os.Write(payload.ToArray());
        }

        public void EncodeGroupArgs(ControllerConnectionGroupArgs groupArgs, 
            Stream os)
        {
            // Members are written with EncodeIpArgs, which adds each member's own type byte,
            // matching the per-member type byte that DecodeGroupArgs consumes.
            os.WriteByte((byte)groupArgs.ConnectionType);
            os.Write(groupArgs.ConToken.val);
            os.Write(ByteShift.NtiUtf8.Encode(groupArgs.Name));
            ByteShift.PutUint32(groupArgs.GrpIpConArgs.Count, os);
            foreach (var ipArgs in groupArgs.GrpIpConArgs.Values)
            {
                EncodeIpArgs(ipArgs, os);
            }
        }

        private void EncodeBaseSingularArgs(ControllerConnectionSingularArgs args,
            Stream os)
        {
            os.WriteByte((byte)args.ConnectionType);
            ByteShift.PutUint16((int)args.DeviceType, os);
            os.Write(args.ConToken.val);
            os.Write(ByteShift.NtiUtf8.Encode(args.Name));
        }

        private void EncodeIpArgs(ControllerConnectionIpArgs ipArgs, Stream os)
        {
            // Sr28 stores addresses as four raw bytes, so an IPv6 address throws IOException and
            // aborts the whole save.
            if (ipArgs.IpAddress.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                throw new IOException("Only IPv4 addresses can be saved!");
            EncodeBaseSingularArgs(ipArgs, os);
            os.Write(ipArgs.IpAddress.GetAddressBytes());
            ByteShift.PutUint16(ipArgs.Port, os);
        }

        private void EncodeSerialArgs(ControllerConnectionSerialArgs serialArgs,
            Stream os)
        {
            EncodeBaseSingularArgs(serialArgs, os);
            os.Write(ByteShift.NtiUtf8.Encode(serialArgs.ComPort));
            ByteShift.PutUint16(serialArgs.Baudrate, os);
            os.Write(ByteShift.NtiUtf8.Encode(serialArgs.PhoneNumber));
            // Writes 1 or 0; both decoders read the flag back as true only for 1.
            os.WriteByte((byte)(serialArgs.EnableModem ? 0x01 : 0x00));
        }
    }
}
