/*
 * Adds network sync to a PlayMakerFSM. On start it makes sure a scene manager object exists and
 * caches the FSM. OnSeverBroadcast sends this component's routing and event data to the server,
 * and incoming broadcasts reach its FSM through the manager, which assigns its FSM ID.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Amusement;
using HutongGames.PlayMaker;

/*** PlayMaker状态机与网络通讯协议的扩展
 * stateAUid    A-B相互通信的协议号用于相互区分当前场景内相对应的玩家，收到数据时根据此id 找到 A状态机
 * stateBUid    A-B相互通信的协议号用于相互区分当前场景内相对应的玩家，收到数据时根据此id 找到 B状态机
 * 
 * PlayMakerManger ： playMaker与服务器通信管理类，这个是全局唯一的
 * PlayMakerNetWork：挂载每一个状态机对象上
*/

[ExecuteInEditMode]
[AddComponentMenu("PlayMaker/PlayMakerNetWorkInstance %&N")]
[RequireComponent(typeof(PlayMakerFSM))]
public class PlayMakerNetWorkInstance : PlayMakerNetWorkData
{
    private PlayMakerFSM m_Fsm;
    public string m_MainEvent = "SeverBroadcast";
    public PlayMakerFSM FsmData { get { return m_Fsm; } }

    private void Start()
    {
        // Adding the manager here runs its Awake immediately, so only instances present at that
        // moment are registered and given IDs.
        if (GameObject.Find("PlayMakerSenceManger") == null)
        {
             GameObject go = new GameObject("PlayMakerSenceManger");
             go.AddComponent<PlayMakerNetWorkManger>();
        }
        m_Fsm = GetComponent<PlayMakerFSM>();
    }

    public void OnSeverBroadcast()
    {
        Room_id = (int)AmusementData.m_RoomId;
        GameMsg_C2S_PlayMakerSync msg = new GameMsg_C2S_PlayMakerSync();
        // The component itself is the payload, so its field values at send time are what get
        // encoded.
        msg.m_PlayMakerData = this;
        NetworkMgr.SendMsg(msg);
    }
}
