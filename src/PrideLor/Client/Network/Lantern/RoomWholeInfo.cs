using System.Collections.Generic;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The whole state of an ordinary dance room as the create, enter and match messages carry
    /// it: settings, chosen music, the open/closed state of each position and the players.
    /// </summary>
    public class RoomWholeInfo
    {
        public const int MaxDancerPos = 4;
        public const int MaxAudiencePos = 4;

        public uint m_nRoomID;
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public bool m_bHasPwd;
        /// <summary>
        /// CreateRoomType.
        /// </summary>
        public byte m_nRoomType = 1;
        public byte m_nRoomState;
        public byte m_nRoomColor;
        public byte m_nScene;
        public short m_nMusic;
        public byte m_nMode;
        public byte m_nLevel;
        /// <summary>
        /// RoomDanceMode.
        /// </summary>
        public byte m_nDanceMode;
        /// <summary>
        /// The theme of a theme room: the cloth effect transform of its host's suit; 0: none.
        /// </summary>
        public uint m_nClothEffectTransformID;
        /// <summary>
        /// RoomPosState of each dancer and audience position.
        /// </summary>
        public byte[] m_szPosDancer = new byte[MaxDancerPos];
        public byte[] m_szPosAudience = new byte[MaxAudiencePos];

        public List<RoomPlayerInfo> m_lstDancer = new List<RoomPlayerInfo>();
        public List<RoomPlayerInfo> m_lstAudience = new List<RoomPlayerInfo>();

        public RoomWholeInfo()
        {
        }

        /// <summary>
        /// Wire order: id, name, password, password flag, room type, state, colour, scene, music
        /// (short), mode, level, dance mode, theme (uint), 4 dancer position states, 4 audience position states,
        /// then the dancers and the audience, each a ushort count and that many players.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_nRoomType = DataIn.GetByte();
            m_nRoomState = DataIn.GetByte();
            m_nRoomColor = DataIn.GetByte();
            m_nScene = DataIn.GetByte();
            m_nMusic = DataIn.GetShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_nDanceMode = DataIn.GetByte();
            m_nClothEffectTransformID = DataIn.GetUInt();
            for (int i = 0; i < MaxDancerPos; ++i)
            {
                m_szPosDancer[i] = DataIn.GetByte();
            }
            for (int i = 0; i < MaxAudiencePos; ++i)
            {
                m_szPosAudience[i] = DataIn.GetByte();
            }

            m_lstDancer.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RoomPlayerInfo info = new RoomPlayerInfo();
                info.doDecode(DataIn);
                m_lstDancer.Add(info);
            }

            m_lstAudience.Clear();
            nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RoomPlayerInfo info = new RoomPlayerInfo();
                info.doDecode(DataIn);
                m_lstAudience.Add(info);
            }
        }

        /// <summary>
        /// The writing side of doDecode, in the same order.
        /// </summary>
        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutString(m_strRoomName);
            DataOut.PutString(m_strRoomPwd);
            DataOut.PutBool(m_bHasPwd);
            DataOut.PutByte(m_nRoomType);
            DataOut.PutByte(m_nRoomState);
            DataOut.PutByte(m_nRoomColor);
            DataOut.PutByte(m_nScene);
            DataOut.PutShort(m_nMusic);
            DataOut.PutByte(m_nMode);
            DataOut.PutByte(m_nLevel);
            DataOut.PutByte(m_nDanceMode);
            DataOut.PutUInt(m_nClothEffectTransformID);
            for (int i = 0; i < MaxDancerPos; ++i)
            {
                DataOut.PutByte(m_szPosDancer[i]);
            }
            for (int i = 0; i < MaxAudiencePos; ++i)
            {
                DataOut.PutByte(m_szPosAudience[i]);
            }
            DataOut.PutUShort((ushort)m_lstDancer.Count);
            for (int i = 0; i < m_lstDancer.Count; ++i)
            {
                m_lstDancer[i].doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)m_lstAudience.Count);
            for (int i = 0; i < m_lstAudience.Count; ++i)
            {
                m_lstAudience[i].doEncode(DataOut);
            }
        }
    }
}
