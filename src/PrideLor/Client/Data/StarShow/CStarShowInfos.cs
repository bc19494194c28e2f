/*
 * Record types for the star-show tables, each filled by reading one row from an XQFileStream field
 * by field in a fixed order. Load returns false and reads nothing when the stream is null or
 * closed. Because rows are read back to back from one stream, each Load has to read every field of
 * its row, even values it does not keep, so the next row starts at the right place. Each type's ID
 * property names the field that identifies a row, such as the level, the gift's item type, the
 * refresh count or the duration. CStarShowDataMgr holds these records and queries them through the
 * properties.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using UnityEngine;

namespace PrideLor.Client.Data.StarShow
{
    /// <summary>
    /// One agent's outfit: an id and a map from clothing part to a uint value.
    /// </summary>
    public class CStarShowAgentClothInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        uint m_Id;
        Dictionary<ItemCloth_Type, uint> m_ClothDic;

        #endregion

        #region Properties
        public uint ID
        {
            get { return m_Id; }
        }

        /// <summary>
        /// Returns the same dictionary every time, so changes made through it persist in the
        /// record.
        /// </summary>
        public Dictionary<ItemCloth_Type, uint> ClothDic
        {
            get { return m_ClothDic; }
        }
        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: a byte id, a ushort pair count, then that many pairs of a byte part type and
        /// a uint value.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                // The id is stored as a byte in the row and widened to uint here.
                m_Id = file.ReadByte();
                ushort clothCount = file.ReadUShort();
                m_ClothDic = new Dictionary<ItemCloth_Type, uint>();
                ItemCloth_Type type = ItemCloth_Type.ItemCloth_Type_Begin;
                uint roleType = 0;
                for (int i = 0; i < clothCount; i++)
                {
                    type = (ItemCloth_Type)file.ReadByte();
                    roleType = file.ReadUInt();
                    // A repeated part type logs an error and keeps the first value. The pair has
                    // already been read, so later pairs and rows stay aligned.
                    if (!m_ClothDic.ContainsKey(type))
                    {
                        m_ClothDic.Add(type, roleType);
                    }
                    else
                    {
                        Debug.LogError("CStarShowAgentClothInfo.Load m_ClothDic m_ClothDic has SameKey : "+type);
                    }
                }

                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
    }

    public class CStarShowGreetInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        byte m_Id;
        string m_StrAction;
        uint m_nExpressionId;
        string m_StrVoice;
        string m_StrGreet;

        #endregion

        #region Properties
        public string Action
        {
            get { return m_StrAction; }
        }

        public string Voice
        {
            get { return m_StrVoice; }
        }

        public uint ExpressionId
        {
            get { return m_nExpressionId; }
        }

        public string Greet
        {
            get { return m_StrGreet; }
        }

        public uint ID
        {
            get
            {
                return m_Id;
            }
        }

        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: byte id, action string, uint expression id, voice string, greeting text
        /// string.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {

                m_Id = file.ReadByte();
                m_StrAction =file.ReadString();
                m_nExpressionId = file.ReadUInt();
                m_StrVoice = file.ReadString();
                m_StrGreet = file.ReadString();
                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
    }
    public class CStarShowAgentActionInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        string m_StrActionName;

        #endregion

        #region Properties
        public uint ID
        {
            // Every record reports ID 1. The manager keeps these records in a list rather than
            // keying them, so only ActionName is used.
            get { return 1; }
        }

        public string ActionName
        {
            get { return m_StrActionName; }
        }


        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: a single string, the action name.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                m_StrActionName = file.ReadString();
                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
    }
    public class CStarShowLevelInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        byte m_nLevel;
        string m_StrHonour;
        byte m_nUnLockPose;
        byte m_nAnnounceLevel;
        int m_nRareRate;

        #endregion

        #region Properties
        /// <summary>
        /// ID and Level return the same byte.
        /// </summary>
        public uint ID
        {
            get { return m_nLevel; }
        }

        public byte Level
        {
            get { return m_nLevel; }
        }

        public string Honour
        {
            get { return m_StrHonour; }
        }

        public byte UnLockPose
        {
            get { return m_nUnLockPose; }
        }

        public byte AnnounceLevel
        {
            get { return m_nAnnounceLevel; }
        }

        public int RareRate
        {
            get { return m_nRareRate; }
        }

        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: byte level, honour string, byte unlock pose, byte announce level, int rare
        /// rate.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {

                m_nLevel = file.ReadByte();
                m_StrHonour=file.ReadString();
                m_nUnLockPose=file.ReadByte();
                m_nAnnounceLevel=file.ReadByte();
                m_nRareRate = file.ReadInt();
                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
    }
    public class CStarShowLevelUpInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        byte m_nLevel;
        /// <summary>
        /// Keyed by sex and filled only by Load, male first and female second.
        /// </summary>
        Dictionary<Sex_Type,CRewardInfo> m_RewardInfo;
        Dictionary<StarShowConditionType, int> m_ConditionDic;

        #endregion

        #region Properties
        public uint ID
        {
            get { return m_nLevel; }
        }
        public Dictionary<StarShowConditionType, int> ConditionDic
        {
            get { return m_ConditionDic; }
        }

        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: byte level, an int fashion condition, a ushort announce-condition count and
        /// that many ints, then a male and a female reward block read by CRewardInfo.Load.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                m_nLevel = file.ReadByte();
                // The stored level is raised by one before it becomes ID, so a stored 3 gives ID
                // 4. Because the field is a byte, a stored 255 wraps to 0.
                ++m_nLevel;
                StarShowConditionType type = StarShowConditionType.None;
                m_ConditionDic = new Dictionary<StarShowConditionType, int>();
                type = StarShowConditionType.Fashion;
                m_ConditionDic.Add(type, file.ReadInt());
                ushort announceConditionCount = file.ReadUShort();
                type = StarShowConditionType.Announce1; //公告起始值
                int id = 0;
                // Only the first three announce ints are kept, under Announce1 and the next two
                // enum values. Any beyond three are still read, so the reward blocks start in the
                // right place. For example, a count of 5 keeps ints 1 to 3 and drops ints 4 and 5.
                for (ushort i=0;i< announceConditionCount;i++)
                {
                    id = file.ReadInt();
                    if (i<3)//公告不会超过3条
                    {
                        m_ConditionDic.Add(type, id);
                        // Advances the enum through a byte cast to the next announce slot.
                        type = (StarShowConditionType) ((byte)(type + 1));
                    }
                }
                m_RewardInfo = new Dictionary<Sex_Type, CRewardInfo>();
                CRewardInfo info = new CRewardInfo();
                // The male reward is read first, then the female. If either block fails, the
                // method returns false and the dictionary keeps whatever was already added.
                if (info.Load(file))
                {
                    m_RewardInfo.Add(Sex_Type.Male, info);
                }
                else
                {
                    return false;
                }
                info = new CRewardInfo();
                if (info.Load(file))
                {
                    m_RewardInfo.Add(Sex_Type.Female, info);
                }
                else
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
        /// <summary>
        /// Returns null when that sex has no reward, or when Load stopped before the rewards.
        /// </summary>
        public CRewardInfo GetReward(Sex_Type sexType)
        {
            if (null!=m_RewardInfo&&m_RewardInfo.ContainsKey(sexType))
            {
                return m_RewardInfo[sexType];
            }
            return null;
        }
    }
    public class CStarShowAnnounceInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        ushort m_nId;
        byte m_nLevel;
        string m_StrTitle;
        string m_StrContent;

        #endregion

        #region Properties
        public uint ID
        {
            get { return m_nId; }
        }

        public byte Level
        {
            get { return m_nLevel; }
        }

        public string Title
        {
            get { return m_StrTitle; }
        }

        public string Content
        {
            get { return m_StrContent; }
        }
        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: ushort id, byte level, title string, content string.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {

                m_nId = file.ReadUShort();
                m_nLevel = file.ReadByte();
                m_StrTitle = file.ReadString();
                m_StrContent = file.ReadString();
                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
    }
    public class CStarShowGiftInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        uint m_nItemType;
        byte m_nFavorLevel;
        short m_nAddFavor;


        #endregion

        #region Properties
        public uint ID
        {
            get { return m_nItemType; }
        }

        public byte FavorLevel
        {
            get { return m_nFavorLevel; }
        }

        public short AddFavor
        {
            get { return m_nAddFavor; }
        }

        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: uint item type, byte favor level, short favor added, then one more short
        /// that is read and not kept.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {

                m_nItemType = file.ReadUInt();
                m_nFavorLevel= file.ReadByte();
                m_nAddFavor=file.ReadShort();
                file.ReadShort();
                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
    }
    public class CStarShowFavorInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        byte m_nFavor;
        string m_StrDescription;
        byte m_GreedId;


        #endregion

        #region Properties
        public uint ID
        {
            get { return m_nFavor; }
        }

        public string Description
        {
            get { return m_StrDescription; }
        }

        public byte GreedId
        {
            get { return m_GreedId; }
        }


        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: byte favor level, description string, then the byte greeting id that
        /// GetGreedIdBySendPresent returns for this level.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                m_nFavor= file.ReadByte();
                m_StrDescription=file.ReadString();
                m_GreedId = file.ReadByte();
                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
    }
    public class CStarShowRefreshInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        ushort m_nTimes;
        int m_nPrice;


        #endregion

        #region Properties
        public uint ID
        {
            get { return m_nTimes; }
        }

        public int Price
        {
            get { return m_nPrice; }
        }

        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: ushort count and int price. ID is the count, which GetRefreshPriceByCount
        /// treats as an upper bound.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                m_nTimes= file.ReadUShort();
                m_nPrice=file.ReadInt();
                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
    }
    public class CStarShowQuickFinishInfo : IStaticDataBase, IXQFileLoadable
    {
        #region IStuaticDataBase Implementation

        uint m_nDuration;
        int m_nPrice;

        #endregion

        #region Properties
        public uint ID
        {
            get { return m_nDuration; }
        }

        public int Price
        {
            get { return m_nPrice; }
        }

        #endregion
        #region IXQFileLoadable Implementation
        /// <summary>
        /// Row layout: uint duration and int price. ID is the duration, which
        /// GetQuickFinishByDuration compares against a rounded-up minute count.
        /// </summary>
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {

                m_nDuration = file.ReadUInt();
                m_nPrice = file.ReadInt();
                return true;
            }
            return false;
        }
        #endregion IXQFileLoadable Implementation
    }
}
