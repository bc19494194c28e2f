/*
 * Drives a demonstration hand sprite through two stages: first it plays a non-looping finger
 * animation, then it slides 300 units along local x. Update switches from the animation stage to
 * the movement stage as soon as the animation stops playing.
 */
using UnityEngine;

public class GuideOsuUI_SlideHand : MonoBehaviour
{
  [SerializeField]
  private UISpriteAnimation m_Hand;
  /// <summary>
  /// Start and end local positions of the slide; these overwrite the object's own local position
  /// once movement begins.
  /// </summary>
  private Vector3 m_Src = new Vector3(0.0f, 0.0f, 0.0f);
  private Vector3 m_Des = new Vector3(300f, 0.0f, 0.0f);
  private bool m_IsRun;
  private bool m_IsMove;
  private float m_MoveTime;

  private void Start()
  {
    // Without an assigned animation, m_IsRun stays false, so Update never reads m_Hand and the
    // hand never moves.
    if (!(this.m_Hand != null))
      return;
    this.m_Hand.enabled = true;
    this.m_Hand.framesPerSecond = 5;
    this.m_Hand.namePrefix = "shouzhi";
    this.m_Hand.loop = false;
    this.m_IsRun = true;
    this.m_Hand.Reset();
  }

  private void Update()
  {
    // The move stage starts on the first frame after the one-shot animation has stopped playing.
    if (this.m_IsRun && !this.m_Hand.isPlaying)
    {
      this.m_IsRun = false;
      this.m_IsMove = true;
    }
    if (!this.m_IsMove)
      return;
    this.m_MoveTime += Time.deltaTime;
    // Vector3.Lerp clamps t to [0, 1], so the hand waits at m_Src for the first 0.2 s and then
    // travels over the next 0.2 s. At m_MoveTime 0.3, t is 0.5 and x is 150; after 0.4 s it stays
    // at x 300.
    this.TweenMoveto((this.m_MoveTime - 0.2f) / 0.2f, this.m_Src, this.m_Des);
  }

  private void TweenMoveto(float time, Vector3 src, Vector3 des)
  {
    this.transform.localPosition = Vector3.Lerp(src, des, time);
  }
}
