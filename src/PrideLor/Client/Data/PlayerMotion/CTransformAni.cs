/*
 * Loads transform animation records from a binary stream into a dictionary keyed by transform id,
 * each record holding a woman's and a man's animation name. CTransformAniMgr.LoadTransformAniInfo
 * reads a ushort count, has CTransformAni.Load read each record, then closes the stream, and
 * GetTransAniById serves lookups afterwards.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.PlayerMotion
{
    public class CTransformAni
    {
        public int TransformId { get; set; }
        public string WomanAniName { get; set; }
        public string ManAniName { get; set; }

        /// <summary>
        /// Reads an int id and then two strings in that fixed order, so the stream must sit at the
        /// start of a record; it returns true whatever was read.
        /// </summary>
        public bool Load(ref XQFileStream file)
        {
            TransformId = file.ReadInt();
            WomanAniName = file.ReadString();
            ManAniName = file.ReadString();
            return true;
        }
    }

    public class CTransformAniMgr
    {
        private Dictionary<int, CTransformAni> m_TransformAniDic = new Dictionary<int, CTransformAni>();

        public bool LoadTransformAniInfo(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                ushort nListCount = file.ReadUShort();
                // Earlier entries are dropped, so a reload replaces the table instead of merging
                // into it.
                m_TransformAniDic.Clear();
                CTransformAni TransInfo = null;
                for (int nIdx = 0; nIdx < nListCount; nIdx++)
                {
                    TransInfo = new CTransformAni();
                    TransInfo.Load(ref file);
                    // A TransformId that repeats in the stream makes Dictionary.Add throw
                    // ArgumentException.
                    m_TransformAniDic.Add(TransInfo.TransformId, TransInfo);
                }
                // The stream is closed once all records are read, so the caller must not read from
                // it afterwards.
                file.Close();
                return true;
            }
            return false;
        }

        public CTransformAni GetTransAniById(int transformId)
        {
            if (null != m_TransformAniDic && m_TransformAniDic.ContainsKey(transformId))
            {
                return m_TransformAniDic[transformId];
            }
            return null;
        }
    }
}
