/*
 * Reads the couple animation rows into a list through the base _Load and hands that list out as
 * is. Load gives false for a null or closed stream, and otherwise whether the stream has not
 * failed.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Couple
{
    public class CoupleAnimationDataInfoMgr : StaticDataMgrBase
    {
        private List<CoupleAnimationInfo> m_Animations = new List<CoupleAnimationInfo>();

        public bool Load(XQFileStream file)
        {
            if (file == null || !file.IsOpen())
            {
                return false;
            }
            _Load<CoupleAnimationInfo>(file, m_Animations);
            return !file.IsFailed;
        }

        public List<CoupleAnimationInfo> GetCoupleAnimation()
        {
            return m_Animations;
        }
    }
}
