/*
 * Drives a rod beside a lab container. Start finds the container's chemistry object, adds 1.5 of a
 * substance, and parks the rod at a fixed pose. While the rod's trigger stays in a collider whose
 * name has a given prefix, OnTriggerStay moves 0.001 per call from that substance into a second
 * one and sets isStart. isStart makes Update retag the rod and container and orbit the rod. Each
 * such call, and each exit while active, raises the container's redraw flags. When the substance
 * runs out, the tags revert and isStart clears.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Random = UnityEngine.Random;

public class garvetec_chu_002_YanBoBang_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj != this.gmeYanBo)
			{
				continue;
			}
			this.labYanBo = (labObject as LabObjectChem);
			this.labYanBo.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80742), 1.5f);
		}
		base.transform.localEulerAngles = new Vector3(270f, 0f, 0f);
		base.transform.position = new Vector3(0.2078f, 0.018f, 0.0599f);
		this.isStart = false;
		this.changePosition = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Pressing the mouse while the rod is on the named layer zeroes its rotation, undoing the
		// 270-degree x tilt set in Start.
		if (Lab3D.mouseState == MouseState.DOWN && base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
		{
			base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		if (this._YboBangTc)
		{
			float x = base.gameObject.transform.position.x;
			float y = base.gameObject.transform.position.y;
			// Keeps the rod within 0.035 of the container's x, at heights from 0.01 to 0.2, and on
			// the container's z; for example, container x 0.5 and rod x 0.6 give 0.535.
			if (x < this.gmeYanBo.transform.position.x - 0.035f)
			{
				x = this.gmeYanBo.transform.position.x - 0.035f;
			}
			if (x > this.gmeYanBo.transform.position.x + 0.035f)
			{
				x = this.gmeYanBo.transform.position.x + 0.035f;
			}
			if (y < 0.01f)
			{
				y = 0.01f;
			}
			if (y > 0.2f)
			{
				y = 0.2f;
			}
			base.gameObject.transform.position = new Vector3(x, y, this.gmeYanBo.transform.position.z);
		}
		if (!this.isStart)
		{
			return;
		}
		// The tags switch only on the first active frame after each start, so
		// UpdatePlayerAndPlayerControl runs once per change rather than every frame.
		if (base.transform.tag == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(664))
		{
			base.transform.tag = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(78700);
			this.gmeYanBo.tag = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(78700);
			ShowLine.IsResUse = true;
			Lab3D.UpdatePlayerAndPlayerControl();
		}
		// On the first active frame after Start, the rod snaps beside the container before
		// orbiting; the flag is not set again afterwards.
		if (this.changePosition)
		{
			base.transform.position = new Vector3(this.gmeYanBo.transform.position.x + 0.035f, 0.01f, 0f);
			this.changePosition = false;
		}
		// Orbits at 100 degrees per second around the container's up axis, which is about 1.7
		// degrees per frame at 60 frames per second.
		base.transform.RotateAround(this.gmeYanBo.transform.position, this.gmeYanBo.transform.up, 100f * Time.deltaTime);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerStay(Collider other)
	{
		if (!other.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80778)))
		{
			return;
		}
		for (int i = 0; i < this.labYanBo.chemContainer.yp.Count; i++)
		{
			if (this.labYanBo.chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80742))
			{
				// At 0.001 per call, each 1.5 added lasts roughly 1500 trigger calls before this
				// test fails.
				if (this.labYanBo.chemContainer.yp_mol[i] > 0.001f)
				{
					this.labYanBo.chemContainer.yp_mol[i] -= 0.001f;
					this.labYanBo.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80808), 0.001f);
					this.isStart = true;
				}
				else
				{
					if (base.transform.tag == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(78700))
					{
						base.transform.tag = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(664);
						this.gmeYanBo.tag = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(664);
						Lab3D.UpdatePlayerAndPlayerControl();
					}
					this.isStart = false;
					return;
				}
			}
		}
		if (!this.isStart)
		{
			return;
		}
		// Picks random indices from 0 to 300 for randomIndexFM and for each of the first ten
		// randomIndexKL entries, so that array must hold at least ten.
		this.labYanBo.labRongQi.randomIndexFM = (int)(Random.value * 300f);
		for (int j = 0; j < 10; j++)
		{
			this.labYanBo.labRongQi.randomIndexKL[j] = (int)(Random.value * 300f);
		}
		this.labYanBo.labRongQi.isReDrawAll = true;
		this.labYanBo.labRongQi.isReDrawSolid = true;
		this.labYanBo.labRongQi.isNeedInitSolid = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerExit(Collider other)
	{
		if (!other.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80778)))
		{
			return;
		}
		if (!this.isStart)
		{
			return;
		}
		this.labYanBo.labRongQi.randomIndexFM = (int)(Random.value * 300f);
		for (int i = 0; i < 10; i++)
		{
			this.labYanBo.labRongQi.randomIndexKL[i] = (int)(Random.value * 300f);
		}
		this.labYanBo.labRongQi.isReDrawAll = true;
		this.labYanBo.labRongQi.isReDrawSolid = true;
		this.labYanBo.labRongQi.isNeedInitSolid = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public garvetec_chu_002_YanBoBang_S()
	{
	}

	public GameObject gmeYanBo;

	public LabObjectChem labYanBo;

	private bool isStart;

	private bool changePosition;

	private bool _YboBangTc;
}
