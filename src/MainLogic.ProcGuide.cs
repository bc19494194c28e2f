using PrideLor.Client.Common;
using PrideLor.Client.Logic;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// The step of the new-player procedure guide the main player is on (Finish when the guide is
    /// done or there is no main player yet); the screens show the step's bubble from it.
    /// </summary>
    public static ProcGuide ProcGuideStep
    {
        get
        {
            PlayerBase me = CommonLogicData.MainPlayer;
            if (me == null || me.RoleAttr == null)
            {
                return ProcGuide.Finish;
            }
            return me.RoleAttr.CompleteProcGuide;
        }
    }
}
