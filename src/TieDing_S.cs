/*
 * Registers a lab object for this piece when it wakes and then keeps its position, rotation,
 * physics and mass in step with the shared Lab3D state. Awake builds the LabObjectChem record with
 * its starting transform, desktop limits, two link descriptors and a menu, then adds it to
 * Lab3D.labObjs. Start sets the rim colour and container contents, restores the saved transform
 * and runs one Update. Each frame, Update ramps the rim colour while isMoCa is set, recomputes
 * mass and switches the Rigidbody between frozen and free. It then refreshes link positions and
 * snaps the object to whatever it is linked to.
 */
using UnityEngine;


public class TieDing_S : MonoBehaviour
{
    GameObject gmeBody;
    LabObjectChem labObj;

    Material matTie;

    /// <summary>
    /// Starts true in Awake and is cleared on the first press while on the PropertyLiquid layer, so
    /// the rotation limits in Update change only once.
    /// </summary>
    bool isFirstSelect;
    
	/// <summary>
	/// While true, Update brightens the rim colour; Update clears it once red reaches 1.
	/// </summary>
	public bool isMoCa;

    void Awake()
    {
        isFirstSelect = true;

        // The counter is read and then incremented, so with ObjNameNO at 5 the name is "tieDing_5"
        // and the counter becomes 6.
        gameObject.name = "tieDing_" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // Subtracting 1 undoes the increment above, so showName carries the same number as the
        // name, "烧5" in that example.
        labObj.showName = "烧" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = "";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        // Awake reads the Rigidbody without a null check, so the object needs one before Awake
        // runs.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // With zero offsets on x and z, the position limits equal the desktop bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);

        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //位置关联
        Lab3D.LinkToProperty p = new Lab3D.LinkToProperty();
        p.linkType = "铁";
        p.linkNameSW = "铁";
        p.position = new Vector3(0, 0, 0);
        p.xRevType = 1;
        p.rangeMin = new Vector3(0.045f, 0.011f, 0.04f);
        p.rangeMax.x = 0.028f;
        p.yRevType = 1;
        p.zRevType = 1;
        labObj.linkToPropertys.Add(p);

        // A new instance is needed here; without it the fields below would overwrite the entry
        // already in the list.
        p = new Lab3D.LinkToProperty();
        p.linkType = "烧";
        p.linkNameSW = "铁";
        p.position = new Vector3(0, 0, 0);
        p.xRevType = 1;
        p.yRevType = 1;
        p.zRevType = 1;
        p.rangeMin = new Vector3(0, 0f, 0f);

        labObj.linkToPropertys.Add(p);

        Lab3D.AddTCBoxA(labObj, "烧");

        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];

        labObj.labMenu.strMenu[0] = "设置属性";
        labObj.labMenu.strMenu[1] = "添加液位";
        // Only entry 0 is set to 1; entry 1 keeps the int default of 0.
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        gmeBody = Lab3D.GetChildGameObjectByName(gameObject, "body");
        matTie = gmeBody.transform.GetChild(0).GetComponent<MeshRenderer>().material;
        matTie.SetColor("_RimColor", new Color(0, 0, 0, 1));

        // Start reads chemContainer, so it must already exist on labObj by this point.
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.AddYP("Oil_Heat_Mat", 0.3f);
        labObj.chemContainer.fMaxV = 1f;

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes Rotate apply the saved Euler angles from a clean
        // orientation rather than on top of the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkToPropertys();

        UpdateTransFormForLink();

        // Runs the per-frame logic once during Start as well.
        Update();
    }

  
    void Update()
    {
        if (isMoCa)
        {
            if (matTie.GetColor("_RimColor").r < 1)
            {
                // All three channels come from the red value plus 0.25 per second, so the colour
                // stays grey and goes from 0 to 1 in about four seconds.
                matTie.SetColor("_RimColor", new Color(matTie.GetColor("_RimColor").r + Time.deltaTime * 0.25f,
                                                     matTie.GetColor("_RimColor").r + Time.deltaTime * 0.25f,
                                                    matTie.GetColor("_RimColor").r + Time.deltaTime * 0.25f, 1));
            }
            else
            {
                isMoCa = false;
                // Runs in the same frame that clears isMoCa, so each finished ramp adds -0.002
                // once.
                labObj.chemContainer.AddYP("Oil_Heat_Mat", -0.002f);
            }
        }

        if (gameObject.layer == LayerMask.NameToLayer("PropertyLiquid") && Lab3D.mouseState == MouseState.DOWN && isFirstSelect)
        {
            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 1;
            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
            isFirstSelect = false;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        // Container contents add to the Rigidbody mass at 0.001 per unit; a mass of 1 with
        // all_zhi_liang of 200 gives 1.2.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f;

        // While the object is pressed on the PropertyLiquid layer, or isQingDao is set, the body
        // is held still; otherwise the gravity and kinematic flags from labObj are restored.
        if ((gameObject.layer == LayerMask.NameToLayer("PropertyLiquid") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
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
                // Horizontal motion is cleared while vertical velocity is kept.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        Lab3D.UpdateLinkTos(labObj);

        UpdateLinkToPropertys();

        UpdateTransFormForLink();
    }

    //更新物体的位置信息
    //绑定关联信息列表
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty p in labObj.linkToPropertys)
        {

            // Every descriptor takes the object's current world position, so links read this
            // frame's position; Update calls this before UpdateTransFormForLink.
            p.position = labObj.gmeObj.transform.position;


        }

    }

    //设置关联关系
    public void UpdateTransFormForLink() {

        if (gameObject.layer == LayerMask.NameToLayer("PropertyLiquid") && Lab3D.mouseState == MouseState.DOWN)
        {
            // Snapping is skipped while the object is pressed, so it follows the pointer instead
            // of its link.
            return;
        }
        
            foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
            {

                if (linkedTo.linkType != "液位")
                {
                    // Any link other than "液位" makes the body kinematic, and this call assumes a
                    // Rigidbody exists.
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    if (linkedTo.linkType == "铁")
                    {

                        labObj.gmeObj.transform.eulerAngles = new Vector3(-90, 0, 0);
                        // Each entry in the loop overwrites the position, so the last matching
                        // linkedBy entry decides where the object ends up.
                        foreach (Lab3D.LinkedBy linkedBy in Lab3D.FindLabObjectByGuid(linkedTo.guid).linkedBys)
                        {
                            if (linkedBy.linkByNameSW.StartsWith("烧"))
                            {
                                LabObjectChem obj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) as LabObjectChem;
                                // The offset goes to the side the object is already on: at x 0.1
                                // against the other's 0.2, it moves to the other's position minus
                                // (0.035, 0.01, 0.045).
                                if (labObj.gmeObj.transform.position.x <= obj.gmeObj.transform.position.x)
                                {
                                    labObj.gmeObj.transform.position = obj.gmeObj.transform.position - new Vector3(0.035f, 0.01f, 0.045f);
                                }
                                else
                                {
                                    labObj.gmeObj.transform.position = obj.gmeObj.transform.position + new Vector3(0.035f, 0.01f, 0.045f);
                                }
                            }
                            else
                            {
                                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

                            }
                        }

                    }
                    else if (linkedTo.linkType == "烧")
                    {
                        labObj.gmeObj.transform.eulerAngles = new Vector3(0, 0, 13);
                        labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    }
                    else
                    {
                        labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    }
                }
                else
                {
                    // For a "液位" link, only z is aligned with the linked object, and only when on
                    // the PropertyLiquid layer or when this is the only link.
                    if (labObj.gmeObj.layer == LayerMask.NameToLayer("PropertyLiquid") || labObj.linkedTos.Count == 1)
                    {
                        if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                        {
                            GameObject gme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
                        }

                    }
                }

            }
    }



}
