/*
 * Holds client-side progress data for cloth effects: handbook completion per suit, seven-color
 * progress per suit, and a suit's transform ID with its power IDs. Each type fills itself from a
 * NetReadBuffer through doDecode and implements ICloneable. Clone builds a new instance with fresh
 * collections that hold the same values. The decoders add to collections without clearing them
 * first, so decoding into an already filled instance keeps its old entries alongside the new ones.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Player
{
    public class ClothEffectHandbookProgress : ICloneable
    {
        /// <summary>
        /// 批次
        /// </summary>
        public uint m_SuitID;
        /// <summary>
        /// 完成百分比  1%为单位 100%为100
        /// </summary>
        public uint m_CompleteProgress;


        /// <summary>
        /// Copies both uint fields into a new object; the class has no reference members to share.
        /// </summary>
        public Object Clone()
        {
            return new ClothEffectHandbookProgress()
            {
                m_SuitID = this.m_SuitID,
                m_CompleteProgress = this.m_CompleteProgress,
            };

        }

        /// <summary>
        /// The suit ID is read as a ushort and widened into the uint field, then the progress is
        /// read as a full uint.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_SuitID = DataIn.GetUShort();
            m_CompleteProgress = DataIn.GetUInt();
        }

        
    }
    /// <summary>
    /// Per-suit progress for each seven-color type.
    /// </summary>
    public class ClothEffectSevenColorProgress : ICloneable
    {
        public UInt32 m_SuitId;
        public Dictionary<ClothEffectSevenColorType, ushort> mDicColorProcess = new Dictionary<ClothEffectSevenColorType, ushort>();

        /// <summary>
        /// Copies each pair into the clone's own dictionary, so later adds or removals on either
        /// dictionary do not affect the other.
        /// </summary>
        public object Clone()
        {
            ClothEffectSevenColorProgress clothEffectSevenColorProgress = new ClothEffectSevenColorProgress();
            clothEffectSevenColorProgress.m_SuitId = m_SuitId;
            foreach(KeyValuePair<ClothEffectSevenColorType, ushort> pair in mDicColorProcess)
            {
                clothEffectSevenColorProgress.mDicColorProcess.Add(pair.Key, pair.Value);
            }

            return clothEffectSevenColorProgress;
        }

        /// <summary>
        /// Reads a ushort suit ID, a ushort count, then for each entry a byte color type and a
        /// ushort progress.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_SuitId = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                ClothEffectSevenColorType colorType = (ClothEffectSevenColorType)DataIn.GetByte();
                ushort process = DataIn.GetUShort();
                // A color type already present keeps its earlier value, but the duplicate is still
                // read so the stream stays aligned. For example, entries (1, 30) then (1, 50)
                // leave 30 under key 1.
                if (!mDicColorProcess.ContainsKey(colorType))
                    mDicColorProcess.Add(colorType, process);
            }
        }

        /// <summary>
        /// Returns 0 for a color type with no entry, so a missing entry looks the same as zero
        /// progress.
        /// </summary>
        public ushort GetProgress(ClothEffectSevenColorType colorType)
        {
            if (mDicColorProcess.ContainsKey(colorType))
                return mDicColorProcess[colorType];
            return 0;
        }

    }
    public class PlayerClothEffectSuit : ICloneable
    {
       
        public uint m_ClothEffectTransformID;

        public List<uint> m_ListPowerID = new List<uint>();

        public void doDecode(NetReadBuffer DataIn)
        {
            // Reads the transform ID, a ushort count, then that many uint power IDs, appending
            // each one to m_ListPowerID.
            m_ClothEffectTransformID = DataIn.GetUInt();
            ushort powerCount = DataIn.GetUShort();
            uint powerID = 0;
            for (int i = 0; i < powerCount; ++i)
            {
                powerID = DataIn.GetUInt();
                m_ListPowerID.Add(powerID);
            }
        }

        /// <summary>
        /// Converts the enum to a byte and then to a uint before the list lookup, so it matches a
        /// stored power ID equal to that byte value.
        /// </summary>
        public bool HasPower(EClothEffectPower powerType)
        {
            uint powerInt = (Byte)powerType;
            if (m_ListPowerID.Contains(powerInt))
            {
                return true;
            }
            else
                return false;
        }

        #region ICloneable 成员

        /// <summary>
        /// AddRange copies the IDs into the clone's own list, so the two lists change
        /// independently.
        /// </summary>
        public object Clone()
        {
            PlayerClothEffectSuit clonePlayerClothEffectSuit = new PlayerClothEffectSuit();
            clonePlayerClothEffectSuit.m_ClothEffectTransformID = this.m_ClothEffectTransformID;
            clonePlayerClothEffectSuit.m_ListPowerID.AddRange(this.m_ListPowerID);
            return clonePlayerClothEffectSuit;
        }
        #endregion
    }
}
