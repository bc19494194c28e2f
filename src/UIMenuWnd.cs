using PrideLor.Client.Common;

/// <summary>
/// A full-screen menu window (world, lobby, mall, bag...). Callers that leave a menu close it
/// through UIMgr.CloseUIAsync rather than only hiding it.
/// </summary>
public class UIMenuWnd : UIWnd
{
    public override UIType WndType
    {
        get { return UIType.Menu; }
    }
}
