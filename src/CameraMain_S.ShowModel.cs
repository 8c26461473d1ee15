/*
 * Switches the output among a flat 2D mode, a stereoscopic 3D mode and a headset "Player" mode,
 * chosen by the shared string Lab3D.showModel, while the Is3D and IsVR flags record which setup
 * has already been applied. The 2D and 3D branches hide or show Mouse3D and pass the mode to
 * ChangeLEDShow. The 3D branch also picks an output path by Lab3D.typeOf3D, activating extra
 * displays and setting a fullscreen resolution. The Player branch turns the main canvas into a
 * world-space panel, places it by scene name, builds a UI camera rig with left and right eye
 * cameras rendering to textures, and spawns a second camera at that rig. The caller must set
 * Lab3D.showModel before calling.
 */
using UnityEngine;
using UnityEngine.UI;
public partial class CameraMain_S : MonoBehaviour
{
    #region 公共方法

    /// <summary>
    /// 声明画面是2D还是3D 并且确定输出到哪个屏客上面
    /// </summary>
    public void UpdateShowModel()
    {
        //2D画面
        if (Lab3D.showModel == "")
        {
            if (Mouse3D)
            {
                Mouse3D.SetActive(false);
            }

            // If neither flag is set, the 2D state already holds, so the method returns without
            // calling ChangeLEDShow again; Mouse3D has still been hidden above.
            if (!Is3D && !IsVR)
            {
                return;
            }

            Lab3D.showModel = "";
            ChangeLEDShow(Lab3D.showModel);
            Is3D = false;
        }

        //3D画面
        if (Lab3D.showModel == "3D")
        {
            if (Mouse3D)
            {
                //3D空间用
                Mouse3D.SetActive(true);
            }

            // With Is3D already true, the displays were set up earlier, so only the mode is sent
            // to ChangeLEDShow and the displays and resolution stay as they are.
            if (Is3D)
            {
                Lab3D.showModel = "3D";
                ChangeLEDShow(Lab3D.showModel);
            }
            else
            {
                // A typeOf3D value that matches no branch still reaches the lines that mark the
                // mode as 3D, with no display or resolution change.
                if (Lab3D.typeOf3D == "N3D")
                {
                    N3D();
                    UnityEngine.Screen.SetResolution(1600, 900, true);
                }
                else if (Lab3D.typeOf3D == "UI裸眼3D")//UI直接裸眼3D
                {
                    All3DChange(Lab3D.typeOf3D);
                    UnityEngine.Screen.SetResolution(1600, 900, true);
                    Cursor.visible = false;
                }
                else if (Lab3D.typeOf3D == "浏览器")
                {
                    // With fewer than two connected displays this returns before Is3D is set, so a
                    // later call tries again.
                    if (Display.displays.Length < 2)
                    {
                        return;
                    }

                    All3DChange(Lab3D.typeOf3D);
                    if (!Is3D)
                    {
                        Display.displays[1].Activate();
                    }
                    // The fullscreen resolution copies the second display's rendering size, so a
                    // 1920x1080 panel gives 1920x1080.
                    UnityEngine.Screen.SetResolution(Display.displays[1].renderingWidth, Display.displays[1].renderingHeight, true);
                }
                else if (Lab3D.typeOf3D == "#浏览器")//   #启用浏览器裸眼3D
                {
                    // This path needs three displays and activates the third one as well as the
                    // second.
                    if (Display.displays.Length < 3)
                    {
                        return;
                    }

                    All3DChange(Lab3D.typeOf3D);
                    if (!Is3D)
                    {
                        Display.displays[1].Activate();
                    }
                    Display.displays[2].Activate();
                    UnityEngine.Screen.SetResolution(Display.displays[1].renderingWidth, Display.displays[1].renderingHeight, true);
                }

                Lab3D.showModel = "3D";
                ChangeLEDShow(Lab3D.showModel);
                Is3D = true;
            }
        }

        //VR画面
        if (Lab3D.showModel == "Player")
        {
            if (Mouse3D)
            {
                Mouse3D.SetActive(false);
            }

            // Once IsVR is set, later calls only send the mode again. They skip everything below,
            // which would otherwise add the components a second time and spawn more cameras.
            if (IsVR)
            {
                Lab3D.showModel = "Player";
                ChangeLEDShow(Lab3D.showModel);
                return;
            }

            // The main camera's AudioListener is turned off only when both the camera and the
            // listener exist.
            if (gmeCameraMain != null && gmeCameraMain.GetComponent<AudioListener>() != null)
            {
                gmeCameraMain.GetComponent<AudioListener>().enabled = false;
            }

            // The SDK coroutine starts only while no object named VRSDK is in the scene.
            if (GameObject.Find("VRSDK") == null)
            {
                StartCoroutine(ChangeVRSDK("Default Device"));//解决按键导致截图错误问题
            }

            //浏览器模式下，开启按钮射线UI模式
            GameObject gmeInput = GameObject.Find("GameObject");
            // The input module and pointer are added only if an object literally named
            // "GameObject" is found.
            if (gmeInput != null)
            {
                gmeInput.AddComponent<VRInputModule>();
                gmeInput.AddComponent<VRPointer>();
            }

            //投屏UI管理和射线
            gmeCanvas.AddComponent<WorldCanvasRaycast>();
            // The blackboard canvas gets the same handling as the main canvas: world raycasting
            // on, GraphicRaycaster off, world space, with cameraMain as its camera. Its child
            // "4K_PC_DCCMain_UI" must exist.
            if (gmePlaneBlackboard)
            {
                gmePlaneBlackboard.transform.Find("4K_PC_DCCMain_UI").gameObject.AddComponent<WorldCanvasRaycast>();
                gmePlaneBlackboard.transform.Find("4K_PC_DCCMain_UI").GetComponent<GraphicRaycaster>().enabled = false;
                gmePlaneBlackboard.transform.Find("4K_PC_DCCMain_UI").GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                gmePlaneBlackboard.transform.Find("4K_PC_DCCMain_UI").GetComponent<Canvas>().worldCamera = cameraMain;
            }
            gmeCanvas.GetComponent<GraphicRaycaster>().enabled = false;

            // This may be null. Both placement branches check it before moving it.
            gme_CanvasMain_VR = GameObject.Find("CanvasMain_VR");

            //大屏幕判断模式
            if (Lab3D.currentSceneName != "SendScene2" && Lab3D.currentSceneName != "SendScene")
            {
                if (gme_CanvasMain_VR != null)
                {
                    //将主相机UI，克隆到大屏幕上
                    gme_CanvasMain_VR.transform.position = new Vector3(-0.025f, 0.803f, 0.64f);
                    gme_CanvasMain_VR.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                    gme_CanvasMain_VR.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 450f);
                }

                // In scenes other than the two send scenes, the main canvas takes the same pose as
                // CanvasMain_VR. At 800x450 and a scale of 0.0035, it spans 2.8 by 1.575 world
                // units.
                gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                gmeCanvas.transform.tag = "Main";
                gmeCanvas.layer = LayerMask.NameToLayer("UI");//设置UI层级
                gmeCanvas.transform.position = new Vector3(-0.025f, 0.803f, 0.64f);
                gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                gmeCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 450f);
            }
            else
            {
                // In the send scenes both canvases are turned 90 degrees about Y and placed at a
                // different point.
                if (gme_CanvasMain_VR != null)
                {
                    //初始化3D画布
                    gme_CanvasMain_VR.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
                    gme_CanvasMain_VR.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                    gme_CanvasMain_VR.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                    gme_CanvasMain_VR.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 450f);
                }

                gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                gmeCanvas.transform.tag = "Main";
                gmeCanvas.layer = LayerMask.NameToLayer("UI");//设置UI层级
                gmeCanvas.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
                gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                gmeCanvas.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                gmeCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 450f);
            }

            //初始化绘画摄像机
            if (!GameObject.Find("Mouse3D") && Cl_UICamera == null)
            {
                // The rig is created only when no Mouse3D object exists and no rig was made
                // before.
                if (Lab3D.currentSceneName != "SendScene2" && Lab3D.currentSceneName != "SendScene")
                {
                    Rect rectCanvas = gmeCanvas.GetComponent<RectTransform>().rect;
                    // The camera sits straight back along -z at (height/2)*scale/tan(30°). For a
                    // rect height of 450 this is 225*0.0035=0.7875, and 0.7875/0.5774 gives about
                    // 1.364 units, so the canvas's half-height fills a 30° half-angle.
                    Cl_UICamera = (GameObject)Instantiate(Resources.Load("Cl_UICamera"), gmeCanvas.transform.position + new Vector3(0f, 0f, -(rectCanvas.height / 2f) * gmeCanvas.transform.localScale.y / Mathf.Tan(0.5235988f)), Quaternion.identity);//实例化裁剪左右眼图像UI摄像机
                }
                else
                {
                    Cl_UICamera = (GameObject)Instantiate(Resources.Load("Cl_UICamera"), new Vector3(1.355f, 0.5769958f, -3.515f), Quaternion.identity);//实例化裁剪左右眼图像UI摄像机
                    Cl_UICamera.transform.localEulerAngles = new Vector3(0, 90, 0);
                }

                //扫描子节点
                foreach (Transform item in Cl_UICamera.transform)
                {
                    // Each eye field is filled only while it is still null, from the first child
                    // with that name. The camera is pointed at its render texture and then
                    // deactivated.
                    if (item.transform.name == "L_UI" && L_UI == null)
                    {
                        L_UI = item.gameObject;
                        L_UI.GetComponent<Camera>().targetTexture = (RenderTexture)Resources.Load("L_Mat");
                        item.gameObject.SetActive(false);
                    }
                    else if (item.transform.name == "R_UI" && R_UI == null)
                    {
                        R_UI = item.gameObject;
                        R_UI.GetComponent<Camera>().targetTexture = (RenderTexture)Resources.Load("R_Mat");
                        item.gameObject.SetActive(false);
                    }
                }
            }

            // This uses Cl_UICamera's position, so it relies on the rig being present at this
            // point.
            Cl_CavMainCamer = (GameObject)Instantiate(Resources.Load("Cl_CavMainCamer"), Cl_UICamera.transform.position, Quaternion.identity);//实例化相机

            // In the send scenes this camera is turned 90 degrees about Y to match the rotated
            // canvas.
            if (Lab3D.currentSceneName != "SendScene2" && Lab3D.currentSceneName != "SendScene")
            {
                Cl_CavMainCamer.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                //发送端要求旋转90度
                Cl_CavMainCamer.transform.localEulerAngles = new Vector3(0, 90f, 0);
            }

            //开启双摄像机
            Cl_UICamera.GetComponent<Camera>().depth = -2f;
            // Both the rig camera and this object's camera are given a depth of -2.
            gameObject.GetComponent<Camera>().depth = -2f;

            // Setting IsVR here makes the early return at the top of this branch apply on every
            // later call.
            Lab3D.showModel = "Player";
            IsVR = true;
        }
    }

    /// <summary>
    /// 演示视频按类型区别显示模式。原实现不在源码中，调用方（ButtonMovies）传入的类型也无法对应到
    /// 任何显示模式，因此这里不做改变。
    /// </summary>
    public void JudgeShowModel(string model, int index)
    {
    }

    #endregion
}
