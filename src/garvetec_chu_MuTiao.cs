/*
 * Registers this object as a sealed lab container that holds 0.1 mol of its own O2. When asked to
 * light, it moves a match up to itself, then burns each frame. While burning it checks whether the
 * flame sits in the gas space of another container and sets flame size, reaction speed or
 * extinction from that container's O2 fraction, or 0.21 in open air. Update, ZhengDangXiMie and
 * _ShakeGame all write _KongQiStartSize, so moving the object fast or shaking it can put the flame
 * out.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;

public partial class garvetec_chu_MuTiao : MonoBehaviour {
    public Material Huox;
    public GameObject gmeHuoXin;
    public GameObject gmeBodyCube;

    public GameObject gmeFire;
    GameObject gmeSmoke;
    public LabObjectChem labObj;
    public GameObject gmeHuoChai;
    /// <summary>
    /// 0 means the match animation has not started, 1 means the match is moving, 2 means burning
    /// and -1 means out. Update runs the oxygen logic only in state 2.
    /// </summary>
    public int iDianRanState = 0;

    /// <summary>
    /// Flame particle size in ordinary air. Ignition sets it to 0.03, and ZhengDangXiMie or
    /// _ShakeGame can drive it to 0, which Update copies onto the particles.
    /// </summary>
    float _KongQiStartSize = 0;
    /// <summary>
    /// Time the stalled match tween was last re-issued, so it is restarted at most once per second.
    /// </summary>
    float _addiTween = 0;
    float fpersent;
    Vector3 OldPos;
    Vector3 backupPosition;
    Vector3 backupeulerAngles;
    float fO2mol;

    /// <summary>
    /// Cleared when a shake starts and set again when it ends, so a running shake is not restarted.
    /// </summary>
    bool _zhenDang = true;
    float startTimeZD;
    bool isShaking = false;
    void Awake () {
        this.gameObject.name = "&k2EWVYMzHsD-MEMnA+f7A;" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem ();
        labObj.gmeObj = this.gameObject;
        labObj.isFreeObject = true;
        gmeHuoChai.SetActive(false);
        labObj.isCastShadows = true;
        labObj.name = this.gameObject.name;

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Two menu slots are allocated and iCount reports 2, but only the first slot gets text and
        // a state.
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu = new string[2];
        labObj.showName = "&k2EWVYMzHsD-MEMnA+f7A;" + (Lab3D.ObjNameNO - 1);    
        labObj.labMenu.strMenu[0] = "查看信息";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        labObj.labMenu.iCount = 2;
        labObj.parentName = "";
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.isKinematic = false;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        // Registering in Lab3D.labObjs is what lets other instances find this object when Update
        // scans the list.
        Lab3D.labObjs.Add(labObj);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position is bounded by the scene's desktop box, with the lower y bound raised by 0.2.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 000, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 000);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 000, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z + 000);

        Lab3D.AddTCBoxA (labObj, "&k2EWVYMzHsD-MEMnA+f7A;");
	}

    // Use this for initialization
    void Start () {
        // Sealed with 0.1 mol O2, the full-scale value Update divides by when sizing the body.
        // iHeatingType 3 marks the object as burning: Update consumes O2 and plays smoke only
        // while it is 3, and sets it to 0 when the flame dies.
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.AddYP("O2", 0.1f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("O2")] = 1;
        labObj.chemContainer.iHeatingType = 3;
        // The smoke is looked up by its name prefix and stopped here so it plays only when the
        // flame starves.
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "d项点火药烟");
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
	}

    // Update is called once per frame
    void Update () {
        if (labObj.isDianRaning)
        {
            // Being linked by exactly one object cancels a pending lighting request and resets the
            // state.
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;
                iDianRanState = 0;
            }
            else
            {
                if (iDianRanState == 0)
                {
                    // The match starts at a fixed local offset and is tweened over one second to
                    // the point (-0.03, -0.197, 0) from this object.
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                    gmeHuoChai.SetActive(true);
                    //点火
                    iTween.MoveTo(gmeHuoChai, labObj.gmeObj.transform.position + new Vector3(-0.03f, -0.1971936f, 0f), 1f);
                    iDianRanState = 1;
                }
                if (iDianRanState == 1)
                {
                    // The match has arrived once it is within 0.001. If it has not, the tween is
                    // re-issued after each full second.
                    if (Vector3.Distance(gmeHuoChai.transform.position, labObj.gmeObj.transform.position + new Vector3(-0.03f, -0.1971936f, 0f)) < 0.001f)
                    {
                        labObj.isDianRaning = false;
                        gmeHuoChai.SetActive(false);
                        gmeFire.SetActive(true);
                        if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
                        {
                            gmeFire.GetComponent<ParticleSystem>().Play();
                        }
                        gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
                        // The flame starts at 0.03, the exact size ZhengDangXiMie requires before
                        // it acts.
                        _KongQiStartSize = 0.03f;
                        gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                        iDianRanState = 2;
                        iTween.Stop(gmeHuoChai);
                        gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                    }
                    else if (Time.time - _addiTween > 1)
                    {
                        iTween.MoveTo(gmeHuoChai, labObj.gmeObj.transform.position + new Vector3(-0.03f, -0.1971936f, 0f), 1f);
                        _addiTween = Time.time;
                    }
                }
            }
        }
        if (iDianRanState != 2)
        {
            return;
        }

        // Own O2 sets the body height. At 0.05 mol the y-scale is 0.5 and the wick's local y is
        // -0.2*0.5+0.0025 = -0.0975, which keeps the wick on the shrinking body.
        float fO2Now = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")];
        //下面代码是火苗变高
        gmeBodyCube.transform.localScale = new Vector3(1, fO2Now / 0.1f, 1);
        gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (fO2Now / 0.1f) + 0.0025f, 0);
        // 位置为点燃位置
        gmeFire.transform.position = gmeHuoXin.transform.position;
        Vector3 firePos = gmeFire.transform.position;

        // Finds the first other chemistry object whose gas space holds the flame. container stays
        // non-null after the loop only on that path.
        LabObjectChem container = null;
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.name == labObj.name)
            {
                continue;
            }
            container = obj as LabObjectChem;
            if (container == null)
            {
                continue;
            }
            // The flame is taken into the container's local space. Outside the daoGuanAxis y span,
            // with the top trimmed by 0.02, the container is skipped.
            Vector3 localPos = container.gmeObj.transform.InverseTransformPoint(firePos);
            if (localPos.y < container.labRongQi.daoGuanAxisMin.y || localPos.y > container.labRongQi.daoGuanAxisMax.y - 0.02f)
            {
                labObj.parentName = "";
                container = null;
                continue;
            }
            // isDaoZhi flips which side of the cut plane counts as gas. isInside compares the
            // squared horizontal distance from the local y axis with the squared radius.
            bool isInGas = container.labRongQi.isDaoZhi ? localPos.y < container.labRongQi.cutPlanePosition.y : localPos.y > container.labRongQi.cutPlanePosition.y;
            bool isInside = localPos.x * localPos.x + localPos.z * localPos.z <= container.labRongQi.daoGuanAxisR * container.labRongQi.daoGuanAxisR;
            if (isInGas)
            {
                if (isInside)
                {
                    labObj.parentName = container.name;
                    break;
                }
                labObj.parentName = "";
                container = null;
                continue;
            }
            // Inside the container but on the non-gas side, the flame goes out at once: heating
            // stops and the wick darkens.
            if (isInside)
            {
                labObj.chemContainer.iHeatingType = 0;
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                gmeFire.GetComponent<ParticleSystem>().Stop();
                labObj.parentName = "";
                container = null;
                break;
            }
            labObj.parentName = "";
            container = null;
        }

        // In open air the fraction is 0.21, and own O2 burns at 0.0005 mol/s while heating is 3.
        // Going from 0.1 to the 0.001 floor takes about 198 seconds.
        if (container == null)
        {
            fpersent = 0.21f;
            if (labObj.chemContainer.iHeatingType == 3)
            {
                int iO2 = labObj.chemContainer.GetYPIndex("O2");
                if (labObj.chemContainer.yp_mol[iO2] > 0)
                {
                    labObj.chemContainer.yp_mol[iO2] -= 0.0005f * Time.deltaTime;
                }
            }
        }
        else
        {
            int iO2Index = container.chemContainer.GetYPIndex("O2");
            fO2mol = 0;
            if (iO2Index != -1)
            {
                fO2mol = container.chemContainer.yp_mol[iO2Index];
            }
            // A near-zero total gas amount gives a fraction of 0 instead of dividing by a tiny
            // number.
            if (container.chemContainer.all_qiti_mol < 0.0000000001)
            {
                fpersent = 0;
            }
            else
            {
                // fO2mol is 0 when the container has no O2 entry.
                fpersent = fO2mol / container.chemContainer.all_qiti_mol;
            }
        }

        // Above 0.22 the flame grows linearly: a fraction of 0.5 gives 0.05*0.29+0.01 = 0.0245 at
        // full reaction speed. Between 0.1 and 0.22 the air size is used. At or below 0.1 the
        // flame dies and state -1 stops later updates.
        if (fpersent > 0.22)
        {
            gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (fpersent - 0.21f) + 0.01f;
            labObj.chemContainer.fanYingSpeed = 1f;
        }
        else if (fpersent > 0.1)
        {
            gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
            //开始判断是否复燃或后者爆燃
            ZhengDangXiMie();
            labObj.chemContainer.fanYingSpeed = 0.3f;
        }
        else
        {
            if (labObj.chemContainer.iHeatingType == 3)
            {
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }
            iDianRanState = -1;
            labObj.chemContainer.iHeatingType = 0;
            gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
            gmeFire.GetComponent<ParticleSystem>().Stop();
        }

        // Own O2 is clamped at 0.001 and the fire and wick are hidden. This keeps the body scale
        // at 0.01 instead of zero.
        if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")] <= 0.001f)
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")] = 0.001f;
            gmeFire.SetActive(false);
            gmeHuoXin.SetActive(false);
        }

        // A small flame is checked for being moved too fast. A size of exactly 0 resets the
        // rotation.
        if (gmeFire.activeSelf && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem>().startSize > 0)
        {
            ZhengDangXiMie();
        }
        else if (gmeFire.GetComponent<ParticleSystem>().startSize == 0)
        {
            transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        // Runs while isZhenDang is set. _ShakeGame clears it when it refuses to shake or after two
        // seconds.
        if (labObj.labRongQi.isZhenDang)
        {
            _ShakeGame();
        }
    }

    /// <summary>
    /// 跟新LabObject中对链接对应的坐标
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // Skipped while a clone is being dragged with the mouse held down.
        if (this.gameObject.layer == LayerMask.NameToLayer("LabClone") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo lto in labObj.linkedTos)
        {
            // Non-floor links make the object kinematic and place it at the link point plus its
            // offset. A floor link applies only on the clone layer or as the sole link, and then
            // copies just the linked object's z.
            if (lto.linkType != "地面,sect=2")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = lto.linkByProperty.position + lto.relativePosition;
                continue;
            }
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("LabClone") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(lto.guid) == null)
            {
                continue;
            }
            GameObject gme;
            gme = Lab3D.FindLabObjectByGuid(lto.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
        }
    }

    private void ZhengDangXiMie()
    {
        // Acts only at the exact ignition size. The first call only records the position. If the
        // flame moves 0.1 in 0.016 s, that is 6.25 per second, over 5, so the air size becomes 0
        // and Update zeroes the particles.
        if (gmeFire.GetComponent<ParticleSystem>().startSize != 0.03f)
        {
            return;
        }
        Vector3 Pos = gmeFire.transform.position;
        float distance = 0;
        if (OldPos != Vector3.zero)
        {
            distance = Vector3.Distance(Pos, OldPos);
        }
        OldPos = Pos;
        if (distance / Time.deltaTime > 5)
        {
            _KongQiStartSize = 0f;
        }
    }

    void _ShakeGame()
    {
        if (!isShaking && _zhenDang)
        {
            // Shaking is allowed only with no incoming links and no outgoing links except a single
            // floor link. Otherwise the request is dropped.
            bool canShake = labObj.linkedBys.Count == 0 &&
                (labObj.linkedTos.Count == 0 ||
                 (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "地面,sect=2"));
            if (canShake)
            {
                backupPosition = transform.position;
                backupeulerAngles = transform.eulerAngles;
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

        // After two seconds the saved pose is restored, the request is cleared and the air flame
        // size is zeroed.
        if (Time.time - startTimeZD > 2)
        {
            // 摇晃结束
            isShaking = false;
            _zhenDang = true;
            transform.position = backupPosition;
            transform.eulerAngles = backupeulerAngles;
            labObj.labRongQi.isZhenDang = false;
            _KongQiStartSize = 0f;
            return;
        }

        // The angle moves at speedZD between minRadZD and maxRadZD and reverses at each limit.
        // Values above 180 are negated.
        if (labObj.labRongQi.boolZD)
        {
            if (labObj.labRongQi.currentRadZD > 180)
            {
                labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
            }
            if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
            {
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
            }
            else
            {
                labObj.labRongQi.boolZD = false;
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
            }
        }
        else
        {
            if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
            {
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
            }
            else
            {
                labObj.labRongQi.boolZD = true;
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
            }
        }
        // Only the z rotation is set, and the object is detached from its parent while it swings.
        transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
        transform.parent = null;

        // While shaking or isQingDao is set, links are disabled except outgoing floor links.
        // Otherwise all links are re-enabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = false;
            }
            foreach (var item in labObj.linkToPropertys)
            {
                if (item.linkType != "地面,sect=2")
                {
                    item.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = true;
            }
            foreach (var item in labObj.linkToPropertys)
            {
                item.isEnable = true;
            }
        }

        // The flame shrinks 0.015 per second, so 0.03 reaches 0 in about two seconds, matching the
        // shake length. A negative value is reset to 0 on the next frame.
        if (_KongQiStartSize >= 0)
        {
            _KongQiStartSize -= 0.015f * Time.deltaTime;
        }
        else
        {
            _KongQiStartSize = 0;
        }
    }
}
