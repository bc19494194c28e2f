using System;
using System.Text;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Reads a static table held in memory: little-endian numbers, strings as UTF-8 bytes.
    /// Reading past the end never throws; it gives 0 or an empty string and marks the stream
    /// failed, so a row count read there is 0 and the load stops and reports failure.
    /// </summary>
    public class XQFileStream
    {
        private byte[] m_Buffer = null;
        private int m_nPos = 0;
        private bool m_bFailed = false;

        public bool Open(byte[] bytes)
        {
            m_Buffer = bytes;
            m_nPos = 0;
            m_bFailed = false;
            return bytes != null;
        }

        public bool IsOpen()
        {
            return m_Buffer != null;
        }

        public void Close()
        {
            m_Buffer = null;
            m_nPos = 0;
        }

        /// <summary>
        /// True once a read has run past the end of the data (or found no data).
        /// </summary>
        public bool IsFailed
        {
            get { return m_bFailed; }
        }

        public int Length
        {
            get { return m_Buffer == null ? 0 : m_Buffer.Length; }
        }

        private bool Take(int size)
        {
            if (m_bFailed || m_Buffer == null || size < 0 || m_nPos + size > m_Buffer.Length)
            {
                m_bFailed = true;
                return false;
            }
            return true;
        }

        private ulong ReadRaw(int size)
        {
            if (!Take(size))
            {
                return 0;
            }
            ulong value = 0;
            for (int i = 0; i < size; ++i)
            {
                value |= (ulong)m_Buffer[m_nPos + i] << (8 * i);
            }
            m_nPos += size;
            return value;
        }

        public byte ReadByte()
        {
            return (byte)ReadRaw(1);
        }

        public bool ReadByte(ref byte value)
        {
            value = ReadByte();
            return !m_bFailed;
        }

        public bool ReadBool(ref bool value)
        {
            value = ReadByte() != 0;
            return !m_bFailed;
        }

        public bool ReadBoolEx()
        {
            return ReadByte() != 0;
        }

        public short ReadShort()
        {
            return (short)ReadRaw(2);
        }

        public bool ReadShort(ref short value)
        {
            value = ReadShort();
            return !m_bFailed;
        }

        public ushort ReadUShort()
        {
            return (ushort)ReadRaw(2);
        }

        public bool ReadUShort(ref ushort value)
        {
            value = ReadUShort();
            return !m_bFailed;
        }

        public int ReadInt()
        {
            return (int)ReadRaw(4);
        }

        public bool ReadInt(ref int value)
        {
            value = ReadInt();
            return !m_bFailed;
        }

        public uint ReadUInt()
        {
            return (uint)ReadRaw(4);
        }

        public bool ReadUInt(ref uint value)
        {
            value = ReadUInt();
            return !m_bFailed;
        }

        /// <summary>
        /// A ushort byte count followed by that many bytes.
        /// </summary>
        public string ReadString()
        {
            string value = string.Empty;
            ReadString(ref value, ReadUShort());
            return value;
        }

        /// <summary>
        /// Reads len bytes as text; trailing zero bytes are dropped.
        /// </summary>
        public bool ReadString(ref string value, int len)
        {
            value = string.Empty;
            if (len <= 0)
            {
                return !m_bFailed;
            }
            if (!Take(len))
            {
                return false;
            }
            int count = len;
            while (count > 0 && m_Buffer[m_nPos + count - 1] == 0)
            {
                --count;
            }
            value = Encoding.UTF8.GetString(m_Buffer, m_nPos, count);
            m_nPos += len;
            return true;
        }

        /// <summary>
        /// Saving is not done by the client: the stream only reads, so writes are ignored.
        /// </summary>
        public void WriteUShort(ushort value)
        {
        }
    }
}
