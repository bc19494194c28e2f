/*
 * On each left mouse press, plays the assigned particle system, a one-shot sound and an animation,
 * skipping any that is unassigned. Start adds the AudioSource that the sound plays through, and
 * ExecuteInEditMode lets this run outside play mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlayerSoundAndParticle : MonoBehaviour
{
    [SerializeField]
    ParticleSystem m_Particle;
    [SerializeField]
    AudioClip m_sound;

    AudioSource m_AS;
    [SerializeField]
    Animation m_An;

    void Start()
    {
        m_AS = gameObject.AddComponent<AudioSource>();
        // HideAndDontSave keeps the added source out of the hierarchy and out of saved scenes,
        // which matters in edit mode.
        m_AS.hideFlags = HideFlags.HideAndDontSave;
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (m_Particle!=null)
                m_Particle.Play();

            if (m_sound != null)
                m_AS.PlayOneShot(m_sound);

            if (m_An != null)
                m_An.Play();

        }
    }
}
