using UnityEngine;

/// <summary>
/// The start scene's coroutine host: code that is not a MonoBehaviour runs its coroutines on
/// MainCoroutine.mainCoroutine.
/// </summary>
public class MainCoroutine : MonoBehaviour
{
    public static MainCoroutine mainCoroutine = null;

    void Awake()
    {
        mainCoroutine = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (mainCoroutine == this)
        {
            mainCoroutine = null;
        }
    }
}
