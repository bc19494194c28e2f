/// <summary>
/// Item sex and part numbers and the UI player layer used by the first-recharge preview.
/// </summary>
public class CDefine
{
    public const int ITEM_SEX_NONE = 0;
    public const int ITEM_SEX_MAN = 1;
    public const int ITEM_SEX_WOMAN = 2;

    public const int FUSHI_PART_HEAD = 1;

    public const int PLAYER_LAYER_UI = (int)PrideLor.Client.Common.GameLayer.Player_UI;
}
