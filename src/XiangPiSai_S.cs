/*
 * Registers a rigidbody-driven lab item with the shared Lab3D scene and keeps its pose, physics
 * state and link data in step every frame. Awake picks a size variant from the object's name
 * prefix, renames the object with a global counter, and fills a LabObject with the prefab path,
 * desk limits and one link property before adding it to Lab3D.labObjs. Start restores the saved
 * transform and runs one Update by hand. Each Update then settles the tilt, freezes or releases
 * the body while it is held on a special layer, sets shadows, and runs the link and position-fix
 * steps in a fixed order.
 */
using System;
using UnityEngine;

public class XiangPiSai_S : MonoBehaviour
{
    private GameObject gmeObjMain;

    /// <summary>
    /// Child found by the "Mount_" prefix; only its Renderer is used, to switch shadow casting.
    /// </summary>
    private GameObject gmeBody;

    /// <summary>
    /// Variant key taken from the name prefix; it selects the prefab path, the minimum height and
    /// the link type.
    /// </summary>
    private string mlType;

    private LabObject labObj;

    private void Awake()
    {
        this.gmeObjMain = base.gameObject;
        this.gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "Mount_");
        // The "C" prefixes are tested before their shorter forms because "XiangPiSai_011" is also
        // a prefix of "XiangPiSai_011C". Checked the other way round, a 011C object would be taken
        // as 011. The counter is post-incremented, so with ObjNameNO at 5 the name becomes
        // "XiangPiSai_011C_5" and the counter becomes 6.
        if (this.gmeObjMain.name.StartsWith("XiangPiSai_011C"))
        {
            this.mlType = "XiangPiSai_011C";
            this.gmeObjMain.name = "XiangPiSai_011C_" + Lab3D.ObjNameNO++;
        }
        else if (this.gmeObjMain.name.StartsWith("XiangPiSai_011"))
        {
            this.mlType = "XiangPiSai_011";
            this.gmeObjMain.name = "XiangPiSai_011_" + Lab3D.ObjNameNO++;
        }
        else if (this.gmeObjMain.name.StartsWith("XiangPiSai_017C"))
        {
            this.mlType = "XiangPiSai_017C";
            this.gmeObjMain.name = "XiangPiSai_017C_" + Lab3D.ObjNameNO++;
        }
        else if (this.gmeObjMain.name.StartsWith("XiangPiSai_017"))
        {
            this.mlType = "XiangPiSai_017";
            this.gmeObjMain.name = "XiangPiSai_017_" + Lab3D.ObjNameNO++;
        }
        else if (this.gmeObjMain.name.StartsWith("XiangPiSai_022C"))
        {
            this.mlType = "XiangPiSai_022C";
            this.gmeObjMain.name = "XiangPiSai_022C_" + Lab3D.ObjNameNO++;
        }
        else if (this.gmeObjMain.name.StartsWith("XiangPiSai_022"))
        {
            this.mlType = "XiangPiSai_022";
            this.gmeObjMain.name = "XiangPiSai_022_" + Lab3D.ObjNameNO++;
        }
        else if (this.gmeObjMain.name.StartsWith("XiangPiSai_Mini"))
        {
            this.mlType = "XiangPiSai_Mini";
            this.gmeObjMain.name = "XiangPiSai_Mini_" + Lab3D.ObjNameNO++;
        }
        else
        {
            Debug.LogError("XiangPiSai_S模型预制体名称错误");
        }
        // The LabObject takes the new unique name, so Lab3D lookups use the renamed object.
        this.labObj = new LabObject();
        this.labObj.gmeObj = this.gmeObjMain;
        this.labObj.name = this.gmeObjMain.name;
        this.labObj.parentName = "";
        // When no prefix matched, mlType is null, so this chain also falls through and logs the
        // same error.
        if (this.mlType == "XiangPiSai_022C")
        {
            this.labObj.prefabName = "LabPrefabs/XiangPiSai_022C";
        }
        else if (this.mlType == "XiangPiSai_022")
        {
            this.labObj.prefabName = "LabPrefabs/XiangPiSai_022";
        }
        else if (this.mlType == "XiangPiSai_017C")
        {
            this.labObj.prefabName = "LabPrefabs/XiangPiSai_017C";
        }
        else if (this.mlType == "XiangPiSai_017")
        {
            this.labObj.prefabName = "LabPrefabs/XiangPiSai_017";
        }
        else if (this.mlType == "XiangPiSai_011C")
        {
            this.labObj.prefabName = "LabPrefabs/XiangPiSai_011C";
        }
        else if (this.mlType == "XiangPiSai_011")
        {
            this.labObj.prefabName = "LabPrefabs/XiangPiSai_011";
        }
        else if (this.mlType == "XiangPiSai_Mini")
        {
            this.labObj.prefabName = "LabPrefabs/XiangPiSai_Mini";
        }
        else
        {
            Debug.LogError("XiangPiSai_S模型预制体名称错误");
        }
        this.labObj.type = "Lab3D.XiangPiSai_S";
        // These are the start pose that Start re-applies.
        this.labObj.position0 = base.transform.position;
        this.labObj.eulerAngles0 = base.transform.eulerAngles;
        this.labObj.scale0 = base.transform.localScale;
        this.labObj.isCastShadows = true;
        this.labObj.isRigidbody = true;
        this.labObj.isUseGravity = true;
        this.labObj.isKinematic = false;
        this.labObj.mass = 0.02f;
        this.labObj.limitPXType = 2;
        this.labObj.limitPYType = 2;
        this.labObj.limitPZType = 2;
        // The lowest allowed y is the desk bottom plus a height for each variant: 0.0192 for 022,
        // 0.01533 for 017, 0.01193 for 011 and 0.0053 for Mini. The x and z limits are inset by
        // 0.005 from each desk edge. If no variant matched, limitMinPosition keeps whatever value
        // the LabObject had.
        if (this.mlType == "XiangPiSai_022C" || this.mlType == "XiangPiSai_022")
        {
            this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.0192f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        if (this.mlType == "XiangPiSai_017C" || this.mlType == "XiangPiSai_017")
        {
            this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01533f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        if (this.mlType == "XiangPiSai_011C" || this.mlType == "XiangPiSai_011")
        {
            this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01193f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        if (this.mlType == "XiangPiSai_Mini")
        {
            this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.0053f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        // The top of the range is the desk maximum with no y inset.
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y - 0f, Lab3D.labScene.desktopMax.z - 0.005f);
        this.labObj.limitEXType = 1;
        this.labObj.limitEYType = 1;
        this.labObj.limitEZType = 0;
        this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        Lab3D.LinkToProperty item = new Lab3D.LinkToProperty();
        // The link type depends on the size group: 022 gives _C, 017 gives _M, and 011 or Mini
        // give _Z. The same "AN0305" key is passed to AddTCBoxA below.
        if (this.mlType == "XiangPiSai_022C" || this.mlType == "XiangPiSai_022")
        {
            item.linkType = "Lab3D.HUIQILIANG_C";
        }
        else if (this.mlType == "XiangPiSai_017C" || this.mlType == "XiangPiSai_017")
        {
            item.linkType = "Lab3D.HUIQILIANG_M";
        }
        else if (this.mlType == "XiangPiSai_011C" || this.mlType == "XiangPiSai_011" || this.mlType == "XiangPiSai_Mini")
        {
            item.linkType = "Lab3D.HUIQILIANG_Z";
        }
        item.linkNameSW = "AN0305";
        item.isStrong = true;
        item.position = new Vector3(0f, 0f, 0f);
        item.xRevType = 1;
        item.yRevType = 1;
        item.zRevType = 1;
        item.rangeMin.x = 0f;
        item.rangeMin.y = 0f;
        item.rangeMin.z = 0f;
        this.labObj.linkToPropertys.Add(item);
        Lab3D.AddTCBoxA(this.labObj, "AN0305");
        Lab3D.labObjs.Add(this.labObj);
    }

    private void Start()
    {
        // The rotation is reset to identity before Rotate, so the saved Euler angles are applied
        // absolutely and not added to the prefab's rotation.
        this.labObj.gmeObj.transform.position = this.labObj.position0;
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
        this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
        if (this.labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
        }
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Update is called here so the first frame already has the fixed pose and link data before
        // Unity's own Update runs.
        Update();
    }

    private void Update()
    {
        // Below y = 0.045 the body is steered toward z = 180, and it is pinned at y = 0.04 until z
        // reaches 179. RotateTowards with a zero angle step keeps the vector's direction and only
        // moves its length, by up to 10, toward the target's length.
        if (base.gameObject.transform.position.y < 45f / 1000f)
        {
            Vector3 newEulerAngles = Vector3.RotateTowards(base.gameObject.transform.eulerAngles, new Vector3(0f, 0f, 180f), 0f, 10f);
            base.gameObject.transform.eulerAngles = newEulerAngles;
            if (base.gameObject.transform.eulerAngles.z < 179f)
            {
                base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, 40f / 1000f, base.gameObject.transform.position.z);
            }
        }
        else
        {
            Vector3 newEulerAngles = Vector3.RotateTowards(base.gameObject.transform.eulerAngles, new Vector3(0f, 0f, 0f), 0f, 10f);
            base.gameObject.transform.eulerAngles = newEulerAngles;
        }
        // While the object is on the named layer and the mouse is down, the body is frozen:
        // gravity off, asleep, no velocity. Otherwise the stored physics flags return and
        // horizontal velocity is cleared each frame, so only falling motion remains.
        if (gmeObjMain.layer == LayerMask.NameToLayer("物体保持静止") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
                this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }
        // When shadows are not always forced on, the body casts a shadow only while on the named
        // layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer == LayerMask.NameToLayer("物体保持静止"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }
        // The order matters: link properties are refreshed, Lab3D resolves the links, the links
        // may move this object, and the position and velocity are clamped. The properties are then
        // refreshed again so linked objects read the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // The same world position is written to entries 0 and 1, so both must exist. Awake adds
        // entry 0.
        this.labObj.linkToPropertys[0].position = base.gameObject.transform.position;
        this.labObj.linkToPropertys[1].position = base.gameObject.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // Links are ignored while the object is held on the named layer with the mouse down, so
        // dragging is not overridden.
        if (this.gmeObjMain.layer == LayerMask.NameToLayer("物体保持静止") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            // A link of any type other than BOX makes the body kinematic and snaps it to the
            // parent's link position plus the stored offset. With several links, the last one in
            // the loop wins.
            if (linkedTo.linkType != "Lab3D.BOX")
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("物体保持静止") || this.labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gameObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gameObj.transform.position.z);
                }
            }
        }
    }
}
