using NnmMessaging.Connections;
using System;
using System.IO;
using System.Linq;
using XRC_9000_Launcher;
using XRC_9000_Launcher.DataEncoding;

namespace ConnectionFile
{
    /// <summary>
    /// ConnectionFile IN [OUT]: lists the connections saved in IN (legacy, SR15 or SR28) and what
    /// each becomes for the NM; with OUT, writes them again to OUT as SR28.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: ConnectionFile IN [OUT]");
                return 2;
            }

            DecodeResults results;
            try
            {
                using (var ios = File.OpenRead(args[0]))
                {
                    results = DataEncodingFactory.Decode(ios);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Cannot read {0}: {1}", args[0], ex.Message);
                return 1;
            }

            Console.WriteLine("CRC: {0}", results.IsCrcSupported ? (results.IsGoodCrc ? "good" : "BAD") : "none");
            if (results.BadRecordIndexes.Count > 0)
            {
                Console.WriteLine("Damaged records at: {0}", string.Join(", ", results.BadRecordIndexes));
            }

            var converter = new LauncherToNmConArgConverter();
            foreach (var record in results.Records)
            {
                var group = record as ControllerConnectionGroupArgs;
                var nm = group != null
                    ? string.Join("; ", converter.ConvertGroupArg(group).Select(Describe))
                    : Describe(converter.Convert(record));
                Console.WriteLine("{0} \"{1}\" {2} -> {3}", record.ConnectionType, record.Name, Describe(record), nm);
            }

            if (args.Length == 2)
            {
                var os = new MemoryStream();
                try
                {
                    DataEncodingFactory.Encode(results.Records, os);
                }
                catch (IOException ex)
                {
                    Console.Error.WriteLine("Cannot write {0}: {1}", args[1], ex.Message);
                    return 1;
                }
                File.WriteAllBytes(args[1], os.ToArray());
                Console.WriteLine("Wrote {0} records to {1}", results.Records.Count, args[1]);
            }
            return 0;
        }

        private static string Describe(ControllerConnectionArgs record)
        {
            switch (record)
            {
                case ControllerConnectionIpArgs ip:
                    return string.Format("device {0}, {1}:{2}", (int)ip.DeviceType, ip.IpAddress, ip.Port);
                case ControllerConnectionSerialArgs serial:
                    return string.Format("device {0}, {1} at {2} baud, phone \"{3}\", modem {4}", (int)serial.DeviceType,
                        serial.ComPort, serial.Baudrate, serial.PhoneNumber, serial.EnableModem ? "on" : "off");
                case ControllerConnectionGroupArgs group:
                    return "members: " + string.Join("; ", group.GrpIpConArgs.Values.Select(m => m.Name + " (" + Describe(m) + ")"));
            }
            return "";
        }

        private static string Describe(NtiConnectionArgs nm)
        {
            switch (nm)
            {
                case NtiSocketConnectionArgs socket:
                    return string.Format("socket \"{0}\" {1}:{2} device {3}", socket.ConnectionName, socket.Host, socket.Port, (int)socket.Device);
                case NtiSerialConnectionArgs serial:
                    return string.Format("serial \"{0}\" {1} at {2} baud, modem {3}, device {4}", serial.ConnectionName,
                        serial.PortName, serial.BaudRate, serial.EnableModem ? "on" : "off", (int)serial.Device);
            }
            return "none";
        }
    }
}
