using UnityEngine;

/// <summary>
/// A lasting object that runs the coroutines of windows, so they go on while a window hides.
/// </summary>
public class UICoroutine : MonoBehaviour
{
    private static UICoroutine s_Instance = null;

    public static UICoroutine uiCoroutine
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("UICoroutine");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<UICoroutine>();
            }
            return s_Instance;
        }
    }
}
