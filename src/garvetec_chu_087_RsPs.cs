/*
 * Keeps a particle system stopped until one of two named colliders stays inside this object's
 * trigger, then plays it after a 0.3-second delay. OnTriggerStay sets isPlay, and OnTriggerExit
 * clears it and the timer. Update waits out the delay, and makes the capsule collider solid while
 * the particles play and a trigger otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Lab3D;
using Random = UnityEngine.Random;
using UnityEngine.Rendering;
public class garvetec_chu_087_RsPs : MonoBehaviour
{
		private ParticleSystem ps;
		private bool isPlay;
		private float fTimeToStop;
		private void Start()
		{
				 this.ps = base.transform.GetComponent<ParticleSystem>();
				ps.Stop();
		}
		private void Update()
		{
			// With isPlay set and nothing playing, time adds up; once it reaches 0.3 seconds the
			// effect plays and the timer resets.
			if (isPlay && !ps.isPlaying)
			{
				fTimeToStop += Time.deltaTime;
				if (fTimeToStop >= 0.3f)
				{
					ps.Play();
					fTimeToStop = 0f;
				}
			}
			// While the effect plays, the collider stops being a trigger and isPlay is cleared.
			// Another stay event after playback is needed to start it again.
			if (!ps.isPlaying)
			{
				base.GetComponent<CapsuleCollider>().isTrigger = true;
			}
			else
			{
				base.GetComponent<CapsuleCollider>().isTrigger = false;
				isPlay = false;
			}
		}
		private void OnTriggerStay(Collider other)
		{
			if (other.name == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39340) || other.name == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(65812))
			{
				if (!ps.isPlaying)
				{
					isPlay = true;
				}
			}
		}
		/// <summary>
		/// Leaving cancels a pending start and resets the delay.
		/// </summary>
		private void OnTriggerExit(Collider other)
		{
			if (other.name == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39340) || other.name == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(65812))
			{
				isPlay = false;
				fTimeToStop = 0f;
			}
		}
}
