/*
 * Simulates a burning sulfur strip in the lab scene. Awake registers a LabObjectChem with a
 * three-entry menu, and Start loads its container with 0.1 mol of "S". Each Update then runs the
 * match animation that lights it and shrinks the body as S is used up. It also sizes or puts out
 * the flame from the gas fraction of whatever container the flame sits in. iDianRanState is the
 * shared state: 0, then 1, then 2, and -1 once the flame is in liquid. Shaking (_ShakeGame) and
 * fast movement (ZhengDangXiMie) both drive _KongQiStartSize to 0, which the flame-size bands then
 * turn into an unlit flame, and the link methods run last each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public partial class garvetec_zenvano_058_MuTiao : MonoBehaviour
{
    /// <summary>
    /// Material put on the wick the moment the match reaches it.
    /// </summary>
    public Material Huox;
    public GameObject gmeHuoXin;
    public GameObject gmeBodyCube;
    public GameObject gmeFire;
    GameObject gmeSmoke;
    public GameObject gmeHuoChai;
    /// <summary>
    /// -1 is set when the flame ends up in liquid; no branch handles -1, so neither the lighting
    /// sequence nor the burning block runs again from that state.
    /// </summary>
    public int iDianRanState = 0;//0未点燃 1正在点燃 2点燃
    public LabObjectChem labObj;
    /// <summary>
    /// Local heat level, 3 while burning and 0 otherwise, copied into chemContainer.iHeatingType at
    /// the end of the burning block.
    /// </summary>
    float iHeatingType_HC = 0;
    /// <summary>
    /// Time of the last iTween retry toward the wick.
    /// </summary>
    float _addiTween=0;
    /// <summary>
    /// Flame size used in open air: 0.06 once lit, lowered while shaking and set to 0 after a shake
    /// or a fast move; Update also reads it to pick menu states.
    /// </summary>
    float _KongQiStartSize = 0;
    ParticleSystem Fire_Ps;
    /// <summary>
    /// Gate that lets a new shake start; cleared for the length of a shake.
    /// </summary>
    bool _zhenDang = true;
    float startTimeZD;
    /// <summary>
    /// Flame position from the previous speed check; Vector3.zero means there is no previous
    /// sample.
    /// </summary>
    Vector3 OldPos;
    Vector3 backupPosition;
    Vector3 backupeulerAngles;
    private void Awake()
    {
        // Awake runs before Start, so labObj exists by the time Start reads its chemContainer.
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;


        labObj.labMenu = new LabMenu();
        labObj.isMenuEnable = true;
        // The counter is read then incremented, so showName uses ObjNameNO - 1 to get the same
        // number: with ObjNameNO at 5 the name is "Sulfur_5", the counter becomes 6, and showName
        // uses 5.
        gameObject.name = "Sulfur_" + Lab3D.ObjNameNO++;
        labObj.parentName = "";
        labObj.isFreeObject = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.limitPXType = 2;
        // Movement is kept inside the desktop box, with y at least 0.2 above its minimum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z + 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        labObj.name = gameObject.name;
        labObj.showName = "K2CO3溶液No." + (Lab3D.ObjNameNO - 1).ToString();
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "使用本生灯";
        labObj.labMenu.strMenu[1] = "放下本生灯";
        labObj.labMenu.strMenu[2] = "删除仪器";
        // Entries 0 and 1 are overwritten every Update; entry 2 keeps 0.
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 0;
        labObj.labMenu.iCount = 3;
        Lab3D.AddTCBoxA(this.labObj, "Sulfur_");
        Lab3D.labObjs.Add(this.labObj);

        // The match stays hidden until a lighting sequence starts.
        gmeHuoChai.SetActive(false);
    }
    private void Start()
    {
        labObj.chemContainer.isMiFeng = true;
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "SulfurMiXiSmoke");
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
        // 0.1 mol is also the full-length reference for the body scaling in the burning block.
        labObj.chemContainer.AddYP("S", 0.1f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("S")] = 1;
        labObj.chemContainer.iHeatingType = 0;
        Fire_Ps = gmeFire.GetComponent<ParticleSystem>();
        labObj.chemContainer.fMaxV = 1f;
    }
    private void Update()
    {
        // Entry 0 gets 0 and entry 1 gets 1 only while the flame plays with a nonzero open-air
        // size; otherwise they are swapped.
        if (Fire_Ps.isPlaying && _KongQiStartSize != 0)
        {
            labObj.labMenu.iMenuState[0] = 0;
            labObj.labMenu.iMenuState[1] = 1;
        }
        else
        {
            labObj.labMenu.iMenuState[0] = 1;
            labObj.labMenu.iMenuState[1] = 0;
        }

        // Lighting runs only while isDianRaning is set on labObj and linkedBys does not hold
        // exactly one entry.
        if (labObj.isDianRaning && labObj.linkedBys.Count != 1)
        {
            if (iDianRanState == 0)
            {
                // The match is reset to its local start offset, then tweened over 1 s to a point
                // just beside the wick.
                gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
                gmeHuoChai.SetActive(true);
                iTween.MoveTo(gmeHuoChai, gmeHuoXin.transform.position + new Vector3(0.021f, -0.004f, 0), 1f);
                iDianRanState = 1;
            }
            if (iDianRanState == 1)
            {
                // Arrival is a distance under 0.001 world units from that target point.
                if (Vector3.Distance(gmeHuoChai.transform.position, gmeHuoXin.transform.position + new Vector3(0.021f, -0.004f, 0)) < 0.001f)
                {
                    labObj.isDianRaning = false;
                    // The match is parked far away, then snapped back to its local offset after
                    // its tween is stopped; the burning block deactivates it.
                    gmeHuoChai.transform.position = new Vector3(100000000, 100000000, 100000000);
                    gmeFire.SetActive(true);
                    gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
                    if (!Fire_Ps.isPlaying)
                    {
                        Fire_Ps.Play();
                    }
                    // 0.06 is the lit open-air size, and ZhengDangXiMie acts only when startSize
                    // equals exactly this value.
                    _KongQiStartSize = 0.06f;
                    Fire_Ps.startSize = _KongQiStartSize;
                    iDianRanState = 2;
                    iTween.Stop(gmeHuoChai);
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
                    OldPos = gmeFire.transform.position;
                }
                else if (Time.time - _addiTween > 1f)
                {
                    iTween.MoveTo(gmeHuoChai, gmeHuoXin.transform.position + new Vector3(0.021f, -0.004f, 0), 1f);
                    _addiTween = Time.time;
                }
            }
        }

        if (iDianRanState == 2)
        {
            if (gmeHuoChai.activeSelf)
            {
                gmeHuoChai.SetActive(false);
                gmeHuoChai.transform.position = new Vector3(100000000, 100000000, 100000000);
            }
            iHeatingType_HC = 3;

            // Body height follows remaining S: at 0.05 mol the y scale is 0.5 and the wick sits at
            // y = -0.2 * 0.5 + 0.0025 = -0.0975.
            float fMuTiao = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("S")];
            gmeBodyCube.transform.localScale = new Vector3(1, fMuTiao / 0.1f, 1);
            gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (fMuTiao / 0.1f) + 0.0025f, 0);
            gmeFire.transform.position = gmeHuoXin.transform.position;

            string oldParentName = labObj.parentName;
            float fDepth = 0;
            // Looks for a container at the flame position. A positive fDepth counts as above the
            // liquid; otherwise the flame is in liquid and the state becomes -1.
            LabObjectChem parentObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out fDepth);
            if (parentObj != null)
            {
                labObj.parentName = parentObj.name;
                labObj.chemContainer.parentLabObj = parentObj;
                if (fDepth > 0)
                {
                    labObj.chemContainer.isInParentLiquid = false;
                }
                else
                {
                    labObj.chemContainer.isInParentLiquid = true;
                    iDianRanState = -1;
                }
            }
            else
            {
                labObj.parentName = "";
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
            }
            // A change of container flags the automatic reaction for recalculation.
            if (oldParentName != labObj.parentName)
            {
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }

            // bl is the fraction of "GAS_NAME" among all gas moles around the flame; open air uses
            // a fixed 0.21.
            float bl = 0;
            if (parentObj == null)
            {
                bl = 0.21f;
                // In open air the flame counts as burning only while the particle system plays
                // with a nonzero size. S then drops by 0.0005 mol per second, so a full 0.1 mol
                // lasts 200 s.
                if (Fire_Ps.startSize == 0 || !Fire_Ps.isPlaying)
                {
                    iHeatingType_HC = 0;
                }
                if (iHeatingType_HC == 3)
                {
                    int iYP_S = labObj.chemContainer.GetYPIndex("S");
                    if (labObj.chemContainer.yp_mol[iYP_S] > 0)
                    {
                        labObj.chemContainer.yp_mol[iYP_S] -= 0.0005f * Time.deltaTime;
                    }
                }
            }
            else
            {
                float fQiTi = 0;
                int iYP_QiTi = parentObj.chemContainer.GetYPIndex("GAS_NAME");
                if (iYP_QiTi != -1)
                {
                    fQiTi = parentObj.chemContainer.yp_mol[iYP_QiTi];
                }
                // Guards the division when the container holds essentially no gas.
                if (parentObj.chemContainer.all_qiti_mol < 1e-10)
                {
                    bl = 0;
                }
                else
                {
                    bl = fQiTi / parentObj.chemContainer.all_qiti_mol;
                }
            }

            //火焰大小
            if (bl > 0.22)
            {
                Fire_Ps.startSize = 0.05f * (bl - 0.21f) + 0.03f;
                iHeatingType_HC = 3;
            }
            else if (bl > 0.03)
            {
                Fire_Ps.startSize = _KongQiStartSize;
                // A zeroed open-air size, from a shake or a fast move, resets the strip to unlit
                // with size 0.
                if (_KongQiStartSize == 0)
                {
                    iDianRanState = 0;
                    iHeatingType_HC = 0;
                    Fire_Ps.startSize = 0;
                }
                ZhengDangXiMie();//正当细灭 
            }
            else
            {
                if (iHeatingType_HC == 3)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iDianRanState = 0;
                iHeatingType_HC = 0;
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                Fire_Ps.Stop();
            }

            // Written as !(x > 0), so zero, negative and NaN amounts all count as used up: the
            // amount is clamped to 0, the fire hidden and the wick darkened.
            if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("S")] > 0))
            {
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("S")] = 0;
                if (iHeatingType_HC == 3)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iHeatingType_HC = 0;
                gmeFire.SetActive(false);
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
            }

            if (iHeatingType_HC == 3)
            {
                labObj.chemContainer.iHeatingType = 3;
            }
            else
            {
                labObj.chemContainer.iHeatingType = 0;
            }
        }

        if (gmeFire.activeSelf && Fire_Ps.startSize <= 0.03f && Fire_Ps.startSize > 0)
        {
            ZhengDangXiMie();//正当细灭 
        }
        else if (Fire_Ps.startSize == 0)
        {
            gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        if (labObj.labRongQi.isZhenDang)
        {
            _ShakeGame();
        }

        // Link targets are refreshed before this object's own link properties and position are
        // updated.
        Lab3D.UpdateLinkTos(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
    }
    public void UpdateLinkByPropertys()
    {
    }
    public void UpdateLinkToPropertys()
    {
        // Assumes linkToPropertys holds at least one entry.
        labObj.linkToPropertys[0].position = gameObject.transform.position;
    }
    public void UpdateTransFormForLink()
    {
        // No link positioning while the object is held in hand with the mouse down.
        if (gameObject.layer == LayerMask.NameToLayer("DragObjectInHandObject") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo all in labObj.linkedTos)
        {
            // Links other than "laoshi" pin the object to the linked property plus its offset and
            // need a Rigidbody. "laoshi" links only copy the partner's z, and only when the object
            // is in hand or that is its only link.
            if (all.linkType != "laoshi")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = all.linkByProperty.position + all.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("DragObjectInHandObject") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(all.guid) != null)
                {
                    GameObject gmeLaoShi = Lab3D.FindLabObjectByGuid(all.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLaoShi.transform.position.z);
                }
            }
        }
    }
    /// <summary>
    /// Speed check for the open-air flame. Moving 0.1 units in a 0.016 s frame gives 6.25 units per
    /// second, which is over 5 and zeroes _KongQiStartSize. The first sample after a reset measures
    /// length 0.
    /// </summary>
    private void ZhengDangXiMie()
    {
        if (Fire_Ps.startSize != 0.06f)
        {
            return;
        }
        Vector3 FireNewPos = gmeFire.transform.position;
        float Lengths = 0;

        if (OldPos != Vector3.zero)
        {
            Lengths = Vector3.Distance(FireNewPos, OldPos);
        }
        OldPos = FireNewPos;

        if (Lengths / Time.deltaTime > 5)
        {
            _KongQiStartSize = 0;
            OldPos = Vector3.zero;
        }
    }
    bool isShaking = false;
    /// <summary>
    /// A shake starts only when nothing links to this object and it has either no links or a single
    /// "laoshi" one; otherwise isZhenDang is cleared. For 2 s the strip rocks about z between
    /// minRadZD and maxRadZD at speedZD per second, using fields shared on labRongQi. The saved
    /// transform is then restored and the open-air size zeroed.
    /// </summary>
    private void _ShakeGame()
    {
        if (!isShaking && _zhenDang)
        {
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "laoshi")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                isShaking = true;
                startTimeZD = Time.time;
                _zhenDang = false;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }
        if (!isShaking)
        {
            return;
        }

        if (Time.time - startTimeZD > 2f)
        {
            isShaking = false;
            _zhenDang = true;
            gameObject.transform.position = backupPosition;
            gameObject.transform.eulerAngles = backupeulerAngles;
            labObj.labRongQi.isZhenDang = false;
            _KongQiStartSize = 0;
            return;
        }

        if (labObj.labRongQi.boolZD)
        {
            // Angles above 180 are negated before the comparisons.
            if (labObj.labRongQi.currentRadZD > 180)
            {
                labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
            }
            if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
            {
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
            }
            else
            {
                labObj.labRongQi.boolZD = false;
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
            }
        }
        else
        {
            if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
            {
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
            }
            else
            {
                labObj.labRongQi.boolZD = true;
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
            }
        }

        // The object is detached from any parent on every shaking frame.
        gameObject.transform.parent = null;

        // While isQingDao or isZhenDang is set, link properties are disabled, except link-to
        // entries of type "laoshi"; otherwise all are enabled again.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty all in labObj.linkByPropertys)
                all.isEnable = false;

            foreach (Lab3D.LinkToProperty all in labObj.linkToPropertys)
            {
                if (all.linkType != "laoshi")
                {
                    all.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty all in labObj.linkByPropertys)
                all.isEnable = true;

            foreach (Lab3D.LinkToProperty all in labObj.linkToPropertys)
                all.isEnable = true;
        }

        // During a shake the open-air size falls by 0.03 per second, so 0.06 reaches 0 in about 2
        // s. A value that has gone negative is clamped to 0 on the next frame.
        if (_KongQiStartSize >= 0)
        {
            _KongQiStartSize -= 0.03f * Time.deltaTime;
        }
        else
        {
            _KongQiStartSize = 0;
        }
    }
}
