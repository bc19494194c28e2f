/*
 * A Unity component that shows the frame rate, averaged over half-second windows, as a label near
 * the top-left of the screen, optionally followed by a waiting notice.
 */
using UnityEngine;

public class ShowFrame : MonoBehaviour
{
    float updateInterval = 0.5F;
    float accum = 0;
    int frames = 0;
    float timeleft;
    string m_str = string.Empty;
    public bool showWating = false;
    void Start()
    {
        timeleft = updateInterval;
    }


    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds this frame's rate to the running sum. For example, with timeScale 1, 30 frames at
        // 1/60 s each average to 60.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            m_str = string.Empty + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }

        if (showWating && !m_str.EndsWith(" Wating for other player ! "))
        {
            m_str += " Wating for other player ! ";
        }

    }

    void OnGUI()
    {
        GUI.Label(new Rect(50, 50, 200, 21), m_str);
    }

}
