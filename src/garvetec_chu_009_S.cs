/*
 * Sets up one lab scene: Awake loads the scene's language strings, then Start writes scene names
 * into shared Lab3D state, binds the two scene objects to their LabObjectChem entries, adds a
 * chemical to LabGuangKouPin and applies camera settings. CXSY reloads the scene and calls
 * Lab3D.Init1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_009_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeGuangKouPin;

    LabObjectChem LabShiGuan;                       //试管
    LabObjectChem LabGuangKouPin;                         //广口瓶

    public Text buttonText;                         //下一步按钮文字
    public GameObject message;                      //提示

    private void Awake()
    {
        // Awake runs before Start, so languagesDic is filled before Start looks up the button
        // text.
        Lab3D.LoadLanguages("garvetec_chu_009");
    }

    void Start()
    {
        Lab3D.titleNamePY = "yan";
        Lab3D.currentSceneName = "garvetec_chu_009";
        Lab3D.currentSceneTitleName = "garvetec_yan_001_S";
        Lab3D.currentSceneNotesName = "garvetec_yan_001_S";

        #region 接收实验信息
        // Entries are matched by GameObject reference; LabShiGuan must be found and be a
        // LabObjectChem, because it is dereferenced after the loop.
        foreach (var labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan)
            {
                LabShiGuan = labObj as LabObjectChem;
                //试管不能拖至相机
                LabShiGuan.isMenuAutoControl = false;
            }
            if (labObj.gmeObj == gmeGuangKouPin)
            {
                LabGuangKouPin = labObj as LabObjectChem;
                //广口瓶装化学品
                LabGuangKouPin.chemContainer.AddYP("ying-chang-bai", 0.8f);
            }
        }
        //阻止试管打开计时器
        LabShiGuan.isMenuEnable = false;
        #endregion

        #region 相机属性初始化
        GameObject cameraGmeObj = GameObject.Find("Main Camera");
        // These values are only stored here; initCamrea below applies them to slot 1.
        Lab3D.labScene.initfieldOfView1 = 60f;                                                  //实验室相机视口角度宽度（横向）
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);                    //实验室相机初始位置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);                       //实验室相机初始朝向
        //背景颜色
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 255f / 255f);   //实验室场景背景
        // Needs an object named "Main Camera" with a Camera component, or this throws.
        Lab3D.labScene.initCamrea(cameraGmeObj.GetComponent<Camera>(), 1);
        #endregion

        #region 提示信息初始化
        buttonText.text = Lab3D.languagesDic["garvetecI001"];                        //“下一步”按钮文字
        message.SetActive(false);                                                                   //“更多”气泡框
        #endregion
    }

    void Update()
    {
    }

    public void CXSY()
    {
        // LoadScene finishes on a later frame, so Init1 runs before the reload completes.
        SceneManager.LoadScene("garvetec_chu_009");
        Lab3D.Init1();
    }


}
