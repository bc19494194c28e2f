/*
 * Server message listing buffs: a ushort count, then that many BuffInfo records, decoded one after
 * another into m_ListBuffData.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_GetAllBuff : GameMsgBase
    {
	    public ushort m_Count;
	    public List<BuffInfo> m_ListBuffData = new List<BuffInfo>();

	    public GameMsg_S2C_GetAllBuff():base(GameMsgType.MSG_S2C_GetAllBuff)
	    {

	    }
	
	    public override bool doDecode(NetReadBuffer DataIn)
	    {
		    // The count is also kept in m_Count. The list is only ever appended to, never cleared,
		    // so each instance should decode once; a count of 0 leaves it empty.
		    m_Count = DataIn.GetUShort();
            for (int i = 0; i < m_Count; ++i)
            {
                BuffInfo buffData = new BuffInfo();
                buffData.doDecode(DataIn);
                m_ListBuffData.Add(buffData);
            }
		    return true;
	    }
	
	    // create msg
	    public static GameMsgBase CreateMsg()
	    {
		    return new GameMsg_S2C_GetAllBuff();
	    }
    };
}
