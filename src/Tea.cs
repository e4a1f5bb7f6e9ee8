/*
 * Encrypts one 8-byte block in 32 rounds over two 32-bit halves with the shared static four-word
 * key, returning a new 8-byte array.
 */
using System;
using Trident;

namespace XRC_9000_Launcher
{
	public class Tea
	{
		private static UInt32 DELTA = 0x511533E9;

		public static UInt32[] KEY = new UInt32[] { 0x00000000, 0x00000000, 0x00000000, 0x00000000 };

		/// <summary>
		/// clear needs at least eight bytes; only the first eight are read.
		/// </summary>
		public Byte[] Encrypt(Byte[] clear)
		{
			UInt32[] cuiBuf = new UInt32[2];
			Byte[] ucpBuf = new Byte[8];
			Byte[] ucpB1 = new Byte[4];
			Byte[] ucpB2 = new Byte[4];

			UInt32 x, y;
			UInt32 sum = 0;
			UInt32 k0 = KEY[0], k1 = KEY[1], k2 = KEY[2], k3 = KEY[3];
			Int32 i;

			for (i = 0; i < 4; i++)
			{
				ucpB1[i] = clear[i];
			}
			for (i = 0; i < 4; i++)
			{
				ucpB2[i] = clear[i + 4];
			}

			x = ByteShift.GetUIntFromBuff(ucpB1, 0);
			y = ByteShift.GetUIntFromBuff(ucpB2, 0);

			for (i = 0; i < 32; i++)
			{
				unchecked { sum += DELTA; }
				// Because + binds tighter than ^, this is ((y<<4)+k0) ^ (y+sum) ^ ((y>>5)+k1);
				// unchecked lets the sums wrap.
				unchecked { x += (y << 4) + k0 ^ y + sum ^ (y >> 5) + k1; }
				unchecked { y += (x << 4) + k2 ^ x + sum ^ (x >> 5) + k3; }
			}

			cuiBuf[0] = x & 0xFFFFFFFF;
			cuiBuf[1] = y & 0xFFFFFFFF;

			for (i = 0; i < 2; i++)
			{
				Int32 j;
				UInt32 shift;
				// Shift goes 24, 16, 8, 0, so each word is written most significant byte first.
				for (j = 0, shift = 24; j < 4; j++, shift -= 8)
				{
					ucpBuf[j + i * 4] = (Byte)(((cuiBuf[i]) & (((UInt32)0xFF)) << (Int32)shift) >> (Int32)shift);
				}
			}

			return ucpBuf;

		}

	}

}
