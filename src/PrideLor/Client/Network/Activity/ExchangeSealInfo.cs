/*
 * Decodes the seal-exchange activity section. Instead of calling the base decoder, it reads the
 * type byte itself. On a match it marks the activity open, then reads the two picture names,
 * title, content and a counted reward list.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
	public class ExchangeSealInfo : CActivityCommonInfo
    {
		public string mTitle = string.Empty;
        public string mContent = string.Empty;
		public List<RewardItemElem> mListRewardElem = new List<RewardItemElem>();

        public override void doDecode(NetReadBuffer DataIn)
        {
			// The base decode is not called here. The header layout this method consumes is only
			// the type byte, followed by the picture-name fields when the type matches.
			m_ActivityType = DataIn.GetByte();
			if (CheckSelfActivityType())
			{
				m_ActivityOpen = true;
				m_HotPicName = DataIn.GetPerfixString();
				m_PictureName = DataIn.GetPerfixString();
				mTitle = DataIn.GetPerfixString();
				mContent = DataIn.GetPerfixString();
				ushort nCount = DataIn.GetUShort();
                for (int i = 0; i < nCount; ++i)
                {
					RewardItemElem itemElem = new RewardItemElem();
					itemElem.doDecode(DataIn);
                    mListRewardElem.Add(itemElem);
                }
			}
        }

        public override bool CheckSelfActivityType()
        {
			return m_ActivityType == (byte)ActivityType.ExchangeSeal;
        }

		/// <summary>
		/// Only the reward list is emptied. doDecode appends rewards without clearing, so this must
		/// run before the instance is decoded again.
		/// </summary>
		public void ClearData()
		{
			mListRewardElem.Clear();
		}
    }
}
