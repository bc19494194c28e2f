/*
 * Marks a drum ball with its inspector-set type, plus a key-ball flag and a round index assigned
 * at runtime.
 */
using UnityEngine;



public class TaiguDrumBall : MonoBehaviour {

    [SerializeField]
    private TaiguBallType m_BallType;
    private bool mKeyBall = false;
    private int mRoundIndex = 0;

    public TaiguBallType BallType
    {
        get
        {
            return m_BallType;
        }
    }

    public bool IsKeyBall
    {
        get
        {
            return mKeyBall;
        }
        set
        {
            mKeyBall = value;
        }
    }

    public int RoundIndex
    {
        get
        {
            return mRoundIndex;
        }
        set
        {
            mRoundIndex = value;
        }
    }
}
