/*
 * Fills one row of a match result board from a room player: name, total mark, experience, grade
 * sprite, self or other highlight, and a strip of status icons. RefreshResult stores the player
 * and its mark info, and OnClickRank later hands both to the control to request a comparison. The
 * local player's row disables its button and never sends that request. ShowBuff packs icons into
 * the shared m_BuffSprite and m_BuffEffect slots through a running index, so the order of its
 * checks decides which slot each icon takes. RefreshTeamResult only toggles the separate team rank
 * badge.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchResultUI_Rank : MonoBehaviour
{
    //排名的checkbox
    public UICheckboxExtern RankCheckbox { get { return m_Checkbox; } }

    [SerializeField]
    private MatchResultUI_Control m_Control = null;

    [SerializeField]
    private UILabel m_LabelName = null;

    [SerializeField]
    private UILabel m_LabelTotalPoint = null;

    [SerializeField]
    private UILabel m_LabelExp = null;

    [SerializeField]
    private UISprite m_SpriteGrade = null;

    [SerializeField]
    private UISprite m_SpriteSelf = null;

    [SerializeField]
    private UISprite m_SpriteOther = null;

    [SerializeField]
    private UISprite[] m_BuffSprite = null;
    [SerializeField]
    private UILabel[] m_BuffEffect = null;

    [SerializeField]
    private UIButton m_Button = null;

    [SerializeField]
    private UICheckboxExtern m_Checkbox = null;

    [SerializeField]
    Color32 m_Color = Color.white;

    [SerializeField]
    UISprite m_spriteVIPLevel = null;
    [SerializeField]
    UISprite m_SpriteRank = null;

    PrideLor.Client.Logic.Room.RoomPlayer m_PlayerInfo = null;
    PrideLor.Client.Logic.Room.RoomMark m_MarkInfo = null;

    /// <summary>
    /// True when this row shows the local player; set by RefreshResult and read by OnClickRank.
    /// </summary>
    bool m_Self = false;

    public void RefreshResult( PrideLor.Client.Logic.Room.RoomPlayer playerInfo, bool isSelf )
    {
        m_Self = isSelf;

        if ( m_Self )
        {
            m_SpriteSelf.gameObject.SetActive( true );
            m_SpriteOther.gameObject.SetActive( false );

            // The own row cannot be clicked, so no comparison with oneself is requested.
            m_Button.isEnabled = false;

            m_LabelName.color = m_Color;
            m_LabelTotalPoint.color = m_Color;
            m_LabelExp.color = m_Color;
        }
        else
        {
            m_SpriteSelf.gameObject.SetActive( false );
            m_SpriteOther.gameObject.SetActive( true );

            m_Button.isEnabled = true;

            m_LabelName.color = Color.white;
            m_LabelTotalPoint.color = Color.white;
            m_LabelExp.color = Color.white;
        }

        m_LabelName.text = playerInfo.RoleName;

        m_PlayerInfo = playerInfo;
        // Kept for OnClickRank, which passes both stored values to the control.
        m_MarkInfo = playerInfo.MarkInfo;

        m_LabelTotalPoint.text = m_MarkInfo.Mark.ToString();
        m_LabelExp.text = m_MarkInfo.Exp.ToString();

        // A grade outside D to SS matches no case and leaves the sprite name from the previous
        // refresh.
        switch ( m_MarkInfo.Grade )
        {
            case PrideLor.Client.Common.RoomDanceGrade.D:
                m_SpriteGrade.spriteName = "pingfen_d";
                break;
            case PrideLor.Client.Common.RoomDanceGrade.C:
                m_SpriteGrade.spriteName = "pingfen_c";
                break;
            case PrideLor.Client.Common.RoomDanceGrade.B:
                m_SpriteGrade.spriteName = "pingfen_b";
                break;
            case PrideLor.Client.Common.RoomDanceGrade.A:
                m_SpriteGrade.spriteName = "pingfen_a";
                break;
            case PrideLor.Client.Common.RoomDanceGrade.S:
                m_SpriteGrade.spriteName = "pingfen_s";
                break;
            case PrideLor.Client.Common.RoomDanceGrade.SS:
                m_SpriteGrade.spriteName = "pingfen_ss";
                break;
        }
        // Resizes the widget to the native size of the sprite just chosen.
        m_SpriteGrade.MakePixelPerfect();

        ShowBuff( playerInfo.RolePos, playerInfo.IsVIP, playerInfo.VIPLevel );
    }

    /// <summary>
    /// isShow hides or shows the badge; isTop only matters when the badge is shown and picks one of
    /// two sprites.
    /// </summary>
    public void RefreshTeamResult( bool isTop, bool isShow )
    {
        m_SpriteRank.gameObject.SetActive( isShow );

        if ( isShow )
        {
            if (isTop)
            {
                m_SpriteRank.spriteName = "pf_diyi";
            }
            else
            {
                m_SpriteRank.spriteName = "pf_dier";
            }

            m_SpriteRank.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Returns 0 when the player or its attributes are missing, so the fashion check then sees a
    /// zero value.
    /// </summary>
    uint GetFashionValue(PlayerBase player)
    {
        uint fashionValue = 0;
        if (player != null && player.RoleAttr != null)
        {
            fashionValue = PrideLor.Client.Logic.FashionValue.FashionValueData.GetRoleFashionValue(player.RoleAttr.RoleID);
        }
        return fashionValue;
    }

    /// <summary>
    /// showIndex is the next free icon slot. Example: a VIP player with no fashion bonus, no
    /// transform and no pet skill puts the VIP icon in slot 0, and experience genes then fill slots
    /// 1, 2 and so on.
    /// </summary>
    private void ShowBuff( int pos, bool isVip, ushort vipLev )
    {
        int showIndex = 0;

        //时装值大于规定添加时装值的图标
        PlayerBase player = PrideLor.Client.Logic.Room.RoomData.GetRoomPlayerByPos( pos );
        if ( PrideLor.Client.Logic.FashionValue.FashionValueData.NeedAdditionFashionValue() && PrideLor.Client.Logic.FashionValue.FashionValueData.HaveAdditionFashionValue( GetFashionValue( player ) ) )
		{
			m_BuffSprite[ showIndex ].gameObject.SetActive( true );
			m_BuffSprite[ showIndex ].spriteName = "bs_ss";
			// Uses a fixed 30 by 18 scale instead of the atlas-based scale the other icons get.
			m_BuffSprite[ showIndex ].transform.localScale = new Vector3( 30, 18, 1 );
			showIndex++;
		}

		//变身状态
		PrideLor.Client.Data.Transform.CClothEffectTransformInfo transEffect = GetClothEffectTransformInfo( player );
		if ( transEffect != null )
		{
			m_BuffSprite[ showIndex ].gameObject.SetActive( true );
			m_BuffSprite[ showIndex ].spriteName = "bs_zhuangtai";
			m_BuffSprite[ showIndex ].transform.localScale = GlobalFunc.SpriteScale( m_BuffSprite[ showIndex ].atlas, m_BuffSprite[ showIndex ].spriteName );
			m_BuffEffect[ showIndex ].text = string.Empty;
            showIndex++;
		}

		//vip 等级图标和vip 状态
        if ( isVip )
        {
            m_spriteVIPLevel.gameObject.SetActive( true );
            // The VIP level sprite is a separate widget and takes no slot in the icon strip.
            m_spriteVIPLevel.spriteName = PrideLor.Client.Logic.VIP.VIPData.GetVIPSpriteName( true, vipLev);
            m_BuffSprite[ showIndex ].gameObject.SetActive( true );
            m_BuffSprite[ showIndex ].spriteName = "vip";
            m_BuffSprite[ showIndex ].transform.localScale = GlobalFunc.SpriteScale( m_BuffSprite[ showIndex ].atlas, m_BuffSprite[ showIndex ].spriteName );
            m_BuffEffect[ showIndex ].text = string.Empty;

            showIndex++;
        }
        else
        {
            m_spriteVIPLevel.gameObject.SetActive( false );
        }

		//萌宠技能状态
		PrideLor.Client.Logic.Room.RoomPlayer roomPlayer = PrideLor.Client.Logic.Room.RoomData.GetPlayerInfoByPos( PrideLor.Client.Common.RoleRoomType.Dancer, pos );
		if ( roomPlayer != null )
		{
			bool isHavePetSkill = roomPlayer.CheckHasPetSkill();
			if ( isHavePetSkill )
			{
				m_BuffSprite[ showIndex ].gameObject.SetActive( true );
				m_BuffSprite[ showIndex ].spriteName = "zhuangtai_jineng";
				m_BuffSprite[ showIndex ].transform.localScale = GlobalFunc.SpriteScale( m_BuffSprite[ showIndex ].atlas, m_BuffSprite[ showIndex ].spriteName );
				m_BuffEffect[ showIndex ].text = string.Empty;

				showIndex++;
			}
			// Called after the check whether or not a pet skill was found.
			roomPlayer.ClearPetSkill();
		}

        //动态属性状态
        if (player != null)
        {
            foreach (KeyValuePair<ushort, PrideLor.Client.Network.Gene.GeneData> gene in player.RoleGene.AllGene)
            {
                // Only genes accepted by IsExpGene become icons, and the length check stops adding
                // them once every slot is used; the label shows nParam1 with a percent sign, so 20
                // gives 20%.
                if (PrideLor.Client.Common.CommonFunc.IsExpGene(gene.Key) && showIndex < m_BuffSprite.Length)
                {
                    m_BuffSprite[showIndex].gameObject.SetActive(true);
                    m_BuffSprite[showIndex].spriteName = "zhuangtai";
                    m_BuffSprite[showIndex].transform.localScale = GlobalFunc.SpriteScale(m_BuffSprite[showIndex].atlas, m_BuffSprite[showIndex].spriteName);
                    m_BuffEffect[showIndex].text = gene.Value.nParam1.ToString() + "%";
                    ++showIndex;
                }
            }

            // Hides and clears every slot after the last filled one so icons from an earlier
            // refresh do not linger; this runs only when a player was found at the position.
            for (; showIndex < m_BuffSprite.Length; ++showIndex)
            {
                m_BuffSprite[showIndex].gameObject.SetActive(false);
                m_BuffEffect[showIndex].text = string.Empty;
            }
        }
    }

	/// <summary>
	/// Looks up the transform effect for the player's equipped transform-type cloth item through
	/// its item type and the player's IsBoy flag. Returns null when the player, its item or
	/// attribute data, or that equipped item is missing.
	/// </summary>
	private static PrideLor.Client.Data.Transform.CClothEffectTransformInfo GetClothEffectTransformInfo( PlayerBase player )
	{
		PrideLor.Client.Data.Transform.CClothEffectTransformInfo transInfo = null;
		if ( player != null && player.RoleItem != null && player.RoleAttr != null )
		{
			PrideLor.Client.Network.Item.CEquipItem equipItem = player.RoleItem.GetCurrentEquip( PrideLor.Client.Common.ItemCloth_Type.ItemCloth_Type_Transform );
			if ( equipItem != null )
			{
				uint transID = PrideLor.Client.Data.StaticData.TransfomrInfoMgr.GetTransformIDByItemType( equipItem.ItemInfo.m_nType );

				transInfo = PrideLor.Client.Data.StaticData.TransfomrInfoMgr.GetClothEffectTransformByTransformID( transID, player.RoleAttr.IsBoy );
			}
		}
		return transInfo;
	}

	/// <summary>
	/// Checkbox callback: acts only when the box becomes set, on another player's row, after
	/// RefreshResult has stored mark info.
	/// </summary>
	private void OnClickRank( bool isSet )
    {
        if(!m_Self && isSet )
        {
            if ( m_MarkInfo!=null )
            {
                m_Control.RequestCompareWithOther(m_MarkInfo, m_PlayerInfo);
            }
        }
    }
}
