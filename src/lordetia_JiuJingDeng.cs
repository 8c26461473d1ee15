/*
 * Controls a match-and-lamp animation: methods switch the flame objects and swap the match's first
 * material between mat01 and mat02, Update keeps huoChaiHMP on huoChaiTouP while isFollow is set,
 * and JiuJingDeng ends playback.
 */
using UnityEngine;
public class lordetia_JiuJingDeng : MonoBehaviour
{
    private Animator animator;

    private _CanvasMain_S canvasMain;

    private bool isFollow;


    //火焰
    public GameObject huoMiao;
    public GameObject huoChaiHM;
    public Transform huoChaiTouP;
    public Transform huoChaiHMP;

    public GameObject huoChai;
    public Material mat01;
    public Material mat02;


    /// <summary>
    /// The canvas is looked up here rather than in Start, so the name search runs on each call;
    /// stopping isMove and the Animator, then clearing the guide highlight, marks the run finished.
    /// </summary>
    void JiuJingDeng()
    {
        canvasMain = GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        animator.enabled = false;
        lordetia_RulesSetting.instance.OnRefushColor();
    }

    void HuoMiaoOn()
    {

        huoMiao.SetActive(true);

    }

    void HuoMiaoOff()
    {
        huoMiao.SetActive(false);
    }

    /// <summary>
    /// Turning follow on together with the flame keeps the flame at the match head from the next
    /// Update.
    /// </summary>
    void HuoChaiHMOn()
    {
        huoChaiHM.SetActive(true);
        isFollow = true;
        huoChai.GetComponent<MeshRenderer>().materials[0].CopyPropertiesFromMaterial(mat02);
    }

    void HuoChaiHMOff()
    {
        huoChaiHM.SetActive(false);
        isFollow = false;
    }

    void HuoChai()
    {

        huoChai.GetComponent<MeshRenderer>().materials[0].CopyPropertiesFromMaterial(mat01);
  
    }

    /// <summary>
    /// Clears previous highlights, then colours guide entry ruleIndex.
    /// </summary>
    void ReturnNum(int ruleIndex)
    {
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(ruleIndex);
    }

    void Start()
    {
        animator = transform.GetComponent<Animator>();

        huoMiao.SetActive(false);
        huoChaiHM.SetActive(false);

        isFollow = false;
    }

    void Update()
    {
        if (isFollow)
        {
            huoChaiHMP.position = huoChaiTouP.position;
        }
    }


}
