/*
 * Reads the intermediate format: a four-byte magic number followed by legacy-style records. Each
 * IP and serial record, including IP members inside groups, ends with an extra 16-bit device type.
 * It inherits the legacy record loop and its lack of a CRC.
 */
using NnmMessaging.Util;
using NnmMessaging;
using System.IO;
using Trident;
using System;

namespace XRC_9000_Launcher.DataEncoding
{
    public class DataEncodingStrategySr15 : DataEncodingStrategyLegacy
    {
        public const long MAGIC_NUMBER = 0xCABED00DL;

        public override DecodeResults Decode(Stream ios)
        {
            DecodeResults result = new DecodeResults();

            // Consumes the magic number itself, so the stream must be positioned at its start, as
            // the factory arranges by rewinding.
            if(ByteShift.GetUint32(ios).Equals(MAGIC_NUMBER))
            {
                result = base.Decode(ios);
            } 
            else
            {
                throw new IOException("Magic number not found!");
            }
            return result;
        }

        protected override ControllerConnectionIpArgs DecodeIpArgs(Stream ios)
        {
            ControllerConnectionIpArgs ipConf = base.DecodeIpArgs(ios);
            // Read after all base fields, so the device type is the last field of the record.
            ipConf.DeviceType = (ComEnum.DeviceTypeEnum)ByteShift.GetUint16(ios);

            return ipConf;
        }

        protected override ControllerConnectionSerialArgs DecodeSerialArgs(Stream ios)
        {
            ControllerConnectionSerialArgs serialConf = base.DecodeSerialArgs(ios);
            serialConf.DeviceType = (ComEnum.DeviceTypeEnum)ByteShift.GetUint16(ios);
            return serialConf;
        }
    }
}
