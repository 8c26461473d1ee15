/*
 * Runs one lab scene: Start sets the camera and scene labels, finds child objects by name prefix
 * and fills the two containers with liquid. Each frame, Update reads the "_QD" amount in
 * LabZhuiXinPing and drains it slowly, or faster right after shaking. It then writes the container
 * back, advances the shake animation and swaps gmeLvZhi's meshes on mouse press. It also turns
 * gmeLvZhi while its Rotate child sits in a window above gmeZhuiXinPing, and shows _Time for three
 * seconds. Shake and timer state live in fields and carry over from frame to frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class garvetec_chu_033_S : MonoBehaviour
{
    public GameObject gmeZhuiXinPing, gmeDiPing, gmeLvZhi, gmeMuTan, _Time;
    private GameObject gmelvz, gmeWanqu, Rotate, GmeBiaoQian;
    private LabObjectChem LabZhuiXinPing, LabDiPing, LabLvZhi;

    public Text buttonText;
    public Text buttonZD;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera01").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "garvetec_chu_033";
        Lab3D.currentSceneTitleName = "化学";
        Lab3D.currentSceneNotesName = "ziranbianhua";
        Lab3D.titleNamePY = "zīrán biànhuà";

        // Update uses Rotate, gmelvz and gmeWanqu without null checks, so gmeLvZhi must have
        // children with these name prefixes.
        Rotate = Lab3D.GetChildGameObjectStartsWith(gmeLvZhi, "RuHeData Variant");
        gmelvz = Lab3D.GetChildGameObjectStartsWith(gmeLvZhi, "So");

        // Objects are matched by their GameObject. An `as` cast yields null for a
        // non-LabObjectChem, and Update reads LabZhuiXinPing every frame, so it must be found
        // here.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeZhuiXinPing)
            {
                LabZhuiXinPing = labObj as LabObjectChem;
                LabZhuiXinPing.chemContainer.AddYP("H2O", 3);
            }
            else if (labObj.gmeObj == gmeDiPing)
            {
                LabDiPing = labObj as LabObjectChem;
                LabDiPing.chemContainer.AddYP("H2O", 2);
                LabDiPing.chemContainer.AddYP("HCl", 0.8f);
            }
        }
        gmeWanqu = Lab3D.GetChildGameObjectStartsWith(gmeLvZhi, "liaowanqu");
        GmeBiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeDiPing, "BiaoQian");

        buttonText.text = Lab3D.languagesDic["jixu_nabasi_gan"];
        buttonZD.text = Lab3D.languagesDic["zhuangtai"];
        buttonZD.fontSize = 14;
    }

    /// <summary>
    /// _old and _new hold the "_QD" amount from the previous and current frame, _cha is their
    /// difference, and _mol is the amount drained this frame.
    /// </summary>
    float _old = 0, _new = 0, _cha = 0, _mol = 0;
    bool _XifuXin;
    int _istime;
    string mlType = "";
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        LabZhuiXinPing.labRongQi.maxHeightQD = 0.1342002f;
        // If no "_QD" entry exists, _new keeps its last value.
        for (int i = 0; i < LabZhuiXinPing.chemContainer.yp.Count; i++)
        {
            if (LabZhuiXinPing.chemContainer.yp[i].name == "_QD")
            {
                _new = LabZhuiXinPing.chemContainer.yp_mol[i];
            }
        }
        // _cha is only recomputed once a nonzero amount has been seen. Otherwise it keeps its old
        // value, 0 at start.
        if (_old != 0)
        {
            _cha = (_new - _old);
        }
        _old = _new;
        // Draining runs only on frames where the amount is unchanged from the previous frame: _old
        // 0.5 and _new 0.5 give _cha 0.
        if (_cha == 0)
        {
            // _XifuXin still holds the previous frame's value here. At 60 fps (deltaTime about
            // 0.0167) the step is about 0.00133 after shaking and about 0.0000083 otherwise.
            if (_XifuXin)
            {
                _mol = Time.deltaTime * 0.08f;
            }
            else
            {
                _mol = Time.deltaTime * 0.0005f;
            }
            // Draining needs a child whose name starts with "1M".
            if (Lab3D.GetChildGameObjectStartsWith(gmeZhuiXinPing, "1M") != null)
            {
                for (int i = 0; i < LabZhuiXinPing.chemContainer.yp.Count; i++)
                {
                    if (LabZhuiXinPing.chemContainer.yp[i].name == "_QD")
                    {
                        // The check comes before the subtraction, so the last step can end below
                        // 0.001: 0.0012 minus 0.00133 gives -0.00013.
                        if (LabZhuiXinPing.chemContainer.yp_mol[i] >= 0.001f)
                        {
                            LabZhuiXinPing.chemContainer.yp_mol[i] = LabZhuiXinPing.chemContainer.yp_mol[i] - _mol;
                        }
                    }
                }
            }
        }
        LabRongQi.UpdateChemContainer(LabZhuiXinPing.chemContainer, 0);

        // _XifuXin is set only while shaking with a nonzero amount, and is cleared on any frame
        // without shaking.
        if (LabZhuiXinPing.labRongQi.isZhenDang)
        {
            if (_new != 0)
            {
                _XifuXin = true;
            }
            ZhengDang(LabZhuiXinPing, gmeZhuiXinPing);
        }
        else
        {
            _XifuXin = false;
        }

        // While the mouse is down with gmeLvZhi on layer "LayerName", gmeWanqu's mesh replaces
        // gmelvz's. gmeMuTan is attached under gmeLvZhi only if it has no parent.
        if (gmeLvZhi.layer == LayerMask.NameToLayer("LayerName") && Lab3D.mouseState == MouseState.DOWN)
        {
            gmelvz.GetComponent<MeshRenderer>().enabled = false;
            gmeWanqu.GetComponent<MeshRenderer>().enabled = true;
            if (gmeMuTan.transform.parent == null)
            {
                gmeMuTan.transform.parent = gmeLvZhi.transform;
            }
        }
        else if (gmeLvZhi.transform.position.y == 0)
        {
            gmelvz.GetComponent<MeshRenderer>().enabled = true;
            gmeWanqu.GetComponent<MeshRenderer>().enabled = false;
        }

        // localEulerAngles.z is reported in 0–360, so a backward tilt reads near 360 and fails the
        // ≤ 20 test. Rotate must lie 0.1152–0.138 above gmeZhuiXinPing and within ±0.0142 of it
        // horizontally.
        if (gmeLvZhi.transform.localEulerAngles.z <= 20
            && (Rotate.transform.position.y >= (0.1152f + gmeZhuiXinPing.transform.position.y))
            && (Rotate.transform.position.y <= (0.138f + gmeZhuiXinPing.transform.position.y))
            && (Rotate.transform.position.x > (gmeZhuiXinPing.transform.position.x - 0.0142f))
            && (Rotate.transform.position.x < (gmeZhuiXinPing.transform.position.x + 0.0142f)))
        {
            LvZhiRotate();
        }

        // Unless gmeMuTan hangs under gmeLvZhi, any tilt is undone every frame.
        if (gmeMuTan.transform.parent != gmeLvZhi.transform)
        {
            gmeLvZhi.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        ShowZhengDang();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // LoadScene takes effect after the current frame, so Init1 runs while this scene is still
        // loaded.
        SceneManager.LoadScene("garvetec_chu_033");
        Lab3D.Init1();
    }
    /// <summary>
    /// Shake state persists between calls: the start time, the temporary pivot object, the shaking
    /// flag and the pose to restore.
    /// </summary>
    float startTimeZD;
    GameObject gmeShake;
    bool isShaking;
    Vector3 backupPosition;
    Vector3 backupeulerAngles;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void ZhengDang(LabObjectChem labObj, GameObject gameObject)
    {
        // A shake starts only when nothing links to the object and it links to nothing, or only
        // through one "zd" link. Otherwise the request is cancelled.
        if (labObj.labRongQi.isZhenDang && isShaking == false)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0
                    || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "zd")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The first two characters of mlType must parse as a number. For example, "25"
                // lifts the pivot 25 × 0.0075 = 0.1875 above the object.
                Vector3 m_score_pos = gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = UnityEngine.Object.Instantiate(Resources.Load("Prefab/ChibiLu/ShakeGroup"), m_score_pos, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
                return;
            }
        }

        if (isShaking == false)
        {
            return;
        }

        // Once lifeTimeZD seconds pass, the saved pose is restored and the pivot destroyed.
        if ((Time.time - startTimeZD) > labObj.labRongQi.lifeTimeZD)
        {
            isShaking = false;
            gameObject.transform.position = backupPosition;
            gameObject.transform.eulerAngles = backupeulerAngles;
            UnityEngine.Object.Destroy(gmeShake);
            labObj.labRongQi.isZhenDang = false;
            return;
        }

        // Each frame the object is parented to the pivot and the pivot is rotated. Its local
        // rotation is then zeroed and it is unparented, so it keeps the swung world pose without
        // staying a child.
        gameObject.transform.parent = gmeShake.transform;
        if (labObj.labRongQi.boolZD)
        {
            // currentRadZD swings between minRadZD and maxRadZD, and boolZD gives the direction.
            // With speed 40 and deltaTime 0.02 it moves 0.8 per frame. A value above 180 is
            // negated first.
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
        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        gameObject.transform.parent = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LvZhiRotate()
    {
        // gmeLvZhi turns 0.25 degrees per frame about Rotate's position, only while gmeMuTan is
        // attached.
        if (gmeMuTan.transform.parent == gmeLvZhi.transform)
        {
            gmeLvZhi.transform.RotateAround(Rotate.transform.position, Vector3.forward, 0.25f);

        }
    }
    /// <summary>
    /// m is 0 before the timer, 1 while _Time is shown and 2 after it expires. _currentTime is
    /// refreshed only while m is not 1, so the three seconds count from the last frame it was not
    /// 1.
    /// </summary>
    float _currentTime;
    int m;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void ShowZhengDang()
    {
        if (LabZhuiXinPing.labRongQi.isZhenDang && Lab3D.GetChildGameObjectStartsWith(gmeZhuiXinPing, "1M") != null)
        {
            for (int i = 0; i < LabZhuiXinPing.chemContainer.yp.Count; i++)
            {
                if (LabZhuiXinPing.chemContainer.yp[i].name == "_QD")
                {
                    if (LabZhuiXinPing.chemContainer.yp_mol[i] >= 0)
                    {
                        // m is set to 1 on every frame this holds, so continued shaking can set it
                        // back to 1 after it has reached 2.
                        m = 1;
                    }
                }
            }
        }

        if (m == 1)
        {
            this._Time.SetActive(true);
            if ((Time.time - _currentTime) > 3.0f)
            {
                m = 2;
                this._Time.SetActive(false);
            }
        }
        else
        {
            this._Time.SetActive(false);
            _currentTime = Time.time;
        }
    }
}
