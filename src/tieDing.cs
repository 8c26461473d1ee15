/*
 * Models a rod whose mesh and scale shrink in step with the amount of one substance left in its
 * chemistry container, and which keeps track of which container it sits in. Awake builds and
 * registers the lab object with its movement limits and a three-item menu, and Start sets the
 * initial transform and loads 0.01 of the substance. Each frame, Update reshapes the mesh from
 * that amount, finds the enclosing container at the gmeIn point, flags a reaction update when that
 * changes, and then runs the link, position and velocity passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class tieDing: MonoBehaviour
{

    private Mesh mesh;

    public GameObject gmeIn;

    public GameObject gmeShapeTieSi;

    LabObjectChem labObj;
    LabObjectChem parentLabObj;

    Vector3[] vertices;

    /// <summary>
    /// Holds the unmodified vertex positions that every frame's scaling starts from.
    /// </summary>
    Vector3[] baseVertices;

    void Awake()
    {
        // MeshFilter.mesh gives this renderer its own mesh instance, so the vertex edits in Update
        // change only this object.
        mesh = gmeShapeTieSi.GetComponent<MeshFilter>().mesh;

        vertices = mesh.vertices;

        // Reading mesh.vertices again returns a separate array copy, so baseVertices stays
        // untouched when vertices is edited.
        baseVertices = mesh.vertices;

        gameObject.name = "chem_" + (Lab3D.ObjNameNO++);

        labObj = new LabObjectChem();

        labObj.gmeObj = this.gameObject;

        labObj.name = gameObject.name;

        // The counter was already incremented above, so subtracting one gives the same number as
        // the name, e.g. chem_5 and showName_5.
        labObj.showName = "showName_" + (Lab3D.ObjNameNO - 1);

        //设置变量为空串

        labObj.parentName = "";
        labObj.prefabName = "";

        labObj.isFreeObject = true;

        labObj.position0 = this.transform.position;

        labObj.eulerAngles0 = this.transform.eulerAngles;

        labObj.scale0 = transform.localScale;

        //标志位

        labObj.isCastShadows = true;

        labObj.isRigidbody = false;

        labObj.isUseGravity = false;

        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The minimum y sits 0.005 above the desktop's lower bound.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0f);

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);

        labObj.limitEXType = 1;

        labObj.limitEYType = 1;

        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = transform.localEulerAngles;

        Lab3D.AddTCBoxA(labObj, "鼓风加热");

        labObj.isMenuEnable = true;

        //===========菜单项===================

        labObj.labMenu = new LabMenu();

        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);

        // iCount must match the lengths of strMenu and iMenuState, which are indexed 0 to 2 below.
        labObj.labMenu.iCount = 3;

        labObj.labMenu.strMenu = new string[3];

        labObj.labMenu.iMenuState = new int[3];

        labObj.labMenu.isShowing = false;

        labObj.labMenu.strMenu[0] = "拉伸度数";

        labObj.labMenu.iMenuState[0] = 2;

        labObj.labMenu.strMenu[1] = "细节度提升";

        labObj.labMenu.iMenuState[1] = 2;

        labObj.labMenu.strMenu[2] = "取加热方式";

        labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = "";

        labObj.chemContainer.isShowWDAndQY = false;

        Lab3D.labObjs.Add(labObj);
    }

    void Start()

    {

        // Rotation is reset to identity before applying eulerAngles0, so the initial angles are
        // absolute rather than added to the prefab's rotation.
        labObj.gmeObj.transform.position = labObj.position0;

        labObj.gmeObj.transform.rotation = Quaternion.identity;

        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        labObj.chemContainer.isMiFeng = true;

        labObj.chemContainer.fMaxV = 1f;

        labObj.chemContainer.iHeatingType = 0;

        labObj.chemContainer.ClearYP();

        labObj.mass = 0.01f;

        // This 0.01 is the full amount that Update divides by, so a new rod starts at full size.
        labObj.chemContainer.AddYP("石墨棒", 0.01f);

        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("石墨棒")] = 1;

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

    public void UpdateTransFormForLink()
    {
        // While this object is on the grabbable layer and the mouse is down, link snapping is
        // skipped entirely.
        if (gameObject.layer == LayerMask.NameToLayer(LabConfig.LAYER_GRABABLE))
            if (Lab3D.mouseState == MouseState.DOWN)
                return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link type other than "link" makes the body kinematic and pins it at the linked
            // property's position plus the stored offset.
            if (linkedTo.linkType != "link")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

                continue;
            }

            // A plain "link" only moves this object when it is grabbable or has exactly one link,
            // and then only its z is copied from the linked object.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(LabConfig.LAYER_GRABABLE) && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)

            {
                continue;
            }

            GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            this.labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
        }
      
    }

    // Update is called once per frame
    void Update()
    {
        float fV = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("石墨棒")];

        // With fV = 0.005 the fraction is 0.5, giving a local y of 0.02, which is negated below so
        // the shape sits 0.02 lower; at full amount the offset is zero.
        Vector3 vectLocalPos = new Vector3(0, 0.04f - 0.04f * (fV / 0.01f), 0);

        gmeShapeTieSi.transform.position = this.transform.TransformPoint(vectLocalPos * -1f);

        gmeShapeTieSi.transform.localScale = new Vector3(fV / 0.01f, 1f, 1f);

        // The vertex array is rebuilt from the original vertices on every frame, scaled by the
        // fraction left, so the shrink follows fV and does not compound.
        float fLeft = fV / 0.01f;
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            vertices[i].x = baseVertices[i].x * fLeft;

            vertices[i].y = baseVertices[i].y * fLeft;
        }

        mesh.vertices = vertices;

        LabObjectChem labObjTemp = null;

        //查找以它为parentLabObj,按前步骤查找父容器.

        string strOldParentname = labObj.parentName;
        float fHeight = 0;

        // fHeight is written by this call; a positive value is treated as being above the
        // container's liquid.
        labObjTemp = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out fHeight);

        bool isJustInLiquid = false;

        if (labObjTemp != null)
        {
            this.labObj.parentName = labObjTemp.name;
            labObj.chemContainer.parentLabObj = labObjTemp;

            if (fHeight > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                // isJustInLiquid is set only on the frame the rod goes from outside to inside the
                // liquid.
                if (!labObj.chemContainer.isInParentLiquid)
                {
                    isJustInLiquid = true;
                }

                labObj.chemContainer.isInParentLiquid = true;
            }


        }
        else
        {
            this.labObj.parentName = "";
            this.labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;

            labObjTemp = null;
        }

        // A change of parent container or a fresh entry into the liquid marks the container's
        // automatic reaction for an update.
        if (labObj.parentName != strOldParentname | isJustInLiquid)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;

            isJustInLiquid = false;
        }

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        // The link properties are refreshed again after the position and velocity fixes, so they
        // hold the corrected position.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();
    }
}
