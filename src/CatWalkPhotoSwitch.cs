/*
 * Switches into the catwalk photo scene using a photo info response passed in at construction.
 * CanSwitch refuses while another switch is in progress. PrepareSwitch opens a CatWalkPhoto switch
 * that FinishSwitch closes. BeginSwitch hides the main player, and no scene component is added.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.CatWalk;


// 忆巅峰之间切换
public class CatWalkPhotoSwitch : SceneSwitchBase
{
    private GameMsg_S2C_TShow_GetPhotoInfoRes m_msgData;

    public CatWalkPhotoSwitch(GameMsg_S2C_TShow_GetPhotoInfoRes msgData)
    {
        m_msgData = msgData;
    }

    public override string SceneName
    {
        get { return CommonDef.CATWALK_PHOTO_SCENENAME; }
    }

    public override bool CanSwitch
    {
        // Returns false whenever SceneSwitchData reports a switch already under way.
        get { return !SceneSwitchData.CheckSwitchNow(); }
    }

    public override IEnumerator PrepareSwitch()
    {
        SceneSwitchData.BeginSwitch(SceneSwitchData.SwitchType.CatWalkPhoto);
        yield return null;
    }

    public override IEnumerator BeginSwitch()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            player.IsToShow = false;
            // Clears the player's style along with hiding it, and does nothing when there is no
            // main player.
            CommonLogicData.MainPlayer.CurrentStyle = PlayerStyleType.None;
        }
        yield return null;
    }

    public override IEnumerator LoadSceneAnimation()
    {
        PrideLor.Client.Loader.AnimationLoader.ClearRoomSceneAnimation();
        yield return null;
    }

    public override IScenceType AddComponent()
    {
        // Returning null means no scene component is attached for this scene.
        return null;
    }

    public override IEnumerator PrepareUIAndData()
    {
        IEnumerator itor = null;
        // The photo UI is shown with the response data only if it is not already showing, but it
        // is made the main UI in either case.
        if (!UIMgr.IsUIShowing(UIFlag.ui_catwalkphoto))
        {
            itor = UIMgr.ShowUIAsync(UIFlag.ui_catwalkphoto, m_msgData);
            while (itor.MoveNext())
                yield return null;
        }

        UIMgr.SetMainUI(UIFlag.ui_catwalkphoto);
    }

    public override IEnumerator FinishSwitch()
    {
        SceneSwitchData.EndSwitch();
        yield return null;
    }
}
