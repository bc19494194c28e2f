/*
 * Holds per-player setting values and per-function new flags, each keyed by a type byte, and
 * refills both from a server buffer. doDecode reads two ushort-prefixed lists in a fixed order:
 * settings as byte key and int value, then flags as byte key and bool. Each dictionary is cleared
 * just before its own list is read, so a decode replaces rather than merges.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Player
{
    //玩家自定义的一些游戏内设置
    public class CGameSettingData
    {
        public Dictionary<byte, int> m_SomePlayerSetting = new Dictionary<byte,int>();
        public Dictionary<byte, bool> m_FunctionIsNew = new Dictionary<byte, bool>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_SomePlayerSetting.Clear();
            ushort playerSettingCount = DataIn.GetUShort();
            for (int i = 0; i < playerSettingCount; ++i)
            {
                byte type = DataIn.GetByte();
                int value = DataIn.GetInt();
                // A repeated key overwrites instead of throwing, so the last value wins. For
                // example, entries (5, 10) then (5, 20) leave 20 under key 5.
                if( false == m_SomePlayerSetting.ContainsKey(type)){
                    m_SomePlayerSetting.Add(type, value);
                }else{
                    m_SomePlayerSetting[type] = value;
                }
            }

            m_FunctionIsNew.Clear();
            playerSettingCount = DataIn.GetUShort();
            byte functionType = 0;
            bool isNew = false;
            for (int i = 0; i < playerSettingCount; ++i)
            {
                functionType = DataIn.GetByte();
                isNew = DataIn.GetBool();
                // Flags follow the same rule: for a duplicate function type, the later bool
                // replaces the earlier one.
                if (false == this.m_FunctionIsNew.ContainsKey(functionType)){
                    m_FunctionIsNew.Add(functionType, isNew);
                }else{
                    m_FunctionIsNew[functionType]= isNew;
                }
            }
        }
    }
}
