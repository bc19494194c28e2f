using System.Collections;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Loads a stage scene by name in place of the current one. When it is done,
    /// CSceneBehaviour.Current is the new scene's behaviour, so the caller can add its scene logic.
    /// </summary>
    public class SceneLoader
    {
        public static IEnumerator LoadStageScene(string sceneName)
        {
            CSceneBehaviour oldBehaviour = CSceneBehaviour.Current;
            AsyncOperation op = Application.LoadLevelAsync(sceneName);
            yield return null;
            while (op != null && !op.isDone)
            {
                yield return null;
            }
            // The scene files are not part of the program: a loaded scene without its own scene
            // behaviour gets a blank one on its (blank) root.
            if (CSceneBehaviour.Current == null || CSceneBehaviour.Current == oldBehaviour)
            {
                GameObject sceneRoot = GameObject.Find("/" + sceneName) ?? new GameObject(sceneName);
                sceneRoot.AddComponent<CSceneBehaviour>();
            }
        }
    }
}
