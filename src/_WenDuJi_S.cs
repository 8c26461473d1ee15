using UnityEngine;
using UnityEngine.UI;

public class _WenDuJi_S : MonoBehaviour {

    public GameObject gmeLinkToCenter;
    public GameObject gmeKeDu;
    public GameObject gmeCamera;
    public GameObject gmeShow;

    private RenderTexture renderTexture;
    private GameObject gmeTextNoraml ;
    private GameObject gmePointText;


    private LabObject labObj;
    private float halfR;
    private float fWenDu;

#if UNITY_EDITOR || UNITY_STANDALONE
    void Awake() {
        if (gmeCamera != null) {
            renderTexture = Instantiate( gmeCamera.GetComponent<Camera>().targetTexture );
            gmeCamera.GetComponent<Camera>().targetTexture = renderTexture;
        }
        if (gmeShow != null) {
            if (renderTexture != null) {
                GameObject gmeRawImg = Lab3D.GetChildGameObjectStartsWith(gmeShow, "Canvas");
                gmeRawImg.GetComponent<RawImage>().texture = renderTexture;
            }
            gmeShow.SetActive(false);
        }

        gmeLinkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToCenter");

        gameObject.name = "WenDuJi_S" + Lab3D.ObjNameNO++;

        labObj = new LabObject();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "WenDuJi" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "p_WenDuJi_S";
        labObj.type = "LinkToCenter";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = false;

        Rigidbody rig = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rig != null) {
            labObj.isRigidbody = true;

            labObj.isUseGravity = rig.useGravity;
            labObj.isKinematic = rig.isKinematic;
            labObj.mass = rig.mass;
        } else {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 0.03f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkType = "LinkToCenter";
        link.linkNameSW = "LinkToCenter";
        link.position = new Vector3(0, 0, 0);
        link.xRevType = 1;
        link.yRevType = 2;
        link.zRevType = 1;
        link.rangeMin.x = 0;
        link.rangeMin.y = -0.13f;
        link.rangeMax.y = 0.13f;
        link._rangeMin.y = -0.13f;
        link._rangeMax.y = 0.13f;
        link.rangeMin.z = 0;

        labObj.linkToPropertys.Add(link);

        Lab3D.AddTCBoxA(labObj, "LinkToCenter");

        labObj.isMenuEnable = true;
        LabMenu labMenu = new LabMenu();
        labObj.labMenu = labMenu;
        labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];

        labObj.labMenu.strMenu[0] = "...";
        labObj.labMenu.iMenuState[0] = -1;

        labObj.settingDialogName = "";

        Lab3D.labObjs.Add(labObj);
    }
    void Start() {
        gameObject.transform.position = labObj.position0;
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Rotate(labObj.eulerAngles0);
        gameObject.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    void Update() {

        LabObjectChem objectChem;
        float zg = 0f;

        objectChem = LabRongQi.WorldPositionInWitchRongQi(gameObject.transform.position + new Vector3(0, 0.003f, 0), out zg);

        if (objectChem != null && transform.eulerAngles.x < 10f) {
            if (zg < -0.005f) {
                float fT2 = (objectChem.chemContainer.wendu - fWenDu) / 2;
                if (fT2 < 3 && fT2 > 0)
                    fT2 = 3f;
                fWenDu += fT2 * Time.deltaTime;

                if (Lab3D.mouseState != (int)LabObject.CtrlState.mouseDown) {
                    if (Lab3D.currentSceneName == "Lab3DChem") {
                        base.transform.position = objectChem.gmeObj.transform.position + new Vector3(0, 0.012f, 0);
                    }
                    if (Lab3D.currentSceneName == "Lab3DMain") {
                        base.transform.position = new Vector3(objectChem.gmeObj.transform.position.x, objectChem.gmeObj.transform.position.y + objectChem.labRongQi.liquidHeight / 2, objectChem.gmeObj.transform.position.z);
                    }
                }
            }
            else if (!objectChem.chemContainer.isMiFeng) {
                if (zg < 0) {
                    float dDuDu = (objectChem.chemContainer.wendu - (zg + 0.005f) / (0.005f - objectChem.labRongQi.cutPlanePosition.y) * (objectChem.chemContainer.wendu - (Lab3D.environmentT - 273.15f)) - fWenDu) / 5;
                    if (dDuDu < 2 && dDuDu > 0)
                        dDuDu = 2;
                    fWenDu += dDuDu * Time.deltaTime;
                }
                else {
                    fWenDu += (Lab3D.environmentT - Lab3D.standardT - fWenDu) / 7 * Time.deltaTime;
                }
            }
            if (!gmeShow.activeSelf && !objectChem.chemContainer.isMiFeng) {
                gmeShow.SetActive(true);
            }
        }
        else {
            fWenDu += (Lab3D.environmentT - Lab3D.standardT - fWenDu) / 7 * Time.deltaTime;
            if (gmeShow.activeSelf) {
                gmeShow.SetActive(false);
            }
        }

        gmeShow.transform.position = new Vector3(gmeShow.transform.position.x, gmeCamera.transform.position.y, 0);

        if (4.25F + fWenDu * 5.958F / 100 < 10.2028F)
        {
            gmeKeDu.transform.localScale = new Vector3(1F, 4.25F + fWenDu * 5.958F / 100, 1F);
        }
        else
        {
            gmeKeDu.transform.localScale = new Vector3(1F, 10.2028F, 1F);
        }

        if (gmeTextNoraml != null) {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        Rigidbody rig = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gameObject.layer == LayerMask.NameToLayer("mouse") && Lab3D.mouseState == (int)LabObject.CtrlState.mouseDown) {
            if (transform.eulerAngles != Vector3.zero) {
                transform.eulerAngles = Vector3.zero;
            }
            if (rig != null) {
                rig.useGravity = false;
                rig.isKinematic = false;
                rig.Sleep();
                rig.velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null) {
                Destroy(gmeTextNoraml);
            }
        }
        else if (rig != null) {
            rig.useGravity = labObj.isUseGravity;
            rig.isKinematic = labObj.isKinematic;
            rig.WakeUp();
            rig.velocity = new Vector3(0, rig.velocity.y, 0);
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys( ) {
    }
    public void UpdateLinkToPropertys() {
        labObj.linkToPropertys[0].position = gmeLinkToCenter.transform.position;
        labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;

    }
#endif
#if UNITY_EDITOR || UNITY_STANDALONE
    public void UpdateTransFormForLink() {

        if (labObj.gmeObj.layer == LayerMask.NameToLayer("mouse") && Lab3D.mouseState == (int)LabObject.CtrlState.mouseDown) {
            return;
        }

        foreach (var linedTo in labObj.linkedTos) {
            if (linedTo.linkType == "LinkToCenter") {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("mouse") || labObj.linkedTos.Count == 1) {
                    GameObject gmeTo = Lab3D.FindLabObjectByGuid(linedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTo.transform.position.z);
                }
                continue;
            }
            if (linedTo.linkToProperty.linkType == "LinkToCenter") {
                labObj.gmeObj.transform.position = linedTo.linkByProperty.position + linedTo.relativePosition - gmeLinkToCenter.transform.localPosition;
                continue;
            }
            labObj.gmeObj.transform.position = linedTo.linkByProperty.position + linedTo.relativePosition;

        }
    }
#endif

}
