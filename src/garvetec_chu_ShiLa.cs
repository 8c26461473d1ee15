/*
 * Registers a cup as a Lab3D lab object, then each frame moves it between three modes. In the
 * first, it is held by the mouse with physics frozen. In the second, it is free under gravity with
 * a floor height. In the third, it is attached to gmeShuiCao after entering that object's x/z
 * rectangle below a set height. On entry, state steps 0→1→2: 1 stamps the start time and 2 stores
 * an offset, after which the cup tracks gmeShuiCao in x and z while y oscillates or snaps. Every
 * frame ends with the same link sync sequence through Lab3D.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
public partial class garvetec_chu_ShiLa : MonoBehaviour
{
	public GameObject gmeShuiCao;
	private GameObject gmedot;
	private LabObjectChem labObj;
	private bool _inShuiCao;
	private Vector3 Offset;
	private Vector3 originPos;
	private int state=0;
	private bool _add;
	private float _xiShu=10;
	private float _Speed;
	private float _StartTime;
	private float _height;
	[method: MethodImpl(MethodImplOptions.NoInlining)]
	
	private void Awake()
	{
		// Post-increment: with Lab3D.ObjNameNO at 3 the name ends in 3 and the counter becomes 4,
		// so showName subtracts 1 to reuse 3.
		gameObject.name = "玻璃杯"+ Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.name = gameObject.name;
		labObj.showName = "玻璃杯" + (Lab3D.ObjNameNO - 1);
		Lab3D.LinkToProperty linkToProperty1 = new Lab3D.LinkToProperty();
		labObj.gmeObj = gameObject;
		labObj.parentName = "";
		linkToProperty1.position = new Vector3(0, 0, 0);
		linkToProperty1.rangeMin.y = 0f;
		linkToProperty1.ry = 0.1f;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.0038f, Lab3D.labScene.desktopMin.z + 0f);//允许最小位置
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);//允许最大位置
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);//允许的最小角度
		linkToProperty1.linkNameSW = "玻璃杯";
		linkToProperty1.linkType = "游戏对象绑定";

		linkToProperty1.ryRevType = 1;
		linkToProperty1.yRevType = 1;
		labObj.limitEXType = 1;
		labObj.limitEZType = 1;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEYType = 1;
		labObj.linkToPropertys.Add(linkToProperty1);
		Lab3D.AddTCBoxA(labObj, "玻璃杯");
		Lab3D.labObjs.Add(labObj);
	}

	[method: MethodImpl(MethodImplOptions.NoInlining)]
	
	void Start()
	{
		// Runs the same sync sequence as the end of Update once before the first frame;
		// UpdateLinkByPropertys is empty, so only the other steps take effect.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	[method: MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		// On the interaction layer with the mouse down the cup is held: physics is switched off
		// and the attach state resets, so a release starts again from state 0.
		if (base.gameObject.layer == LayerMask.NameToLayer("交互对象层") && Lab3D.mouseState == MouseState.DOWN)
		{
			base.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			base.gameObject.GetComponent<Rigidbody>().useGravity = false;
			base.gameObject.GetComponent<Rigidbody>().Sleep();
			_inShuiCao = false;
			state = 0;
			_Speed = 0;
			// Set on every held frame, so after release _height keeps the last held y, which later
			// scales the oscillation and drives the snap test.
			_height = base.gameObject.transform.position.y;
		}
		else
		{
			// Below 0.0038f the cup is pinned at that height; x and z are kept.
			if (base.gameObject.transform.position.y <= 0.0038f)
			{
				base.gameObject.GetComponent<Rigidbody>().isKinematic = true;
				base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, 0.0038f, base.gameObject.transform.position.z);
			}
			else
			{
				base.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			}
			// Undoes the Sleep from the held branch so the body simulates again.
			base.gameObject.GetComponent<Rigidbody>().WakeUp();
			if (!_inShuiCao)
			{
				base.gameObject.GetComponent<Rigidbody>().useGravity = true;
			}
			// Entry needs the InShuiCao rectangle and a y below 0.061 above gmeShuiCao; gravity
			// then goes off so code, not physics, places the cup.
			if (InShuiCao() && base.gameObject.transform.position.y < gmeShuiCao.transform.position.y + 0.061f)
			{
				if (state == 0)
				{
					state = 1;
					_StartTime = Time.time;
				}
				_inShuiCao = true;
				base.gameObject.GetComponent<Rigidbody>().useGravity = false;
			}
		}
		if (state == 1)
		{
			// Offset = gme position − (cup x, gme y + 0.061, cup z), so gme position − Offset
			// gives the entry x and z at 0.061 above gmeShuiCao even as gmeShuiCao moves.
			Offset = gmeShuiCao.transform.position - new Vector3(gameObject.transform.position.x, gmeShuiCao.transform.position.y + 0.061f, gameObject.transform.position.z);
			state = 2;
		}
		if (InShuiCao() && _inShuiCao && state == 2)
		{
			originPos = gmeShuiCao.transform.position - Offset;
			base.gameObject.transform.position = new Vector3(originPos.x, base.gameObject.transform.position.y, originPos.z);
			if (_add)
			{
				// Growth rises with elapsed time: after 2 s each frame adds _xiShu·3 = 30.
				_Speed += _xiShu * (1.0f + (Time.time - _StartTime));
			}
			// Oscillates while the drop height lay outside the band 0.0598–0.08 above gmeShuiCao
			// and _Speed stays below 2π·10·(1+_height); with _height 0.5 that limit is about 94.2.
			// Otherwise the cup snaps to rest.
			if ((_height > gmeShuiCao.transform.position.y + 0.08f || _height < gmeShuiCao.transform.position.y + 0.0598f) && _Speed < 2.0f * Mathf.PI * 10.0f * (1.0f + _height))
			{
				// On the entry frame elapsed time is zero, so this branch leaves out the 1/elapsed
				// factor the other branch divides by.
				if(Time.time - _StartTime==0)
				{
					base.transform.position = new Vector3(base.gameObject.transform.position.x, gmeShuiCao.transform.position.y + 0.061f - Mathf.Sin(_Speed) * 0.005f * (1.0f / (1.0f + _height)), base.gameObject.transform.position.z);
				}
				else
				{
					// Amplitude shrinks with time and height: at 2 s and _height 0.5 it is
					// 0.005·0.5·(1/1.5) ≈ 0.00167.
					base.transform.position = new Vector3(base.gameObject.transform.position.x,gmeShuiCao.transform.position.y + 0.061f - Mathf.Sin(_Speed) * 0.005f * (1.0f /(Time.time -_StartTime)) *(1.0f /(1.0f+_height)), base.gameObject.transform.position.z);
				}
			}
			else
			{
				// Rest spot: the entry x and z, 0.061 above gmeShuiCao.
				base.gameObject.transform.position = gmeShuiCao.transform.position - Offset;
			}
		}
		// Pushes position into link properties, lets Lab3D update links, applies linked
		// transforms, clamps position and velocity, then refreshes the properties with the clamped
		// position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	[method: MethodImpl(MethodImplOptions.NoInlining)]
	private bool InShuiCao()
	{
		bool bbbInShuiCao = false;
		// Open rectangle centred on gmeShuiCao, ±0.0966 in x and ±0.0702 in z; an x offset of 0.1
		// or exactly 0.0966 returns false.
		if (base.gameObject.transform.position.x > gmeShuiCao.transform.position.x - 0.0966f)
		{
			if (base.gameObject.transform.position.x < gmeShuiCao.transform.position.x + 0.0966f)
			{
				if (base.gameObject.transform.position.z > gmeShuiCao.transform.position.z - 0.0702f)
				{
					if (base.gameObject.transform.position.z < gmeShuiCao.transform.position.z + 0.0702f)
					{
						{
							bbbInShuiCao = true;
						}
					}
				}
			}
		}
		return bbbInShuiCao;
	}
	[method: MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}
	[method: MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[method: MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Skipped while held so linked positioning does not override dragging.
		if (gameObject.layer == LayerMask.NameToLayer("交互对象层") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Other link types place the object at the linked property's position plus the stored
			// relative offset.
			if (linkedTo.linkType != "卡板绑定")
			{
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// This link type proceeds only on the interaction layer or with exactly one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("交互对象层") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}
			// Only z is copied from the linked object; x and y stay.
			GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
		}
	}
}
