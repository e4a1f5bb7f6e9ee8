/*
 * Strategy contract: decode a stream into DecodeResults and report whether CRC is supported.
 */
using System;
using System.IO;

namespace XRC_9000_Launcher.DataEncoding
{
	public interface IDataEncodingStrategy
	{
		DecodeResults Decode(Stream ios);
		Boolean IsCrcSupported { get; }
	}
}
