/*
 * End-of-match screen for a cat-walk PK. It shows a win or lose panel, and on leaving it tears the
 * match down and returns to the cat-walk amusement area.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.CatWalk;

public class CatWalkPKUI_Result : MonoBehaviour {

    [SerializeField]
    private GameObject m_ObjWin;
    [SerializeField]
    private GameObject m_ObjLose;

	// Use this for initialization
    private void Start()
    {
        m_ObjWin.SetActive(false);
        m_ObjLose.SetActive(false);
    }

    public void ShowPKResult(bool isWin)
    {
        // Only activates a panel; neither panel is deactivated here.
        if(isWin)
        {
            m_ObjWin.SetActive(true);
        }
        else
        {
            m_ObjLose.SetActive(true);
        }
    }

    private void OnClickLeave()
    {
        // The leave steps run in order: show the main player again, hide the PK UI, release the
        // scene, clear the battle data, then switch to the amusement area.
        PlayerBase myPlayer = CommonLogicData.MainPlayer;
        if (myPlayer != null)
        {//主角返回这次的Player,显示主界面模型
            myPlayer.IsToShow = true;
        }
        UIMgr.HideUI(PrideLor.Client.Common.UIFlag.ui_catwalkpk);

        if(null != CSceneBehaviour.Current)
        {
            CatWalkScene gtCatWalkScene = CSceneBehaviour.Current.gameObject.GetComponent<CatWalkScene>();
            if(null != gtCatWalkScene)
            {
                gtCatWalkScene.OnReleaseScene();
            }
            else
            {
                Debug.LogError("CatWalkPKUI_Result OnClickLeave,gtCatWalkScene can not be null.");
            }
        }
        else
        {
            Debug.LogError("CatWalkPKUI_Result OnClickLeave,CSceneBehaviour.Current can not be null.");
        }
        CatWalkBattleData.ReleaseCatWalkBattleData();
        MainLogic.SwitchToCatWalkAmusement();
    }
}
