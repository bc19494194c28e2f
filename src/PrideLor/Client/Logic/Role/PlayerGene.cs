/*
 * Holds the player's genes keyed by gene ID, filled from a network buffer and edited one entry at
 * a time. UpdateEX must be called regularly. It accumulates frame time and, in whole 5-second
 * steps, lowers nParam2 of every Gene_Peruse gene by the seconds that passed, keeping the
 * remainder for the next call. Clone builds a new instance in which each GeneData is replaced by
 * its own Clone result.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Gene;

namespace PrideLor.Client.Logic.Role
{
    /**
     *      
     *      玩家自身RolePlayer的基因逻辑
     * 
     **/
    public class PlayerGene : System.ICloneable
    {
        /// <summary>
        /// Holds the seconds not yet taken off the genes; after each UpdateEX it is below 5.
        /// </summary>
        private float m_fElapseTime;
        /// <summary>
        /// 基因
        /// </summary>
        private Dictionary<ushort, GeneData> m_AllGene = new Dictionary<ushort, GeneData>();

        public Dictionary<ushort, GeneData> AllGene
        {
            get { return m_AllGene; }
        }

        /**
         * Clone
         * 
         * @return object 克隆的对象
         **/
        public object Clone()
        {
            PlayerGene gene = new PlayerGene();
            gene.m_fElapseTime = m_fElapseTime;

            foreach (KeyValuePair<ushort, GeneData> pair in m_AllGene)
            {
                GeneData data = pair.Value;
                GeneData newData = null;
                // A null entry stays null in the copy.
                if (data != null)
                {
                    newData = (GeneData)data.Clone();
                }

                gene.m_AllGene.Add(pair.Key, newData);
            }
            return gene;
        }

		/// <summary>
		/// These scratch values are recomputed on every UpdateEX, so Clone does not copy them.
		/// </summary>
		int mElapsetime = 0;
		int mIntervalcount = 0;
        /// <summary>
        /// 状态处理，判断基因阅读时间是否过了几个“s”，然后根据过的多少秒，将每个基因扣除这么多的时间
        /// </summary>
        public void UpdateEX()
        {
            m_fElapseTime += Time.deltaTime;
			// Counts whole 5-second steps: e.g. 12.3 s gives 2 steps, so 10 s is taken off every
			// Peruse gene and 2.3 s is kept.
			mIntervalcount = (int)(m_fElapseTime/5f);
            if (mIntervalcount>0)
            {
            	mElapsetime = 5 * mIntervalcount;						
                m_fElapseTime -= mElapsetime;
                foreach (KeyValuePair<ushort, GeneData> pair in m_AllGene)
                {
                    if (pair.Value.nType == (int)GeneAction.Gene_Peruse)
                    {
                        pair.Value.nParam2 -= mElapsetime; 
                    }
                }
            }
        }

        #region 基因的增删改
        /// <summary>
        /// 得到基因逻辑数据
        /// </summary>
        /// <param name="DataIn"></param>
        public void SerializeGene(NetReadBuffer DataIn)
        {
            // Reads a ushort count followed by that many encoded genes. The entries are added to
            // the ones already held; a gene whose ID is already present is still decoded, so the
            // buffer advances, but it is then dropped.
            ushort geneNum = DataIn.GetUShort();
            if (geneNum > 0)
            {
                for (int i = 0; i < geneNum; ++i)
                {
                    //加入逻辑串
                    GeneData geneData = new GeneData();
                    geneData.doDecode(DataIn);
                    AddGene(geneData);
                }
            }
        }
        /// <summary>
        /// 获取某个基因信息
        /// </summary>
        /// <param name="geneID">基因ID</param>
        /// <returns>null:当前基因不存在</returns>
        public GeneData GetGene(ushort geneID)
        {
            if (m_AllGene.ContainsKey(geneID))
            {
                return m_AllGene[geneID];
            }
            return null;
        }
        /// <summary>
        /// 增加一个基因
        /// </summary>
        /// <param name="geneData"></param>
        /// <returns>true:成功，false:失败</returns>
        public bool AddGene(GeneData geneData)
        {
            // Null data and IDs that already exist are refused, so the first entry for an ID wins.
            if (geneData != null && !m_AllGene.ContainsKey(geneData.nGeneID))
            {
                m_AllGene.Add(geneData.nGeneID, geneData);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 删除某个基因
        /// </summary>
        /// <param name="geneID"></param>
        public bool DelGene(ushort geneID)
        {
            if (m_AllGene.ContainsKey(geneID))
            {
                m_AllGene.Remove(geneID);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 清除所有基因数据
        /// </summary>
        public void ClearAllGene()
        {
            m_AllGene.Clear();
        }
        /// <summary>
        /// 更新某个基因信息
        /// </summary>
        /// <param name="geneID">基因ID</param>
        /// <param name="param2">修改后的参数值</param>
        /// <returns>true:成功，false:失败</returns>
        public bool ResetGene(ushort geneID, int param2)
        {
            // Changes only nParam2; an absent ID returns false and no entry is added.
            if (m_AllGene.ContainsKey(geneID))
            {
                m_AllGene[geneID].nParam2 = param2;
                return true;
            }
            return false;
        }
        #endregion
    }

}
