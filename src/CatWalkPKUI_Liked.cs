/*
 * Runs the like and cheer buttons in a cat-walk battle. Each button has a TweenFilledSprite
 * overlay that plays while a cooldown runs and is frozen in place when the action is not allowed.
 * Clicks send like or call messages to the server and record the click time in CatWalkBattleData.
 * A server call notice shows a message box for five seconds.
 */
using PrideLor.Client.Loader;
using UnityEngine;
using System.Collections;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.DanceGroup;


public class CatWalkPKUI_Liked : NetMonoBehaviour
{
    [SerializeField] TweenAlpha m_tweenMsgBox = null;
    [SerializeField] TweenFilledSprite m_btnLiked = null;
    [SerializeField] TweenFilledSprite m_btnMessage = null;
    [SerializeField] GameObject m_objLiked = null;
    [SerializeField] GameObject m_objMessage = null;

    void Start()
    {
        // Subscribes to the server's call notice, which restarts the message box timer.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyCalled, new NetMsgProcessor(OnMsgBeCallMessage));

        this.m_tweenMsgBox.gameObject.SetActive(false);
    }

    public void EnableLiked(bool isEnable)
    {
        if (isEnable == true)
        {
            this.m_objLiked.SetActive(true);
            this.m_objMessage.SetActive(true);

            // A non-zero value is the cooldown still left, and it becomes the overlay's duration
            // so the fill ends when the cooldown does.
            float gtLikeCD = CatWalkBattleData.GetCurrentLikeCD();
            if (CatWalkBattleData.HasLikeCount == true)
            {
                if (gtLikeCD != 0)
                {
                    this.m_btnLiked.gameObject.SetActive(true);
                    this.m_btnLiked.Reset();
                    this.m_btnLiked.Play(true);
                    this.m_btnLiked.duration = gtLikeCD;
                }
                else
                {
                    this.m_btnLiked.gameObject.SetActive(false);
                    // With no cooldown left, the overlay is hidden and its duration goes back to
                    // the full click cooldown for the next click.
                    this.m_btnLiked.duration = CatWalkBattleData.LikedClickCD;
                }
            }
            else
            {
                // With no likes left, the overlay is reset to its start and disabled, so it stays
                // visible and frozen over the button.
                this.m_btnLiked.gameObject.SetActive(true);

                this.m_btnLiked.Reset();
                this.m_btnLiked.enabled = false;
            }

            // Only ViceLeader and Leader may cheer; everyone else gets a frozen overlay over the
            // cheer button.
            if (MyDanceGroupData.m_MyPosition == (byte)PositionLev.Leader || MyDanceGroupData.m_MyPosition == (byte)PositionLev.ViceLeader)
            {
                float gtMessageCD = CatWalkBattleData.GetCurrentMessageCD();
                if (gtMessageCD != 0)
                {
                    this.m_btnMessage.gameObject.SetActive(true);
                    this.m_btnMessage.Reset();
                    this.m_btnMessage.Play(true);
                    this.m_btnMessage.duration = gtMessageCD;
                }
                else
                {
                    this.m_btnMessage.gameObject.SetActive(false);
                    this.m_btnMessage.duration = CatWalkBattleData.LikedMessageCD;
                }
            }
            else
            {
                // Same frozen overlay as for an exhausted like count, covering the cheer button.
                this.m_btnMessage.Reset();
                this.m_btnMessage.enabled = false;
                this.m_btnMessage.gameObject.SetActive(true);
            }
        }
        else
        {
            this.m_objLiked.SetActive(false);
            this.m_objMessage.SetActive(false);
        }
    }

    private void OnMsgBeCallMessage(GameMsgBase msg)
    {
        // Stopping first restarts the five-second timer, so repeated notices keep the box open for
        // five seconds after the latest one. The string form is used so that StopCoroutine can
        // find the coroutine started by StartCoroutine.
        StopCoroutine("ShowMsgBox");
        StartCoroutine("ShowMsgBox");
    }

    private IEnumerator ShowMsgBox()
    {
        if (this.m_tweenMsgBox != null)
        {
            this.m_tweenMsgBox.gameObject.SetActive(true);
            this.m_tweenMsgBox.Play(true);

            yield return new WaitForSeconds(5);

            this.m_tweenMsgBox.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("CatWalkPKUI_Liked ShowMsgBox, m_tweenMsgBox can not be null.");
        }
    }



    // When Click Liked Button, send to server
    private void OnClickLiked()
    {
        // The cooldown overlay and the local like count change only while likes remain, but the
        // like message is sent in either case.
        if (this.m_btnLiked != null && CatWalkBattleData.HasLikeCount == true)
        {
            this.m_btnLiked.gameObject.SetActive(true);

            this.m_btnLiked.enabled = true;
            this.m_btnLiked.Reset();
            this.m_btnLiked.Play(true);

            CatWalkBattleData.LikedCount++;
        }

        GameMsg_C2S_TShow_Like gtNetmsq = new GameMsg_C2S_TShow_Like();
        NetworkMgr.SendMsg(gtNetmsq);

        StopCoroutine("ShowMsgBox");
        // A like click closes any open message box right away.
        this.m_tweenMsgBox.gameObject.SetActive(false);

        // Stored as DateTime ticks, in units of 100 nanoseconds.
        CatWalkBattleData.LastLikeTime = System.DateTime.Now.Ticks;
    }

    private void OnClickMessage()
    {
        if (this.m_btnMessage != null)
        {
            this.m_btnMessage.gameObject.SetActive(true);
            this.m_btnMessage.Reset();
            this.m_btnMessage.Play(true);
        }

        GameMsg_C2S_TShow_Called gtNetmsq = new GameMsg_C2S_TShow_Called();
        NetworkMgr.SendMsg(gtNetmsq);

        CatWalkBattleData.LastCalledTime = System.DateTime.Now.Ticks;
    }

    private void FinishLiked()
    {
        if (this.m_btnLiked != null)
        {
            // With likes remaining, the overlay is hidden and armed with the full cooldown.
            // Otherwise it is reset and frozen over the button.
            if (CatWalkBattleData.HasLikeCount == true)
            {
                this.m_btnLiked.duration = CatWalkBattleData.LikedClickCD;
                this.m_btnLiked.gameObject.SetActive(false);
            }
            else
            {
                this.m_btnLiked.Reset();
                this.m_btnLiked.enabled = false;
                this.m_btnLiked.gameObject.SetActive(true);
            }
        }
    }

    private void FinishMessage()
    {
        if (this.m_btnMessage != null)
        {
            // Restores the full cheer cooldown for the next run and hides the overlay.
            this.m_btnMessage.duration = CatWalkBattleData.LikedMessageCD;
            this.m_btnMessage.gameObject.SetActive(false);
        }
    }
}
