/*
 * Sets up a chemistry lab scene and then drives its particle effects and its water-drop transfer
 * each frame. Start places the camera, records the scene names, and walks Lab3D.labObjs. For each
 * inspector-assigned object it binds the matching LabObjectChem, seeds its contents and restricts
 * its menus. Update pins several wendu values, calls JianCeWater to keep two particle systems at
 * the liquid surfaces of two tubes, and every 0.8 s checks whether labShaoPing is hot and linked
 * by a matching tube. After five qualifying checks it spawns drops and starts CreatWater, which
 * aims a _water_S prefab at whatever lab object lies below gmeWater.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class garvetec_zenvano_003_S : MonoBehaviour
{
    public GameObject gmeTieJiaTai;
    public GameObject gmeTieJiaTaiV;
    public GameObject gmeShaoPing;
    public GameObject gmeZhuiXingPing;
    public GameObject gmeLengNingGuan;
    public GameObject gmeFeiZaoShui;
    public GameObject gmeShiGuanWeiZhengLiu;
    public GameObject gmeShiGuanZhengLiu;
    public GameObject gmeShiJiPingHNO3;
    public GameObject gmeShaoBei;

    /// <summary>
    /// Bound in Start by matching gmeObj against the public fields. A field stays null if no lab
    /// object matches, and Update dereferences several of them every frame.
    /// </summary>
    LabObjectChem labShaoPing;
    LabObjectChem labZhuiXingPing;
    LabObjectChem labLengNingGuan;
    LabObjectChem labFeiZaoShui;
    LabObjectChem labShiGuanWeiZhengLiu;
    LabObjectChem labShiGuanZhengLiu;
    LabObjectChem labShiJiPingHNO3;
    LabObjectChem labShaoBei;

    public GameObject gmeWater; 
    public GameObject gmeOutPutWater;
    public GameObject gmeShuiDi;

    /// <summary>
    /// Found in Start by child-name prefix under the two tubes; JianCeWater moves them every frame.
    /// </summary>
    GameObject PsYin;
    GameObject PsRuan;
    GameObject Rposition;
    ParticleSystem PsR;
    ParticleSystem PsY;

    public GameObject gmeShuiHen;
    public GameObject buttonCXSY;

    void Start()
    {
        
        // Camera settings for slot 1, applied by the initCamrea call with index 1 below.
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.02f, 0.32f, -0.6f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.02f, 0.27f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);

        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneNotesName = "notes0";
        // CXSY reloads the scene by this name, so it must match the scene this component lives in.
        Lab3D.currentSceneName = "Chemistry3D_NC_010";
        Lab3D.currentSceneTitleName = "CS_26";
        Lab3D.titleNamePY = "G5-N-001 浓硝酸的性质(2)";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        // Each lab object is tested against every field in turn. gmeTieJiaTai and gmeTieJiaTaiV
        // end the iteration early with continue, so no later match is tried for them.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeTieJiaTai)
            {
                continue;
            }
            if (labObj.gmeObj == gmeTieJiaTaiV)
            {
                labObj.intDates[2] = 0;
                labObj.intDates[1] = 0;
                continue;
            }
            if (labObj.gmeObj == gmeLengNingGuan)
            {
                labLengNingGuan = (labObj as LabObjectChem);
            }
            if (labObj.gmeObj == gmeZhuiXingPing)
            {
                labZhuiXingPing = (labObj as LabObjectChem);

                // Scales the existing speedXiShuQD to 30% of its value rather than setting it
                // outright.
                labZhuiXingPing.labRongQi.speedXiShuQD *= 0.3f;

                // Sets every menu entry from 0 to iCount-1 to state 0.
                for (int i = 0; i < labZhuiXingPing.labMenu.iCount; i++)
                {
                    labZhuiXingPing.labMenu.iMenuState[i] = 0; 
                }
            }
            if (labObj.gmeObj == gmeShaoPing)
            {
                labShaoPing = (labObj as LabObjectChem);
                labShaoPing.chemContainer.AddYP("H2O", 5f);
                labShaoPing.chemContainer.AddYP("Cu", 1f);
                labShaoPing.isMenuEnable = false;
                // Multiplies the reaction speed by 0.05, e.g. 1.0 becomes 0.05.
                labShaoPing.chemContainer.fanYingSpeed *= 0.05f;
            }
            if (labObj.gmeObj == gmeShiGuanWeiZhengLiu)
            {
                // Only entries from index 3 upward get -1; entries 0 to 2 keep their states.
                for (int i = 3; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }

                labShiGuanWeiZhengLiu = (labObj as LabObjectChem);

                labShiGuanWeiZhengLiu.chemContainer.AddYP("H2O", 0.4f);
                // Seeds a small HNO3 amount, so JianCeWater's HNO3 scan finds it in this tube.
                labShiGuanWeiZhengLiu.chemContainer.AddYP("HNO3", 0.0005f);
            }
            if (labObj.gmeObj == gmeShiJiPingHNO3)
            {
                labShiJiPingHNO3 = (labObj as LabObjectChem);

                labShiJiPingHNO3.chemContainer.AddYP("H2O", 1.8f);
                labShiJiPingHNO3.chemContainer.AddYP("Fe", 0.1f);
            }
            if (labObj.gmeObj == gmeShiGuanZhengLiu)
            {
                for (int i = 3; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }

                labShiGuanZhengLiu = (labObj as LabObjectChem);
            }
            if (labObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = (labObj as LabObjectChem);
                labShaoBei.isMenuEnable = false;
            }
            if (labObj.gmeObj == gmeFeiZaoShui)
            {
                labFeiZaoShui = (labObj as LabObjectChem);

                labFeiZaoShui.chemContainer.AddYP("H2O", 1.8f);
                labFeiZaoShui.chemContainer.AddYP("Cu", 0.1f);
            }
        }

        Lab3D.mouseState = MouseState.UP;

        PsYin = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanWeiZhengLiu, "yin");
        PsRuan = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanZhengLiu, "Ruan");
        Rposition = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanZhengLiu, "Ruan (0)");

        // These lookups assume both child objects exist; a null from the prefix search would throw
        // here.
        PsR = PsRuan.GetComponent<ParticleSystem>();
        PsY = PsYin.GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// isLinkedTo is recomputed on each 0.8 s tick. timeForToLink counts qualifying ticks, clamped
    /// to 0..5. _RuanCount and _YinCount latch once a particle count threshold is hit, and Rs and
    /// Ys flag the same.
    /// </summary>
    bool isLinkedTo;
    float timeForShuiDi;
    float timeForToLink;
    bool _RuanCount;
    bool _YinCount;
    int Rs;
    int Ys;

    void Update()
    {
        // Forced every frame, so any heating of these containers is overwritten.
        labZhuiXingPing.chemContainer.wendu = 20;
        labShaoBei.chemContainer.wendu = 20;
        labShiGuanWeiZhengLiu.chemContainer.wendu = 20;
        labShiGuanZhengLiu.chemContainer.wendu = 20;
        labShaoPing.chemContainer.isMiFeng = false;
        JianCeWater();

        // Frames only accumulate time until the total reaches 0.8 s. The frame after that runs the
        // link check and resets the timer, so drops come at most about once per 0.8 s.
        if (timeForShuiDi < 0.8f)
        {
            timeForShuiDi += Time.deltaTime;
            return;
        }

        timeForShuiDi = 0;
        isLinkedTo = false;

        // Needs labShaoPing at wendu 100 or more, at least one linkedBy on labShaoPing and at
        // least two on labLengNingGuan.
        if (labShaoPing.chemContainer.wendu >= 100 && labShaoPing.linkedBys.Count >= 1 && labLengNingGuan.linkedBys.Count >= 2)
        {
            // Each matching tube adds one, capped at 5. Each other or half-connected tube
            // subtracts one, floored at 0. With one matching tube and a second tube that does not
            // match, the count goes +1 then -1 on each tick and stays at 0.
            for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
            {
                if (ChemCommon.logicDaoGuans[i].labObj1 != null && ChemCommon.logicDaoGuans[i].labObj2 != null)
                {
                    string name1 = ChemCommon.logicDaoGuans[i].labObj1.gmeObj.name;
                    string name2 = ChemCommon.logicDaoGuans[i].labObj2.gmeObj.name;

                    // Matches either orientation of the two name prefixes.
                    if ((name1.StartsWith("garvetec_9_shi_guan_201907") && name2.StartsWith("garvetec_9_pingqie"))
                        || (name2.StartsWith("garvetec_9_shi_guan_201907") && name1.StartsWith("garvetec_9_pingqie")))
                    {
                        isLinkedTo = true;
                        timeForToLink++;

                        if (timeForToLink >= 5f)
                        {
                            timeForToLink = 5f;
                        }
                        continue;
                    }
                }

                timeForToLink--;
                if (timeForToLink <= 0)
                {
                    timeForToLink = 0;
                }
            }
        }
        else
        {
            // Failing the preconditions drains the counter by one per tick, so a broken setup
            // needs up to five ticks to reset fully.
            timeForToLink--;
            if (timeForToLink <= 0)
            {
                timeForToLink = 0;
            }
        }

        // Both the link found on this tick and a full count of 5 are required. The first drop
        // therefore appears on the fifth consecutive qualifying tick.
        if (isLinkedTo && timeForToLink >= 5f)
        {
            if (!gmeShuiHen.activeSelf)
            {
                gmeShuiHen.SetActive(true);
            }

            GameObject a = Instantiate(gmeShuiDi, gmeOutPutWater.transform.position, Quaternion.identity);
            a.SetActive(true);
            garvetec_chu_100_ShuiDi d = a.GetComponent<garvetec_chu_100_ShuiDi>();
            d.startPos = gmeOutPutWater.transform.position;
            // The drop falls 0.007 units straight down from gmeOutPutWater.
            d.endPos = d.startPos + new Vector3(0, -0.007f, 0);

            // One coroutine starts per qualifying tick, so several may be pending at once.
            StartCoroutine(CreatWater());
        }
        else
        {
            gmeShuiHen.SetActive(false);
        }
    }

    IEnumerator CreatWater()
    {
        // The delay lets the visual drop fall before the transferred water is spawned.
        yield return new WaitForSeconds(0.6f);

        RaycastHit hit;

        int waterLayer = 1 << LayerMask.NameToLayer("Water");
        int dongCaLayer = 1 << LayerMask.NameToLayer("ChemCollider");

        // Casts down from gmeWater up to 0.5 units; with no hit, nothing is spawned.
        if (Physics.Raycast(new Ray(gmeWater.transform.position, Vector3.down), out hit, 0.5f))
        {
            // Maps the hit collider to its root object and then to its lab record. The as cast
            // yields null when that record is not a LabObjectChem.
            LabObjectChem labTo = (Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1)) as LabObjectChem);

            if (labTo != null)
            {
                GameObject CreatWater = Instantiate(Resources.Load("Prefab/_water_S"), gmeWater.transform.position, Quaternion.identity) as GameObject;
                // Takes labShaoPing's liquid colour at half alpha.
                CreatWater.GetComponent<MeshRenderer>().material.color = new Color(labShaoPing.labRongQi.liquidColor.r, labShaoPing.labRongQi.liquidColor.g, labShaoPing.labRongQi.liquidColor.b, 0.5f);
                _ShuiDi_S b = CreatWater.GetComponent<_ShuiDi_S>();
                b.startPosition = gmeWater.transform.position;
                // Keeps the hit's x and z but takes y from the target's cutPlanePosition converted
                // to world space.
                b.endPosition = new Vector3(hit.point.x, labTo.gmeObj.transform.TransformPoint(labTo.labRongQi.cutPlanePosition).y, hit.point.z);
                b.from = labShaoPing;
                b.to = labTo;
            }
            else
            {
                GameObject CreatWater = Instantiate(Resources.Load("Prefab/_water_S"), gmeWater.transform.position, Quaternion.identity) as GameObject;
                CreatWater.GetComponent<MeshRenderer>().material.color = new Color(labShaoPing.labRongQi.liquidColor.r, labShaoPing.labRongQi.liquidColor.g, labShaoPing.labRongQi.liquidColor.b, 0.5f);
                _ShuiDi_S c = CreatWater.GetComponent<_ShuiDi_S>();
                c.startPosition = gmeWater.transform.position;
                c.endPosition = hit.point;
                c.from = labShaoPing;
                // With no lab record under the ray, the drop ends at the hit point and goes to a
                // fresh empty LabObjectChem.
                c.to = new LabObjectChem();
            }
        }
    }

    void JianCeWater()
    {
        // While the tube is not isZhenDang, PsRuan sits 0.00075141 below the liquid surface.
        // Rposition then takes PsRuan's new height.
        if (!labShiGuanZhengLiu.labRongQi.isZhenDang)
        {
            PsRuan.transform.position = new Vector3(PsRuan.transform.position.x, labShiGuanZhengLiu.labRongQi.liquidHeight + gmeShiGuanZhengLiu.transform.position.y - 0.00075141f, PsRuan.transform.position.z);
            Rposition.transform.position = new Vector3(Rposition.transform.position.x, PsRuan.transform.position.y, Rposition.transform.position.z);
        }

        if (!labShiGuanWeiZhengLiu.labRongQi.isZhenDang)
        {
            FixPs(gmeShiGuanWeiZhengLiu, PsYin);
        }

        // The counts must match exactly: 900 or 216. Because of else-if, the PsY test is skipped
        // on any frame where PsR holds exactly 900. Nothing in this class clears the latches; only
        // a scene reload does.
        if (PsR.particleCount == 900)
        {
            _RuanCount = true;
            PsR.playbackSpeed = 0.1f;
            PsR.loop = false;
            Rs = 1;
        }
        else if (PsY.particleCount == 216)
        {
            _YinCount = true;
            PsY.playbackSpeed = 0.1f;
            PsY.loop = false;
            Ys = 1;
        }

        // After the latch, while 1 to 314 particles remain, PsRuan sinks 0.0000009 per frame and
        // is snapped to the tube's x and z.
        if (Rs == 1 && PsR.particleCount < 315 && PsR.particleCount > 0)
        {
            float s = PsRuan.transform.position.y - 0.0000009f;

            PsRuan.transform.position = new Vector3(gmeShiGuanZhengLiu.transform.position.x, s, gmeShiGuanZhengLiu.transform.position.z);
        }

        if (labShiGuanZhengLiu.labRongQi.isZhenDang)
        {
            bool hasHNO3 = false;

            // Sets hasHNO3 if any entry in yp has symbol HNO3.
            for (int i = 0; i <= labShiGuanZhengLiu.chemContainer.yp.Count - 1; i++)
            {
                if (labShiGuanZhengLiu.chemContainer.yp[i].symbol == "HNO3")
                {
                    hasHNO3 = true;
                }
            }

            if (hasHNO3)
            {
                PsR.playbackSpeed = 1f;
                // Plays at full speed at Rposition's x and z, at the same surface offset used
                // above.
                PsRuan.transform.position = new Vector3(Rposition.transform.position.x, labShiGuanZhengLiu.labRongQi.liquidHeight + gmeShiGuanZhengLiu.transform.position.y - 0.00075141f, Rposition.transform.position.z);
                PsR.Play();
            }
        }
        else if (!_RuanCount)
        {
            // Used while not isZhenDang and before the 900-particle latch: the system stays at the
            // surface at slow speed.
            PsRuan.transform.position = new Vector3(gmeShiGuanZhengLiu.transform.position.x, labShiGuanZhengLiu.labRongQi.liquidHeight + gmeShiGuanZhengLiu.transform.position.y - 0.00075141f, gmeShiGuanZhengLiu.transform.position.z);
            PsR.playbackSpeed = 0.1f;
        }

        if (labShiGuanWeiZhengLiu.labRongQi.isZhenDang)
        {
            bool hasHNO3 = false;

            for (int i = 0; i <= labShiGuanWeiZhengLiu.chemContainer.yp.Count - 1; i++)
            {
                if (labShiGuanWeiZhengLiu.chemContainer.yp[i].symbol == "HNO3")
                {
                    hasHNO3 = true;
                }
            }

            if (hasHNO3)
            {
                labShiGuanWeiZhengLiu.chemContainer.fanYingSpeed = 0.001f;
                PsY.playbackSpeed = 1f;
                PsY.Play();
            }
        }
        else
        {
            labShiGuanWeiZhengLiu.chemContainer.fanYingSpeed = 0;

            if (!_YinCount)
            {
                PsYin.transform.position = new Vector3(gmeShiGuanWeiZhengLiu.transform.position.x, labShiGuanWeiZhengLiu.labRongQi.liquidHeight + gmeShiGuanWeiZhengLiu.transform.position.y, gmeShiGuanWeiZhengLiu.transform.position.z);
                PsY.playbackSpeed = 0.1f;
            }
        }
    }

    public void CXSY()
    {
        // Clears links and calls Init1 before the reload, so the reloaded scene's Start sees a
        // fresh Lab3D.labObjs.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName, LoadSceneMode.Single);
    }

    /// <summary>
    /// Takes x, y and z from the passed tube but the height from labShiGuanWeiZhengLiu. This suits
    /// its only caller, which passes that tube.
    /// </summary>
    void FixPs(GameObject gmeShiGuan, GameObject Ps)
    {
        Ps.transform.position = new Vector3(gmeShiGuan.transform.position.x, labShiGuanWeiZhengLiu.labRongQi.liquidHeight + gmeShiGuan.transform.position.y, gmeShiGuan.transform.position.z);
    }
}
