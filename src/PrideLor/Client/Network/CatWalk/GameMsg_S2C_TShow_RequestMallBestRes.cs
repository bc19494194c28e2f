/*
 * Decodes the mall's featured outfit list as pairs of a clothing class byte and a cloth ID uint,
 * gathered into a dictionary keyed by class.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 演艺中心-商城搭配0按钮新功能,请求Mall首推服装接口返回
    /// </summary>
    public class GameMsg_S2C_TShow_RequestMallBestRes : GameMsgBase
    {
        /// <summary>
        /// Maps clothing class to the featured cloth ID; it stays null when the server sends no
        /// pairs.
        /// </summary>
        public Dictionary<byte, uint> m_dicMallBest;

        public GameMsg_S2C_TShow_RequestMallBestRes()
            : base(GameMsgType.MSG_S2C_TShow_RequestMallBestRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort nClothCount = DataIn.GetUShort();
            if (nClothCount > 0)
            {
                m_dicMallBest = new Dictionary<byte, uint>();
                for (int i = 0; i < nClothCount; ++i)
                {
                    byte nClothClass = DataIn.GetByte();
                    uint nClothID = DataIn.GetUInt();
                    // Dictionary.Add throws if the same class arrives twice, so each class is
                    // expected at most once per reply.
                    m_dicMallBest.Add(nClothClass, nClothID);
                }
            }
            return true;
        }

        /// <summary>
		/// 消息创建函数
		/// </summary>
		public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_TShow_RequestMallBestRes();
        }
    }
}
