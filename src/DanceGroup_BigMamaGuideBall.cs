/*
 * One tappable ball in the dance-group guide. InitGuideBall resets the ring tween and hides the
 * hints, and OnShowClickHand enables the collider and click hint. A press hides every child but
 * the particle, plays the particle, shows the perfect mark and notifies the guide controller.
 * FinshClick then hides the mark after half a second and deactivates the ball once the particle
 * stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using PrideLor.Client.Logic.DanceGroup;

public class DanceGroup_BigMamaGuideBall : MonoBehaviour 
{
	[SerializeField]
	DanceGroup_BigMamaGuideCtrl m_GuideCtrl;
	
	[SerializeField]
	TweenScale m_TweenRing;
	
	[SerializeField]
	BoxCollider m_BoxCollider;
	
	[SerializeField]
	ParticleSystem m_Particle;
	
	[SerializeField]
	GameObject m_GoClickTips;
	
	[SerializeField]
	GameObject m_GoPerfect;
	
	public void InitGuideBall()
	{
		m_TweenRing.Reset();
		
		m_BoxCollider.enabled = false;
		
		m_Particle.Stop();
		
		m_GoClickTips.SetActive(false);
		m_GoPerfect.SetActive(false);
	}
	
	
	void OnShowClickHand()
	{
		m_BoxCollider.enabled = true;
		
		m_GoClickTips.SetActive(true);
	}
	
	void OnPress(bool pressed)
	{
		if(pressed)
		{
			// Disabling the collider first means one press triggers only once.
			m_BoxCollider.enabled = false;
			
			foreach (Transform child in gameObject.transform) 
			{
				if(m_Particle != null && child != m_Particle.transform)
			    {
					child.gameObject.SetActive(false);
				}
			}//end foreach
			
			m_Particle.Play();
			
			m_GoPerfect.SetActive(true);
			
			if(m_GuideCtrl != null)
			{
				m_GuideCtrl.OnClickGuideBall();
			}
			
			StartCoroutine(FinshClick());
			
		}
	}
	
	IEnumerator FinshClick()
	{
		yield return new WaitForSeconds(0.5f);
		
		m_GoPerfect.SetActive(false);
		
		while(m_Particle.isPlaying)
		{
			yield return null;
		}
		
		
		gameObject.SetActive(false);
	}
}
