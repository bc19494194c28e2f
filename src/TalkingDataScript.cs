using UnityEngine;

/// <summary>
/// Starts a TalkingData analytics session when the object starts and ends it when the object is
/// destroyed. Pressing Escape quits the application, and the lifecycle callbacks log their names.
/// </summary>
public class TalkingDataScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Debug.Log("start...!!!!!!!!!!");
        // 初始化统计
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "appstore");
    }
    // Update is called once per frame
    void Update () {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    void  OnDestroy()
    {
        //退出游戏
        TalkingDataGA.OnEnd();
        Debug.Log("onDestroy");
    }
    void Awake()
    {
        Debug.Log("Awake");
    }
    void OnEnable()
    {
        Debug.Log("OnEnable");
    }
    void OnDisable()
    {
        Debug.Log("OnDisable");
    }
}
