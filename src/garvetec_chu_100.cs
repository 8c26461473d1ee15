/*
 * Sets up and runs an interactive chemistry scene: Start looks up the particle and marker children
 * of the two test tubes, writes camera and scene settings into Lab3D, then matches every entry of
 * Lab3D.labObjs against the assigned GameObjects to cache LabObjectChem references and seed their
 * contents and menus. Update runs every frame. It pins container temperatures and calls
 * JianCeWater, which places and plays the tube particle systems. Every 0.8 seconds it checks the
 * heated flask and the tube links; a link counter capped at 5 gates spawning a drip and the
 * CreatWater coroutine, which sends a stream into whatever lies below gmeWater. Start must run
 * before Update, since Update dereferences the cached references. CXSY resets Lab3D and reloads
 * the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class garvetec_chu_100 : MonoBehaviour
{
    public GameObject gmeTieJiaTai;
    public GameObject gmeTieJiaTaiV;
    public GameObject gmeShaoPing;
    public GameObject gmeZhuiXingPing;
    public GameObject gmeLengNingGuan;
    public GameObject gmeFeiZaoShui;
    public GameObject gmeShiGuanWeiZhengLiu; /// 湿
    public GameObject gmeShiGuanZhengLiu; /// 干

    public GameObject gmeShaoBei;

    LabObjectChem labShaoPing;
    LabObjectChem labZhuiXingPing;
    LabObjectChem labLengNingGuan;
    LabObjectChem labFeiZaoShui;
    LabObjectChem labShiGuanWeiZhengLiu;   /// 湿
    LabObjectChem labShiGuanZhengLiu;   /// 干
    LabObjectChem labShaoBei;

    public GameObject gmeWater;
    public GameObject gmeOutPutWater;
    public GameObject gmeShuiDi;
    /// <summary>
    /// Particle child of gmeShiGuanWeiZhengLiu, found by name prefix in Start.
    /// </summary>
    GameObject PsYin;
    GameObject PsRuan;
    /// <summary>
    /// JianCeWater keeps this marker at the same height as PsRuan.
    /// </summary>
    GameObject Rposition; //红磷位置
    ParticleSystem PsR;
    ParticleSystem PsY;
    public GameObject gmeShuiHen; //输出装置水痕
    /// <summary>
    /// Cleared at the start of each 0.8 second check and set only when a matching tube link is
    /// found.
    /// </summary>
    bool isLinkedTo; //输出装置是否连接
    /// <summary>
    /// Seconds accumulated since the last link check.
    /// </summary>
    float timeForShuiDi;
    /// <summary>
    /// Link counter kept between 0 and 5: plus one per matching tube entry in a check, minus one
    /// per check without a match.
    /// </summary>
    float timeForToLink;
    /// <summary>
    /// Latches set once the particle counts first reach their thresholds; nothing in this class
    /// clears them, so only a scene reload does.
    /// </summary>
    bool _RuanCount;
    bool _YinCount;
    /// <summary>
    /// Set to 1 together with _RuanCount; it enables the sinking step in JianCeWater.
    /// </summary>
    int Rs;
    int Ys;
    public GameObject buttonCXSY;
    // Start is called before the first frame update
    void Start()
    {
        Lab3D.mouseState = MouseState.UP;

        PsYin = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanWeiZhengLiu, "baoheyanPs");
        // The prefix must match the child's name character for character, including the full-width
        // parenthesis and the space before it.
        PsRuan = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanZhengLiu, "RuanPs （2）");
        PsR = PsRuan.GetComponent<ParticleSystem>();
        PsY = PsYin.GetComponent<ParticleSystem>();
        Rposition = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanZhengLiu, "Latern_S");
        Lab3D.currentSceneName = "garvetec_chu_100";
        Lab3D.currentSceneTitleName = "红磷燃烧的探究";
        Lab3D.currentSceneNotesName = "红磷燃烧的探究";
        // 80/255 is about 0.314 per channel, a mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);
        Lab3D.labScene.initfieldOfView1 = 60.0f;
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        // Passes slot 1, the same suffix as the fields just assigned.
        Lab3D.labScene.initCamrea(GameObject.Find("highlight_zhongyangtishi").GetComponent<Camera>(), 1);
        Lab3D.titleNamePY = "红磷燃烧的探究";

        // Matching is by object reference. An expected object that is absent leaves its field null
        // and makes Update throw. An `as` cast that fails does the same, and here the next line
        // throws at once.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaoPing)
            {
                labShaoPing = labObj as LabObjectChem;
                labShaoPing.chemContainer.AddYP("O2", 5);
                // Scales the existing reaction speed, for example 1.0 becomes 0.05.
                labShaoPing.chemContainer.fanYingSpeed *= 0.05f;
                labShaoPing.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeZhuiXingPing)
            {
                labZhuiXingPing = labObj as LabObjectChem;
                labZhuiXingPing.labRongQi.speedXiShuQD *= 0.3f;
                for (int i = 0; i < labZhuiXingPing.labMenu.iCount; i++)
                {
                    labZhuiXingPing.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeLengNingGuan)
            {
                labLengNingGuan = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeFeiZaoShui)
            {
                labFeiZaoShui = labObj as LabObjectChem;
                labFeiZaoShui.chemContainer.AddYP("O2", 1.8f);
                labFeiZaoShui.chemContainer.AddYP("H2O", 1f);
            }
            else if (labObj.gmeObj == gmeShiGuanWeiZhengLiu)
            {
                // Every menu entry is set to -1, then entry 2 is set to 2, so iMenuState must have
                // at least three entries.
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labObj.labMenu.iMenuState[2] = 2;
                labShiGuanWeiZhengLiu = labObj as LabObjectChem;
                labShiGuanWeiZhengLiu.chemContainer.AddYP("O2", 0.4f);
                labShiGuanWeiZhengLiu.chemContainer.AddYP("N2", 0.2f);
                labShiGuanWeiZhengLiu.chemContainer.AddYP("N2", 0.2f);
            }
            else if (labObj.gmeObj == gmeShiGuanZhengLiu)
            {
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labObj.labMenu.iMenuState[2] = 2;
                labShiGuanZhengLiu = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = labObj as LabObjectChem;
                labShaoBei.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeTieJiaTai)
            {

            }
            else if (labObj.gmeObj == gmeTieJiaTaiV)
            {
                // intDates must have at least three entries.
                labObj.intDates[2] = 0;
                labObj.intDates[1] = 0;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // These four temperatures are forced back to 20 every frame, overriding any heating.
        // labShaoPing is not pinned, so it alone can reach the 100 tested below.
        labZhuiXingPing.chemContainer.wendu = 20.0f;
        labShaoBei.chemContainer.wendu = 20.0f;
        labShiGuanWeiZhengLiu.chemContainer.wendu = 20.0f;
        labShiGuanZhengLiu.chemContainer.wendu = 20.0f;
        labShaoPing.chemContainer.isMiFeng = false;
        // JianCeWater runs every frame, before the throttle below can return.
        JianCeWater();
        // Throttle: at 60 fps about 49 frames pass before the check runs. Leftover time is then
        // discarded by resetting to 0.
        if (timeForShuiDi < 0.8f)
        {
            timeForShuiDi += Time.deltaTime;
            return;
        }
        timeForShuiDi = 0;
        isLinkedTo = false;
        // Requires labShaoPing at 100 or more, at least one link to it and at least two links to
        // labLengNingGuan.
        if (labShaoPing.chemContainer.wendu >= 100.0f && labShaoPing.linkedBys.Count >= 1 && labLengNingGuan.linkedBys.Count >= 2)
        {
            for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
            {
                if (ChemCommon.logicDaoGuans[i].labObj1 != null && ChemCommon.logicDaoGuans[i].labObj2 != null)
                {
                    string name1 = ChemCommon.logicDaoGuans[i].labObj1.gmeObj.name;
                    string name2 = ChemCommon.logicDaoGuans[i].labObj2.gmeObj.name;
                    // Accepts the pair in either endpoint order.
                    if ((name1.StartsWith("glass_lorlarel_daoguan_02") && name2.StartsWith("glass_daoguan_target"))
                        || (name2.StartsWith("glass_lorlarel_daoguan_02") && name1.StartsWith("glass_daoguan_target")))
                    {
                        isLinkedTo = true;
                        // Adds one per matching entry, so five passing checks, about 4 seconds,
                        // reach the cap of 5.
                        timeForToLink++;
                        if (timeForToLink >= 5.0f)
                        {
                            timeForToLink = 5.0f;
                        }
                    }
                }
            }
        }
        // When the checks above fail or no tube entry is the flask-to-target link, the counter
        // counts down; it never goes below 0.
        if (!isLinkedTo)
        {
            timeForToLink--;
            if (timeForToLink <= 0)
            {
                timeForToLink = 0;
            }
        }
        // Once the counter is at 5, a single failed check drops it to 4 and hides the trace. The
        // next passing check brings it back to 5 and restores the trace.
        if (isLinkedTo && timeForToLink >= 5.0f)
        {
            if (!gmeShuiHen.activeSelf)
            {
                gmeShuiHen.SetActive(true);
            }
            // The clone is activated explicitly because the gmeShuiDi template may be inactive.
            GameObject gmeDi = Instantiate<GameObject>(gmeShuiDi, gmeOutPutWater.transform.position, Quaternion.identity);
            gmeDi.SetActive(true);
            garvetec_chu_100_ShuiDi shuiDi = gmeDi.GetComponent<garvetec_chu_100_ShuiDi>();
            shuiDi.startPos = gmeOutPutWater.transform.position;
            // The drip falls 0.007 units straight down from the outlet.
            shuiDi.endPos = shuiDi.startPos + new Vector3(0f, -0.007f, 0f);
            // Each drip starts its own coroutine, one per 0.8 second cycle, so streams can
            // overlap.
            StartCoroutine(CreatWater());
        }
        else
        {
            gmeShuiHen.SetActive(false);
        }
    }

    IEnumerator CreatWater()
    {
        // The 0.6 second delay is shorter than the 0.8 second cycle, so each stream appears before
        // the next drip.
        yield return new WaitForSeconds(0.6f);
        Ray ray = new Ray(gmeWater.transform.position, Vector3.down);
        var a = 1 << LayerMask.NameToLayer("labTouMing");
        int tarLayer = 1 << LayerMask.NameToLayer("labShiWuChu");
        RaycastHit hit;
        // Casts 0.5 units downward with no layer mask, so any collider below gmeWater counts as a
        // hit.
        if (Physics.Raycast(ray, out hit, 0.5f))
        {
            // Maps the hit collider to its root object and then to a lab object. The result is
            // null when that root is not a LabObjectChem.
            LabObjectChem hitLabObjectChem = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1)) as LabObjectChem;
            if (hitLabObjectChem == null)
            {
                // Without a container, the stream ends at the hit point and targets a fresh, empty
                // LabObjectChem. Its colour is labShaoPing's liquid colour at half alpha.
                GameObject gme = Instantiate(Resources.Load("Molecule_pinfengtu_water_StreamLine_P"), gmeWater.transform.position, Quaternion.identity) as GameObject;
                gme.GetComponent<MeshRenderer>().material.color = new Color(labShaoPing.labRongQi.liquidColor.r, labShaoPing.labRongQi.liquidColor.g, labShaoPing.labRongQi.liquidColor.b, 0.5f);
                _ShuiDi_S ShuiDi_S = gme.GetComponent<_ShuiDi_S>();
                ShuiDi_S.startPosition = gmeWater.transform.position;
                ShuiDi_S.endPosition = hit.point;
                ShuiDi_S.from = labShaoPing;
                ShuiDi_S.to = new LabObjectChem();

            }
            else
            {
                GameObject gme = Instantiate(Resources.Load("Molecule_pinfengtu_water_StreamLine_P"), gmeWater.transform.position, Quaternion.identity) as GameObject;
                gme.GetComponent<MeshRenderer>().material.color = new Color(labShaoPing.labRongQi.liquidColor.r, labShaoPing.labRongQi.liquidColor.g, labShaoPing.labRongQi.liquidColor.b, 0.5f);
                _ShuiDi_S ShuiDi_S = gme.GetComponent<_ShuiDi_S>();
                ShuiDi_S.startPosition = gmeWater.transform.position;
                // Keeps the hit x and z but takes y from the container's cut plane, converted to
                // world space.
                ShuiDi_S.endPosition = new Vector3(hit.point.x, hitLabObjectChem.gmeObj.transform.TransformPoint(hitLabObjectChem.labRongQi.cutPlanePosition).y, hit.point.z);
                ShuiDi_S.from = labShaoPing;
                ShuiDi_S.to = hitLabObjectChem;
            }
        }
    }
    /// <summary>
    /// While a tube is not being shaken, its particle system is held at that tube's liquid surface.
    /// PsRuan sits 0.00075141 below the surface.
    /// </summary>
    private void JianCeWater()
    {
        if (!labShiGuanZhengLiu.labRongQi.isZhenDang)
        {
            PsRuan.transform.position = new Vector3(PsRuan.transform.position.x, labShiGuanZhengLiu.labRongQi.liquidHeight + gmeShiGuanZhengLiu.transform.position.y - 0.00075141f, PsRuan.transform.position.z);
            Rposition.transform.position = new Vector3(Rposition.transform.position.x, PsRuan.transform.position.y, Rposition.transform.position.z);
        }
        if (!labShiGuanWeiZhengLiu.labRongQi.isZhenDang)
        {
            FixPs(gmeShiGuanWeiZhengLiu, PsYin);
        }
        // These are exact-equality checks, so a count must land on 900 or 216 in some frame.
        // Because of the else, PsY is only tested in frames where PsR is not exactly 900.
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
        // After the latch, while 1 to 314 particles remain, PsRuan is moved 0.0000009 below its
        // position at this point in the frame and snapped to the tube's x and z.
        if (Rs == 1 && PsR.particleCount < 315 && PsR.particleCount > 0)
        {
            var newY = PsRuan.transform.position.y - 0.000000900f;
            PsRuan.transform.position = new Vector3(gmeShiGuanZhengLiu.transform.position.x, newY, gmeShiGuanZhengLiu.transform.position.z);
        }
        // While the tube is shaken, any H2O entry in its contents switches to full speed and Play
        // runs every frame.
        if (labShiGuanZhengLiu.labRongQi.isZhenDang)
        {
            bool hasWater = false;
            for (int i = 0; i < labShiGuanZhengLiu.chemContainer.yp.Count; i++)
            {
                if (labShiGuanZhengLiu.chemContainer.yp[i].symbol == "H2O")
                {
                    hasWater = true;
                }
            }
            if (hasWater)
            {
                PsR.playbackSpeed = 1;
                PsRuan.transform.position = new Vector3(Rposition.transform.position.x, labShiGuanZhengLiu.labRongQi.liquidHeight + gmeShiGuanZhengLiu.transform.position.y - 0.00075141f, Rposition.transform.position.z);
                PsR.Play();
            }
        }
        else if (!_RuanCount)
        {
            PsRuan.transform.position = new Vector3(gmeShiGuanZhengLiu.transform.position.x, labShiGuanZhengLiu.labRongQi.liquidHeight + gmeShiGuanZhengLiu.transform.position.y - 0.00075141f, gmeShiGuanZhengLiu.transform.position.z);
            PsR.playbackSpeed = 0.1f;
        }
        if (labShiGuanWeiZhengLiu.labRongQi.isZhenDang)
        {
            bool d = false;
            for (int j = 0; j < labShiGuanWeiZhengLiu.chemContainer.yp.Count; j++)
            {
                if (labShiGuanWeiZhengLiu.chemContainer.yp[j].symbol == "H2O")
                {
                    d = true;
                }
            }
            if (d)
            {
                // The reaction in this tube only proceeds while it is shaken with water present;
                // otherwise its speed is set to zero.
                labShiGuanWeiZhengLiu.chemContainer.fanYingSpeed = 0.001f;
                PsY.playbackSpeed = 1f;
                PsY.Play();
            }
        }
        else
        {
            labShiGuanWeiZhengLiu.chemContainer.fanYingSpeed = 0f;
            if (!_YinCount)
            {
                PsYin.transform.position = new Vector3(gmeShiGuanWeiZhengLiu.transform.position.x, labShiGuanWeiZhengLiu.labRongQi.liquidHeight + gmeShiGuanWeiZhengLiu.transform.position.y, gmeShiGuanWeiZhengLiu.transform.position.z);
                PsY.playbackSpeed = 0.1f;
            }
        }
    }
    /// <summary>
    /// 跟随父级位置
    /// </summary>
    private void FixPs(GameObject gmeShiGuan, GameObject Ps)
    {
        // The height comes from labShiGuanWeiZhengLiu's liquid, not from the passed tube's own
        // container, so the one call passes that tube's object.
        Ps.transform.position = new Vector3(gmeShiGuan.transform.position.x, labShiGuanWeiZhengLiu.labRongQi.liquidHeight + gmeShiGuan.transform.position.y, gmeShiGuan.transform.position.z);
    }
    public void CXSY()
    {
        // Links are cleared and Lab3D is reinitialised before the reload. The reload uses the
        // currentSceneName set in Start and creates a fresh instance of this component.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
