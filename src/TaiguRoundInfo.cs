/*
 * Holds one round's ball types and a flag that starts true.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaiguRoundInfo 
{
    public List<TaiguBallType> BallList = new List<TaiguBallType>();
    public bool m_bAllEmpty = true;
}
