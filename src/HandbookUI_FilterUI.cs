/*
 * Controls the handbook filter panels. Each serialized entry pairs a filter type with a root panel
 * and the button it opens from. OnShowFilter opens the entry matching the requested type with a
 * move-and-scale tween from its button and shrinks every other entry; passing None closes them
 * all.
 */
using UnityEngine;
using System.Collections;

public class HandbookUI_FilterUI : MonoBehaviour
{
    #region 外部引用
    [SerializeField]
    private HandbookUI_Filter[] mFilterArray;
    #endregion

    public enum HandbookUIClothFilterType : byte
    {
        None = 0,               //没有
        EffectLevel,            //时效等级
        ClothType,              //物品类型
        Sort,                   //排序方式
    }

    /// <summary>
    /// 显示某个筛选面板
    /// </summary>
    public void OnShowFilter(HandbookUIClothFilterType filterType)
    {
        // Every entry is shown or hidden here, so opening one panel closes any other that was
        // open.
        for (int i = 0; i < mFilterArray.Length; i++)
        {
            mFilterArray[i].Show(filterType == mFilterArray[i].FilterType);
        }
    }

    //初始化
    public void OnInit()
    {
        for (int i = 0; i < mFilterArray.Length; i++)
        {
            mFilterArray[i].Init();
        }
    }

    void OnClickClose()
    {
        OnShowFilter(HandbookUIClothFilterType.None);
    }

    [System.Serializable]
    class HandbookUI_Filter
    {
        #region 外部引用
        [SerializeField]
        HandbookUIClothFilterType mFilterType;
        [SerializeField]
        GameObject mRoot;
        [SerializeField]
        Transform mBtnGo;
        #endregion

        #region 需求
        [SerializeField]
        Vector3 m_ShowPos = Vector3.zero;
        #endregion

        public HandbookUIClothFilterType FilterType
        {
            get
            {
                return mFilterType;
            }
        }

        public void Init()
        {
            // The panel is shrunk to almost nothing rather than deactivated, which is also how
            // Show hides it.
            mRoot.transform.localScale = Vector3.one * 0.0001f;
        }

        public void Show(bool bShow)
        {
            float time = 0.3f;
            // The panel moves to the button on both show and hide, so each opening tween starts at
            // the button.
            mRoot.transform.position = mBtnGo.position;
            if (bShow)
            {
                Hashtable vHashtable_ = new Hashtable();
                vHashtable_.Add("islocal", true);
                vHashtable_.Add("time", time);
                vHashtable_.Add("position", m_ShowPos);
                // The panel moves to m_ShowPos in local space and grows to full size over the same
                // 0.3 seconds, with a bounce on the scale.
                iTween.MoveTo(mRoot, vHashtable_);

                Hashtable vHashtable__ = new Hashtable();
                vHashtable__.Add("islocal", true);
                vHashtable__.Add("time", time);
                vHashtable__.Add("easetype", iTween.EaseType.easeOutBounce);
                vHashtable__.Add("scale", Vector3.one);
                iTween.ScaleTo(mRoot, vHashtable__);
            }
            else
            {
                mRoot.transform.localScale = Vector3.one * 0.0001f;
            }
        }
    }
}
