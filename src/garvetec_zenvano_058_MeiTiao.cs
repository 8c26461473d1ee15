/*
 * Simulates a magnesium strip in the lab scene. Awake builds and registers its LabObjectChem
 * record with menu and movement limits. Start loads 0.05 mol of Mg and stops the effects. Each
 * Update shrinks the strip as Mg is used, finds the container around its end, and from that
 * container's gas ratios and the strip's temperature lights it, keeps it burning or puts it out.
 * The isPSStarting and isPSStoping flags ramp the flare over several frames, and the fade-out ends
 * by deleting the strip through waitForDelete. OnTriggerStay holds the strip above objects named
 * m_zenvano_zhaoming_40_qlz and sets their temperature.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class garvetec_zenvano_058_MeiTiao : MonoBehaviour
{
    GameObject LvZhi_1;
    GameObject LvZhi_2;
    Mesh mesh;
    public GameObject gmeMeiTiao;
    public GameObject gmePS;
    public GameObject gmeIn;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmeSmoke_Mg_O2;
    public GameObject gmeSmoke_Mg_Cl2;
    public GameObject gmePointLight;
    public GameObject gmeCanBeFired;
    public GameObject gmeCollider;
    ParticleSystem psFlare;
    ParticleSystem psSparks;
    ParticleSystem psSmoke_Mg_O2;
    ParticleSystem psSmoke_Mg_Cl2;
    public ParticleSystem psSmoke_Smoke;
    bool isPSStoping = false;//耀斑正在减弱
    bool isPSStarting = false;//耀斑正在开启
    
    /// <summary>
    /// While true, Update lightens the strip material toward white; it is cleared once the color
    /// equals white.
    /// </summary>
    public bool isMoCa = false;
    Material meiTiaoColor;//镁条颜色渐变用
    AudioSource rs_music;
    LabObjectChem labObj;
    int iHeatingType_Mg = 0;//镁条自己的点燃状态,0.未点燃，3.燃烧中
    void Awake()
    {
        rs_music = GetComponent<AudioSource>();//本身含有音效

        foreach (GameObject p in Lab3D.Players)
        {
            if (p.name.StartsWith("m_zenvano_066_")) LvZhi_1 = p;
            else if (p.name.StartsWith("m_zenvano_066_Box"))
            {
                LvZhi_2 = p;
            }
        }
        meiTiaoColor = gmeMeiTiao.transform.GetChild(0).GetComponent<MeshRenderer>().material;

        // The post-increment gives this strip the current counter and advances it, which is why
        // showName subtracts 1: with ObjNameNO at 4 the name is magnesium4 and the display name
        // 镁条4.
        name = "magnesium" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();

        //----------高级物理特性开始（本类型所有对象必须赋值）--------------
        labObj.gmeObj = gameObject;//本物理特性控制的物体，高级物理特性应该都有这个属性
        labObj.name = gameObject.name;//当前物体
        labObj.showName = "镁条" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "";//产生本特性的原始预制物体的名称
        labObj.isFreeObject = true;
        labObj.position0 = transform.position;//初始位置
        labObj.eulerAngles0 = transform.eulerAngles;//初始旋转
        labObj.scale0 = transform.localScale;//初始尺寸
        labObj.isCastShadows = true;//产生阴影的特性
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;//当前是否为Kinematic状态

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f,
                                              Lab3D.labScene.desktopMin.y + 0.005f,//台子的高度
                                              Lab3D.labScene.desktopMin.z + 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        // The minimum Euler angles are the local rotation the strip starts with.
        labObj.limitMinEulerAngles = transform.localEulerAngles;
        //----------高级物理特性结束--------------

        //施加一个不能删除的容器 TC_Box_A
        Lab3D.AddTCBoxA(labObj);

        labObj.isMenuEnable = true;//当前窗口是否允许出现

        //----------窗体类型开始（本类型所有对象必须赋值）-------------
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = "PPT";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "重置开始点";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "显微镜观察";
        labObj.labMenu.iMenuState[2] = 2;
        //----------窗体类型结束-------------

        labObj.settingDialogName = "";

        //----------容器类型开始（本类型所有对象必须赋值）--------------
        labObj.chemContainer.isShowWDAndQY = false;//显示温度和气压

        //注册本物体的物理特性到物理控制器中
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Detaching the particle root frees it from the strip's transform, so Update has to move
        // gmePS by hand and OnDestroy has to destroy it.
        gmePS.transform.SetParent(null);
        Material newMat2 = Resources.Load<Material>("Materials/ps_MeiTiaoFlare");
        // Changes the loaded material asset itself to queue 2010, just after Unity's geometry
        // queue of 2000.
        newMat2.renderQueue = 2000 + 10;
        // Restores the values recorded in Awake, applying the stored Euler angles from an identity
        // rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        iHeatingType_Mg = 0;
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iHeatingType = 0;
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        // 0.05 mol is a whole strip; Update divides the current amount by it to get the remaining
        // length.
        labObj.chemContainer.AddYP("Mg", 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Mg")] = 1;
        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        psSmoke_Mg_O2 = gmeSmoke_Mg_O2.GetComponent<ParticleSystem>();
        psSmoke_Mg_Cl2 = gmeSmoke_Mg_Cl2.GetComponent<ParticleSystem>();
        psFlare.Stop();
        psSparks.Stop();
        psSmoke_Mg_O2.Stop();
        gmePointLight.GetComponent<Light>().enabled = false;
        // Removed again in OnDestroy.
        Lab3D.psWorlds.Add(psSmoke_Mg_O2);
        Lab3D.psWorlds.Add(psSmoke_Mg_Cl2);//反应中的粒子，需要加入
    }

    /// <summary>
    /// Runs after each Update, so these calls see the particle systems as that frame's Update left
    /// them.
    /// </summary>
    void LateUpdate()
    {
        //校正粒子
        LabRongQi.PSXiuZheng_RS_Smoke(psSparks);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_O2);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_Cl2);
    }
    void Update()
    {
        if (isMoCa)
        {
            // Adds 0.1 per second to each channel, so a channel at 0 takes about ten seconds to
            // reach 1.
            meiTiaoColor.color += new Color(0.1f, 0.1f, 0.1f) * Time.deltaTime;
            if (meiTiaoColor.color == new Color(1, 1, 1))
            {
                isMoCa = false;
            }
        }
        gmePS.transform.position = transform.position;

        //变化大小的部分
        float mm = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] / 0.05f;
        gmeMeiTiao.transform.localScale = new Vector3(1, mm, 1);
        gmeCollider.transform.localScale = new Vector3(1, mm, 1);
        // gmeIn moves up by the burned length: with mm 0.5 its local y is 0.0735 - 0.03675 =
        // 0.03675. The same offset lowers the minimum height below so the shortened strip can
        // still reach the table.
        gmeIn.transform.localPosition = new Vector3(0f, 0.0735f - 0.0735f * mm, 0f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f,
                                              Lab3D.labScene.desktopMin.y + 0.005f - (0.0735f - 0.0735f * mm),//台子的高度
                                              Lab3D.labScene.desktopMin.z + 0f);
        // Particles and gmeCanBeFired follow gmeIn, the end where metal remains.
        gmePS.transform.position = gmeIn.transform.position;
        gmeCanBeFired.transform.localPosition = gmeIn.transform.localPosition;

        //======================parentName
        float mgheight = 0;
        // A positive mgheight counts as above the container's liquid; zero or less counts as
        // immersed.
        LabObjectChem parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position, out mgheight);
        if (parentLabObj != null)
        {
            if (mgheight > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
            }
        }

        string beforeParentName = labObj.parentName;
        if (parentLabObj != null)
        {
            labObj.parentName = parentLabObj.name;
            labObj.chemContainer.parentLabObj = parentLabObj;
        }
        else
        {
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
            parentLabObj = null;
        }
        // Any change of container, leaving one included, flags the reaction state for an update.
        if (beforeParentName != labObj.parentName)//本容器换新父容器了
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }
        //=======================

        //父容器中助燃气体的比例，不在容器中时按空气计算
        float o2Ratio = 0f;
        float cl2Ratio = 0f;
        if (parentLabObj != null)
        {
            float o2Mol = 0f;
            float cl2Mol = 0f;
            int index = parentLabObj.chemContainer.GetYPIndex("GasA");
            if (index != -1)
            {
                o2Mol = parentLabObj.chemContainer.yp_mol[index];
            }
            index = parentLabObj.chemContainer.GetYPIndex("GasB");
            if (index != -1)
            {
                cl2Mol = parentLabObj.chemContainer.yp_mol[index];
            }
            // Avoids dividing by a near-empty gas amount; both ratios stay 0, so nothing burns.
            if (parentLabObj.chemContainer.all_qiti_mol < 1e-10)
            {
                o2Ratio = 0f;
                cl2Ratio = 0f;
            }
            else
            {
                o2Ratio = o2Mol / parentLabObj.chemContainer.all_qiti_mol;
                cl2Ratio = cl2Mol / parentLabObj.chemContainer.all_qiti_mol;
            }
        }
        else
        {
            // Outside any container the values for air are used: 0.21 for o2Ratio and 0 for
            // cl2Ratio.
            o2Ratio = 0.21f;
            cl2Ratio = 0f;
        }

        //在液体中不燃烧，温度趋向父容器温度
        if (labObj.chemContainer.isInParentLiquid)
        {
            o2Ratio = 0f;
            cl2Ratio = 0f;
            if (parentLabObj != null)
            {
                // Moves a tenth of the way toward the container temperature each frame: from 310
                // toward 20 it goes to 281, then 254.9.
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - parentLabObj.chemContainer.wendu) / 10f;
            }
            else
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
            }
        }

        //温度高于150且有助燃气体时燃烧
        if (o2Ratio > 0.1f || cl2Ratio > 0.1f)
        {
            // Ignition also needs Mg left and a temperature above 150. With enough gas but a
            // cooler strip nothing here changes, so an unlit strip stays unlit.
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] > 0 && labObj.chemContainer.wendu > 150f)
            {
                labObj.chemContainer.iHeatingType = 3;
                // Only the first burning frame starts the effects, with a small flare that the
                // isPSStarting ramp then grows.
                if (iHeatingType_Mg == 0)//刚被点燃
                {
                    psFlare.Play();
                    psSparks.Play();
                    if (o2Ratio > 0.1f)
                    {
                        psSmoke_Mg_O2.Play();
                    }
                    if (cl2Ratio > 0.1f)
                    {
                        psSmoke_Mg_Cl2.Play();
                    }
                    psFlare.startSize = 0.03f;
                    psFlare.startSpeed = 0.015f;
                    psFlare.gravityModifier = -0.21f;
                    psSparks.startSpeed = 0.15f;
                    isPSStoping = false;
                    isPSStarting = true;
                    gmePointLight.GetComponent<Light>().enabled = true;
                }
                // Later frames start only smoke that is not playing yet, so a gas that appears
                // after ignition still gets its smoke.
                iHeatingType_Mg = 3;
                if (o2Ratio > 0.1f && !psSmoke_Mg_O2.isPlaying)
                {
                    psSmoke_Mg_O2.Play();
                }
                if (cl2Ratio > 0.1f && !psSmoke_Mg_Cl2.isPlaying)
                {
                    psSmoke_Mg_Cl2.Play();
                }
                if (!rs_music.isPlaying)
                {
                    rs_music.Play();
                    // Each time the sound has stopped it restarts at 0.6 s into the clip.
                    rs_music.time = 0.6f;
                }
            }
        }
        else
        {
            // Losing the gas while burning sets the fade-out running, which ends with the strip
            // deleted, so an extinguished strip does not stay on the table.
            if (iHeatingType_Mg == 3)
            {
                isPSStoping = true;
            }
            iHeatingType_Mg = 0;
            gmePointLight.GetComponent<Light>().enabled = false;
            rs_music.Stop();
        }

        //镁条烧完
        if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] <= 0)
        {
            // Clamps a negative amount to 0 so mm never drops below 0; the fade-out then runs as
            // it does when the strip goes out.
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] = 0;
            iHeatingType_Mg = 0;
            isPSStoping = true;
            gmePointLight.GetComponent<Light>().enabled = false;
        }

        // Fading takes precedence over the start ramp. At 0.1 per second a flare of size 0.1 falls
        // below 0.01 after about 0.9 s. Then every emitter stops and waitForDelete removes the
        // strip a second later.
        if (isPSStoping)//耀斑逐渐减弱后停止
        {
            psFlare.startSize -= 0.1f * Time.deltaTime;
            psFlare.startSpeed -= 0.05f * Time.deltaTime;
            psFlare.gravityModifier += 0.7f * Time.deltaTime;
            psSparks.startSpeed -= 0.5f * Time.deltaTime;
            if (psFlare.startSize < 0.01f)
            {
                psFlare.Stop();
                psSparks.Stop();
                psSmoke_Mg_O2.Stop();
                psSmoke_Mg_Cl2.Stop();
                isPSStoping = false;
                StartCoroutine(waitForDelete());
            }
        }
        else if (isPSStarting)//耀斑逐渐增强
        {
            // From the starting size 0.03, growth of 0.1 per second reaches the 0.1 cap in about
            // 0.7 s, where all values are set to their steady levels.
            psFlare.startSize += 0.1f * Time.deltaTime;
            psFlare.startSpeed += 0.05f * Time.deltaTime;
            psFlare.gravityModifier -= 0.7f * Time.deltaTime;
            psSparks.startSpeed += 0.5f * Time.deltaTime;
            if (psFlare.startSize > 0.1f)
            {
                psFlare.startSize = 0.1f;
                psFlare.startSpeed = 0.05f;
                psFlare.gravityModifier = -0.7f;
                psSparks.startSpeed = 0.5f;
                isPSStarting = false;
            }
        }

        if (psFlare.isPlaying && !isPSStoping && !isPSStarting)//燃烧强度随氧气比例变化
        {
            // Steady size and spark speed scale with o2Ratio relative to air: 0.21 gives 0.1 and
            // 0.5, 1.0 gives 0.2 and 1.0, and o2Ratio 0 (burning on cl2Ratio alone) gives about
            // 0.073 and 0.37.
            psFlare.startSize = 0.1f + (o2Ratio - 0.21f) / 0.79f * 0.1f;
            psSparks.startSpeed = 0.5f + (o2Ratio - 0.21f) / 0.79f * 0.5f;
        }

        // The open-air smoke plays only while the flare burns outside any container.
        if (psFlare.isPlaying && parentLabObj == null)
        {
            if (!psSmoke_Smoke.isPlaying)
            {
                psSmoke_Smoke.Play();
            }
        }
        else
        {
            psSmoke_Smoke.Stop();
        }

        if (gmePointLight.GetComponent<Light>().enabled)
        {
            // A new random intensity between 1 and 2 each frame makes the light flicker.
            gmePointLight.GetComponent<Light>().intensity = UnityEngine.Random.Range(1f, 2f);
        }

        if (iHeatingType_Mg == 3)
        {
            labObj.chemContainer.iHeatingType = 3;
            // Holding the strip at 310 keeps it above the 150 threshold, so once lit it burns
            // until the gas or the Mg runs out.
            labObj.chemContainer.wendu = 310f;
        }
        else
        {
            labObj.chemContainer.iHeatingType = 0;
        }

        //位置连接
        UpdateLinkByPropertys();
        // Links are updated, applied and clamped, then updated again, so linked objects read the
        // position left after FixPosition and FixVelocity.
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    public void UpdateLinkByPropertys()
    {
      
    }

    public void UpdateLinkToPropertys()//寻找连接到自身的器皿，可以1个也可以多个
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            // Each object linked to the strip reads the strip's current world position from its
            // entry.
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the strip is on HotLayer with the mouse down, link positions do not override the
        // drag.
        if (gameObject.layer == LayerMask.NameToLayer("HotLayer") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "Link")
            {
                // Any link type other than Link makes the strip kinematic and places it at the
                // linked property's position plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("HotLayer") || labObj.linkedTos.Count == 1)
            {
                //取出引导容器
                GameObject lyrqGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // A Link only matches the z coordinate of the leading object, and only while the
                // strip is on HotLayer or has a single link.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, lyrqGmeObj.transform.position.z);
            }
        }
    }
    void OnDestroy()
    {
        Lab3D.psWorlds.Remove(psSmoke_Mg_O2);
        Lab3D.psWorlds.Remove(psSmoke_Mg_Cl2);
        // gmePS was detached in Start, so it is not destroyed with the strip and is destroyed
        // here.
        DestroyImmediate(gmePS);
    }

    void OnTriggerStay(Collider other)
    {
        LabObjectChem guan = null;

        // If the strip has a parent when the mouse is released over the target, it drops onto the
        // target only when the target's solidV is above 3. The parent's
        // garvetec_zenvano_058_QianZi then clears isHaveMT, and the strip is turned 180 degrees
        // about z and placed 0.1 above. A strip with a parent never reaches the code below.
        if (other.gameObject.name.StartsWith("m_zenvano_zhaoming_40_qlz") && Lab3D.mouseState == MouseState.UP && transform.parent != null)
        {
            if ((Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem).labRongQi.solidV > 3f)
            {
                transform.parent.GetComponent<garvetec_zenvano_058_QianZi>().isHaveMT = false;
                transform.SetParent(null);
                transform.eulerAngles = new Vector3(0, 0, 180);
                transform.position = other.transform.parent.position + new Vector3(0, 0.1f, 0);
            }
            return;
        }

        if (!other.gameObject.name.StartsWith("m_zenvano_zhaoming_40_qlz"))
        {
            return;
        }
        if (transform.parent != null)
        {
            return;
        }
        // A strip still being dragged is not snapped.
        if (gameObject.layer == LayerMask.NameToLayer("HotLayer") && Lab3D.mouseState != MouseState.UP)
        {
            return;
        }

        // Snapping again on every frame of contact holds the free strip 0.1 above the target's
        // parent.
        transform.position = other.transform.parent.position + new Vector3(0, 0.1f, 0);
        // The container is only affected when gmeFlare is less than 0.05 above the target's
        // parent. A burning strip sets it to 800 with iHeatingType 3; an unlit strip resets it to
        // 20 and 0.
        if (gmeFlare.gameObject.transform.position.y - other.transform.parent.position.y < 0.05f)
        {
            guan = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
            if (guan != null && iHeatingType_Mg == 3)//燃烧中的镁条加热容器
            {
                guan.chemContainer.wendu = 800f;
                guan.chemContainer.iHeatingType = 3;
            }
            else if (iHeatingType_Mg == 0)//镁条常温状态
            {
                guan.chemContainer.wendu = 20f;
                guan.chemContainer.iHeatingType = 0;
            }
        }
    }

    IEnumerator waitForDelete()//延时后删除镁条
    {
        yield return new WaitForSeconds(1);
        // Before deletion, clears isHaveMT on a parent whose name starts with zhaoming.
        if (transform.parent != null && transform.parent.name.StartsWith("zhaoming"))
        {
            transform.parent.GetComponent<garvetec_zenvano_058_QianZi>().isHaveMT = false;
        }
        Lab3D.DeleteLabObject(labObj.name);
    }

}
