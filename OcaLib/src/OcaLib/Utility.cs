/*
 * Converts integers to and from big-endian bytes for OCP.1 fields using BinaryPrimitives.
 * Ocp1Manager builds and reads message headers through these helpers, and the object classes
 * decode their values with them.
 */
using System;
using System.Buffers.Binary;

namespace OcaLib
{
    /// <summary>
    /// Byte order helpers. OCP.1 is big-endian on the wire.
    /// </summary>
    public static class Utility
    {
        public static UInt16 ReverseBytes(UInt16 value)
        {
            return BinaryPrimitives.ReverseEndianness(value);
        }

        public static UInt32 ReverseBytes(UInt32 value)
        {
            return BinaryPrimitives.ReverseEndianness(value);
        }

        /// <summary>
        /// The overload is chosen by the argument's static type: a ushort gives 2 bytes (1 gives 00
        /// 01), and a uint gives 4.
        /// </summary>
        public static byte[] uintToByte(ushort value)
        {
            byte[] bytes = new byte[2];
            BinaryPrimitives.WriteUInt16BigEndian(bytes, value);
            return bytes;
        }

        public static byte[] uintToByte(uint value)
        {
            byte[] bytes = new byte[4];
            BinaryPrimitives.WriteUInt32BigEndian(bytes, value);
            return bytes;
        }

        /// <summary>
        /// Reads 4 bytes as a signed value, so a field above Int32.MaxValue comes out negative. The
        /// span throws when fewer than 4 bytes follow offset.
        /// </summary>
        public static int byteToInt32(byte[] buf, int offset)
        {
            return BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(buf, offset, 4));
        }

        public static UInt16 byteToUint16(byte[] buf, int offset)
        {
            return BinaryPrimitives.ReadUInt16BigEndian(new ReadOnlySpan<byte>(buf, offset, 2));
        }
    }
}
