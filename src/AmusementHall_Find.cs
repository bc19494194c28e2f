/*
 * Reads a room number typed by the player and asks the hall control to enter that room.
 */
using UnityEngine;
using PrideLor.Client.Network.Amusement;

public class AmusementHall_Find : MonoBehaviour
{
    [SerializeField] AmusementHall_Control m_Control;
    [SerializeField] UIInput m_InputRoomId;

    public void InitFind()
    {
        m_InputRoomId.text = string.Empty;
    }

    void OnClickFindBtn()
    {
        uint roomId;
        // Empty, negative or non-numeric text fails the parse, so no request is sent, but the
        // panel still closes.
        bool flag = uint.TryParse(m_InputRoomId.text, out roomId);
        if (flag)
        {
            m_Control.RequestTryEnterRoomNormal(roomId);
        }
        gameObject.SetActive(false);
    }
    void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
