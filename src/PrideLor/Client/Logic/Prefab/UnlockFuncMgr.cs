using PrideLor.Client.Data.UnlockFunction;

namespace PrideLor.Client.Logic.Prefab
{
    /// <summary>
    /// Tells the player which functions a level opened, one toast per description.
    /// </summary>
    public class UnlockFuncMgr
    {
        public void ShowToast(LevelUnlockInfo info)
        {
            if (info == null)
            {
                return;
            }
            for (int i = 0; i < info.m_Describe.Count; ++i)
            {
                if (!string.IsNullOrEmpty(info.m_Describe[i]))
                {
                    DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(info.m_Describe[i]);
                }
            }
        }
    }
}
