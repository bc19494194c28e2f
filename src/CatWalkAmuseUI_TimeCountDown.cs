/*
 * Sets one label from the catwalk time stage: fixed tips after the battle or during PK, and an
 * entry-time message while backstage.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Data.Tips;

public class CatWalkAmuseUI_TimeCountDown : MonoBehaviour 
{
	[SerializeField]
	private UILabel						m_txtValue;

	public void InitTimeCountDown(uint nFightTime)
	{
		switch (CatWalkData.TimeStage)
		{
			case CatWalkTimeStage.BackstagePhoto:
			{	
				m_txtValue.text = SystemTips.GetTipsContent("CatWalkAmuse_BattleEnd");
			}
			break;
			case CatWalkTimeStage.PKing:
			{
				m_txtValue.text = SystemTips.GetTipsContent("CatWalkAmuse_PKing");
			}
			break;
			case CatWalkTimeStage.BackstageNormal:
			case CatWalkTimeStage.BackstageLock:
			{
				// nFightTime is in seconds and converted by CommonFunc. Month and day are
				// unpadded, while hour and minute get two digits, so 9:05 shows "09:05".
				DateTime dtFightTime = new DateTime(CommonFunc.ConvertSecondToDateTime(nFightTime).Ticks);

				m_txtValue.text = SystemTips.GetTipsContent("CatWalkAmuse_Enter"
															,new string[]{"",
																			dtFightTime.Month.ToString(),
																			dtFightTime.Day.ToString(),
                                                                            dtFightTime.Hour.ToString("D2") + ":" + dtFightTime.Minute.ToString("D2")});
			}
			break;
			// Any other stage leaves the label unchanged.
			default: break;
		}
	}
}
