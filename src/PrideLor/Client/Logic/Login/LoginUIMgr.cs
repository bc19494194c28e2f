/*
 * Shows the login UI prefab through the dynamic prefab base, passing no parameter.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Login
{
    public class LoginUIMgr : PrideLor.Client.Logic.Prefab.DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return CommonDef.LOGINUI_PREFAB_RES; }
        }

        public void ShowLoginUI()
        {
            ShowPrefab(null);
        }
    }
}
