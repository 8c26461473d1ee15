/*
 * Registers a small burnable object with the Lab3D scene and simulates it burning. Awake builds
 * its LabObjectChem record, desktop position limits, one link property and a disabled menu. Update
 * keeps the object on whatever it is linked to, clamps it to the desktop and scales a body cube by
 * the remaining amount fCmol. FixedUpdate picks a burn mode: when linked to more than one object
 * it copies temperature from a "TCBoxAll" object and burns above 220; otherwise OnTriggerStay sets
 * heating type 3 on touching "rabbit006", which ignites it after 2 s of contact. Both modes use up
 * fCmol, then shrink the flame and hide the body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LvZhiSP_047 : MonoBehaviour
{
	public LabObjectChem labObj;
	public Material MatBody;
	public GameObject gmeBodyCube;
	public GameObject gmeFire;
	GameObject gmeSmoke;
	GameObject gmeGanGuoQian;
	ParticleSystem  psFire;
	float _KongQiStartSize;
	float fCmol;
	float smokeTime;
	float fRanShaoTime;
	void Awake()
	{
		// The counter is post-incremented, so showName reuses the same number: with the counter at
		// 5, name and showName are both "Object5" and the counter becomes 6.
		gameObject.name = "Object" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj =this.gameObject;
		labObj.name = this.gameObject.name;
		labObj.showName = "Object" + (Lab3D.ObjNameNO - 1);
		labObj.parentName="";

		//自定义信息
		labObj.isFreeObject = true;
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;

		//阴影
		labObj.isCastShadows= true;

		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		//下面是限制位置在X轴（左右位置）、Y轴、Z轴（前后位置）
		labObj.limitPXType = 2; //重置X方向位置的限制类型：2：两端钳位
		labObj.limitPYType = 2; //重置Y方向位置的限制类型：2：两端钳位
		labObj.limitPZType = 2; //重置Z方向位置的限制类型：2：两端钳位

		// The minimum Y sits 0.0018 above the desktop so the object rests slightly above its
		// surface.
		labObj.limitMinPosition = new Vector3( Lab3D.labScene.desktopMin.x + 0.0f ,  Lab3D.labScene.desktopMin.y + 0.0018f, Lab3D.labScene.desktopMin.z + 0.0f);
		labObj.limitMaxPosition = new Vector3( Lab3D.labScene.desktopMax.x -0.0f,  Lab3D.labScene.desktopMax.y , Lab3D.labScene.desktopMax.z -0.0f);

		labObj.limitEXType = 0;//重置X方向的边界类型
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;//重置Z方向的边界类型

		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		Lab3D.LinkToProperty spLink = new Lab3D.LinkToProperty();	//连接的属性
		spLink.linkType		= "TCBoxAll";	//对象中形状的类型
		spLink.linkNameSW	= "Object";	//对象连接的名称
		spLink.position		= new Vector3(0f, 0f, 0f);	//对象（偏移）位置，与对象中心的偏移量
		spLink.xRevType		= 1;	//X反向类型
		spLink.yRevType		= 1;	//Y反向类型
		spLink.zRevType		= 1;	//Z反向类型

		spLink.rangeMin.x	= 0f;	//范围最小值X
		spLink.rangeMin.y	= 0f;
		spLink.rangeMax.y	= 0f;

		spLink._rangeMin.x	= -0.01f;
		spLink._rangeMax.x	= 0.01f;
		spLink._rangeMin.y	= -0.02f;
		spLink._rangeMax.y	= 0.05f;

		spLink.rangeMin.z	= 0f;
		labObj.linkToPropertys.Add( spLink);	//一个对象可以向其它对象施加多个属性，让它们link起来
		Lab3D.AddTCBoxA( labObj, "Object");

		//菜单信息
		labObj.isMenuEnable = false; 	//没有菜单
		labObj.labMenu = new LabMenu();

		//定义一个基本菜单
		labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
		labObj.labMenu.iCount = 2;	//总共2个菜单项
		labObj.labMenu.strMenu = new string[2];	//定义菜单的内容
		labObj.labMenu.strMenu[0] = "取出点火器";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1 ;

		Lab3D.labObjs.Add( labObj);
		Lab3D.FixPosition( labObj);
		Lab3D.FixVelocity( labObj);
		// Copies the current world position into the link property, replacing the zero offset set
		// above.
		UpdateLinkToPropertys(); //更新连接属性
	} 

	void Start()
	{
		labObj.chemContainer.isMiFeng = true;
		// At 0.05 the body cube has full scale; burning lowers this value.
		fCmol = 0.05f;
		labObj.chemContainer.iHeatingType = 0; //加热器类型（ 0:无  1:一般火焰  2:蒸汽火焰 ）

		// This wood chip child is hidden when the type 3 burn runs out.
		gmeGanGuoQian = Lab3D.GetChildGameObjectStartsWith( this.gameObject, "WoodChip");

		psFire = gmeFire.GetComponent<ParticleSystem>();
		// The flame starts stopped; only FixedUpdate starts it.
		psFire.Stop();
	}

	void Update()
	{
		// Scale is proportional to fCmol: at 0.025 the cube is half size, 0.01 by 0.00005 by 0.01.
		gmeBodyCube.transform.localScale = new Vector3(fCmol / 0.05f * 0.02f, fCmol / 0.05f * 0.0001f , fCmol / 0.05f * 0.02f);

		if (labObj.gmeObj.layer == 8) {
			if (Lab3D.mouseState == Lab3D.MouseState.Down ) { 	//当鼠标按下的时候
				if( labObj.gmeObj.transform.parent != null) {
					labObj.gmeObj.transform.parent = null;

					//固定火焰方向
					labObj.gmeObj.transform.localEulerAngles = Vector3.zero;
				}
			}
		}

		// Link positions are refreshed, links resolved, the object moved and clamped, then
		// refreshed again so linked objects see the clamped position.
		UpdateLinkToPropertys(); //更新连接属性
		Lab3D.UpdateLinkTos( labObj);
		UpdateTransFormForLink();	//更新位置

		Lab3D.FixPosition( labObj);	//固定物体位置

		//修正对象的旋转方向
		Lab3D.FixVelocity( labObj);
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// Waits 0.1 s, then moves the object to the UIArea layer under trm at a fixed local offset.
	/// </summary>
	IEnumerator DelayTime( Transform trm)
	{
		yield return new WaitForSeconds (0.1f);
		gameObject.layer = LayerMask.NameToLayer("UIArea");
		gameObject.transform.parent = trm;
		gameObject.transform.localPosition = new Vector3 (0.4f, -2, 0);
	}

	void FixedUpdate ()
	{
		if (labObj.linkedTos.Count > 1) {
			if( labObj.gmeObj.transform.parent != null) {
				labObj.gmeObj.transform.parent = null;
				labObj.gmeObj.transform.localEulerAngles = Vector3.zero;
			}

			foreach (LabObject obj in Lab3D.labObjs) {
				LabObjectChem chemObj = obj as LabObjectChem;
				if (chemObj == null)
					continue;

				// Every matching object overwrites the temperature, so the last "TCBoxAll" in the
				// list wins.
				if (chemObj.gmeObj.name.StartsWith( "TCBoxAll")) {
					labObj.chemContainer.wendu = chemObj.chemContainer.wendu;
				}
			}

			// Checked once per tick, after the temperature has been taken from the heater.
			if (labObj.chemContainer.wendu > 220f) {
				if (!gmeFire.activeInHierarchy) {
					gmeFire.SetActive( true );
				}

				if (!psFire.isPlaying) {
					psFire.Play();
				} else if (fCmol > 0f) {
					fCmol -= 0.001f * Time.deltaTime;
				}

				// Below 0.015 the flame shrinks by 1 per second until zero, then stops and the
				// body hides; above it the flame grows toward 0.12, jumping to 0.03 first if it
				// was zero.
				if (fCmol < 0.015f) {
					if (psFire.startSize > 0f) {
						psFire.startSize -= Time.deltaTime;
					} else {
						psFire.Stop();
						gmeBodyCube.SetActive( false );
					}
				} else if (psFire.startSize < 0.12f) {
					if (psFire.startSize == 0f)
						psFire.startSize = 0.03f;
					psFire.startSize += Time.deltaTime;
				}
			}
			return;
		}

		if (labObj.chemContainer.iHeatingType == 3) {
			gmeFire.SetActive( true );

			if( !psFire.isPlaying ) {
				psFire.Play();
				// The flame starts at size 0, so nothing burns until the 2 s contact check below
				// gives it a size.
				psFire.startSize = 0f;
			} else if (fCmol > 0f) {
				if (psFire.startSize > 0f) {
					fCmol -= 0.02f * Time.deltaTime;
				}
			}

			fRanShaoTime += Time.deltaTime;

			// From 0.05, burning at 0.02 per second reaches 0.03 in 1 s; the flame then shrinks at
			// 0.03 per second, from 0.03 to 0.01 in about 0.67 s, before heating turns off.
			if (fCmol < 0.03f) {
				psFire.startSize -= Time.deltaTime * 0.03f;
				if (psFire.startSize <= 0.01f)
				{
					labObj.chemContainer.iHeatingType = 0;
					gmeBodyCube.SetActive( false );
					gmeGanGuoQian.SetActive( false );
				}
				return;
			}

			// After 2 s of contact the flame gets size 0.03, which lets fCmol start burning above.
			if (fRanShaoTime > 2f) {
				if (psFire.startSize < 0.03f) {
					if (psFire.startSize == 0f)
						psFire.startSize = 0.03f;
				}
				return;
			}

			// Before 2 s, losing contact with "rabbit006" resets the timer and heating, so contact
			// must last 2 s in a row.
			bool isTouching = false;
			Collider[] colliders = Physics.OverlapSphere( gmeFire.transform.position, 0.0001f);
			for (int i = 0; i < colliders.Length; i++) {
				if (colliders[i].name == "rabbit006") {
					isTouching = true;
					break;
				}
			}

			if (!isTouching) {
				fRanShaoTime = 0f;
				labObj.chemContainer.iHeatingType = 0;
			}
			return;
		}

		// Heating type 0 puts out the flame and resets the contact timer.
		if (labObj.chemContainer.iHeatingType == 0) {
			psFire.startSize = 0f;
			psFire.Stop();
			gmeFire.SetActive( false );
			fRanShaoTime = 0f;
		}
	}

	void OnTriggerStay( Collider other)
	{
		if( other.gameObject.name.Equals( "rabbit006")) {	//如果碰上试剂制取器
			labObj.chemContainer.iHeatingType = 3; //加热器类型（ 0:无  1:一般火焰  2:蒸汽火焰 ）
		}
	}

	public void UpdateLinkToPropertys()
	{
		foreach( Lab3D.LinkToProperty p in labObj.linkToPropertys) {
			p.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// While being dragged, link positions are not applied.
		if (labObj.gmeObj.layer == LayerMask.NameToLayer ("Ignore Raycast") && Lab3D.mouseState == Lab3D.MouseState.Down)	//拖动中不更新
			return ;

		GameObject ganguoqian = null;
		foreach (Lab3D.LinkedTo linkedOne in labObj.linkedTos) {	//遍历所有连接到属性
			// For non-UI links the object snaps to the linker's position plus its stored offset,
			// with any Rigidbody made kinematic.
			if (linkedOne.linkType != "UI") {
				if (labObj.gmeObj.GetComponent<Rigidbody> ())
					labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;

				Vector3	pos;
				labObj.gmeObj.transform.position = pos = linkedOne.linkByProperty.position + linkedOne.relativePosition;
				continue;
			}

			//如果是自由放置
			if (labObj.gmeObj.layer != LayerMask.NameToLayer ("Ignore Raycast") && labObj.linkedTos.Count != 1)
				continue;

			if( Lab3D.FindLabObjectByGuid( linkedOne.guid) == null)
				continue;

			ganguoqian = Lab3D.FindLabObjectByGuid( linkedOne.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3( labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, ganguoqian.transform.position.z);
		}
	}
}
