namespace PrideLor.Client.Network
{
    /// <summary>
    /// Base of every message: its type and the body it reads (doDecode) or writes (doEncode).
    /// </summary>
    public class GameMsgBase
    {
        private GameMsgType m_nMsgType;

        public GameMsgBase(GameMsgType msgType)
        {
            m_nMsgType = msgType;
        }

        public GameMsgBase(ushort msgType)
        {
            m_nMsgType = (GameMsgType)msgType;
        }

        public GameMsgType MsgType
        {
            get { return m_nMsgType; }
        }

        public virtual bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public virtual bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        /// <summary>
        /// Reads the body; false when doDecode refuses it or reads past its end.
        /// </summary>
        public bool Decode(byte[] body)
        {
            NetReadBuffer dataIn = new NetReadBuffer(body);
            bool bOk = doDecode(dataIn);
            return bOk && !dataIn.ReadError;
        }

        /// <summary>
        /// The whole frame: length of what follows (int), the type (ushort), the body. Null when
        /// doEncode refuses.
        /// </summary>
        public byte[] EncodeFrame()
        {
            NetWriteBuffer dataOut = new NetWriteBuffer();
            dataOut.PutInt(0);
            dataOut.PutUShort((ushort)m_nMsgType);
            if (!doEncode(dataOut))
            {
                return null;
            }
            dataOut.SetIntAt(0, dataOut.Length - 4);
            return dataOut.ToArray();
        }
    }
}
