using System.Collections.Generic;

namespace PrideLor.Client.Network
{
    public delegate GameMsgBase MsgCreator();

    /// <summary>
    /// Makes the message object for an incoming type; MsgFactoryBuilder.BuilderFactory fills it.
    /// </summary>
    public class MsgFactory
    {
        private static Dictionary<GameMsgType, MsgCreator> s_ProductLines = new Dictionary<GameMsgType, MsgCreator>();

        public static void AddProductLine(MsgCreator creator, GameMsgType msgType)
        {
            s_ProductLines[msgType] = creator;
        }

        /// <summary>
        /// Null when no class reads this type.
        /// </summary>
        public static GameMsgBase CreateMsg(GameMsgType msgType)
        {
            MsgCreator creator;
            if (s_ProductLines.TryGetValue(msgType, out creator))
            {
                return creator();
            }
            return null;
        }

        public static bool HasProductLine(GameMsgType msgType)
        {
            return s_ProductLines.ContainsKey(msgType);
        }
    }
}
