/*
 * Registers this object as a chemistry lab item in the shared Lab3D lists during Awake, then
 * resets its transform and contents in Start so that it holds only Zn. Each frame, Update asks
 * LabRongQi which container holds it. While it sits in that container's liquid, it moves the
 * container's H into its own Zn, scales its height by its Zn amount and starts or stops the
 * particle effect. Update then rebuilds the mass and runs the Lab3D link, position and velocity
 * fixes, with the local link updates before and after them.
 */
using UnityEngine;

public class _ZH_TongPian_S052 : MonoBehaviour
{
	private Mesh mesh;
	public GameObject gmeMeiTiao;
	public GameObject gmeIn;
	public GameObject gmeCollider;

	//父对象
	LabObjectChem labObj;

	GameObject gmePSZhiHuanMetal;

	ParticleSystem psZhiHuanMetal;

	void Awake()
	{
		// The counter is read, then incremented, so showName uses the same number as the name:
		// with ObjNameNO at 5 the name ends in 5, the counter becomes 6, and showName also ends in
		// 5.
		gameObject.name = "ZH_TongPian" + Lab3D.ObjNameNO++;
		//物理实验对象
		labObj = new LabObjectChem();
		//对象
		labObj.gmeObj = gameObject;
		//名称
		labObj.name = gameObject.name;
		//显示名称
		labObj.showName = "ZH_S012" + (Lab3D.ObjNameNO - 1);

		//父
		labObj.parentName = "";

		labObj.isFreeObject = true;

		//初始变换
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		//阴影
		labObj.isCastShadows = true;

		//物理属性
		Rigidbody gmeRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		// Without a Rigidbody the physics flags are false and mass defaults to 1; Start and Update
		// only touch the Rigidbody when one exists.
		if (gmeRigidbody != null)
		{
			//是否有质量
			labObj.isRigidbody = true;
			labObj.isUseGravity = gmeRigidbody.useGravity;
			labObj.isKinematic = gmeRigidbody.isKinematic;
			//质量
			labObj.mass = gmeRigidbody.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1;
		}

		//旋转限制
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		//位置限制
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z +0);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0);
		//位移限制
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = transform.localEulerAngles;

		//正向 0-不反向 1-相同反向 2-反方向
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty()
		{
			linkType = "PhContainer",
			linkNameSW = "Collider",
			position = new Vector3(0, 0, 0),
			xRevType = 1,
			rangeMin = new Vector3(0.03f, 0.0011f, 0f),//相对
			yRevType = 1,
			zRevType = 1
		};
		// Two link properties are registered, PhContainer and Point. UpdateLinkToPropertys
		// overwrites their positions with the object's world position every frame.
		labObj.linkToPropertys.Add(linkToProperty);

		//传导对象
		linkToProperty = new Lab3D.LinkToProperty()
		{
			linkType = "Point",
			linkNameSW = "Collider",
			position = new Vector3(0, 0, 0),
			xRevType = 1,
			yRevType = 1,
			rangeMin = new Vector3(0f, 0.003f, 0f),//相对
			zRevType = 1
		};
		labObj.linkToPropertys.Add(linkToProperty);

		//碰撞各种设置
		Lab3D.AddTCBoxA(labObj, "Collider");
		//
		Lab3D.labObjs.Add(labObj);

		// Update uses the particle system taken from this child without a null check, so the child
		// named PSZhiHuanMetal has to be present.
		gmePSZhiHuanMetal = Lab3D.GetChildGameObjectByName(gameObject, "PSZhiHuanMetal");

		psZhiHuanMetal = gmePSZhiHuanMetal.GetComponent<ParticleSystem>();

		//材料
		labObj.chemContainer.fanYingSpeed *= 0.1f;
	}

	// Start is called before the first frame update
	void Start()
	{
		// Start reapplies the transform captured in Awake: it resets the rotation to identity and
		// then rotates by the stored Euler angles.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1;
		labObj.chemContainer.iHeatingType = 0;
		// The contents are cleared before Zn is added, so the object starts with exactly 0.05 mol
		// Zn, and the next lines give it a scale y of 0.5.
		labObj.chemContainer.ClearYP();

		//
		labObj.mass = 0.01f;
		labObj.chemContainer.AddYP("Zn", 0.05f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Zn")] = 1;
	}

	// Update is called once per frame
	void Update()
	{
		LabObjectChem cPL = null;
		string oldPName = labObj.parentName;
		float fV = 0;
		// fV decides the liquid state: a value above 0 means the object is in the container but
		// above its liquid, and 0 or less means it is in the liquid.
		cPL = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gameObject.transform.position, out fV);
		if (cPL != null)
		{
			labObj.parentName = cPL.name;
			labObj.chemContainer.parentLabObj = cPL;
			cPL.chemContainer.sonLabObj = labObj;
			if (fV > 0)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				labObj.chemContainer.isInParentLiquid = true;

				// The effect plays only when both Zn and more than 0.00001 mol of container H are
				// present. It is started once, while not already playing, and tinted grey.
				if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Zn")] > 0)
				{
					if (cPL.chemContainer.GetYPIndex("H") != -1)
					{
						if (cPL.chemContainer.yp_mol[cPL.chemContainer.GetYPIndex("H")] > 0.00001f)
						{
							if (!psZhiHuanMetal.isPlaying)
							{
								psZhiHuanMetal.Play();
								psZhiHuanMetal.GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor", new Color(0.6627451f, 0.6627451f, 0.6627451f, 1.0f));
							}
						}
					}
					else
					{
						psZhiHuanMetal.Stop();
					}
				}
				else
				{
					psZhiHuanMetal.Stop();
				}
			}
		}
		else
		{
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
			cPL = null;
		}
		//

		if (oldPName != labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		if (cPL != null)
		{
			float h = 0;
			for (int i = 0; i < cPL.chemContainer.yp.Count; i++)
			{
				// Each H entry in the parent is removed in full, and half its mol is added as Zn;
				// for example, 0.02 mol H gives +0.01 mol Zn and leaves H at 0.
				if (cPL.chemContainer.yp[i].symbol == "H" && fV < 0)
				{
					labObj.chemContainer.AddYP("Zn", cPL.chemContainer.yp_mol[i] / 2);

					//增加mol
					cPL.chemContainer.AddYP(cPL.chemContainer.yp[i].symbol, -cPL.chemContainer.yp_mol[i]);
				}
			}

			//高度表示
			h = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Zn")];
			// The visual height and the collider both follow the Zn amount: 0.05 mol gives y =
			// 0.5, and 0 mol gives a flat object.
			gameObject.transform.localScale = new Vector3(1f, h / 0.1f, 1f);
			gmeCollider.transform.localScale = new Vector3(1f, h / 0.1f, 1f);
		}

		if (psZhiHuanMetal.isPlaying)
		{
			// When the scale comes from Zn, 0.1 matches 0.01 mol Zn, so the effect stops once Zn
			// falls to that level.
			if (gameObject.transform.localScale.y <= 0.1f)
			{
				psZhiHuanMetal.Stop();
			}
		}

		//
		labObj.mass = 0;
		Rigidbody gmeRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (gmeRigidbody != null)
		{
			labObj.mass = gmeRigidbody.mass;
		}

		for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
		{
			if (labObj.chemContainer.yp[i].wutai == "yeti")
			{
				labObj.mass += labObj.chemContainer.yp_zhiliang[i] * 0.001f;
			}
		}

		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// 
			if (Lab3D.mouseState == MouseState.DOWN && linkedObj.gmeObj.layer == LayerMask.NameToLayer(Lab3D.EnLayerMaskNameSelect))
			{
				continue;
			}
			labObj.mass += linkedObj.mass;
		}

		// While this object is being dragged, gravity and kinematics are turned off and it is
		// stopped. Otherwise the stored flags come back and only vertical velocity is kept.
		if (gameObject.layer == LayerMask.NameToLayer(Lab3D.EnLayerMaskNameSelect) && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}

		// The link updates run before and after the Lab3D fix calls, so linked positions follow
		// the corrected position within the same frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		//
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		UpdateTransFormForLink();
    }

	public void UpdateLinkByPropertys()
	{
	}
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}

	}
	/// <summary>
	/// Returns early while the object is dragged. For non-Box links it becomes kinematic and moves
	/// to the linked position plus the relative offset, and a PhContainer link also forces local
	/// Euler angles of (90, 0, 90). For a Box link it copies only the connected object's z, and
	/// only when it is selected or has exactly one link.
	/// </summary>
	public void UpdateTransFormForLink()
    {
		// ------------------------ 子对象
		if (gameObject.layer == LayerMask.NameToLayer(Lab3D.EnLayerMaskNameSelect) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "Box")
			{
				//
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

				//更新位置
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

				if (linkedTo.linkType == "PhContainer")
				{
					labObj.gmeObj.transform.localEulerAngles = new Vector3(90, 0, 90);
				}
			}
			else
			{
				if (labObj.gmeObj.layer == LayerMask.NameToLayer(Lab3D.EnLayerMaskNameSelect) || labObj.linkedTos.Count == 1)
				{
					GameObject gmeObjConnet = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjConnet.transform.position.z);
				}
			}

		}
	}
}
