/*
 * Plays seven title effects on loop at 30% of their speed and shows each one only when its
 * matching progress entry is exactly 100.
 */
using UnityEngine;

public class PlayerTitleSevenColor : MonoBehaviour
{

    [SerializeField]
    Animation[] m_SevenColorEffect = new Animation[7];
	
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < m_SevenColorEffect.Length; i++ )
        {
            // Each effect's state is looked up by the name of its own clip.
            AnimationState info = m_SevenColorEffect[i][m_SevenColorEffect[i].clip.name];
            info.wrapMode = WrapMode.Loop;
            info.speed *= 0.3f;
        }
    }

    public void Show(ushort[] process)
    {
        for (int i = 0; i < m_SevenColorEffect.Length; i++)
        {
            m_SevenColorEffect[i].gameObject.SetActive(false);
            // process needs at least seven entries; for example, 99 hides an effect and 100 shows
            // it.
            m_SevenColorEffect[i].gameObject.SetActive(process[i] == 100);
        }
    }
}
