/*
 * Lights a flame and removes smoke particles around a scene object found by name at start. When
 * this object's Flame child comes within 0.01 of the scene fire, the fire is activated and played
 * along with another particle child. In state 1, a PsCD particle touching the Flame child while
 * the fire is idle lights it, stops PsCD and moves to state 2. State 2 lowers a height threshold
 * and removes particles above it until PsCD is dead, then returns to state 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
public class garvetec_chu_Smoke_S : MonoBehaviour
{
	private GameObject  gmeParent;
	private GameObject gmeFire;
	private ParticleSystem PsCD;
	private int[] psReducePSCount;
	private Color[] psReducePSColor;
	private int psReduceCount;
	private int YWState;
	private float _hieght;

	[method: MethodImpl(MethodImplOptions.NoInlining)]
	void Start()
	{

		// PsCD and gmeFire found here are read every frame by Update.
		gmeParent = GameObject.Find("112HuFengShui");
		PsCD = Lab3D.GetChildGameObjectByName(gmeParent, "XiangLanHuoSW").GetComponent<ParticleSystem>();
		gmeFire = Lab3D.GetChildGameObjectStartsWith(gmeParent, "Flame");
		
	}
	[method: MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		ParticleSystem.Particle[] particleSystemArray;
		int i;
		int j;
		if (Vector3.Distance(Lab3D.GetChildGameObjectStartsWith(gameObject, "Flame").transform.position, gmeFire.transform.position) < 0.01f)
		{
			if (gmeFire.activeSelf)
			{
				if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
				{
					gmeFire.GetComponent<ParticleSystem>().Play();
					// Set after Play, so it sets the start size of particles emitted from then on.
					gmeFire.GetComponent<ParticleSystem>().startSize = 0.04f;
				}
				if (!Lab3D.GetChildGameObjectStartsWith(gmeParent, "MinPaoYanWu").GetComponent<ParticleSystem>().isPlaying)
				{
					Lab3D.GetChildGameObjectStartsWith(gmeParent, "MinPaoYanWu").GetComponent<ParticleSystem>().Play();
				}
			}
			else
			{
				// An inactive fire is only activated here; a later frame finds it active and plays
				// it.
				gmeFire.SetActive(true);
			}
		}
		// GetParticles returns how many it filled; only that many are scanned and written back.
		particleSystemArray = new ParticleSystem.Particle[PsCD.particleCount];
		psReduceCount = PsCD.GetParticles(particleSystemArray);
		for (i = 0; i < psReduceCount; i++)
		{
			if (Vector3.Distance(Lab3D.GetChildGameObjectStartsWith(gameObject, "Flame").transform.position, particleSystemArray[i].position) < 0.01f && !gmeFire.GetComponent<ParticleSystem>().isPlaying && YWState == 1)
			{
				if (gmeFire.activeSelf)
				{
					if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
					{
						gmeFire.GetComponent<ParticleSystem>().Play();
						gmeFire.GetComponent<ParticleSystem>().startSize = 0.04f;
						PsCD.Stop();
						YWState = 2;
					}
				}
				else
				{
					gmeFire.SetActive(true);
				}
				// The candle child's height starts the falling threshold used in state 2.
				_hieght = Lab3D.GetChildGameObjectStartsWith(gameObject, "CandleDaFaLiZi").transform.position.y;
			}
		}
		if (YWState == 2)
		{
			if (_hieght > gmeFire.transform.position.y)
			{
				// Falls 0.2 units per second until at or below the fire's y; after 0.5 s it is 0.1
				// lower.
				_hieght -= Time.deltaTime * 0.2f;
			}
			for (j = 0; j < psReduceCount; j++)
			{
				if (particleSystemArray[j].position.y >= _hieght)
				{
					// Moved far away with zero lifetime so they vanish once written back.
					particleSystemArray[j].position = new Vector3(0f, 0f, 10000f);
					particleSystemArray[j].remainingLifetime = 0f;
				}
			}
			// Once PsCD has stopped and no live particles remain, the state returns to 1 so a later
			// contact can light again.
			if (!PsCD.IsAlive())
			{
				YWState = 1;
			}
			PsCD.SetParticles(particleSystemArray, psReduceCount);
		}
	}



}
