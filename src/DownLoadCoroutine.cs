using UnityEngine;

/// <summary>
/// An empty behaviour that only hosts the download coroutines of PhotoLoaderHelper.
/// </summary>
public class DownLoadCoroutine : MonoBehaviour
{
}
