/*
 * Renders a bust snapshot of one clothing group. InitRenderHeadIcon dresses the given player in
 * steps: it reverts the body, loads each part, then each effect, and moves the player to a UI
 * layer. It then scales the player, plays a pose for its gender, and builds a temporary bust
 * camera framed by the two corner transforms. The camera output is captured into a texture shown
 * on m_picBust, and the camera is destroyed. ReleaseRenderHeadIcon drops the texture and capture
 * data, and each init calls it first, so a component holds one snapshot at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Capture;

public class RenderHeadIconControl : MonoBehaviour {

    /// <summary>
    /// 抓取头像用的摄像机
    /// </summary>
    [SerializeField]
    private Camera m_Camera;

    /// <summary>
    /// 截取窗口的左上角
    /// </summary>
    [SerializeField]
    private Transform m_TransTL;

    /// <summary>
    /// 截取窗口的右下角
    /// </summary>
    [SerializeField]
    private Transform m_TransBR;

    /// <summary>
    /// 显示头像图片的位置
    /// </summary>
    [SerializeField]
    private UITexture m_picBust;

    /// <summary>
    /// 当前显示的图片数据
    /// </summary>
    private CaptureCameraData m_CurrentCaptureData;

    /// <summary>
    /// 设置男性半身相待播放动画名称
    /// </summary>
    private string m_strBoyFaceAniName = "R_POSE01";

    /// <summary>
    /// 女性半身相待播放动画名称
    /// </summary>
    private string m_strGirlFaceAniName = "L_POSE01";

    /// <summary>
    /// 响应初始化RenderHeadIcon，初始化一个头像
    /// </summary>
    /// <param name="dicCloths">衣服列表</param>
    /// <param name="playerBase">玩家模型</param>
    /// <returns></returns>
    public IEnumerator InitRenderHeadIcon(Dictionary<ItemCloth_Type, CEquipItem> dicCloths, PlayerBase playerBase)
    {
        // The previous capture's image is released before it is replaced.
        ReleaseRenderHeadIcon();
        IEnumerator itor = null;
        // With a null player nothing is rendered, and the picture stays hidden after the release
        // above.
        if (playerBase != null)
        {
            // 还原衣服
            itor = playerBase.RevertBodyAsync();
            while (itor.MoveNext())
            {
                yield return 0;
            }

            // 换rush的cloth
            if (dicCloths != null)
            {
                foreach (KeyValuePair<ItemCloth_Type, CEquipItem> kv in dicCloths)
                {
                    string partResName = kv.Value.m_ItemInfo.m_strAtlas + ".clh";
                    itor = playerBase.LoadBodyPartAsync(kv.Value.m_ItemInfo.m_nType, (ItemCloth_Type)(kv.Value.m_ItemInfo.GetClothPos()), partResName);
                    while (itor.MoveNext())
                    {
                        yield return 0;
                    }
                }
            }

            // 换特效
            foreach (KeyValuePair<ItemCloth_Type, CEquipItem> kv in dicCloths)
            {
                itor = playerBase.LoadClothEffect(kv.Value.m_EffectId, kv.Key, kv.Value.ItemInfo.m_ClothColor);
                while (itor.MoveNext())
                {
                    yield return 0;
                }
            }
            // 设置玩家模型以及摄像机的显示层
            playerBase.CurrentStyle = PlayerStyleType.World;
            // Moves the player onto a UI layer so the bust camera sees it.
            playerBase.ChangeCurrentLayer(GameLayer.Player_UI_Secnod, GameLayer.Player);

            // 设置玩家Size
            ResetRoleSize(playerBase);

            // 设置玩家表情
            itor = PrepareFaceAnimation(playerBase);
            while (itor.MoveNext())
            {
                yield return 0;
            }
            PlayerWorldStyle tempStyle = (PlayerWorldStyle)(playerBase.RoleStyle);
            if (tempStyle != null)
            {
                tempStyle.PlayCoupleFaceAni(true);
            }
            Camera gtCamera = playerBase.CreateUIBustCamera(m_TransTL.position, m_TransBR.position, m_Camera);
            // The capture size comes from the corner local positions. TL at (-100, 150) and BR at
            // (100, -150) give 200 by 300 pixels, and the int cast truncates fractions.
            m_CurrentCaptureData = new CaptureCameraData().CaptureCamera(new List<Camera>() { gtCamera },
                        (int)(m_TransBR.localPosition.x - m_TransTL.localPosition.x),
                        (int)(m_TransTL.localPosition.y - m_TransBR.localPosition.y),
                        CaptureDataBase.TextureOrientation.Upright,
                        TextureFormat.ARGB32);
            if (m_picBust != null)
            {
                m_picBust.mainTexture = m_CurrentCaptureData.m_Texture;
                m_picBust.gameObject.SetActive(true);
            }
            // Only the camera is removed; the texture stays in m_CurrentCaptureData until the next
            // release.
            playerBase.DestroyUIBustCamera();
        }
    }

    /// <summary>
    /// 获取玩家性别
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private Sex_Type GetPlayerSexType(PlayerBase player)
    {
        return player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
    }

    /// <summary>
    /// 释放RenderHeadIcon
    /// </summary>
    public void ReleaseRenderHeadIcon()
    {
        if (m_picBust != null)
        {
            m_picBust.mainTexture = null;
            m_picBust.gameObject.SetActive(false);
        }

        if (m_CurrentCaptureData != null)
        {
            m_CurrentCaptureData.ReleaseImage();
            m_CurrentCaptureData = null;
        }
    }

    /// <summary>
    /// 重置玩家大小
    /// </summary>
    /// <param name="player"></param>
    private void ResetRoleSize(PlayerBase player)
    {
        Vector3 gtTempVec = Vector3.one;

        // 在这里采用策划特殊的配置，让模型容貌手软看
        if (GetPlayerSexType(player) == Sex_Type.Male)
        {
            // Males are scaled by 1.058 on every axis and females by 1. The scale is set on each
            // call because the player is shared.
            gtTempVec = Vector3.one * 1.058f;
        }

        player.gameObject.transform.localScale = gtTempVec;
    }

    /// <summary>
    /// 准备玩家表情
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private IEnumerator PrepareFaceAnimation(PlayerBase player)
    {
        if (player != null)
        {
            System.String tempAniName = string.Empty;
            Sex_Type tempSexType = GetPlayerSexType(player);
            if (tempSexType == Sex_Type.Male)
            {
                tempAniName = m_strBoyFaceAniName;
            }
            else
            {
                tempAniName = m_strGirlFaceAniName;
            }

            PlayerWorldStyle tempStyle = (PlayerWorldStyle)(player.RoleStyle);
            if (tempStyle != null)
            {
                IEnumerator itor = tempStyle.PrepareCoupleAnimation(tempAniName);
                while (itor.MoveNext())
                {
                    yield return 0;
                }
            }
            else
            {
                Debug.LogError("PlayerWorldStyle can not be null.");
            }
        }
    }
}
