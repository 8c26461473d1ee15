/*
 * Sets up the lab room's look when the scene starts and adjusts it on the first frame and on
 * quality changes. Start turns on the sun light and the outside object, gives the window the first
 * glass material, switches the listed materials to the Standard shader and tints some of them. It
 * also subscribes op to CameraMain_S.OnQualityChanged. On the first LateUpdate it hides one logo
 * and may show the outside lab object.
 */
using System;
using UnityEngine;

public class LabroomSet : MonoBehaviour
{
    public GameObject Logo_Front, Logo_Text_Front, Logo_Back, Logo_Text_Back, Logo_HDSDCBS;
    public GameObject gmeLab_OutSide;
    public GameObject gmeReflectionProbe, gmeZhiDuBiao, gmeKeChengBiao;
    public Light light_Sun;
    public Material matZhuoMian, matZhuoKuang, matChouTiMian, matChouTiMian_Side, matChouTiKuang, matChouTiKuang_Side, matQiang, matFloor, matBoLi_ChuangZi1, matBoLi_ChuangZi2, matHeiBan;
    public GameObject gmeChuangZi, gmeOutSide, gmeHeiBan;
    private bool isFirstLateUpdate = true;

    private void Awake()
    {

    }


    void Start()
    {
        light_Sun.gameObject.SetActive(true);
        gmeOutSide.SetActive(true);
        gmeChuangZi.GetComponent<MeshRenderer>().material = matBoLi_ChuangZi1;
        matZhuoMian.shader = Shader.Find("Standard");
        // 10/255 is about 0.039 per channel, so the desk surface is near-black.
        matZhuoMian.SetColor("_Color", new Color(10.0f / 255, 10.0f / 255, 10.0f / 255));
        matZhuoKuang.shader = Shader.Find("Standard");
        matChouTiMian.shader = Shader.Find("Standard");
        matChouTiMian_Side.shader = Shader.Find("Standard");
        matChouTiKuang.shader = Shader.Find("Standard");
        matChouTiKuang_Side.shader = Shader.Find("Standard");
        matQiang.shader = Shader.Find("Standard");
        matQiang.SetColor("_Color", new Color(1, 1, 0.9764706f));
        matHeiBan.shader = Shader.Find("Standard");
        matHeiBan.SetColor("_Color", new Color(0, 0, 0));
        matFloor.shader = Shader.Find("Standard");

        // From here on, op runs each time CameraMain_S raises OnQualityChanged.
        CameraMain_S.OnQualityChanged += new CameraMain_S.ChangeQuality(op);
    }

    public void LateUpdate()
    {
        // The flag makes this block run once, on the first LateUpdate, after every Start call in
        // that frame.
        if (isFirstLateUpdate)
        {
            isFirstLateUpdate = false;
            Logo_HDSDCBS.SetActive(false);

            // The outside lab object is shown only when this object's name lacks the given
            // substring.
            if (gameObject.name.IndexOf("红外") == -1)
            {
                gmeLab_OutSide.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only the value 2 acts; other values leave the desk shader as it is.
    /// </summary>
    void op(int i)
    {
        if (i == 2)
        {
            matZhuoMian.shader = Shader.Find("Custom/FGlass");
            matZhuoMian.SetColor("_Color", new Color(10.0f / 255, 10.0f / 255, 10.0f / 255));
        }
    }
}
