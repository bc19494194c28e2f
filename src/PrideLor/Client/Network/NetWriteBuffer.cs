/*
 * Builds a message body in memory as little-endian bytes: each Put call appends at the stream
 * position, and ToArray copies out everything written. Strings and byte arrays carry a length
 * prefix, and SetIntAt lets a caller reserve four bytes early and fill them in once the rest is
 * written.
 */
using System;
using System.IO;
using System.Text;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// Little-endian writer of a message body, the counterpart of NetReadBuffer.
    /// </summary>
    public class NetWriteBuffer
    {
        private MemoryStream m_Stream = new MemoryStream();

        public int Length
        {
            get { return (int)m_Stream.Length; }
        }

        public byte[] ToArray()
        {
            return m_Stream.ToArray();
        }

        public void PutByte(byte value)
        {
            m_Stream.WriteByte(value);
        }

        public void PutBool(bool value)
        {
            m_Stream.WriteByte(value ? (byte)1 : (byte)0);
        }

        public void PutShort(short value)
        {
            PutUShort((ushort)value);
        }

        public void PutUShort(ushort value)
        {
            // Low byte first, so 0x1234 goes out as 34 12.
            m_Stream.WriteByte((byte)value);
            m_Stream.WriteByte((byte)(value >> 8));
        }

        public void PutInt(int value)
        {
            PutUInt((uint)value);
        }

        public void PutUInt(uint value)
        {
            m_Stream.WriteByte((byte)value);
            m_Stream.WriteByte((byte)(value >> 8));
            m_Stream.WriteByte((byte)(value >> 16));
            m_Stream.WriteByte((byte)(value >> 24));
        }

        public void PutInt64(long value)
        {
            // Low 32 bits first, then the high 32, so 0x0000000100000002 gives 02 00 00 00 01 00
            // 00 00.
            PutUInt((uint)value);
            PutUInt((uint)((ulong)value >> 32));
        }

        public void PutFloat(float value)
        {
            // Writes the IEEE bit pattern, so 1.0f (0x3F800000) goes out as 00 00 80 3F.
            PutInt(BitConverter.SingleToInt32Bits(value));
        }

        public void PutString(string value)
        {
            // Null is written as an empty string, which is just the prefix 00 00. The prefix
            // counts UTF-8 bytes, not characters.
            byte[] bytes = Encoding.UTF8.GetBytes(value != null ? value : string.Empty);
            PutUShort((ushort)bytes.Length);
            m_Stream.Write(bytes, 0, bytes.Length);
        }

        public void PutFixLenBytes(byte[] value)
        {
            if (value == null)
            {
                value = new byte[0];
            }
            // The count takes four bytes here, unlike the two-byte prefix of PutString. Null is
            // written as a count of 0.
            PutUInt((uint)value.Length);
            m_Stream.Write(value, 0, value.Length);
        }

        /// <summary>
        /// Overwrites four bytes already written, e.g. a frame length known only at the end.
        /// </summary>
        public void SetIntAt(int pos, int value)
        {
            // The position is saved and restored so that later Put calls still append at the end.
            long end = m_Stream.Position;
            m_Stream.Position = pos;
            PutInt(value);
            m_Stream.Position = end;
        }
    }
}
