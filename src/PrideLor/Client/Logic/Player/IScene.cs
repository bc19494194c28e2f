using System.Collections;

namespace PrideLor.Client.Logic.Player
{
    /// <summary>
    /// A scene that the players enter: IScenceType implements it for every scene behaviour.
    /// </summary>
    public interface IScene
    {
        IEnumerator IEPlayerEnterScene(bool bNewStyle);

        void OnReleaseScene();
    }
}
