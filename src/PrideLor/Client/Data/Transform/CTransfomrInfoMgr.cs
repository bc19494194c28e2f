/*
 * Holds the transform tables and builds reverse-lookup indexes over them. Load reads the
 * CTransformInfo table. LoadEffectTransfrom reads four tables one after another from a single
 * stream: effect transforms, power configs, amusement styles and effect animations. The callbacks
 * passed to _Load fill the link maps as each record is read, for example cloth item to transform
 * ID, and male or female transform, amusement, animation or horn to effect ID. Lookups return null
 * or 0 when nothing matches. The link maps and the theme list are never cleared, so a reload
 * overwrites or adds entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Transform
{
    public class CTransfomrInfoMgr : StaticDataMgrBase
    {
        /// <summary>
        /// 形象表
        /// </summary>
        private Dictionary<uint, CTransformInfo> mDicTransformInfo = new Dictionary<uint, CTransformInfo>();

        /// <summary>
        /// 形象表
        /// </summary>
        private Dictionary<uint, CClothEffectTransformInfo> mDicEffectTransfromInfo = new Dictionary<uint, CClothEffectTransformInfo>();
        /// <summary>
        /// 风格表
        /// </summary>
        private Dictionary<uint, AmusementStyleInfo> mDicAmusementStyleInfo = new Dictionary<uint, AmusementStyleInfo>();

        private Dictionary<uint, ClothEffectAniInfo> mDicClothEffectAniInfo = new Dictionary<uint, ClothEffectAniInfo>();

        /// <summary>
        /// Maps a CTransformInfo AllCloth value to that record's ID; filled by CreateTransformLink.
        /// </summary>
        private Dictionary<uint, uint> mDicLinkCloth = new Dictionary<uint, uint>();

        /// <summary>
        /// 风格与形象关联表
        /// </summary>
        private Dictionary<Int32, uint> mDicLinkAmusement = new Dictionary<int, uint>();

        /// <summary>
        /// 形象表ID与套装形象的对应ID
        /// </summary>
        private Dictionary<uint, uint> mDicLinkTransform = new Dictionary<uint, uint>();

        /// <summary>
        /// 形象表ID(女生)与套装形象的对应ID (女的形象表ID不一样)
        /// </summary>
        private Dictionary<uint, uint> mDicLinkTransformGirl = new Dictionary<uint, uint>();

        /// <summary>
        /// 角色动作ID与套装形象的对应ID 技能动画要用到
        /// </summary>
        private Dictionary<uint, uint> mDicLinkClothEffectAni = new Dictionary<uint, uint>();

        /// <summary>
        /// Maps a horn type to an effect-transform ID; only its keys are read, by IsThemeHorn.
        /// </summary>
        private Dictionary<byte, uint> mDicLiknHorn = new Dictionary<byte, uint>();

        /// <summary>
        /// Each animation record adds three IDs, so duplicates and zeros can appear here.
        /// </summary>
        private List<uint> mListThemeAni = new List<uint>();
        /// <summary>
        /// 各个套装动作以上同穿才能触发
        /// </summary>
        private Dictionary<uint, CPowerConfig> mDicPowerConfigInfo = new Dictionary<uint, CPowerConfig>();
        /// <summary>
        /// 形象信息
        /// </summary>
        public Dictionary<uint, CClothEffectTransformInfo> DicEffectTransfromInfo { get { return mDicEffectTransfromInfo; } }

        /// <summary>
        /// 加载
        /// </summary>
        public bool Load(XQFileStream xFs)
        {
            // Returns true even when the stream is null or closed and nothing was loaded.
            if (null != xFs && xFs.IsOpen())
            {
                // _Load calls the callback for every record, including ID 0 and duplicate records
                // that the dictionary skips, so a link can name a record that was not stored.
                _Load<CTransformInfo>(xFs, mDicTransformInfo, CreateTransformLink);
                xFs.Close();
            }
            return true;
        }

        /// <summary>
        /// 加载形象表
        /// </summary>
        public bool LoadEffectTransfrom(XQFileStream xFs)
        {
            if (null != xFs && xFs.IsOpen())
            {
                // The calls must follow the table order in the file, since each read starts where
                // the previous table ended.
                _Load<CClothEffectTransformInfo>(xFs, mDicEffectTransfromInfo, CreateClothEffectTransformLink);
                _Load<CPowerConfig>(xFs, mDicPowerConfigInfo);
                _Load<AmusementStyleInfo>(xFs, mDicAmusementStyleInfo);
                _Load<ClothEffectAniInfo>(xFs, mDicClothEffectAniInfo, CreateThemeAniList);
                xFs.Close();
            }
            return true;
        }

        private void CreateTransformLink(CTransformInfo info, ushort queue)
        {
            if (info != null)
            {
                // The last record wins for a shared AllCloth value. If records 10 and 12 both have
                // AllCloth 500, 500 maps to 12.
                mDicLinkCloth[info.AllCloth] = info.ID;
            }
        }

        private void CreateClothEffectTransformLink(CClothEffectTransformInfo info, ushort queue)
        {
            if (info != null)
            {
                // The same last-record-wins rule applies to each map. The amusement ID is cast to
                // int to match that map's key type.
                mDicLinkAmusement[(int)info.AmusementID] = info.ID;
                mDicLinkTransform[info.MaleTransformID] = info.ID;
                mDicLinkTransformGirl[info.FemaleTransformID] = info.ID;
                mDicLinkClothEffectAni[info.AniID] = info.ID;
                mDicLiknHorn[info.HornType] = info.ID;
            }
        }

        private void CreateThemeAniList(ClothEffectAniInfo info, ushort queue)
        {
            // Values are appended even if already present, so Contains in IsThemeCoupleAni still
            // works, while the list keeps growing across reloads.
            mListThemeAni.Add(info.MaleTransform);
            mListThemeAni.Add(info.FemalelTransform);
            mListThemeAni.Add(info.AllTransform);
        }

        /// <summary>
        /// 根据形象ID获取形象信息
        /// </summary>
        public CTransformInfo GetTransformInfo(uint transformId)
        {
            CTransformInfo info = null;
            mDicTransformInfo.TryGetValue(transformId, out info);
            return info;
        }

        /// <summary>
        /// If the effect ID is unknown, transform ID 0 is looked up. _Load never stores ID 0, so
        /// the result is null.
        /// </summary>
        public CTransformInfo GetTransformInfoByClothEffectTransformID(uint clothEffectTransformId, bool isBoy)
        {
            uint transormId = 0;
            CClothEffectTransformInfo info = GetClothEffectTransform(clothEffectTransformId);
            if (info != null)
            {
                transormId = info.GetTransformID(isBoy);
            }
            CTransformInfo transformInfo = GetTransformInfo(transormId);
            return transformInfo;
        }

        public CClothEffectTransformInfo GetClothEffectTransform(uint clothEffectTransform)
        {
            CClothEffectTransformInfo info = null;
            mDicEffectTransfromInfo.TryGetValue(clothEffectTransform, out info);
            return info;
        }

        public ClothEffectAniInfo GetClothEffectAniInfo(uint aniID)
        {
            ClothEffectAniInfo info = null;
            mDicClothEffectAniInfo.TryGetValue(aniID, out info);
            return info;
        }

        public ClothEffectAniInfo GetClothEffectAniInfoByClothEffectTransformID(uint clothEffectTransformID)
        {
            ClothEffectAniInfo info = null;
            CClothEffectTransformInfo amusementInfo = GetClothEffectTransform(clothEffectTransformID);
            if (amusementInfo != null)
            {
                info = GetClothEffectAniInfo(amusementInfo.AniID);
            }
            return info;
        }

        /// <summary>
        /// 获取风格信息
        /// </summary>
        public AmusementStyleInfo GetStyleInfo(uint id)
        {
            AmusementStyleInfo info = null;
            mDicAmusementStyleInfo.TryGetValue(id, out info);
            return info;
        }

        /// <summary>
        /// 根据角色信息获取套装表信息
        /// </summary>
        public CClothEffectTransformInfo GetClothEffectTransformByTransformID(uint transformID, bool isBoy)
        {
            // An unmatched transform gives 0, and GetClothEffectTransform(0) then returns null,
            // since ID 0 is never stored.
            uint transformEffectID = GetClothEffectTransformIDByTransformID(transformID, isBoy);

            return GetClothEffectTransform(transformEffectID);
        }

        /// <summary>
        /// 根据物品ID-服装表ID获取形象ID
        /// </summary>
        public uint GetTransformIDByItemType(uint itemType)
        {
            // Returns 0 when no transform has this AllCloth value.
            uint transformID = 0;
            mDicLinkCloth.TryGetValue(itemType, out transformID);
            return transformID;
        }

        public uint GetClothEffectTransformIDByAmusementID(Int32 amusementID)
        {
            uint transormID = 0;
            mDicLinkAmusement.TryGetValue(amusementID, out transormID);
            return transormID;
        }

        /// <summary>
        /// 根据角色形象表ID获取套装形象表ID
        /// </summary>
        public uint GetClothEffectTransformIDByTransformID(uint transformID, bool isBoy)
        {
            // Male and female transforms have separate maps, because the same effect record links
            // different transform IDs for each gender.
            uint clothEffectTransformID = 0;
            if (isBoy)
            {
                mDicLinkTransform.TryGetValue(transformID, out clothEffectTransformID);
            }
            else
            {
                mDicLinkTransformGirl.TryGetValue(transformID, out clothEffectTransformID);
            }
            return clothEffectTransformID;
        }

        /// <summary>
        /// 根据角色动作ID(技能使用的ID)获取套装形象表ID
        /// </summary>
        public uint GetClothEffectTransformIDByAniID(uint aniID)
        {
            uint clothEffectTransformID = 0;
            return clothEffectTransformID;
        }

        /// <summary>
        /// 是否是组合技能
        /// </summary>
        public Boolean IsThemeCoupleAni(uint aniID)
        {
            // A linear search over all theme animation IDs gathered at load time.
            if (mListThemeAni.Contains(aniID))
            {
                return true;
            }
            return false;
        }

        public Boolean IsThemeHorn(byte hornType)
        {
            if (mDicLiknHorn.ContainsKey(hornType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取套装配置信息
        /// </summary>
        public CPowerConfig GetPowerConfigInfo(uint powerID)
        {
            // Returns null when the power ID is absent.
            CPowerConfig cpc = null;
            mDicPowerConfigInfo.TryGetValue(powerID, out cpc);
            if (null != cpc)
                return cpc;
            return null;
        }
    }
}
