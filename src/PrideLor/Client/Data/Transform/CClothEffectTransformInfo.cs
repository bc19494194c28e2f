/*
 * Defines four record types read from one effect-transform stream by StaticDataMgrBase._Load: suit
 * effect transforms, power configs, amusement styles and effect animations. Each Load reads its
 * fields in a fixed order with no tags, so the class layout and the file layout must change
 * together. Count-prefixed arrays are read as a ushort count followed by that many items. The
 * gender helpers return the male or female variant of a field from a bool.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Transform
{
    /// <summary>
    /// ID comes first in the file and is the key the manager indexes by. The male, female,
    /// animation, amusement and horn values feed the manager's reverse lookups.
    /// </summary>
    public class CClothEffectTransformInfo : IStaticDataBase, IXQFileLoadable
    {
        public uint ID { get; private set; }
        public string Name { get; private set; }
        public uint MaleTransformID { get; private set; }
        public uint MaleDanceTransformID { get; private set; }
        public uint FemaleTransformID { get; private set; }
        public uint FemaleDanceTransformID { get; private set; }
        public List<uint> ListPowerID = new List<uint>();
        public uint RightID { get; private set; }
        public uint EffectSuitID { get; private set; }
        public uint SealItemType { get; private set; }
        public string SealName { get; private set; }
        public string TitleName { get; private set; }
        public string TitleEffectResName { get; private set; }
        public string TitleEffectUIResName { get; private set; }
        public uint TitleEffectWidth { get; private set; }
        public string RoomSceneName { get; private set; }
        public uint AmusementID { get; private set; }
        public byte HornType { get; private set; }
        public uint AniID { get; private set; }

        public bool Load(XQFileStream xFs)
        {
            // Read as a signed int and cast, so a stored -1 becomes 4294967295.
            ID = (uint)xFs.ReadInt();
            Name = xFs.ReadString();
            MaleTransformID = xFs.ReadUInt();
            MaleDanceTransformID = xFs.ReadUInt();
            FemaleTransformID = xFs.ReadUInt();
            FemaleDanceTransformID = xFs.ReadUInt();
            // A ushort count followed by that many uint power IDs; a count of 0 leaves the list
            // empty.
            UInt16 arrSize = xFs.ReadUShort();
            for (int j = 0; j < arrSize; j++)
            {
                ListPowerID.Add(xFs.ReadUInt());
            }
            EffectSuitID = (uint)xFs.ReadInt();
            SealItemType = xFs.ReadUInt();
            SealName = xFs.ReadString();
            TitleName = xFs.ReadString();
            TitleEffectResName = xFs.ReadString();
            TitleEffectUIResName = xFs.ReadString();
            TitleEffectWidth = xFs.ReadUInt();
            // This value is read and discarded only to move the stream past it, so the fields
            // after it line up.
            xFs.ReadUInt();//头顶效果

            RoomSceneName = xFs.ReadString();
            AmusementID = xFs.ReadUInt();
            // Stored as a uint in the file and truncated to a byte, so 260 becomes 4.
            HornType = (byte)xFs.ReadUInt();
            AniID = xFs.ReadUInt();
            return true;
        }

        /// <summary>
        /// true gives the male transform; false gives the female one.
        /// </summary>
        public uint GetTransformID(bool isBoy)
        {
            if (isBoy)
            {
                return MaleTransformID;
            }
            return FemaleTransformID;
        }

        public uint GetDanceTransformID(bool isBoy)
        {
            if (isBoy)
            {
                return MaleDanceTransformID;
            }
            return FemaleDanceTransformID;
        }
    }

    /// <summary>
    /// A suit power entry: the ID, a name, and the suit count read as a signed int.
    /// </summary>
    public class CPowerConfig : IStaticDataBase, IXQFileLoadable
    {
        public uint ID { get; set; }
        public string Name { get; set; }
        public int NeedSuitCount { get; set; }

        public bool Load(XQFileStream xFs)
        {
            ID = (uint)xFs.ReadInt();
            Name = xFs.ReadString();
            NeedSuitCount = xFs.ReadInt();
            return true;
        }

    }

    /// <summary>
    /// A style record of four atlas and sprite name strings following the ID.
    /// </summary>
    public class AmusementStyleInfo : IStaticDataBase, IXQFileLoadable
    {
        public uint ID { get; private set; }
        public string BackgroundAtlas { get; private set; }
        public string BackgroundSprite { get; private set; }
        public string TitleBgAtlas { get; private set; }
        public string TitleBgSprite { get; private set; }

        public bool Load(XQFileStream xFs)
        {
            ID = (uint)xFs.ReadInt();
            BackgroundAtlas = xFs.ReadString();
            BackgroundSprite = xFs.ReadString();
            TitleBgAtlas = xFs.ReadString();
            TitleBgSprite = xFs.ReadString();

            return true;
        }
    }

    public class ClothEffectAniInfo : IStaticDataBase, IXQFileLoadable
    {
        public uint ID { get; private set; }

        public string MaleWorldStand { get; private set; }
        public string FemaleWorldStand { get; private set; }
        public List<string> MaleStandList = new List<string>();
        public List<string> FemalealeStandList = new List<string>();

        public uint MaleTransform { get; private set; }

        public uint FemalelTransform { get; private set; }
        /// <summary>
        /// Unlike the other fields, this one has a public setter, so callers can change it after
        /// loading.
        /// </summary>
        public uint AllTransform { set; get; }

        /// <summary>
        /// Two count-prefixed string lists follow the world stand names: male first, then female.
        /// </summary>
        public bool Load(XQFileStream xFs)
        {
            ID = (uint)xFs.ReadInt();
            MaleWorldStand = xFs.ReadString();
            FemaleWorldStand = xFs.ReadString();
            UInt16 arrSize = xFs.ReadUShort();
            for (int j = 0; j < arrSize; j++)
            {
                MaleStandList.Add(xFs.ReadString());
            }
            arrSize = xFs.ReadUShort();
            for (int j = 0; j < arrSize; j++)
            {
                FemalealeStandList.Add(xFs.ReadString());
            }
            MaleTransform = (uint)xFs.ReadInt();
            FemalelTransform = (uint)xFs.ReadInt();
            AllTransform = (uint)xFs.ReadInt();
            return true;
        }

        /// <summary>
        /// Returns the record's own list, not a copy, so changes made by callers affect the loaded
        /// data.
        /// </summary>
        public List<string> GetStandAniList(bool isBoy)
        {
            if (isBoy)
            {
                return MaleStandList;
            }
            return FemalealeStandList;
        }

        public string GetWorldStand(bool isBoy)
        {
            if (isBoy)
            {
                return MaleWorldStand;
            }
            return FemaleWorldStand;
        }

    }
}
