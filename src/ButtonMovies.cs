/*
 * Runs one numbered lab button on the home canvas. The button's GameObject name is a number that
 * decides whether it is unlocked and which lab entry it opens. Start locks every button except
 * those named 1, 9, 11 and 19, and only unlocked buttons react to the hover methods Enter and
 * Eixt. Play rebuilds the main canvas from Resources, places it for 3D or VR, trims its menu,
 * shows the scene objects held by lordetia_RulesSetting.instance, hides the home canvas and resets
 * the hover look.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public class ButtonMovies : MonoBehaviour
{
    public Material[] mt;
    public static int num;
    public Texture2D sp1;
    public GameObject canvasTongBu;
    public _CanvasHomeTongBu_S canvasTongbu;
    public GameObject cameraMain;
    public CameraMain_S cameraMain_S;
    public Texture Lock;
    /// <summary>
    /// Shared by every button. Each Start sets it back to true, and Play returns at once while it
    /// is false.
    /// </summary>
    public static bool isCanPlay;
    /// <summary>
    /// False for locked buttons, which makes Enter and Eixt do nothing so the lock styling is never
    /// overwritten.
    /// </summary>
    private bool isLabEnable;
    // Start is called before the first frame update
    void Start()
    {
        canvasTongBu = GameObject.Find("CanvasHome(Clone)");
        canvasTongbu = canvasTongBu.transform.GetComponent<_CanvasHomeTongBu_S>();
        cameraMain = GameObject.Find("Main Camera");
        cameraMain_S = cameraMain.GetComponent<CameraMain_S>();
        GetComponent<Outline>().enabled = false;
        isLabEnable = true;
        isCanPlay = true;

        // The name must parse as an integer or int.Parse throws. Names 1, 9, 11 and 19 keep their
        // prefab state and return before the lock styling.
        if (int.Parse(name) == 1 || int.Parse(name) == 9 || int.Parse(name) == 11 || int.Parse(name) == 19)
        {
            return;
        }

        GetComponent<Button>().interactable = false;
        GetComponent<Image>().color = new Color(150 / 255f, 150 / 255f, 150 / 255f, 1);
        // Child 2 and its first child are the images that Enter and Eixt also recolor; here the
        // icon is swapped for the lock texture at 60 by 60.
        transform.GetChild(2).GetChild(0).GetComponent<RawImage>().texture = Lock;
        transform.GetChild(2).GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
        isLabEnable = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    #region 播放视频
    #region 播放实验
    public void Play()
    {
        if (!isCanPlay)
        {
            return;
        }
        float buttonNumber;
        // The parsed number minus one becomes the zero-based index used later, so the button named
        // 12 gives numButton 11, which hides the table.
        float.TryParse(name, out buttonNumber);
        lordetia_RulesSetting.numButton = (int)buttonNumber - 1;

        canvasTongbu.gme_CanvasMain = GameObject.Find("CanvasMain(Clone)");
        GameObject cameraMain = GameObject.Find("Main Camera");

        if (canvasTongbu.gme_CanvasMain != null)
        {
            // DestroyImmediate removes the old canvas now rather than at frame end, so later
            // GameObject.Find calls for the same name can only return the new instance.
            DestroyImmediate(canvasTongbu.gme_CanvasMain);
            canvasTongbu.gme_CanvasMain = null;
        }

        // The field is always null at this point, so a fresh canvas is instantiated on every Play.
        if (canvasTongbu.gme_CanvasMain == null)
        {
            canvasTongbu.gme_CanvasMain = (GameObject)Instantiate(Resources.Load("CanvasMain"), Vector3.zero, Quaternion.identity);
            // Fixes the name that the Find calls in this method look up.
            canvasTongbu.gme_CanvasMain.name = "CanvasMain(Clone)";

            // When neither 3D nor VR is set, the canvas keeps the prefab's render mode and
            // transform.
            if (CameraMain_S.Is3D)
            {
                canvasTongbu.gme_CanvasMain = GameObject.Find("CanvasMain(Clone)");
                canvasTongbu.gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                canvasTongbu.gme_CanvasMain.transform.position = new Vector3(0f, 0.43f, 0.084f);
                canvasTongbu.gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 1f);
                canvasTongbu.gme_CanvasMain.GetComponent<Canvas>().worldCamera = cameraMain.GetComponent<Camera>();
            }

            if (CameraMain_S.IsVr)
            {
                canvasTongbu.gme_CanvasMain = GameObject.Find("CanvasMain(Clone)");
                GameObject.Find("Main Camera").GetComponent<CameraMain_S>().gme_CanvasMain = canvasTongbu.gme_CanvasMain;
                canvasTongbu.gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                canvasTongbu.gme_CanvasMain.transform.position = new Vector3(0f, 0.43f, 0.084f);
                canvasTongbu.gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 1f);

                if (canvasTongbu.gme_CanvasMain.GetComponent<WorldCanvasRaycast>() == null)
                {
                    canvasTongbu.gme_CanvasMain.AddComponent<WorldCanvasRaycast>();
                }
                ///世界画布,渲染摄像头必须为MainCamera
                canvasTongbu.gme_CanvasMain.GetComponent<WorldCanvasRaycast>().enabled = CameraMain_S.IsChange;
                canvasTongbu.gme_CanvasMain.GetComponent<GraphicRaycaster>().enabled = !CameraMain_S.IsChange;
                canvasTongbu.gme_CanvasMain.GetComponent<Canvas>().worldCamera = cameraMain.GetComponent<Camera>();

                if (canvasTongbu.gme_CanvasMain.GetComponent<WorldCanvasRaycast>() == null)
                {
                    canvasTongbu.gme_CanvasMain.AddComponent<WorldCanvasRaycast>();
                }
            }
        }

        _CanvasMain_S cms = canvasTongbu.gme_CanvasMain.GetComponent<_CanvasMain_S>();
        cms.gmeNotesBox.SetActive(false);
        // The bound stops before the last child, which is left as it is. With 8 children, indices
        // 0 to 4 are hidden, 5 and 6 are shown and 7 is untouched.
        for (int i = 0; i < cms.ButtonsMenu.transform.childCount - 1; i++)
        {
            if (i >= 5)
            {
                cms.ButtonsMenu.transform.GetChild(i).gameObject.SetActive(true);
                continue;
            }
            cms.ButtonsMenu.transform.GetChild(i).gameObject.SetActive(false);
        }
        cms.ButtonsMenu.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 150);
        cms.ButtonsMenu.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        lordetia_RulesSetting.isEnter = true;

        // Buttons named 1 and 2 pass the first model string; every other button passes the second.
        if (lordetia_RulesSetting.numButton == 0 || lordetia_RulesSetting.numButton == 1)
        {
            cameraMain_S.JudgeShowModel("HetLab", 0);//来区别视频
        }
        else
        {
            cameraMain_S.JudgeShowModel("vDwInck", 0);//来区别视频
        }
        Lab3D.isFreeze = false;
        canvasTongBu.SetActive(false);

        if (lordetia_RulesSetting.numButton == 11)
        {
            lordetia_RulesSetting.instance.table.SetActive(false);
        }
        else
        {
            lordetia_RulesSetting.instance.table.SetActive(true);
        }
        lordetia_RulesSetting.instance.labRoom.SetActive(true);
        lordetia_RulesSetting.instance.blackBoard.SetActive(true);
        lordetia_RulesSetting.instance.environmentBoxA.SetActive(false);
        lordetia_RulesSetting.instance.reflectionProbe.SetActive(false);
        lordetia_RulesSetting.instance.lightOut.SetActive(false);
        // mens needs an entry at numButton for every playable button.
        lordetia_RulesSetting.instance.mens[lordetia_RulesSetting.numButton].SetActive(true);
        lordetia_RulesSetting.isShow = false;
        // Restores the unhovered scale, colors and outline so the button looks normal when the
        // home canvas is shown again.
        Eixt();
    }
    #endregion
    #endregion
    #region 进入按钮
    public void Enter()
    {
        // Darkens the overlay to alpha 100/255, raises the icon to 200/255, scales by 5 percent
        // and shows the outline; Eixt reverts to 50/255, 150/255, unit scale and no outline.
        if (isLabEnable)
        {
            transform.GetChild(2).GetComponent<RawImage>().color = new Color(50 / 255f, 50 / 255f, 50 / 255f, 100 / 255f);
            transform.GetChild(2).GetChild(0).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, 200 / 255f);
            gameObject.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
            GetComponent<Outline>().enabled = true;
        }
    }
    #endregion
    #region 退出实验
    public void Eixt()
    {
        if (isLabEnable)
        {
            transform.GetChild(2).GetComponent<RawImage>().color = new Color(50 / 255f, 50 / 255f, 50 / 255f, 50 / 255f);
            transform.GetChild(2).GetChild(0).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, 150 / 255f);
            gameObject.transform.localScale = Vector3.one;
            GetComponent<Outline>().enabled = false;
        }
    }

    #endregion
}
