/*
 * Drives one draggable rod object in the lab scene. Awake builds and registers a LabObjectChem
 * record holding its start transform, desktop position limits, one link point and a one-entry
 * menu. Start restores that transform and loads two prompt strings, then runs one Update pass.
 * Each frame Update sets isJiaoBan on the container under the rod while it is held and moved,
 * draws 0.05 of liquid when the rod is nearly empty or shows a prompt instead, and then settles
 * rigidbody state and link positions. The trigger handlers pour the rod's liquid into the object
 * owning a "禁止拿起" trigger and keep the rod from sinking below that trigger.
 */
using UnityEngine;

public class _BoLiBang_S : MonoBehaviour
{
    LabObjectChem labObj;
    GameObject gmeBody;
    /// <summary>
    /// Previous frame's pointer coordinates, or in VR the rod's previous world x and y, compared
    /// with current values to detect movement while held.
    /// </summary>
    float oldMouseX;
    float oldMouseY;
    Rigidbody tmpRigidbody;
    /// <summary>
    /// Container the rod last drew liquid from; this class sets it only after a successful draw.
    /// </summary>
    public LabObjectChem lastRongQi;

    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        // ObjNameNO is read and then incremented, so showName below subtracts one to reuse the
        // same number: with the counter at 3 the name is BoLiBang3, the counter becomes 4, and
        // showName uses 4 - 1 = 3.
        gameObject.name = "BoLiBang" + Lab3D.ObjNameNO ++;
        tmpRigidbody = gameObject.GetComponent<Rigidbody> ();

        labObj = new LabObjectChem ();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "玻璃棒" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "Prefab/BoLiBang";
        labObj.position0 = gameObject.transform.position;
        labObj.eulerAngles0 = gameObject.transform.eulerAngles;
        labObj.scale0 = gameObject.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Limits are inset 5 / 1000 = 0.005 units from the desktop edges on x and z, and the top
        // is raised 100 units above the desktop.
        labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 5 / 1000.0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 5 / 1000.0f);
        labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 5 / 1000.0f, Lab3D.labScene.desktopMax.y + 100, Lab3D.labScene.desktopMax.z - 5 / 1000.0f);
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);

        // A single link point; UpdateLinkToPropertys moves it to the rod's position on every pass.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty ();
        linkToProperty.linkType = "table_ye_he";
        linkToProperty.linkNameSW = "玻璃棒";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3 (0.0f, 0.0f, 0.0f);
        linkToProperty.isCheckByColliderTrigger = false;

        labObj.linkToPropertys.Add (linkToProperty);

        Lab3D.AddTCBoxA (labObj, "玻璃棒");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu ();
        labObj.labMenu.menuPosition = new Vector3 (30, 30, 0);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu [0] = "玻璃棒";
        labObj.labMenu.iMenuState [0] = 2;
        labObj.settingDialogName = "玻璃棒";

        Lab3D.labObjs.Add (labObj);
    }

    void Start()
    {
        // Seeds the previous pointer values so the first non-VR Update does not read the starting
        // pointer offset as movement.
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity before applying the saved Euler angles, so the orientation
        // captured in Awake is rebuilt rather than added to.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The prompts are looked up before the direct Update call below, which may already show
        // them.
        tiShiText01 = Lab3D.languagesDic["请先倒入药品，继续进行实验"];
        tiShiText02 = Lab3D.languagesDic["玻璃棒已经放到试管架上，不能拿起"];

        Lab3D.FixPosition (labObj);
        Lab3D.FixVelocity (labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys ();
        // Runs one full frame pass right away, so limits, links and liquid uptake apply without
        // waiting for the next frame.
        Update ();
    }

    private string tiShiText01;
    private string tiShiText02;

    void Update()
    {
        // Movement while held is measured in two ways: in VR by a world position change over 0.002
        // units, otherwise by a pointer change over 0.1.
        if (CameraMain_S.IsVR) {
            // Default layer plus mouse DOWN is the held state used throughout this class; while
            // held, the rod is forced upright.
            if (gameObject.layer == LayerMask.NameToLayer ("Default") && Lab3D.mouseState == MouseState.DOWN) {
                if (transform.eulerAngles != Vector3.zero) {
                    transform.eulerAngles = Vector3.zero;
                }
                // For example, x moving from 0.100 to 0.103 gives 0.003 > 0.002, so the container
                // at the rod's position gets isJiaoBan set.
                if (Mathf.Abs (oldMouseX - transform.position.x) > 0.002f || Mathf.Abs (oldMouseY - transform.position.y) > 0.002f) {
                    LabObjectChem tmpRongQi;
                    tmpRongQi = LabRongQi.WorldPositionInWitchRongQiInWater (gameObject.transform.position);

                    if (tmpRongQi != null) {
                        tmpRongQi.labRongQi.isJiaoBan = true;
                    }
                }
            }
            // Stored whether or not the rod is held, so movement is always measured against the
            // previous frame.
            oldMouseX = transform.position.x;
            oldMouseY = transform.position.y;
        } else {
            if (gameObject.layer == LayerMask.NameToLayer ("Default") && Lab3D.mouseState == MouseState.DOWN) {
                if (transform.eulerAngles != Vector3.zero) {
                    transform.eulerAngles = Vector3.zero;
                }
                if (Mathf.Abs (oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs (oldMouseY - Lab3D.mouseY) > 0.1f) {
                    LabObjectChem tmpRongQi;
                    tmpRongQi = LabRongQi.WorldPositionInWitchRongQiInWater (gameObject.transform.position);

                    if (tmpRongQi != null) {
                        tmpRongQi.labRongQi.isJiaoBan = true;
                    }
                }
            }
            oldMouseX = Lab3D.mouseX;
            oldMouseY = Lab3D.mouseY;
        }

        // Only a nearly empty rod (under 0.05; a drop that lands a hair under 0.05 counts as taken)
        // takes up liquid, so each dip adds at most the 0.05 sent below and a loaded rod never
        // refills or warns.
        if (labObj.chemContainer.all_yeti_tiji < 0.0499f) {
            LabObjectChem tmpRongQi;
            tmpRongQi = LabRongQi.WorldPositionInWitchRongQiInWater (transform.position);

            // In these two scenes, once the rod has drawn from a container, a different container
            // whose name starts with "试管架 (1)" shows the second prompt instead of giving liquid.
            if ((Lab3D.currentSceneName == Common.CST_HuiShouSiDight || Lab3D.currentSceneName == "ChemLabScene")
                && lastRongQi != null && tmpRongQi != null
                && tmpRongQi.name.StartsWith ("试管架 (1)") && tmpRongQi != lastRongQi) {
                // The message box is found by name under the CST_SetPosName object and is built
                // from the prefab only when absent; later prompts reuse that one instance.
                Transform tmpAttach = GameObject.Find (Common.CST_SetPosName).transform.Find("bolibang");

                if (tmpAttach == null) {
                    tmpAttach = (Instantiate (Resources.Load ("Prefab/myAttachBox")) as GameObject).GetComponent<Transform> ();
                    tmpAttach.name = "bolibang";
                    tmpAttach.SetParent (GameObject.Find (Common.CST_SetPosName).transform);
                    tmpAttach.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
                    tmpAttach.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
                }

                tmpAttach.GetComponent<_Message_S> ().ShowMessage (tiShiText02, 0, 2f);
            } else if (tmpRongQi != null) {
                // A container with isMiFeng set shows the first prompt and gives no liquid.
                if (tmpRongQi.chemContainer.isMiFeng) {
                    Transform tmpAttach = GameObject.Find (Common.CST_SetPosName).transform.Find("bolibang");

                    if (tmpAttach == null) {
                        tmpAttach = (Instantiate (Resources.Load ("Prefab/myAttachBox")) as GameObject).GetComponent<Transform> ();
                        tmpAttach.name = "bolibang";
                        tmpAttach.SetParent (GameObject.Find (Common.CST_SetPosName).transform);
                        tmpAttach.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
                        tmpAttach.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
                    }

                    tmpAttach.GetComponent<_Message_S> ().ShowMessage (tiShiText01, 0, 2f);
                } else {
                    // Moves 0.05 from the container into the rod; lastRongQi changes only on this
                    // path.
                    LabRongQi.SendYaoPin (Lab3D.LAB_MSG_DecLiquitds, tmpRongQi.chemContainer, labObj.chemContainer, 0.05f);
                    lastRongQi = tmpRongQi;
                }
            }
        }

        // While held, gravity is off, the body sleeps and its velocity is zeroed, so the drag
        // alone sets the position.
        if (gameObject.layer == LayerMask.NameToLayer ("Default") && Lab3D.mouseState == MouseState.DOWN) {
            if (tmpRigidbody != null) {
                tmpRigidbody.useGravity = false;
                tmpRigidbody.isKinematic = false;
                tmpRigidbody.Sleep ();
                tmpRigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        } else if (tmpRigidbody != null) {
            tmpRigidbody.useGravity = labObj.isUseGravity;
            tmpRigidbody.isKinematic = labObj.isKinematic;
            tmpRigidbody.WakeUp ();
            tmpRigidbody.velocity = new Vector3 (0.0f, tmpRigidbody.velocity.y, 0.0f);
        }

        // Link points are refreshed before and after the position and velocity fixes, so they end
        // at the rod's final clamped position.
        UpdateLinkByPropertys ();
        UpdateLinkToPropertys ();
        Lab3D.UpdateLinkTos (labObj);
        UpdateTransFormForLink ();
        Lab3D.FixPosition (labObj);
        Lab3D.FixVelocity (labObj);
        UpdateLinkByPropertys ();
        UpdateLinkToPropertys ();
    }

    /// <summary>
    /// Only a trigger named exactly "禁止拿起" whose parent resolves to a LabObjectChem receives
    /// liquid, and only when the rod holds over 0.02. The rod then pours its whole volume and sets
    /// the receiver's intDates[0] to 1. A rod holding 0.05 empties all of it, while one holding
    /// 0.01 keeps its liquid.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.name == "禁止拿起") {
            if (labObj.chemContainer.all_yeti_tiji > 0.00001) {
                LabObjectChem tmpLabObj;
                tmpLabObj = Lab3D.FindLabObjectByGameObject (other.transform.parent.gameObject) as LabObjectChem;

                if (tmpLabObj != null && labObj.chemContainer.all_yeti_tiji > 0.02f) {
                    LabRongQi.SendYaoPin (Lab3D.LAB_MSG_DecLiquitds, labObj.chemContainer, tmpLabObj.chemContainer, labObj.chemContainer.all_yeti_tiji);
                    tmpLabObj.intDates[0] = 1;
                }
            }
        }
    }

    void OnTriggerStay(Collider other){
        // Unlike OnTriggerEnter, this matches any name that contains the text.
        if (other.gameObject.name.Contains ("禁止拿起")) {
            // If the rod is below the trigger's origin, it is lifted to 0.0001 above it and rests
            // there instead of passing through.
            if (transform.position.y < other.transform.position.y) {
                transform.position = new Vector3 (transform.position.x, other.transform.position.y + 0.0001f, transform.position.z);
            }
        }
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty tmpLinkToProperty in labObj.linkToPropertys)
        {
            tmpLinkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Snaps the rod to its link partners, except while held. For a non-LinkZ link, the position
    /// becomes the partner's link point plus the stored offset, and with several such links the
    /// last one in the list wins. A LinkZ link copies only the partner's z, and only when the rod
    /// is on the Default layer or has exactly one link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer ("Default") && Lab3D.mouseState == MouseState.DOWN) {
            return;
        }

        foreach (Lab3D.LinkedTo tmpLinkedTo in labObj.linkedTos)
        {
            if (tmpLinkedTo.linkType != "LinkZ") {
                labObj.gmeObj.transform.position = tmpLinkedTo.linkByProperty.position + tmpLinkedTo.relativePosition;
            } else if (labObj.gmeObj.layer == LayerMask.NameToLayer ("Default") || labObj.linkedTos.Count == 1) {
                // The partner is looked up by guid; if none is found, the position is left
                // unchanged.
                if (Lab3D.FindLabObjectByGuid (tmpLinkedTo.guid) != null) {
                    GameObject tmpLinkObj = Lab3D.FindLabObjectByGuid (tmpLinkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tmpLinkObj.transform.position.z);
                }
            }
        }
    }
}
