using UnityEngine;

public class lordetia_ZhengFa : MonoBehaviour
{
    /// <summary>
    /// 动画状态机
    /// </summary>
    private Animator animator;
    /// <summary>
    /// 播放主界面
    /// </summary>
    private _CanvasMain_S canvasMain;
    /// <summary>
    /// 跟随标识符
    /// </summary>
    bool isFollow;
    /// <summary>
    /// 火苗预制体
    /// </summary>
    public GameObject huoMiao;
    /// <summary>
    /// 火柴火焰预制体
    /// </summary>
    public GameObject huoChaiHM;
    /// <summary>
    /// 火柴头位置
    /// </summary>
    public Transform huoChaiTouP;
    /// <summary>
    /// 火柴火焰位置
    /// </summary>
    public Transform huoChaiHMP;
    /// <summary>
    /// 水汽
    /// </summary>
    public GameObject shuiQi;
    /// <summary>
    /// 火柴
    /// </summary>
    public GameObject huoChai;
    /// <summary>
    /// 燃烧之前的材质
    /// </summary>
    public Material huoChai01;
    /// <summary>
    /// 燃烧之后的材质
    /// </summary>
    public Material huoChai02;
    /// <summary>
    /// 正法
    /// </summary>
    private void ZhengFa() {
        // Animation event fired when the sequence ends; it puts the player controls back to the
        // stopped state and shows the play sprite.
        canvasMain = GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        // Disabling the animator freezes the final pose and stops any further animation events
        // from this clip.
        animator.enabled = false;
        lordetia_RulesSetting.instance.OnRefushColor();
    }
    /// <summary>
    /// 火苗开
    /// </summary>
    private void HuoMiaoOn() {
        huoMiao.SetActive(true);
    }
    /// <summary>
    /// 火苗关
    /// </summary>
    private void HuoMiaoOff() {
        huoMiao.SetActive(false);
    }
    /// <summary>
    /// 火柴火焰开
    /// </summary>
    private void HuoChaiHMOn() {
        huoChaiHM.SetActive(true);
        isFollow = true;
        // Overwrites the match's own material instance with the burned look; HuoChai restores the
        // unburned one the same way.
        huoChai.GetComponent<MeshRenderer>().materials[0].CopyPropertiesFromMaterial(huoChai02);
    }
    /// <summary>
    /// 火柴火焰关
    /// </summary>
    private void HuoChaiHMOff() {
        huoChaiHM.SetActive(false);
        isFollow = false;
    }
    /// <summary>
    /// 火柴—燃烧之前的材质
    /// </summary>
    private void HuoChai() {
        huoChai.GetComponent<MeshRenderer>().materials[0].CopyPropertiesFromMaterial(huoChai01);
    }
    /// <summary>
    /// 水汽开
    /// </summary>
    private void ShuiQiOn() {
        shuiQi.SetActive(true);
    }
    /// <summary>
    /// 水汽关
    /// </summary>
    private void ShuiQiOff() {
        shuiQi.SetActive(false);
    }
    /// <summary>
    /// Animation event: clears every rule highlight before lighting only the step numbered ruleIndex, so
    /// a single step stays highlighted.
    /// </summary>
    private void ReturnNum(int ruleIndex) {
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(ruleIndex);
    }
    public lordetia_ZhengFa() { }
    void Start()
    {
        animator = transform.GetComponent<Animator>();
        // Flame, match fire and steam start hidden until animation events switch them on.
        huoMiao.SetActive(false);
        huoChaiHM.SetActive(false);
        shuiQi.SetActive(false);
        isFollow = false;
    }
    void Update()
    {
        // While the match flame is lit, it is moved to the match head every frame so it travels
        // with the moving match.
        if (isFollow)
        {
            huoChaiHMP.position = huoChaiTouP.position;
        }        
    }
}
