/*
 * Sets up a lab object as a chemistry container and keeps its dissolving piece, particle anchor
 * and parent container in sync each frame. Awake builds the LabObjectChem record and registers it
 * in Lab3D.labObjs. Start must run before Update: it fills the container with 0.03 of a single
 * substance that the rest of the code reads back. Update scales the visible piece to the amount of
 * that substance left and finds which container the gmeIn point sits in. It then runs the shared
 * link sequence, while LateUpdate hands the bubble particle position to LabRongQi.
 */
using UnityEngine;
using vJiGl01UUJfXfNWas3;




public class garvetec_chu_068_MeiTiao : MonoBehaviour
{

    public GameObject gmeMeiTiao;
    public GameObject gmePS;
    public GameObject gmeIn;
    public GameObject gmeCollider;
    public ParticleSystem psQiPao;
    private LabObjectChem labObj;






    private void Awake()
    {
        #region **********为LabObject Chem填充内容(必须)**********	
        if (1 > 0)
        {
            // Lab3D.ObjNameNO is incremented after use, so showName below subtracts one to reuse
            // the same number.
            gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(49398) + Lab3D.ObjNameNO++;
            labObj = new LabObjectChem();





            labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(49432);
			labObj.gmeObj = gameObject;
            labObj.name = gameObject.name;
			labObj.showName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(49424) + (Lab3D.ObjNameNO - 1);

            labObj.isMenuEnable = true;
            labObj.labMenu = new LabMenu();
            labObj.labMenu.isShowing = false;
            // iCount must match the length of strMenu and iMenuState, which are all sized 3 here.
            labObj.labMenu.iCount = 3;
            labObj.labMenu.strMenu = new string[3];
            labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
            labObj.labMenu.strMenu[1] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);
            labObj.labMenu.strMenu[2] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
            labObj.labMenu.iMenuState = new int[3];
            labObj.labMenu.iMenuState[0] = 2;
            labObj.labMenu.iMenuState[1] = 2;
            labObj.labMenu.iMenuState[2] = 2;
            labObj.labMenu.menuPosition = new Vector3(1f * 30.0f, 1f * 30.0f, 0);

            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0);
            // The minimum height sits 0.005 above the desktop; Update recomputes this limit every
            // frame as the piece shrinks.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.0050f, Lab3D.labScene.desktopMin.z + 0);
            labObj.limitMinEulerAngles = gameObject.transform.localEulerAngles;



            // These captured values are written back onto the transform in Start.
            labObj.position0 = gameObject.transform.position;
            labObj.eulerAngles0 = gameObject.transform.eulerAngles;
            labObj.scale0 = gameObject.transform.localScale;





            labObj.parentName = "";
            labObj.settingDialogName = "";



            labObj.isFreeObject = true;
            labObj.isKinematic = false;


            labObj.isUseGravity = false;
            labObj.isRigidbody = false;
            labObj.isCastShadows = true;
            

			labObj.limitPXType = 2;
			labObj.limitPYType = 2;
			labObj.limitPZType = 2;
			labObj.limitEXType = 1;
			labObj.limitEYType = 1;
			labObj.limitEZType = 1;

            


			Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(49532));

            labObj.chemContainer.isShowWDAndQY = false;


			Lab3D.labObjs.Add(labObj);
			


		}
        #endregion






    }

    private void Start()
    {
		if (1 != 0)
		{
			// Unparenting keeps the particle object from inheriting this object's transform.
			// Because it is no longer a child, OnDestroy has to remove it explicitly.
			gmePS.transform.SetParent(null);
			Material mT= Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49258),typeof(Material)) as Material;
			mT.renderQueue = 2010;
			labObj.gmeObj.transform.position = labObj.position0;
			// Rotating from identity by eulerAngles0 restores the orientation recorded in Awake.
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.Rotate( labObj.eulerAngles0);
			labObj.gmeObj.transform.localScale = labObj.scale0 ;
			labObj.chemContainer.isMiFeng = true;
			labObj.chemContainer.fMaxV = 1f;
			labObj.chemContainer.iHeatingType = 0;
			labObj.chemContainer.ClearYP();
			labObj.mass = 0.01f;
		}
		if (1 > 0)
		{
			// The 0.03 amount added here is the reference value Update divides by to get the scale
			// factor.
			labObj.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49556), 0.03f);
			labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49556))] = 1;
			// This doubles the container's reaction speed relative to whatever AddYP and ClearYP
			// left it at.
			labObj.chemContainer.fanYingSpeed *= 2;
		}
	}



    private void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj.chemContainer.parentLabObj, psQiPao.transform.localPosition, 0);

        return;



    }



    private void Update()
    {
        labObj.chemContainer.qi_pao_molA *= 2f;
        float molQiPao = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49556))];
        // The amount still present is turned into a uniform scale factor. For example, 0.015 left
        // gives 0.015 / 0.03 = 0.5.
        gmeMeiTiao.transform.localScale = new Vector3(molQiPao / 0.03f, molQiPao / 0.03f, molQiPao / 0.03f);

		// As the amount falls, the minimum height drops by up to 0.0735. At 0.03 the offset is
		// +0.005. At 0.015 it is 0.005 − 0.03675 = −0.03175. At 0 it is −0.0685.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.0050f - (0.0735f - 0.0735f * molQiPao / 0.03f), Lab3D.labScene.desktopMin.z + 0);

		gmePS.transform.position = gmeIn.transform.position;

		string parentNameZJ = labObj.parentName;
        float qiPaoDBHRStep;
        LabObjectChem newLabObject = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position, out qiPaoDBHRStep);
        bool isJinYePositionIn = false;
        if (newLabObject != null)
        {
            labObj.parentName = newLabObject.name;
            labObj.chemContainer.parentLabObj = newLabObject;
            newLabObject.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA;
			// A positive step value means the point lies above the parent's liquid.
			if (qiPaoDBHRStep > 0.00f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				// This flag is set only on the frame the point moves from outside the liquid to
				// inside it.
				if (labObj.chemContainer.isInParentLiquid == false) isJinYePositionIn = true;
				labObj.chemContainer.isInParentLiquid = true;
				
			}
			

		}
        else
        {
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
			newLabObject = null;


        }
        // The automatic reaction is recomputed only when the parent changes or the point enters
        // the liquid.
        if (parentNameZJ != labObj.parentName || isJinYePositionIn) labObj.chemContainer.isAutoFanYingNeedUpdate = true;

        #region 统一的流程如下
        // The link properties are refreshed both before and after the position and velocity fixes,
        // so they match the final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        #endregion
    }





    public void UpdateLinkByPropertys()
    {
      
    }



    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
 
		
		// While the object is on the named layer and the mouse is held down, link positioning is
		// skipped.
		if (gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN) return;
		foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			// For any link not of the named type, the Rigidbody becomes kinematic and the object
			// snaps to the linked position plus its stored offset.
			if (lt.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
				continue;
			}
			// Otherwise only the z coordinate is copied from the linked object, and only on that
			// layer or when there is a single link.
			if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				GameObject gmeO = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeO.transform.position.z);
			}
		}
	}
    private void OnDestroy() {
		DestroyImmediate(gmePS);
	}
}
