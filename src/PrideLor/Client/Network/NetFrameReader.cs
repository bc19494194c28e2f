using System;

namespace PrideLor.Client.Network
{
    /// <summary>
    /// Cuts a byte stream into frames (int length of what follows, ushort GameMsgType, body),
    /// however the bytes were split when read.
    /// </summary>
    public class NetFrameReader
    {
        private byte[] m_Data = new byte[4096];
        private int m_nCount = 0;

        public void Append(byte[] data, int count)
        {
            if (m_nCount + count > m_Data.Length)
            {
                Array.Resize(ref m_Data, Math.Max(m_Data.Length * 2, m_nCount + count));
            }
            Buffer.BlockCopy(data, 0, m_Data, m_nCount, count);
            m_nCount += count;
        }

        /// <summary>
        /// False while no whole frame is buffered; throws on a length no frame can have.
        /// </summary>
        public bool TryGetFrame(out GameMsgType msgType, out byte[] body)
        {
            msgType = 0;
            body = null;
            if (m_nCount < 4)
            {
                return false;
            }
            int len = m_Data[0] | (m_Data[1] << 8) | (m_Data[2] << 16) | (m_Data[3] << 24);
            if (len < 2)
            {
                throw new InvalidOperationException("bad frame length " + len);
            }
            if (m_nCount < 4 + len)
            {
                return false;
            }
            msgType = (GameMsgType)(m_Data[4] | (m_Data[5] << 8));
            body = new byte[len - 2];
            Buffer.BlockCopy(m_Data, 6, body, 0, len - 2);
            m_nCount -= 4 + len;
            Buffer.BlockCopy(m_Data, 4 + len, m_Data, 0, m_nCount);
            return true;
        }
    }
}
