/*
 * Shows an on-screen RGB editor that recolours the _Color property of renderer materials across
 * the scene. OnGUI draws a slider and a text field for each channel inside m_Rect, editing m_color
 * in 0–255 units. Update spots when m_color differs from the last applied value and pushes it to
 * all renderers. The most recently constructed instance is exposed through a static property.
 */
using System;
using UnityEngine;

public class ObjectSellilluminControl : MonoBehaviour {
 
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Comparing against m_colorOld limits the scene-wide scan to frames where the colour
        // actually changed.
        if (m_colorOld != m_color)
        {
            SetColorForALL();
            m_colorOld = m_color;
        }
	}

    public void SetColor2Object(Renderer ro)
    {
        // Renderer.materials hands back this renderer's own material instances, so the change does
        // not reach other users of the shared material.
        for (int i = 0; i < ro.materials.Length; ++i )
        {
            ro.materials[i].SetColor("_Color", m_color);
        }
    }

    public void SetColorForALL()
    {
        // FindObjectsOfType returns only active renderers; each one gets every material tinted.
        Renderer[] roArray = (GameObject.FindObjectsOfType(typeof(Renderer)) as Renderer[]);
        

        foreach (Renderer ro in roArray)
        {
            for (int i = 0; i < ro.materials.Length; ++i )
            {
                ro.materials[i].SetColor("_Color", m_color);
            }
            
        }
    }

    float NumTextField(float nValue)
    {
        // Input is limited to 3 characters; text that does not parse becomes 0 and the exception
        // is logged.
        string v = GUILayout.TextField(nValue.ToString(), 3);
        try
        {
            nValue = Convert.ToSingle(v);
        }
        catch(Exception excep)
        {
            nValue = 0.0f;
            Debug.LogException(excep);
        }


        return nValue;
    }

    void OnGUI()
    {
        GUILayout.BeginArea(m_Rect);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        // Each channel is scaled to 0–255 for the widgets and back to 0–1 for Color. The text
        // field is given the slider's result, so both show the same number.
        m_color.r = GUILayout.HorizontalSlider(m_color.r * 255, 0, 255) / 255;
        m_color.r = NumTextField(m_color.r * 255) / 255;
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        m_color.g = GUILayout.HorizontalSlider(m_color.g * 255, 0, 255) / 255;
        m_color.g = NumTextField(m_color.g * 255) / 255;
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        m_color.b = GUILayout.HorizontalSlider(m_color.b * 255, 0, 255) / 255;
        m_color.b = NumTextField(m_color.b * 255) / 255;
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
        GUILayout.EndArea();

    }

    #region member

    static ObjectSellilluminControl s_MainSellilluminControl;
    public static ObjectSellilluminControl MainSellilluminControl
    {
        get
        {
            return s_MainSellilluminControl;
        }
    }

    /// <summary>
    /// Each new instance overwrites the static reference, so MainSellilluminControl returns the
    /// most recently constructed one.
    /// </summary>
    public ObjectSellilluminControl()
    {
        s_MainSellilluminControl = this;
    }

    Color m_colorOld = Color.white;
    [SerializeField]Color m_color = Color.white;
    [SerializeField]Rect m_Rect = new Rect();
    #endregion
}
