/*
 * Plain data holders for one ball (its direction and a reversed flag) and one round (its number,
 * its ball list and an empty flag that starts true).
 */
using System.Collections.Generic;

/// <summary>
/// 球Item
/// </summary>
public class AuditionBallInfo
{
    public AuditionBallType m_BallType;
    public bool m_bIsReverse; // 是否反转
}

/// <summary>
/// 回合信息,从1开始
/// </summary>
public class AuditionRoundInfo
{
    public int RoundNO;
    public List<AuditionBallInfo> BallList = new List<AuditionBallInfo>();
	public bool m_bAllEmpty = true;
}
