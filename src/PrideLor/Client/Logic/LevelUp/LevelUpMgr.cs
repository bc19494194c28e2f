/*
 * Shows the level-up prefab through the dynamic prefab base, passing no parameter.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.LevelUp
{
    public class LevelUpMgr : PrideLor.Client.Logic.Prefab.DynamicPrefabMgrBase
    {
        protected override string PrefabName
        {
            get { return CommonDef.LEVELUP_PREFAB_RES; }
        }

        protected override string EventDef
        {
            get { return "LEVELUP_SHOW"; }
        }

        public void OnLevelUp()
        {
            ShowPrefab(null);
        }
    }
}
