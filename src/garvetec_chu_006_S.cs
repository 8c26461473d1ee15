/*
 * Sets up a chemistry lab scene (camera, scene identifiers, and the starting contents and menu
 * states of a beaker and a narrow-mouth bottle found in Lab3D.labObjs), then checks the beaker's
 * state every frame. Update reads LabShaoBei and gmeFire, both filled in Start. When the inverted
 * beaker is pressed with the mouse over the burning candle, the liquid is hidden and the beaker is
 * held at least 0.18 above the candle. Turning the beaker upright shows the liquid again and hides
 * the glass piece.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_006_S : MonoBehaviour
{
	public GameObject gmeLaZhu;
	public GameObject gmeShaoBei;
	public GameObject gmeLiquid;
	public GameObject gmeXiKouPing;
	GameObject gmeFire;
	LabObjectChem LabXiKouPing;
	LabObjectChem LabShaoBei;
	public GameObject gmeBoLiPian;
	public Text buttonText;
	int m;

    void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);        //设置相机位置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);            //设置相机目标指向位置
        Lab3D.labScene.initfieldOfView1 = 60f;  //视野（效果为远近缩放，标准相机视野为60）

        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);  //背景颜色

        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);  //绑定相机

        //设置实验所在关卡的辨识符（切换场景时使用）
        Lab3D.currentSceneName = "store_k1c3_v006_lab1_home";
        //设置标题的中文名字
        Lab3D.currentSceneTitleName = "化合物中各元素的质量比";
        //设置现象的中文名字
        Lab3D.currentSceneNotesName = "优盘灯奇故之优盘发光"; //备注名字

        Lab3D.titleNamePY = "k1c1_1138_c01_can_lab3_s5_5_title";  //标题的拼音名

        // The flame object comes from the candle's own script, and Update checks whether it is
        // active.
        gmeFire = gmeLaZhu.GetComponent<garvetec_chu_lazhu_006>().gmeFire;

        foreach (LabObject tempLabObj in Lab3D.labObjs)
        {
            if (tempLabObj.gmeObj == gmeShaoBei)
            {
                LabShaoBei = tempLabObj as LabObjectChem;  //将对应的实验对象绑定到对应脚本指定的变量中，以便后面使用
                // Only a tiny volume (1e-05 ml) is added, and every menu entry of the beaker is
                // then set to 0.
                LabShaoBei.chemContainer.AddYP_By_ml("", 1e-05f);
                for (int i = 0; i < LabShaoBei.labMenu.iCount; i++)
                {
                    LabShaoBei.labMenu.iMenuState[i] = 0;
                }
            }
            if (tempLabObj.gmeObj == gmeXiKouPing)
            {
                LabXiKouPing = tempLabObj as LabObjectChem;
                LabXiKouPing.chemContainer.AddYP_By_g("", 40f);
                LabXiKouPing.chemContainer.AddYP_By_g("", 10f);
                // Starting at 2 leaves the bottle's first two menu entries as they were.
                for (int i = 2; i < LabXiKouPing.labMenu.iCount; i++)
                {
                    LabXiKouPing.labMenu.iMenuState[i] = 0;
                }
            }
        }

        // The button label is read from the language dictionary, so the key must exist there.
        buttonText.text = Lab3D.languagesDic["zhongzhi"];
    }

	void Update()
	{
        // The glass piece can stay visible only while the beaker is inverted.
        if (gmeBoLiPian.activeSelf && LabShaoBei.labRongQi.isDaoZhi == false)
        {
            gmeBoLiPian.SetActive(false);
        }
        // This needs the beaker to be inverted, on layer 8, pressed with the mouse, and within
        // 0.018 of the lit candle horizontally.
        if (LabShaoBei.labRongQi.isDaoZhi && gmeShaoBei.layer == 8 && Lab3D.mouseState == MouseState.DOWN && gmeFire.activeSelf
				&& Mathf.Abs(gmeLaZhu.transform.position.x - gmeShaoBei.transform.position.x) <= 0.018f)
        {
            gmeLiquid.SetActive(false);
            // If the candle is at y 0.10 and the beaker at 0.20, the gap of 0.10 is under 0.18, so
            // the beaker moves to y 0.28.
            if (gmeShaoBei.transform.position.y - gmeLaZhu.transform.position.y < 0.18f)
            {
                gmeShaoBei.transform.position = new Vector3(gmeShaoBei.transform.position.x, gmeLaZhu.transform.position.y + 0.18f, gmeShaoBei.transform.position.z);
            }
        }
		if (LabShaoBei.labRongQi.isDaoZhi == false)
		{
            gmeLiquid.SetActive(true);
        }
    }

    //根据液体种类和体积，返回液体高度函数
    float RongQiH(LabObjectChem labobj, float V)
    {
        if (labobj == null) return 0;
        float tempH = 0;
        if (labobj.labRongQi.HVStep != null)
        {
            // HVStep rows hold a height in column 0 and a volume in column 1. For rows (0,0) and
            // (0.02,10), V=5 gives 0 + (1 - 5/10) × 0.02 = 0.01.
            if (V > labobj.labRongQi.HVStep[labobj.labRongQi.HVCount - 1, 1])//如果体积大于最后一个量标记的体积，则返回最后一个量标记的高度
            {
                tempH = labobj.labRongQi.HVStep[labobj.labRongQi.HVCount - 1, 0];
            }
            else
            {
                for (int i = 0; i < labobj.labRongQi.HVCount - 1; i++)//寻找当前体积在各种量标记接下来的体积中的位置，然后用差值处理法找到对应高度
                {
                    if (V >= labobj.labRongQi.HVStep[i, 1] && V < labobj.labRongQi.HVStep[i + 1, 1])//如果当前体积小于下一个量标记的体积，则与当前量标记的高度进行差值
                    {
                        tempH = labobj.labRongQi.HVStep[i, 0] + (1 - (labobj.labRongQi.HVStep[i + 1, 1] - V) / (labobj.labRongQi.HVStep[i + 1, 1] - labobj.labRongQi.HVStep[i, 1])) * (labobj.labRongQi.HVStep[i + 1, 0] - labobj.labRongQi.HVStep[i, 0]);
                        break;
                    }
                }
            }
        }
        return tempH;
    }

	//重置
    public void CXSY()
    {
        // Lab3D is reset before the scene is reloaded under the name set in Start.
        Lab3D.Init1();
        SceneManager.LoadScene("store_k1c3_v006_lab1_home");
    }
}
