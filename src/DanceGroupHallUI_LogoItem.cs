/*
 * Shows one selectable logo in the logo grid of DanceGroupHallUI_Create. OnCellShow gets a logo id
 * and loads that logo's texture asynchronously only when the id differs from the one already
 * shown. It ticks the checkbox exactly when the id equals the controller's m_LogoId. The
 * checkbox's radio root is the cell's parent, so the logos in the grid act as one radio group.
 * OnDisable releases the texture and resets the id, so the next show loads it again.
 */
using System.Collections.Generic;
using PrideLor.Client.Loader;
using UnityEngine;

public class DanceGroupHallUI_LogoItem : MonoBehaviour
{
    [SerializeField]
    private UITexture m_LogoIcon;
    [SerializeField]
    private GameObject m_LoadingTexture;
    [SerializeField]
    private UICheckboxExtern m_LogoCheckbox;
    [SerializeField]
    private UIButtonMessage m_LogoButton;
    [SerializeField]
    private UIDragPanelContents m_DragContent;

    private DanceGroupHallUI_Create m_Control;

    /// <summary>
    /// Id of the logo currently loaded, or 0 when none; OnCellShow compares against it to avoid
    /// reloading the same texture.
    /// </summary>
    public ushort m_LogoId;

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void LoadIconFinish(string strIcon)
    {
        Texture texture = IconLoader.GetTexture(strIcon);
        if (texture != null)
        {
            m_LogoIcon.mainTexture = texture;
            Vector3 scale = PrideLor.Client.Common.CommonFunc.GetTextureScale(texture);
            m_LogoIcon.cachedTransform.localScale = scale;
        }
        else
        {
            Debug.LogError("DanceGroupHallUI_LogoItem LoadIconFinish,there is no icon: " + strIcon);
        }
        EnableLoadingTexture(false);
    }

    private void SetLogoIcon(ushort id)
    {
        EnableLoadingTexture(true);
        IconLoader.LoadTextureAsync("t_tuan_" + id.ToString(), LoadIconFinish);
        m_LogoId = id;
    }

    private void OnDisable()
    {
        IconLoader.ReleaseTexture("t_tuan_" + m_LogoId.ToString(), LoadIconFinish);
        m_LogoId = 0;
    }
    private void OnCellCreate(List<object> attachData)
    {
        m_LogoCheckbox.radioButtonRoot = gameObject.transform.parent;
        m_Control = (DanceGroupHallUI_Create)attachData[0];
        m_LogoButton.target = m_Control.gameObject;
        var panel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = panel;
    }
    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        var logoId = (ushort)refreshData;
        if (logoId != 0)
        {
            if (logoId != m_LogoId)
            {
                SetLogoIcon(logoId);
            }

            if (logoId == m_Control.m_LogoId)
            {
                if (!m_LogoCheckbox.isChecked)
                {
                    // CheckedInstantly is set only when the state actually differs from the wanted
                    // one.
                    m_LogoCheckbox.CheckedInstantly = true;
                }
            }
            else if (m_LogoCheckbox.isChecked)
            {
                m_LogoCheckbox.CheckedInstantly = false;
            }
        }
    }
}
