using PrideLor.Client.Logic;
using UnityEngine;

/// <summary>
/// Represents one option in the search filter menu: a fixed filter type from the inspector plus its
/// label text, reporting clicks to the SearchUI that initialised it.
/// </summary>
public class SearchFilterItem : MonoBehaviour
{
    #region Unity属性
    [SerializeField]
    private EItemSearchFilter m_FilterType;
    [SerializeField]
    private UILabel m_LabelFilterType;
    #endregion

    #region 参数
    private SearchUI mSearch;
    #endregion

    #region 属性
    /// <summary>
    /// 当前过滤类型
    /// </summary>
    public EItemSearchFilter FilterType
    {
        get { return m_FilterType; }
    }

    /// <summary>
    /// 当前过滤内容
    /// </summary>
    public string FilterContent
    {
        get { return m_LabelFilterType.text; }
    }
    #endregion

    #region public方法
    public void Init(SearchUI search)
    {
        mSearch = search;
    }
    #endregion

    /// <summary>
    /// Runs as NGUI's OnClick message; clicks before Init are ignored because mSearch is still
    /// null.
    /// </summary>
    private void OnClick()
    {
        if (mSearch != null)
        {
            mSearch.OnChooseFilterItem(this);
        }
    }
}
