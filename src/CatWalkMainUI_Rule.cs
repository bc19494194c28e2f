/*
 * Shows the activity's rule text and loads it from static data when it is not cached yet. InitRule
 * starts SetRuleTxt as a coroutine by name. SetRuleTxt shows the loading indicator and takes the
 * cached text from StaticData.CatWalkMgr. If that text is empty, it runs LoadRuleData to the end
 * and reads the text again. It then fills the label and hides the indicator.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Ress;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

/// <summary>
/// CatWalk 活动 -> 路演规则界面
/// </summary>
public class CatWalkMainUI_Rule : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ObjLoading = null;

    [SerializeField]
    private UILabel m_txtData = null;

    public void InitRule()
    {
        StartCoroutine("SetRuleTxt");
    }

    IEnumerator SetRuleTxt()
    {
        if (m_ObjLoading != null)
        {
            m_ObjLoading.SetActive(true);
        }

        string strRuleData = null;
        if (StaticData.CatWalkMgr != null)
        {
            strRuleData = StaticData.CatWalkMgr.StrRuleData;
        }
        else
        {
            Debug.LogError("CatWalkMainUI_Rule SetRuleTxt,StaticData.CatWalkMgr can not be null.");
        }

        if (string.IsNullOrEmpty(strRuleData))
        {
            // The loader is stepped by hand, one step per frame. The values it yields are not
            // passed on to Unity, so each step is simply polled again a frame later.
            IEnumerator itor = LoadRuleData();
            while (itor.MoveNext())
            {
                yield return null;
            }

            // The text is read again after loading; if it is still empty, the error branch below
            // runs.
            strRuleData = StaticData.CatWalkMgr.StrRuleData;
        }

        if (!string.IsNullOrEmpty(strRuleData))
        {
            if (m_txtData != null)
            {
                m_txtData.text = strRuleData;
            }
            else
            {
                Debug.LogError("CatWalkMainUI_Rule SetRuleTxt,m_txtData can not be null.");
            }
        }
        else
        {
            Debug.LogError("CatWalkMainUI_Rule SetRuleTxt,No CatWalk Rule Txt? SomeThing Error.");
        }

        if (m_ObjLoading != null)
        {
            m_ObjLoading.SetActive(false);
        }
    }

    IEnumerator LoadRuleData()
    {
        CatWalkRuleLoader loader = new CatWalkRuleLoader();
        // The loader is given the static, in-package and network data directories together with
        // the rule file name.
        IEnumerator itor = loader.Load(CommonValue.StaDataDir, CommonValue.StaDataWWWDir,
                                        CommonValue.InStaDataDir,
                                        CommonValue.InStaDataWWWDir,
                                        CommonValue.NetStaDataDir,
                                        CommonDef.s_CATWALKRULE);

        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public void Release()
    { 
        
    }

    void OnClickClose()
    {
        this.Release();
        this.gameObject.SetActive(false);
    }
}
