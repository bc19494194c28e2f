/*
 * Runs a rubbing gesture on the lantern: pressing starts a rub, dragging moves a hand sprite to
 * the pointer and counts each change in horizontal drag direction. Once m_nMinRubTimes changes are
 * reached it sends a rub request to the server. Releasing or closing resets all rub state; the
 * guide is shown again only while LanternData.m_StarDustGuide is set and the rub did not complete.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternStarDust : MonoBehaviour
{
    private enum RubDir : byte
    {
        None,
        Positive,
        Negative,
    }

    [SerializeField]
    private Camera m_CameraUI;

    /// <summary>
    /// Counts direction changes, including the first drag out of None, so 6 means an initial stroke
    /// plus 5 reversals.
    /// </summary>
    [SerializeField]
    private int m_nMinRubTimes = 6;
    [SerializeField]
    private GameObject m_GoRubGuide;
    [SerializeField]
    private GameObject m_GoRubHand;
    [SerializeField]
    private TweenRotation m_TweenLanten;
    [SerializeField]
    private ParticleSystem m_ParticleStar;
    [SerializeField]
    private UICheckboxExtern m_ChkAllDust;

    private RubDir m_RubDir;
    /// <summary>
    /// m_RubDir is the last counted direction and m_curRubDir the direction of the latest drag
    /// delta.
    /// </summary>
    private RubDir m_curRubDir;
    private bool m_bStartRub;
    private bool m_bRubSuc;
    private int m_nRubTimes;
    
    public void SetRubGuide()
    {
        this.m_GoRubGuide.SetActive(LanternData.m_StarDustGuide);
    }
    private void Start()
    {
        Vector3 tempScale = Vector3.one;
        // Matches the particle scale to the UI root scale so the effect keeps its size when the UI
        // is scaled.
        tempScale = CommonFunc.GetRootScale(this.m_ParticleStar.gameObject);
        this.m_ParticleStar.transform.localScale = tempScale;
    }
    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            this.m_GoRubGuide.SetActive(false);
            this.m_bStartRub = true;
        }
        else
        {
            // A release before the required count re-shows the guide if it is still enabled; after
            // a success the guide flag is already cleared by OnRubSuc.
            if (this.m_nRubTimes < this.m_nMinRubTimes)
            {
                this.m_GoRubGuide.SetActive(LanternData.m_StarDustGuide);
            }
            this.m_bStartRub = false;
            this.m_bRubSuc = false;
            this.m_nRubTimes = 0;
            this.m_RubDir = RubDir.None;
            this.m_curRubDir = RubDir.None;
            this.m_TweenLanten.enabled = false;
            this.m_ParticleStar.gameObject.SetActive(false);
            this.m_GoRubHand.SetActive(false);
        }
    }
    private void OnDrag(Vector2 delta)
    {
        if (this.m_bStartRub)
        {
            this.m_TweenLanten.enabled = true;
            this.m_ParticleStar.gameObject.SetActive(true);

            this.m_GoRubHand.SetActive(true);
            Vector2 tempPointerPos = UICamera.lastTouchPosition;
            // Hand and pointer are compared in screen space; the hand is moved only when more than
            // one pixel apart, keeping its own z.
            Vector2 tempGuideHand = this.m_CameraUI.WorldToScreenPoint(this.m_GoRubHand.transform.position);
            float tempMagnitude = (tempPointerPos - tempGuideHand).magnitude;
            if (tempMagnitude > 1.0f)
            {
                tempPointerPos = this.m_CameraUI.ScreenToWorldPoint(tempPointerPos);
                Vector3 tempGuideHandPos = this.m_GoRubHand.transform.position;
                tempGuideHandPos.x = tempPointerPos.x;
                tempGuideHandPos.y = tempPointerPos.y;
                this.m_GoRubHand.transform.position = tempGuideHandPos;
            }

            // Zero delta counts as Positive, so after any drag m_curRubDir is never None.
            if (delta.x >= 0f)
            {
                this.m_curRubDir = RubDir.Positive;
            }
            else if (delta.x < 0f)
            {
                this.m_curRubDir = RubDir.Negative;
            }

            // Trace with minimum 6: right, left, right, left, right, left counts 1 to 6 and
            // triggers success on the sixth drag; repeated drags in one direction add nothing.
            if (this.m_curRubDir != RubDir.None && this.m_curRubDir != this.m_RubDir)
            {
                this.m_RubDir = this.m_curRubDir;
                ++this.m_nRubTimes;
                if (!this.m_bRubSuc && this.m_nRubTimes >= this.m_nMinRubTimes)
                {
                    this.m_bRubSuc = true;
                    // Clearing m_bStartRub stops further drags from counting, so only one request
                    // is sent until the next press.
                    this.m_bStartRub = false;
                    this.m_TweenLanten.enabled = false;
                    this.m_ParticleStar.gameObject.SetActive(false);
                    this.m_GoRubHand.SetActive(false);
                    this.OnRubSuc();
                }
            }
        }
    }

    private void OnClickCloseBtn()
    {
        this.m_bStartRub = false;
        this.m_bRubSuc = false;
        this.m_nRubTimes = 0;
        this.m_RubDir = RubDir.None;
        this.m_curRubDir = RubDir.None;

        this.gameObject.SetActive(false);
    }

    private void OnRubSuc()
    {
        GameMsg_C2S_RequestRubLantern tempMsg = new GameMsg_C2S_RequestRubLantern();
        // Reads the all-dust checkbox, treating a missing checkbox as unchecked.
        tempMsg.m_IsAllDust = this.IsAllDust();
        NetworkMgr.SendMsg(tempMsg);
        // Clearing this flag keeps the rub guide hidden from now on.
        LanternData.m_StarDustGuide = false;
    }

    private bool IsAllDust()
    {
        bool tempIsAllDust = false;
        if (this.m_ChkAllDust != null)
        {
            tempIsAllDust = this.m_ChkAllDust.isChecked;
        }
        return tempIsAllDust;
    }
}
