/*
 * Runs a lab object that can be lit from a menu, switched on and off by clicking, and that drives
 * particle effects on children of ShaoBei while ShaoBei sits in its trigger with the fire showing.
 * Awake registers a LabObject with Lab3D and caches the child objects, and Start sets the starting
 * playback speed. Each Update moves the particles, handles the switch click, and steps
 * iDianRanState from 0 to 1 to 2, with the menu state following it. The trigger callbacks set
 * _InShaoBei and _CurrentTime, which Update reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class garvetec_chu_QinQi : MonoBehaviour
{
    public GameObject ShaoBei;
    GameObject ShuiDi;
    private ParticleSystem PsShuiDi;//粒子系统
    GameObject gmePs;
    /// <summary>
    /// Set true only by the trigger callbacks, and only while gmeFire is active; it picks which
    /// particle branch Update runs.
    /// </summary>
    private bool _InShaoBei;

    /// <summary>
    /// Buffer sized once in Awake to maxParticles and shared by Update and the trigger callbacks
    /// for GetParticles and SetParticles.
    /// </summary>
    ParticleSystem.Particle[] arrPar;//声明粒子数组

    /// <summary>
    /// Gets one timestamp per frame while _InShaoBei is false, so the last entry minus the first is
    /// the time spent outside; OnTriggerExit clears it.
    /// </summary>
    List<float> _time = new List<float>();

    int arrCount;

    public float speed;

    public float Z;

    public LabObject labObj;//试管对象类

    public int iDianRanState;//点燃状态   0-熄灭  1-预备状态  2-燃烧状态

    public GameObject gmeHuoChai;//火柴

    public GameObject gmeFire;//火

    private GameObject PsShaoBeiBi;

    public GameObject openSwich;//点击开关

    public GameObject gmeOpen;//开打动画

    bool isOpen;//状态

    private GameObject[] _PsShuiWu;

    /// <summary>
    /// Start of the 7-second delay before the ShuiWu effects show, taken in OnTriggerStay.
    /// </summary>
    private float _CurrentTime;

    /// <summary>
    /// Stays 0 until the fire is active during a stay, then becomes 2; no shown code sets it back
    /// to 0.
    /// </summary>
    private int iStayState;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        labObj = new LabObject();//试管对象
        labObj.gmeObj = this.gameObject;//对象=这个对象
        labObj.name = this.gameObject.name;//设置试管名字

        gmeFire = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "FireWood_A");//获取对象
        labObj.labMenu = new LabMenu();
        // Two menu slots with iCount 2, but only the first gets a label and a state.
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "点燃";
        labObj.labMenu.iMenuState = new int[2];
        // 1 while unlit; Update switches it to 2 while the match moves or the fire burns.
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iCount = 2;
        labObj.isMenuEnable = true;//是否可菜单
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);//菜单位置
        Lab3D.labObjs.Add(labObj);//添加

        PsShaoBeiBi = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "Cp360PPT_Fix_01");
        _PsShuiWu = new GameObject[4];
        _PsShuiWu[0] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "Cp360PPT_ShuiWu01");
        _PsShuiWu[1] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "Cp360PPT_ShuiWu02");
        _PsShuiWu[2] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "Cp360PPT_ShuiWu03");
        _PsShuiWu[3] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "Cp360PPT_ShuiWu04");

        gmePs = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "Cp360PPT_fix04");//获取光圈粒子系统对象 
    
        // Hidden until Update has counted 7 seconds from _CurrentTime.
        PsShaoBeiBi.SetActive(false); 

        gmeHuoChai = transform.Find("Particle System").gameObject;//获取火柴对象   

        PsShuiDi = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "Cp360PPT_fix04").GetComponent<ParticleSystem>();//获取光圈的粒子系统
        
        // Sized to the capacity, so one GetParticles call can return every live particle.
        arrPar = new ParticleSystem.Particle[PsShuiDi.maxParticles]; //初始化粒子数组
        
    }

    /// <summary>
    /// 开始
    /// </summary>
    void Start()
    {
        ShuiDi = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "Cp360PPT_fix04");//获取水滴对象

        PsShuiDi.playbackSpeed = 0.007f;  
    }

    void Update()
    {
        if (_InShaoBei)
        {
            // For example, with _CurrentTime at 3.0 the effects show from Time.time 10.0 onward.
            if (Time.time - _CurrentTime > 7)
            {
                PsShaoBeiBi.SetActive(true);
                // The count of the first ShuiWu system sets the speed of all four: 0.3 below 980
                // particles, 0.05 from then on.
                if (_PsShuiWu[0].GetComponent<ParticleSystem>().particleCount < 980)
                {
                    _PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                    _PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                    _PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                    _PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                }
                else
                {
                    _PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                    _PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                    _PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                    _PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                }
            }

            // Reset every frame, so the 0.001 set below when 100 or more particles exist lasts
            // only until the next frame.
            PsShuiDi.playbackSpeed = 0.007f;
            speed = 0.00003f;
            arrCount = PsShuiDi.GetParticles(arrPar);
            Vector3 v3Target = Vector3.zero;
            for (int i = 0; i < arrCount; i++)//循环所有粒子
            {
                // A particle above z 0.05 is sent to z -10000, far from the view.
                if (arrPar[i].position.z > 0.05f)
                {
                    arrPar[i].position = new Vector3(0, 0, -10000);
                }
                v3Target = new Vector3(arrPar[i].position.x, arrPar[i].position.y, Z);
                // Lerp factor 0.00003 moves each particle 0.003% of the way to depth Z per frame;
                // for example z 0.02 with Z 0 becomes 0.0199994.
                arrPar[i].position = Vector3.Lerp(arrPar[i].position, v3Target, speed);
            }
            PsShuiDi.SetParticles(arrPar, arrCount);

            if (PsShuiDi.particleCount >= 100)
            {
                PsShuiDi.playbackSpeed = 0.001f;
            }
        }
        else
        {
            // Appended every frame, so the list grows until OnTriggerExit clears it.
            _time.Add(Time.time);
            // Playback stops, so no new particles come in; only the loop below moves existing ones
            // after 10 seconds.
            PsShuiDi.playbackSpeed = 0f;
            speed = 0.00007f;
            if (_time[_time.Count - 1] - _time[0] > 10)
            {
                arrCount = PsShuiDi.GetParticles(arrPar);
                Vector3 v3Target = Vector3.zero;
                for (int i = 0; i < arrCount; i++)
                {
                    // Only even indices move. Below z 0.025 any even index moves; up to 0.035 only
                    // multiples of 6; above that only multiples of 12. For example, i 6 at z 0.03
                    // moves, i 4 at z 0.03 stays, and i 12 at z 0.06 goes to z 10000 and then
                    // lerps.
                    if (i % 2 == 0)
                    {
                        if (arrPar[i].position.z <= 0.025f)
                        {
                            v3Target = new Vector3(arrPar[i].position.x, arrPar[i].position.y, Z);
                            arrPar[i].position = Vector3.Lerp(arrPar[i].position, v3Target, speed);
                        }
                        else if (i % 3 == 0)
                        {
                            if (arrPar[i].position.z <= 0.035f)
                            {
                                v3Target = new Vector3(arrPar[i].position.x, arrPar[i].position.y, Z);
                                arrPar[i].position = Vector3.Lerp(arrPar[i].position, v3Target, speed);
                            }
                            else if (i % 4 == 0)
                            {
                                if (arrPar[i].position.z > 0.05f)
                                {
                                    arrPar[i].position = new Vector3(0, 0, 10000);
                                }
                                v3Target = new Vector3(arrPar[i].position.x, arrPar[i].position.y, Z);
                                arrPar[i].position = Vector3.Lerp(arrPar[i].position, v3Target, speed);
                            }
                        }
                    }
                }
                PsShuiDi.SetParticles(arrPar, arrCount);
            }
        }

        #region 开关
        // The click target follows the animated part so the click stays on it.
        openSwich.transform.position = gmeOpen.transform.position;
        if (Lab3D.mouseState == MouseState.E_MOUSEDOWN)
        {
            // The layer check limits the toggle to one per click, and E_MOUSENONE below uses up
            // the click.
            if (openSwich.layer == LayerState.E_LABEQUIPMENT)
            {
                openSwich.layer = LayerState.E_DEFAULT;

                if (!isOpen)
                {
                    gmeOpen.transform.localEulerAngles = new Vector3(-90, 0, 0);
                    isOpen = true;
                }
                else
                {
                    // Closing also puts out the fire and cancels any lighting in progress.
                    gmeOpen.transform.localEulerAngles = new Vector3(-90, 90, 0);
                    isOpen = false;
                    gmeFire.SetActive(false);
                    labObj.isDianRaning = false;
                    iDianRanState = 0;
                }
                Lab3D.mouseState = MouseState.E_MOUSENONE;
            }
        }
        #endregion

        #region 逻辑
        if (isOpen)
        {
            if (labObj.isDianRaning)
            {
                // A single entry in linkedBys stops the lighting before the match shows.
                if (labObj.linkedBys.Count == 1)
                {
                    labObj.isDianRaning = false;
                    iDianRanState = 0;
                }
                else
                {
                    if (iDianRanState == 0)
                    {
                        // The match starts from a fixed local spot and iTween moves it to the
                        // point 0.07, 0.045 from this object over 1 second.
                        gmeHuoChai.transform.localPosition = new Vector3(-0.04440002f, -0.1323f, 0);
                        gmeHuoChai.SetActive(true);
                        iTween.MoveTo(gmeHuoChai, this.gameObject.transform.position + new Vector3(0.07f, 0.045f, 0f), 1f);
                        iDianRanState = 1;
                    }
                    if (iDianRanState == 1)
                    {
                        // Checked in the same frame the move starts; the fire lights once the
                        // match is within 0.001 of the target, and then the match goes back to its
                        // start.
                        if (Vector3.Distance(gmeHuoChai.transform.position, this.gameObject.transform.position + new Vector3(0.07f, 0.045f, 0f)) < 0.001f)
                        {
                            labObj.isDianRaning = false;
                            gmeHuoChai.SetActive(false);
                            gmeFire.SetActive(true);
                            if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
                            {
                                gmeFire.GetComponent<ParticleSystem>().Play();
                            }
                            iDianRanState = 2;
                            iTween.Stop(gmeHuoChai);
                            gmeHuoChai.transform.localPosition = new Vector3(-0.04440002f, -0.1323f, 0);
                        }
                    }
                }
            }
            else if (iDianRanState == 2)
            {
                if (gmeHuoChai.activeSelf)
                {
                    gmeHuoChai.SetActive(false);
                }
                if (!gmeFire.activeSelf)
                {
                    gmeFire.SetActive(true);
                }
            }
        }

        if (iDianRanState == 1 || iDianRanState == 2)
        {
            labObj.labMenu.iMenuState[0] = 2;
        }
        else
        {
            labObj.labMenu.iMenuState[0] = 1;
        }

        // Checked every frame, whatever the switch state, so one linked entry keeps the fire out.
        if (labObj.linkedBys.Count == 1)
        {
            iDianRanState = 0;
            gmeFire.SetActive(false);
        }
        #endregion
    }

    private void OnTriggerEnter(Collider other)
    {
        // Matches by name, so any collider sharing ShaoBei's name counts.
        if (other.name == ShaoBei.name)
        {
            if (gmeFire.activeSelf)
            {
                _InShaoBei = true;
                ShuiDi.SetActive(true);

                PsShuiDi.Play();//播放粒子
            }
        }

        // Runs for every collider that enters, not only ShaoBei.
        int iParCount = PsShuiDi.GetParticles(arrPar);
        int iNum = 0;
        for (int i = 0; i < iParCount; i++)
        {
            if (arrPar[i].position.z > 0.06f)
            {
                iNum++;
            }
        }
        if (iNum >= 100)
        {
            // Turning it off and on again restarts the ring effect once at least 100 particles sit
            // above z 0.06.
            gmePs.SetActive(false);
            gmePs.SetActive(true); //开启粒子
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == ShaoBei.name)
        {
            // Leaving only counts while the fire shows; _time is cleared so the 10-second wait in
            // Update starts over.
            if (gmeFire.activeSelf)
            {
                _InShaoBei = false;
                _time.Clear();
                PsShuiDi.playbackSpeed = 0.001f;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.name == ShaoBei.name)
        {
            // _CurrentTime follows the current time until the fire is active, so the 7-second
            // delay counts from that moment.
            if (iStayState == 0)
            {
                _CurrentTime = Time.time;
            }
            if (gmeFire.activeSelf)
            {
                // Runs once, because iStayState becomes 2 and stays there.
                if (iStayState == 0)
                {
                    iStayState = 2;
                    _InShaoBei = true;
                    ShuiDi.SetActive(true);
                    PsShuiDi.Play();
                }
            }
        }
    }

    public void OnJishu()
    {
        int iParCount = PsShuiDi.GetParticles(arrPar);
        int iNum = 0;
        for (int i = 0; i < iParCount; i++)
        {
            if (arrPar[i].position.z > 0.06f)
            {
                iNum++;
            }
        }
    }
}
