/*
 * Runs one Unity lab scene. Start sets the camera and scene names, finds the scene's lab objects,
 * fills their chemical containers and shows the first step. Update checks whether the tubes in
 * ChemCommon.logicDaoGuans join labQiNang to the rest while labQiNang.fSwitch2 is open and
 * labBoLiGuan is sealed, and stores the result in isFanYing. Above 100 degrees with oxygen-indexed
 * material present, that starts the gmeBoLiGuanBoom sequence. LateUpdate runs after Update in the
 * same frame and reads isFanYing to decide where the psRS particle effect sits, or parks it at
 * (1,1,1) and stops it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using vJiGl01UUJfXfNWas3;
using UnityEngine.SceneManagement;

public class garvetec_chu_088_S : MonoBehaviour
{
    /// <summary>
    /// gmeBLGLieWen, gmeBLGWater and gmeBLGBody are switched together in Update the first time
    /// labBoLiGuan holds liquid.
    /// </summary>
    public GameObject gmeShiGuan, gmeBoLiGuan, gmeQiNang, gmeJiuJingDeng, gmeBLGWater, gmeBLGLieWen, gmeBLGBody;
    /// <summary>
    /// Set in Start by matching each lab object's gmeObj against the public GameObjects; Update and
    /// LateUpdate use them without null checks, so Start must find each one.
    /// </summary>
    private LabObjectChem labShiGuan, labBoLiGuan, labQiNang;
    private LabObject labXiangPiSai;
    private _JiuJingDeng_S JiuJingDeng;
    public GameObject gmeSaiZi;
    /// <summary>
    /// psRS is moved around as the emitter; rs_QT is its child particle system, cached in Start so
    /// LateUpdate can stop and clear it.
    /// </summary>
    private GameObject psRS;
    private ParticleSystem rs_QT;
    public GameObject gmeBoLiGuanBoom;
    private _MessageBuZhou_S buZhou;
    public _Message_S message;
    public GameObject gmeCiTie;
    /// <summary>
    /// index_O2 indexes labBoLiGuan's yp_mol and index_Fe2O3 its yp_zhiliang; One marks a one-time
    /// move of gmeSaiZi.
    /// </summary>
    private int index_O2, index_Fe2O3, One;
    /// <summary>
    /// isFanYing is rewritten by every Update that gets past the isCheckBoom gate and read by the
    /// LateUpdate of the same frame; isCheckBoom gates all of Update's boom logic.
    /// </summary>
    private bool isFanYing, isLinkedToShiGuan, isCheckBoom, isFirstDianRan;
    public GameObject gmeTieJiaTai;
    public Text buttonText;
    private int index_CaCO3;
    /// <summary>
    /// time_Switch counts the seconds labQiNang.fSwitch2 has stayed open; fLastTime and fStepTime
    /// throttle LateUpdate; FLastWenDu keeps the last sampled labBoLiGuan temperature.
    /// </summary>
    private float time_Switch, fLastTime, fStepTime, FLastWenDu;
    /// <summary>
    /// Remembers which object psRS is attached to, so a change of anchor first stops and clears the
    /// old particles.
    /// </summary>
    private GameObject rsPs_Pos;

    void Start()
    {
        // The "1" camera fields are filled before initCamrea is called with slot 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.05f, 0.32f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.05f, 0.26f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        // 80/255 is about 0.31 on each channel, an opaque mid-dark grey.
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255.0f, 80 / 255.0f, 80 / 255.0f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(272)).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(29976);
        Lab3D.currentSceneTitleName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(94684);
        Lab3D.currentSceneNotesName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(94710);
        Lab3D.titleNamePY = DyyVDbaRvM1YfIq9il.KX0HrYNeb(94560);

        // Every branch ends in continue, except the last, so an object is claimed by the first
        // test it passes, in the order written.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObj as LabObjectChem;
                // Seeds two substances and turns off automatic reactions, so only the two
                // reactions added by name from ChemCommon.all_fcs apply.
                labShiGuan.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58600), 0.03f);
                labShiGuan.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 1.5f);
                labShiGuan.chemContainer.isAutoFanYing = false;
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(DyyVDbaRvM1YfIq9il.KX0HrYNeb(94586))]);
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(DyyVDbaRvM1YfIq9il.KX0HrYNeb(94614))]);
                labShiGuan.isMenuEnable = false;
                // Sets every menu entry to state -1 except index 4, which keeps its state.
                for (int i = 0; i < labShiGuan.labMenu.iCount; i++)
                {
                    if (i == 4)
                    {
                        continue;
                    }
                    labShiGuan.labMenu.iMenuState[i] = -1;
                }
                continue;
            }
            if (labObj.gmeObj == gmeBoLiGuan)
            {
                labBoLiGuan = labObj as LabObjectChem;
                // Adds the substance by mass with AddYP_By_g; the same key is looked up after the
                // loop to fill index_Fe2O3.
                labBoLiGuan.chemContainer.AddYP_By_g(DyyVDbaRvM1YfIq9il.KX0HrYNeb(50334), 20f);
                labBoLiGuan.chemContainer.isAutoFanYing = false;
                labBoLiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(DyyVDbaRvM1YfIq9il.KX0HrYNeb(94796))]);
                // Scales this container's reaction speed by 10; the child's CanBeFired_S then
                // heats at 3.
                labBoLiGuan.chemContainer.fanYingSpeed *= 10f;
                gmeBoLiGuan.transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(796)).GetComponent<CanBeFired_S>().HeatSpeed = 3f;
                continue;
            }
            if (labObj.gmeObj.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(20750)))
            {
                // Every object whose name has this prefix gets intDates[2] set to 0 and its menu
                // disabled.
                labObj.intDates[2] = 0;
                labObj.isMenuEnable = false;
                continue;
            }
            if (labObj.gmeObj == gmeQiNang)
            {
                labQiNang = labObj as LabObjectChem;
                // Clearing first leaves the added substance as the container's only content.
                labQiNang.chemContainer.ClearYP();
                labQiNang.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(30020), 1);
                continue;
            }
            // No continue is needed here; if several objects match, the last one in Lab3D.labObjs
            // is kept.
            if (labObj.gmeObj.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(23488)))
            {
                labXiangPiSai = labObj;
            }
        }

        psRS = GameObject.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(94670));
        rs_QT = psRS.GetComponentInChildren<ParticleSystem>();
        // Needs labBoLiGuan from the loop above; a missing match throws here.
        index_Fe2O3 = labBoLiGuan.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(50334));
        buZhou = GameObject.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(17378)).GetComponent<_MessageBuZhou_S>();
        // Hiding message matters because LateUpdate only sends its step text while message is
        // inactive.
        message.gameObject.SetActive(false);
        JiuJingDeng = gmeJiuJingDeng.GetComponent<_JiuJingDeng_S>();

        // Only one link of this type is allowed on labShiGuan, inside a box 0.04 wide in x and z,
        // spanning -0.05 to 0.03 in y.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(24824);
        linkByProperty.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51340);
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labShiGuan.linkByPropertys.Add(linkByProperty);

        buttonText.text = Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(80612)];
        buZhou.SendMessageBuZhou(Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(85292)], Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(85352)]);
        // Sets the mouse state to UP at the end of setup.
        Lab3D.mouseState = MouseState.UP;
    }

    // Update is called once per frame  
    void Update()
    {
        // Once labBoLiGuan holds liquid, the visuals are swapped and the message shown once; on
        // later frames the active gmeBLGLieWen makes Update return here, so nothing below runs
        // again.
        if (labBoLiGuan.labRongQi.liquidV > 0)
        {
            if (gmeBLGLieWen.activeSelf)
            {
                return;
            }
            gmeBLGLieWen.SetActive(true);
            gmeBLGWater.SetActive(true);
            gmeBLGBody.SetActive(false);
            message.ShowMessage(Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(85422)], 1, 100.0f);
            return;
        }

        // While isCheckBoom is false, Update only resets Lab3D.iPlayStation to 0 each frame.
        if (!isCheckBoom)
        {
            Lab3D.iPlayStation = 0;
            return;
        }

        // Cools labShiGuan by 5 degrees per second while above 20; at 60 fps that is about 0.083
        // per frame, so the last step can end a little under 20.
        if (labShiGuan.chemContainer.wendu > 20)
        {
            labShiGuan.chemContainer.wendu -= Time.deltaTime * 5;
        }

        // After 0.2 seconds of game time, gmeSaiZi is moved to a fixed spot once and One is
        // cleared.
        if (One == 1 && UnityEngine.Time.time > 0.2f)
        {
            gmeSaiZi.transform.position = new Vector3(-0.1658f, 0.2427f, 0);
            One = 0;
        }

        // -1 marks an index not looked up yet.
        if (index_O2 == -1)
        {
            index_O2 = labBoLiGuan.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39506));
        }

        // isFanYing becomes true when labBoLiGuan is sealed, a tube has both ends set, each end is
        // labQiNang or an object with the prefix, and labQiNang.fSwitch2 is above 0.
        isFanYing = false;
        for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
        {
            if (!labBoLiGuan.chemContainer.isMiFeng)
            {
                continue;
            }
            ChemCommon.LogicDaoGuan daoGuan = ChemCommon.logicDaoGuans[i];
            if (daoGuan.labObj1 == null || daoGuan.labObj2 == null)
            {
                continue;
            }
            if (daoGuan.labObj1 != labQiNang && !daoGuan.labObj1.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58372)))
            {
                continue;
            }
            if (daoGuan.labObj2 != labQiNang && !daoGuan.labObj2.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58372)))
            {
                continue;
            }
            if (labQiNang.fSwitch2 > 0)
            {
                isFanYing = true;
            }
        }

        // While the condition holds, a new DelayTime coroutine starts every frame; each one sets
        // the same object active, so the extra calls change nothing.
        if (isFanYing && labBoLiGuan.chemContainer.wendu > 100)
        {
            UnityEngine.MonoBehaviour.print(labBoLiGuan.chemContainer.yp_mol[index_O2]);
            if (labBoLiGuan.chemContainer.yp_mol[index_O2] > 0.00001f)
            {
                StartCoroutine(DelayTime());
            }
        }

        // On the first frame with the boom object active, labBoLiGuan is deleted and its links
        // removed; on later frames gmeBoLiGuan is null and the else branch runs instead.
        if (gmeBoLiGuanBoom.activeSelf && isCheckBoom)
        {
            isFanYing = false;
            if (gmeBoLiGuan != null)
            {
                Lab3D.RemoveAllLinkeds();
                Lab3D.DeleteLabObject(gmeBoLiGuan.name);
                gmeBoLiGuan = null;
                Lab3D.mouseState = MouseState.UP;
            }
            else
            {
                foreach (ChemCommon.LogicDaoGuan daoGuan in ChemCommon.logicDaoGuans)
                {
                    if (daoGuan.labObj1 == labQiNang)
                    {
                        if (daoGuan.labObj2 == null || !daoGuan.labObj2.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58372)))
                        {
                            continue;
                        }
                        Transform trans = daoGuan.labObj2.gmeObj.transform;
                        // Prefixed objects joined to labQiNang drop to height 0.035 if within
                        // 0.065 in x of gmeTieJiaTai, and to 0.01 otherwise.
                        if (Mathf.Abs(trans.position.x - gmeTieJiaTai.transform.position.x) < 0.065f)
                        {
                            trans.position = new Vector3(trans.position.x, 0.035f, 0);
                        }
                        else
                        {
                            trans.position = new Vector3(trans.position.x, 0.01f, 0);
                        }
                    }
                    else if (daoGuan.labObj2 == labQiNang)
                    {
                        if (daoGuan.labObj1 == null || !daoGuan.labObj1.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58372)))
                        {
                            continue;
                        }
                        Transform trans = daoGuan.labObj1.gmeObj.transform;
                        if (Mathf.Abs(trans.position.x - gmeTieJiaTai.transform.position.x) < 0.065f)
                        {
                            trans.position = new Vector3(trans.position.x, 0.035f, 0);
                        }
                        else
                        {
                            trans.position = new Vector3(trans.position.x, 0.01f, 0);
                        }
                    }
                }
            }

            // The boom object falls at 2 units per second until it reaches y = 0.1048, then is
            // clamped there; from y = 0.3 that takes about 0.1 seconds.
            if (gmeBoLiGuanBoom.transform.position.y <= 0.1048f)
            {
                gmeBoLiGuanBoom.transform.position = new Vector3(gmeBoLiGuanBoom.transform.position.x, 0.1048f, 0);
                if (isCheckBoom)
                {
                    AnimatorStateInfo stateInfo = gmeBoLiGuanBoom.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                    // normalizedTime of 1 or more means the current animator state has played
                    // through at least once.
                    if (stateInfo.normalizedTime >= 1)
                    {
                        for (int e = 0; e < gmeBoLiGuanBoom.transform.childCount; e++)
                        {
                            // Hides each fragment whose local z has moved more than 1 from the
                            // parent.
                            if (Mathf.Abs(gmeBoLiGuanBoom.transform.GetChild(e).localPosition.z) > 1)
                            {
                                gmeBoLiGuanBoom.transform.GetChild(e).gameObject.SetActive(false);
                            }
                        }
                        foreach (GameObject gme in Lab3D.Players)
                        {
                            gme.layer = LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(646));
                        }
                        foreach (GameObject gme in Lab3D.PlayerControllers)
                        {
                            gme.layer = LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(838));
                        }
                        // Clearing isCheckBoom makes the next Update stop at the gate above.
                        isCheckBoom = false;
                        message.ShowMessage(Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(83474)], 1, 100.0f);
                        return;
                    }
                }
            }
            else
            {
                gmeBoLiGuanBoom.transform.position += new Vector3(0, -2, 0) * Time.deltaTime;
            }
        }

        // time_Switch resets to 0 whenever the switch closes, so it only counts an unbroken open
        // period.
        if (labQiNang.fSwitch2 > 0)
        {
            time_Switch += Time.deltaTime;
        }
        else
        {
            time_Switch = 0;
        }

        // More than 2 seconds open with no particles playing shows a message on each such frame.
        if (time_Switch > 2 && !psRS.GetComponentInChildren<ParticleSystem>().isPlaying)
        {
            message.ShowMessage(Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(94824)], 1, 2.0f);
        }
    }

    /// <summary>
    /// Waits one second of scaled time before showing the boom object.
    /// </summary>
    private IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(1f);
        gmeBoLiGuanBoom.SetActive(true);
    }

    private void LateUpdate()
    {
        // Runs at most once per 0.02 seconds of game time; at 60 fps frames are 0.0167 apart, so
        // the body runs about every other frame.
        if (UnityEngine.Time.time - fLastTime < 0.02f)
        {
            return;
        }
        fStepTime = UnityEngine.Time.time - fLastTime;
        fLastTime = UnityEngine.Time.time;

        // When the yp_zhiliang amount at index_Fe2O3 drops below 1 above 100 degrees, the step
        // text is sent while message is hidden and the temperature has not fallen since the last
        // sample.
        if (labBoLiGuan.chemContainer.yp_zhiliang[index_Fe2O3] < 1 && labBoLiGuan.chemContainer.wendu > 100)
        {
            if (!message.gameObject.activeSelf && labBoLiGuan.chemContainer.wendu >= FLastWenDu)
            {
                buZhou.SendMessageBuZhou(Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(85304)], Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(85366)]);
            }
            // FLastWenDu only updates inside this branch, so the comparison uses the last sample
            // taken above 100 degrees.
            FLastWenDu = labBoLiGuan.chemContainer.wendu;
        }

        // A closed switch parks the emitter and stops its particles; nothing after this runs.
        if (labQiNang.fSwitch2 <= 0)
        {
            psRS.transform.position = new Vector3(1, 1, 1);
            if (rs_QT.isPlaying)
            {
                rs_QT.Stop();
                rs_QT.Clear();
            }
            return;
        }

        // With nothing linked to labQiNang, the particles come from a named child of gmeQiNang.
        if (labQiNang.linkedBys.Count == 0)
        {
            if (rsPs_Pos != gmeQiNang)
            {
                psRS.transform.position = new Vector3(1, 1, 1);
                rs_QT.Stop();
                rs_QT.Clear();
                rsPs_Pos = gmeQiNang;
            }
            psRS.transform.position = gmeQiNang.transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58978)).position;
            psRS.transform.eulerAngles = Vector3.zero;
            if (rs_QT.isPlaying)
            {
                message.ShowMessage(Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(83488)], 1, 2.0f);
            }
            return;
        }

        // Each tube touching labQiNang can move the emitter, so when several match, the last in
        // the list decides where psRS ends up.
        if (!isFanYing)
        {
            for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
            {
                ChemCommon.LogicDaoGuan daoGuan = ChemCommon.logicDaoGuans[i];
                if (daoGuan.labObj1 == labQiNang)
                {
                    if (daoGuan.labObj2 != null)
                    {
                        if (!daoGuan.labObj2.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58372)))
                        {
                            continue;
                        }
                        if (rsPs_Pos != daoGuan.daoGuan2.gmeObj)
                        {
                            psRS.transform.position = new Vector3(1, 1, 1);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.daoGuan2.gmeObj;
                        }
                        // Uses the third child of the prefixed object as the outlet and turns the
                        // emitter by -90 degrees about z from that object's rotation.
                        psRS.transform.position = daoGuan.labObj2.gmeObj.transform.GetChild(2).position;
                        psRS.transform.eulerAngles = daoGuan.labObj2.gmeObj.transform.eulerAngles - new Vector3(0, 0, 90);
                    }
                    else
                    {
                        if (rsPs_Pos != daoGuan.daoGuan2.gmeObj)
                        {
                            psRS.transform.position = new Vector3(1, 1, 1);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.daoGuan2.gmeObj;
                        }
                        Transform daoGuanTrans = daoGuan.daoGuan2.gmeObj.transform;
                        // daoGuan2LinkNO picks which named end of the tube is open; the emitter is
                        // put there and turned so its x axis points from the tube's centre to that
                        // end.
                        if (daoGuan.daoGuan2LinkNO == 1)
                        {
                            Vector3 dir = daoGuanTrans.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(34954)).position - daoGuanTrans.position;
                            psRS.transform.eulerAngles = new Vector3(0, 0, getAngle(Vector3.right, dir));
                            psRS.transform.position = daoGuanTrans.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(34954)).position;
                        }
                        else
                        {
                            Vector3 dir = daoGuanTrans.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(34984)).position - daoGuanTrans.position;
                            psRS.transform.eulerAngles = new Vector3(0, 0, getAngle(Vector3.right, dir));
                            psRS.transform.position = daoGuanTrans.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(34984)).position;
                        }
                    }
                }
                else if (daoGuan.labObj2 == labQiNang)
                {
                    if (daoGuan.labObj1 != null)
                    {
                        if (!daoGuan.labObj1.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58372)))
                        {
                            continue;
                        }
                        if (rsPs_Pos != daoGuan.labObj1.gmeObj)
                        {
                            psRS.transform.position = new Vector3(1, 1, 1);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.labObj1.gmeObj;
                        }
                        // If the prefixed object has more than one link out, the particles are
                        // stopped instead of placed.
                        if (daoGuan.labObj1.linkedTos.Count <= 1)
                        {
                            psRS.transform.position = daoGuan.labObj1.gmeObj.transform.GetChild(2).position;
                            psRS.transform.eulerAngles = daoGuan.labObj1.gmeObj.transform.eulerAngles - new Vector3(0, 0, 90);
                        }
                        else
                        {
                            psRS.transform.position = new Vector3(1, 1, 1);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.labObj1.gmeObj;
                        }
                    }
                    else
                    {
                        if (rsPs_Pos != daoGuan.daoGuan1.gmeObj)
                        {
                            psRS.transform.position = new Vector3(1, 1, 1);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.daoGuan1.gmeObj;
                        }
                        Transform daoGuanTrans = daoGuan.daoGuan1.gmeObj.transform;
                        if (daoGuan.daoGuan1LinkNO == 1)
                        {
                            Vector3 dir = daoGuanTrans.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(34954)).position - daoGuanTrans.position;
                            psRS.transform.eulerAngles = new Vector3(0, 0, getAngle(Vector3.right, dir));
                            psRS.transform.position = daoGuanTrans.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(34954)).position;
                        }
                        else
                        {
                            Vector3 dir = daoGuanTrans.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(34984)).position - daoGuanTrans.position;
                            psRS.transform.eulerAngles = new Vector3(0, 0, getAngle(Vector3.right, dir));
                            psRS.transform.position = daoGuanTrans.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(34984)).position;
                        }
                    }
                }
            }
        }

        // index keeps -1 unless a tube has exactly one end set and matches the rules for the
        // current state.
        int index = -1;
        if (isFanYing && JiuJingDeng.iDianRanState == 2)
        {
            for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
            {
                ChemCommon.LogicDaoGuan daoGuan = ChemCommon.logicDaoGuans[i];
                if (daoGuan.labObj1 != null && daoGuan.labObj2 != null)
                {
                    if ((daoGuan.labObj1 == labShiGuan || daoGuan.labObj1.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58372)))
                        && (daoGuan.labObj2 == labShiGuan || daoGuan.labObj2.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58372))))
                    {
                        // Once set, isLinkedToShiGuan stays true for the life of this component.
                        isLinkedToShiGuan = true;
                    }
                }
                else if ((daoGuan.labObj1 != null && daoGuan.labObj1 == labShiGuan) || (daoGuan.labObj2 != null && daoGuan.labObj2 == labShiGuan))
                {
                    index = i;
                }
            }
        }
        else if (JiuJingDeng.iDianRanState == 2)
        {
            for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
            {
                ChemCommon.LogicDaoGuan daoGuan = ChemCommon.logicDaoGuans[i];
                if ((daoGuan.labObj1 == null && daoGuan.labObj2 == labQiNang) || (daoGuan.labObj2 == null && daoGuan.labObj1 == labQiNang))
                {
                    index = i;
                }
            }
        }

        if (labShiGuan.linkedBys.Count > 0 && isLinkedToShiGuan)
        {
            // Exactly two links on labXiangPiSai is required; otherwise the particles stop and
            // rsPs_Pos is cleared, so the next attach starts fresh.
            if (labXiangPiSai.linkedBys.Count == 2)
            {
                if (index == -1)
                {
                    return;
                }
                GameObject daoGuanObj = ChemCommon.logicDaoGuans[index].daoGuan1.gmeObj;
                if (rsPs_Pos != daoGuanObj)
                {
                    psRS.transform.position = new Vector3(1, 1, 1);
                    rs_QT.Stop();
                    rs_QT.Clear();
                    rsPs_Pos = daoGuanObj;
                }
                // While isFirstDianRan is set, placement waits until labBoLiGuan holds more than
                // 0.0001 mol of the key seeded into labQiNang in Start.
                if (isFirstDianRan)
                {
                    if (labBoLiGuan.chemContainer.yp_mol[labBoLiGuan.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(30020))] <= 0.0001f)
                    {
                        return;
                    }
                    isFirstDianRan = false;
                }
                // The end used is always daoGuan1's, whichever side of the tube labShiGuan is on.
                psRS.transform.position = daoGuanObj.transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(34954)).position;
                return;
            }
            rs_QT.Stop();
            rs_QT.Clear();
            rsPs_Pos = null;
        }
    }

    /// <summary>
    /// Vector3.Angle gives only 0 to 180; the z of the cross product picks the side. From right to
    /// (0,1,0) gives 90, to (0,-1,0) gives 360 - 90 = 270, and the same direction gives 360.
    /// </summary>
    private float getAngle(Vector3 _from, Vector3 _to)
    {
        if (Vector3.Cross(_from, _to).z > 0)
        {
            return Vector3.Angle(_from, _to);
        }
        return 360 - Vector3.Angle(_from, _to);
    }

    /// <summary>
    /// Resets Lab3D with Init1, then reloads the scene whose name key Start stored in
    /// Lab3D.currentSceneName.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene(DyyVDbaRvM1YfIq9il.KX0HrYNeb(29976));
    }
}
