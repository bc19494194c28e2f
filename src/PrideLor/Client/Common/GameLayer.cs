namespace PrideLor.Client.Common
{
    /// <summary>
    /// The render layers the game puts objects on; NONE leaves a layer unchanged.
    /// </summary>
    public enum GameLayer
    {
        NONE = -1,
        Scene = 0,
        Player = 8,
        UI = 9,
        Player_UI = 10,
        Player_UI_Secnod = 11,
        Scene_UI = 12,
        Player_Title = 13,
        Curtain = 14,
        StudioPlayer = 15,
        StudioPlayer_Title = 16,
    }
}
