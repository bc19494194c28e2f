/*
 * Renders one star reward box as open or closed from its LanternStarRewardInfo and sends the claim
 * request when an unclaimed box is clicked. The click handler is switched by setting the button
 * message function name, so a gained box has no handler.
 */
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternStarRewardItem : MonoBehaviour
{
    [SerializeField]
    private UIButtonMessage m_BtnMessage;
    [SerializeField]
    private UIButtonScale m_BtnScale;

    [SerializeField]
    private GameObject m_GoEffect;
    [SerializeField]
    private UISprite m_SpriteCloseBox;
    [SerializeField]
    private UISprite m_SpriteOpenBox;

    private byte m_nRewardIndex;

    public byte RewardIndex
    {
        get
        {
            return this.m_nRewardIndex;
        }
    }

    public void InitRewardItem(LanternStarRewardInfo info)
    {
        this.m_nRewardIndex = info.m_RewardIndex;
        if (info.m_HasGained)
        {
            this.m_SpriteCloseBox.gameObject.SetActive(false);
            this.m_SpriteOpenBox.gameObject.SetActive(true);

            this.m_BtnMessage.functionName = string.Empty;
            // A gained box keeps full scale when pressed, while an unclaimed one shrinks to 0.75
            // to show it is clickable.
            this.m_BtnScale.pressed = new Vector3(1.0f, 1.0f, 1.0f);

            this.m_GoEffect.SetActive(false);
        }
        else
        {
            this.m_SpriteCloseBox.gameObject.SetActive(true);
            this.m_SpriteOpenBox.gameObject.SetActive(false);

            this.m_BtnMessage.functionName = "OnClickOpenBox";
            this.m_BtnScale.pressed = new Vector3(0.75f, 0.75f, 1.0f);

            // The effect marks an unclaimed box whose star demand is met by the player's current
            // star count.
            if (LanternData.m_StarCount >= info.m_StarDemanded)
            {
                this.m_GoEffect.SetActive(true);
            }
            else
            {
                this.m_GoEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sends only the stored index; the UI updates when the list is later refreshed.
    /// </summary>
    private void OnClickOpenBox()
    {
        GameMsg_C2S_RequestStarReward tempMsg = new GameMsg_C2S_RequestStarReward();
        tempMsg.m_RewardIndex = this.m_nRewardIndex;
        NetworkMgr.SendMsg(tempMsg);
    }
}
