using System.Collections;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// Scene contract for the dance group ceremony lobby: places members entering or already inside.
/// </summary>
public abstract class ICeremonyOutScene : PrideLor.Client.Logic.IScenceType
{
    public abstract void PlayerEnterScene(bool bNewStyle, bool bRefresh);

    public abstract void NewPlayerEnter(PlayerBase player);

    public abstract void OldPlayerEnter(PlayerBase player, CeremonyPlayerShowInfo playerInfo);
}
