/*
 * Drives a piece that tweezers pick up and drop into a beaker. Two trigger contacts in order first
 * parent it to the tweezers and then to the beaker. While dropped it sinks through the liquid, and
 * its particle system plays. While playing, LateUpdate shrinks the piece and, after 4 seconds,
 * adds the substance to the beaker each frame.
 */
using System;
using UnityEngine;
public class garvetec_chu_PinHong : MonoBehaviour
{
	// GameObjects.
	public GameObject gmeShaoBei;
	public GameObject gmeNieZi;

	// Variables.
	private ParticleSystem PinHon;
	private LabObjectChem labShaoBei;
	private bool isStartPlay;
	private float timeToStart;

	void Start()
	{
		PinHon = this.GetComponentInChildren<ParticleSystem>();
		labShaoBei = Lab3D.FindLabObjectByGameObject(gmeShaoBei) as LabObjectChem;
		PinHon.Stop();
	}
	void Update()
	{
		if (isStartPlay)
		{
			//夹烧杯口附近粒子有晃动效果
			Vector3 pos = (new Vector3(UnityEngine.Random.Range(-0.01f, 0.01f), -0.03f, 0)) * Time.deltaTime;
			if (!PinHon.isPlaying)
			{
				PinHon.Play();
			}
			// Above the liquid surface, in beaker-local space, it falls at 0.1 per second without
			// jitter.
			if (this.transform.localPosition.y > labShaoBei.labRongQi.liquidHeight)
			{
				this.transform.localPosition += new Vector3(0, -0.1f, 0) * Time.deltaTime;
				return;
			}
			// Clamped at 0.005 with z reset, movement ends, but the particles keep playing.
			if (this.transform.localPosition.y < 0.005f)
			{
				this.transform.localPosition = new Vector3(this.transform.localPosition.x, 0.005f, 0);
				isStartPlay = false;
				return;
			}
			// The sideways step is reversed near the wall: x = 0.024 with pos.x = 0.002 would give
			// 0.026, so x becomes 0.022.
			if (Mathf.Abs(this.transform.localPosition.x + pos.x) > 0.025f)
			{
				//使粒子不要偏离烧杯范围
				this.transform.localPosition += new Vector3(-pos.x, pos.y, 0);
			}
			else
			{
				this.transform.localPosition += pos;
			}
		}
	}
	void LateUpdate()
	{
		if (PinHon.isPlaying)
		{
			print(0);
			// Time counts only while playing, so the substance is added after 4 seconds of play,
			// at 0.008 per second.
			timeToStart += Time.deltaTime;
			if (timeToStart > 4)
			{
				labShaoBei.chemContainer.AddYP("品红", 0.008f * Time.deltaTime);
			}
			// Shrinks 0.1% per frame, so it takes about 6900 frames to go from scale 1 to 0.001.
			this.transform.localScale *= 0.999f;
			if (this.transform.localScale.x <= 0.001f)
			{
				PinHon.Stop();
				this.transform.localScale = new Vector3(0.00001f, 0.00001f, 0.00001f);
			}
		}
		LabRongQi.PSXiuZheng(PinHon, labShaoBei, this.transform.localPosition, 0);
	}
	void OnTriggerEnter(Collider other)
	{
		// Pick-up only happens while the piece has no parent.
		if (other.gameObject.name == "make_nie001" && this.transform.parent == null)
		{
			this.transform.SetParent(gmeNieZi.transform);
			this.transform.localPosition = other.transform.localPosition - new Vector3(0.005f, 0, 0.002f);
			gmeNieZi.transform.GetChild(1).localEulerAngles = new Vector3(271f, 90f, 90f);
			return;
		}
		if (other.gameObject.name == "make_nongduxianshi" && this.transform.parent == gmeNieZi.transform)
		{
			// With the beaker as parent, localPosition is measured in the beaker's space. The
			// Rigidbody is removed so physics no longer moves the piece while Update drives it.
			this.transform.SetParent(gmeShaoBei.transform);
			isStartPlay = true;
			UnityEngine.Object.Destroy(this.transform.GetComponent<Rigidbody>());
		}
	}
	/// <summary>
	/// Radius at a particle's height is interpolated linearly in HRStep rows of height and radius:
	/// between rows (0, 0.02) and (0.04, 0.03), a height of 0.01 gives 0.0225.
	/// </summary>
	void XiuZhengPs()
	{
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[PinHon.particleCount];
		int count = PinHon.GetParticles(particles);
		for (int i = 0; i < count; i++)
		{
			float radius = 0f;
			Vector3 localPos = gmeShaoBei.transform.InverseTransformPoint(particles[i].position);
			float height = localPos.y;
			float halfSize = particles[i].GetCurrentSize(PinHon) / 2f;
			if (height > labShaoBei.labRongQi.liquidHeight - halfSize)
			{
				particles[i].remainingLifetime = 0f;
				particles[i].position = new Vector3(0f, 100f, 0f);
				print(1);
				// Ends the loop, so particles after this one are not adjusted in this call.
				break;
			}
			for (int j = 0; j < labShaoBei.labRongQi.HRCount - 1; j++)//插值分段，遍历
			{
				if (height >= labShaoBei.labRongQi.HRStep[j, 0] && height < labShaoBei.labRongQi.HRStep[j + 1, 0])//找到和粒子相对高度对应的某一段
				{
					radius = (height - labShaoBei.labRongQi.HRStep[j, 0]) / (labShaoBei.labRongQi.HRStep[j + 1, 0] - labShaoBei.labRongQi.HRStep[j, 0]) * (labShaoBei.labRongQi.HRStep[j + 1, 1] - labShaoBei.labRongQi.HRStep[j, 1]) + labShaoBei.labRongQi.HRStep[j, 1];
				}
			}
			if (radius != 0f && Mathf.Abs(particles[i].position.x - gmeShaoBei.transform.position.x) < radius - halfSize)
			{
				particles[i].velocity = new Vector3(-particles[i].velocity.x, particles[i].velocity.y, -particles[i].velocity.z);
			}
		}
		PinHon.SetParticles(particles, count);
	}
}
