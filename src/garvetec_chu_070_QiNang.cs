/*
 * Registers this object as a lab container in the shared Lab3D registry, then each frame runs a
 * toggle switch, a timed feed into a linked container, an animator, and rigidbody and link
 * bookkeeping. Awake builds the LabObjectChem record and adds it to Lab3D.labObjs. Start then
 * searches that list for the record whose gmeObj is gmeNeiDan, so the linked object's Awake must
 * already have run. Update reads and writes the global Lab3D.mouseState, so a click handled here
 * is already marked UP for any code that reads the state later in the frame.
 */
using UnityEngine;

public partial class garvetec_chu_070_QiNang : MonoBehaviour
{
    public GameObject gmeNeiDan;
    GameObject GmeSwitch;
    Vector3 SwitchPos;

    LabObjectChem LabNeiDan;
    LabObjectChem labObj;
    float halfR;

    public GameObject ps1;
    public GameObject ps2;
    public GameObject Text;	
    Animator ani;
    bool _switchbool;
    bool isPlayAni;
    float timeForStart;
    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "锥形瓶" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;
        labObj.prefabName = "";
        labObj.type = "chu";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
            labObj.isRigidbody = true;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
        }
        else
        {
            labObj.mass = 1;
        }
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Allowed positions are the desktop bounds inset by halfR on x and z, while y uses the
        // desktop's own min and max.
        labObj.limitMinPosition = new UnityEngine.Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new UnityEngine.Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new UnityEngine.Vector3(0, 180, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = UnityEngine.Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = UnityEngine.Vector3.zero;

        Lab3D.AddTCBoxA(labObj, "chu");
        Lab3D.labObjs.Add(labObj);
        // The first child whose name starts with "Switch"; its local position is saved so Update
        // can pin it back every frame.
        GmeSwitch = Lab3D.GetChildGameObjectStartsWith(gameObject, "Switch");
        SwitchPos = GmeSwitch.transform.localPosition;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The animator on the first child; Update uses its speed as play (0.6) or pause (0).
        ani = transform.GetChild(0).GetComponent<Animator>();
        foreach (var obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeNeiDan)
            {
                LabNeiDan = obj as LabObjectChem;
            }
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one Update pass at once so the switch, feed and links are settled before the first
        // rendered frame.
        Update();
        // This lasts only until the next Update, which copies _switchbool into isMiFeng.
        LabNeiDan.chemContainer.isMiFeng = true;

        Text.GetComponent<TextMesh>().text = Lab3D.languagesDic["020Text002"];
    }

    // Update is called once per frame
    void Update()
    {
        // Resetting the local position each frame lets the switch rotate but never drift.
        GmeSwitch.transform.localPosition = SwitchPos;

        // A click on the switch toggles its y angle with a 1-degree tolerance: 0 becomes 90 (off)
        // and 90 becomes 0 (on). At any other angle nothing toggles, but the click is still
        // consumed.
        if (GmeSwitch.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (Mathf.Abs(GmeSwitch.transform.localEulerAngles.y - 0) < 1)
            {
                GmeSwitch.transform.localEulerAngles = new UnityEngine.Vector3(GmeSwitch.transform.localEulerAngles.x, 90, GmeSwitch.transform.localEulerAngles.z);
                _switchbool = false;
                Text.GetComponent<TextMesh>().text = Lab3D.languagesDic["020Text002"];
            }
            else if (Mathf.Abs(GmeSwitch.transform.localEulerAngles.y - 90) < 1)
            {
                GmeSwitch.transform.localEulerAngles = new UnityEngine.Vector3(GmeSwitch.transform.localEulerAngles.x, 0, GmeSwitch.transform.localEulerAngles.z);
                _switchbool = true;
                Text.GetComponent<TextMesh>().text = Lab3D.languagesDic["020Text002"];
            }
            // Marking the mouse UP consumes the click, so a held button toggles only once.
            Lab3D.mouseState = MouseState.UP;
            ShowLine.IsResUse = true;
        }

        if (Lab3D.mouseState == MouseState.UP)
        {
            GmeSwitch.layer = LayerMask.NameToLayer("Default");
        }

        LabNeiDan.chemContainer.isMiFeng = _switchbool;
        // While the switch is on and under 10 s of run time, 0.000005 of "030002" is added per
        // frame, so the total depends on frame rate. For example, at 60 fps over 10 s there are
        // about 600 calls, giving about 0.003.
        if (timeForStart <= 10 && _switchbool == true)
        {
            LabNeiDan.chemContainer.AddYP("030002", 0.000005f);
        }
        else if (timeForStart > 10 && LabNeiDan.gmeObj != null)
        {
            _switchbool = false;
        }

        if (_switchbool == true)
        {
            timeForStart += Time.deltaTime;
            ani.speed = 0.6f;
        }
        else
        {
            ani.speed = 0f;
        }

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // While this object is dragged (its layer is Ignore Raycast and the mouse is DOWN) or
        // isQingDao is set, physics is frozen with gravity off and velocity zeroed.
        if ((this.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
            rigidbody.WakeUp();
            // Only vertical velocity is kept, so the body can fall but not slide sideways.
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
        }

        // Link properties are refreshed before and after UpdateLinkTos and the transform update,
        // so values pushed to linked objects match the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    public void UpdateLinkByPropertys()
    {
    }
    public void UpdateLinkToPropertys()
    {
        // Each linked property receives this object's current world position.
        foreach (var linkedToproperty in labObj.linkToPropertys)
        {
            linkedToproperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Skipped while dragging so the user's drag wins over link placement.
        if (this.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (var linkedTo in labObj.linkedTos)
        {
            // A non-Table link makes the body kinematic and places it at the parent's position
            // plus the stored offset.
            if (linkedTo.linkType != "Table")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast") || labObj.linkedTos.Count == 1)
            {
                GameObject linkToGo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    linkToGo.transform.position.z);
            }
        }
    }
}
