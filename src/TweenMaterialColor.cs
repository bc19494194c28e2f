/*
 * Animates single channels of a material colour property. Each TweenMaterialColorItem moves one
 * channel linearly from m_nFrom to m_nTo over m_nTime seconds. TweenMaterialColor combines the
 * items' current values into a Color and writes it to the material. Play re-initialises and starts
 * every item, then marks the tween as playing only if the material exists and has the named
 * property. Update advances the items each frame and stops once none is still moving. Channel
 * values use a 0–255 scale.
 */
using UnityEngine;
using System.Collections.Generic;

public enum TweenColorType
{
    None,
    R,
    G,
    B,
    A,
   
}

[System.Serializable]
public class TweenMaterialColorItem
{ 
    [SerializeField]
    private TweenColorType m_Type=TweenColorType.None;

    [SerializeField]
    private float m_nFrom;

    [SerializeField]
    private float m_nTo;

    [SerializeField]
    private float m_nTime;

   
    private float m_nCurValue;
    private bool m_isPlaying = false;

    private float m_nSpeed;

    /// <summary>
    /// Direction of travel is -1 when From is greater than To, otherwise 1. DoUpdate multiplies the
    /// step by it and uses it to choose the end test.
    /// </summary>
    private int m_nDir;

    public bool IsPlaying
    {
        get { return m_isPlaying; }
    }

    public TweenColorType Type
    {
        get { return m_Type; }
    }
    public float CurValue
    { 
        get
        {
            return m_nCurValue;
        }
    }

    public void InitItem()
    {
        if (m_nFrom > m_nTo)
        {
            m_nDir = -1;
        }
        else
        {
            m_nDir = 1;
        }

        m_nCurValue = this.m_nFrom;

        // Speed is in units per second. For example, From 0, To 255 and Time 2 give 127.5 per
        // second.
        m_nSpeed = Mathf.Abs(m_nFrom - m_nTo) / m_nTime;
    }

    public void Play()
    { 
        m_isPlaying = true;
    }

    public void DoUpdate()
    {
        if (!m_isPlaying)
            return;

        // The step scales with frame time: at 127.5 per second, a 0.02 s frame moves the value
        // 2.55 toward To.
        m_nCurValue += m_nSpeed * Time.deltaTime * m_nDir;

        if (m_nDir == 1)
        {
            // Overshoot is clamped to To and the item stops, so the last frame lands exactly on
            // the target.
            if (m_nCurValue >= m_nTo)
            {
                m_nCurValue = m_nTo;
                m_isPlaying = false;
            }
        }
        else
        {
            if (m_nCurValue <= m_nTo)
            {
                m_nCurValue = m_nTo;
                m_isPlaying = false;
            }
        }
    }
}

public class TweenMaterialColor : MonoBehaviour
{
    [SerializeField]
    private Material m_material;

    [SerializeField]
    private string m_strColorName;

    [SerializeField]
    private TweenMaterialColorItem[] m_TweenMatColorItem;

    private bool m_isPlaying = false;

	
    /// <summary>
    /// Resets every item to its From value without starting it and writes that colour to the
    /// material. The write is skipped, with a log, if the material is missing or lacks the
    /// property.
    /// </summary>
    public void InitTween()
    {
        for (int i = 0; i < m_TweenMatColorItem.Length; i++)
        {
            m_TweenMatColorItem[i].InitItem();
        }

        if (m_material != null)
        {
            if (m_material.HasProperty(m_strColorName))
            {
                m_material.SetColor(m_strColorName, GetCurrentColor());
            }
            else
            {
                Debug.Log("TweenMaterialColor InitTween,Material Not HasProperty " + m_strColorName);
            }
        }
        else
        {
            Debug.Log("TweenMaterialColor InitTween,m_material can not be null.");
        }

        CheckHasSameLogic();
    }


    /// <summary>
    /// Logs an error at the first repeated channel type and stops scanning. Duplicates stay in the
    /// array, and in GetCurrentColor the later item wins for that channel.
    /// </summary>
    void CheckHasSameLogic()
    {
        List<TweenColorType> tempList = new List<TweenColorType>();
        for (int i = 0; i < m_TweenMatColorItem.Length; i++)
        {
            if (tempList.Contains(m_TweenMatColorItem[i].Type))
            {
                Debug.LogError("TweenMaterialColor CheckHasSameLogic,m_TweenMatColorItem change  :" + m_TweenMatColorItem[i].Type + " ,Bigger than 1");
                break;
            }
            else
            {
                tempList.Add(m_TweenMatColorItem[i].Type);
            }
        }
        tempList = null;
    }

    public void Play()
    {
        CheckHasSameLogic();
        for (int i = 0; i < m_TweenMatColorItem.Length; i++)
        {
            m_TweenMatColorItem[i].InitItem();
            m_TweenMatColorItem[i].Play();
        }


        if (m_material != null)
        {
            if (m_material.HasProperty(m_strColorName))
            {
                m_material.SetColor(m_strColorName, GetCurrentColor());
                // Playing is only turned on here, so Update does nothing further while the
                // material or property is missing.
                m_isPlaying = true;
            }
            else
            {
                Debug.Log("TweenMaterialColor Play,Material Not HasProperty " + m_strColorName);
                m_isPlaying = false;
            }
        }
        else
        {
            Debug.Log("TweenMaterialColor Play,m_material can not be null.");
            m_isPlaying = false;
        }

        
        
    }

    /// <summary>
    /// Reads the items' current values; Update alone moves playing items forward.
    /// </summary>
    private Color GetCurrentColor()
    {
        // Starting from white means channels with no item stay at 1.
        Color Ct = Color.white;

        for (int i = 0; i < m_TweenMatColorItem.Length; i++)
        {
            // Turns a 0–255 value into Unity's 0–1 range, e.g. 127.5 becomes 0.5. Items of type
            // None match no case and change nothing.
            float curValue = m_TweenMatColorItem[i].CurValue / 255.0f;

            switch (m_TweenMatColorItem[i].Type)
            {
                case TweenColorType.R:
                    Ct.r = curValue;
                break;
                case TweenColorType.G:
                    Ct.g = curValue;
                break;
                case TweenColorType.B:
                    Ct.b = curValue;
                break;
                case TweenColorType.A:
                    Ct.a = curValue;
                    break;
            }
        }

        return Ct;
    }

    void Update()
    {
        // Pressing the A key restarts the tween from each item's From value.
        if (Input.GetKeyDown(KeyCode.A))
        {
            this.Play();
        }

        if (!m_isPlaying)
            return;

        // Cleared first and set again if any item is still playing after its step. The tween
        // therefore stops on the frame the last item reaches its target, and that frame's colour
        // is still written below.
        m_isPlaying = false;   
        
        for (int i = 0; i < m_TweenMatColorItem.Length; i++)
        { 
            m_TweenMatColorItem[i].DoUpdate();
            if (m_TweenMatColorItem[i].IsPlaying)
            {
                m_isPlaying = true;
            }
        }


        m_material.SetColor(m_strColorName, GetCurrentColor());

    }
}
