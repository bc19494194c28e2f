/*
 * Reads typed values from a received body by advancing one position, and every read is first
 * checked by Take against the readable end. Once a check fails, the error flag stays set, so every
 * later read from the same buffer also gives its default. This lets decoders run to the end and
 * check ReadError once.
 */
using System;
using System.Text;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// Little-endian reader over a message body. Reading past the readable end does not throw: it
    /// sets ReadError and gives a default value, and the message then counts as not decoded.
    /// Strings are a ushort byte count and UTF-8 bytes; byte blocks a uint count and the bytes.
    /// </summary>
    public class NetReadBuffer
    {
        private byte[] m_Buffer;
        private int m_nPos;
        private int m_nMaxDataPos;
        private bool m_bReadError;

        public NetReadBuffer(byte[] data)
        {
            // A null body becomes an empty array, so the first read fails instead of throwing.
            m_Buffer = data != null ? data : new byte[0];
            m_nPos = 0;
            m_nMaxDataPos = m_Buffer.Length;
        }

        public bool ReadError
        {
            get { return m_bReadError; }
        }

        public int Remaining
        {
            get { return m_nMaxDataPos - m_nPos; }
        }

        public int getMaxBufferLen()
        {
            return m_Buffer.Length;
        }

        public void setMaxDataPostion(int pos)
        {
            // Clamped to the range 0 through the buffer length, so a limit past the array cannot
            // let a read index beyond it.
            m_nMaxDataPos = Math.Max(0, Math.Min(pos, m_Buffer.Length));
        }

        private bool Take(int count)
        {
            // Fails if an earlier read was already refused, if the count is negative, or if the
            // bytes would pass the readable end; the position does not move on failure.
            if (count < 0 || m_bReadError || m_nPos + count > m_nMaxDataPos)
            {
                m_bReadError = true;
                return false;
            }
            return true;
        }

        public byte GetByte()
        {
            if (!Take(1))
            {
                return 0;
            }
            return m_Buffer[m_nPos++];
        }

        public bool GetBool()
        {
            return GetByte() != 0;
        }

        public short GetShort()
        {
            return (short)GetUShort();
        }

        public ushort GetUShort()
        {
            if (!Take(2))
            {
                return 0;
            }
            // Low byte first: bytes 0x34 then 0x12 give 0x1234, which is 4660.
            ushort value = (ushort)(m_Buffer[m_nPos] | (m_Buffer[m_nPos + 1] << 8));
            m_nPos += 2;
            return value;
        }

        public int GetInt()
        {
            return (int)GetUInt();
        }

        public uint GetUInt()
        {
            if (!Take(4))
            {
                return 0;
            }
            uint value = (uint)(m_Buffer[m_nPos] | (m_Buffer[m_nPos + 1] << 8) | (m_Buffer[m_nPos + 2] << 16) | (m_Buffer[m_nPos + 3] << 24));
            m_nPos += 4;
            return value;
        }

        public long GetInt64()
        {
            uint low = GetUInt();
            uint high = GetUInt();
            // Low word first: low 1 and high 2 give 0x0000000200000001.
            return (long)(((ulong)high << 32) | low);
        }

        public float GetFloat()
        {
            // Reinterprets the four bytes as IEEE 754 float bits instead of converting the integer
            // value.
            return BitConverter.Int32BitsToSingle(GetInt());
        }

        public string GetPerfixString()
        {
            int len = GetUShort();
            if (!Take(len))
            {
                return string.Empty;
            }
            string value = Encoding.UTF8.GetString(m_Buffer, m_nPos, len);
            m_nPos += len;
            return value;
        }

        public string GetUTF8String()
        {
            return GetPerfixString();
        }

        public byte[] GetFixLenBytes()
        {
            uint len = GetUInt();
            // A count above int.MaxValue is refused before the cast, and on failure this method
            // returns null, not an empty array.
            if (len > int.MaxValue || !Take((int)len))
            {
                return null;
            }
            byte[] value = new byte[len];
            Buffer.BlockCopy(m_Buffer, m_nPos, value, 0, (int)len);
            m_nPos += (int)len;
            return value;
        }
    }
}
