/*
 * Adds collider hit boxes to UI controls, captures the screen and camera poses to files, and
 * adapts rendering quality to the measured frame rate. Init_Frame sets the starting quality.
 * Update_Frame then counts frames, and after each interval it publishes the frame rate through
 * OnFrameChanged and passes it to Check_Frame. Check_Frame may lower the quality and report the
 * new state through OnQualityChanged. A second check runs only after a 5 second pause coroutine
 * re-enables it. The file also reloads a scene for a chosen VR setup and resets preferences and
 * window size on quit.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Valve.VR;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public partial class CameraMain_S : MonoBehaviour
{
    static CameraMain_S()
    {
        // TriggerFree is static, so this 0.1 value is set once for the type, before first use, and
        // is not reset per instance.
        TriggerFree = 0.1f;
    }

    /// <summary>
    /// Custom accessors forward subscriptions to the static frameChanged delegate, which
    /// Update_Frame invokes with each new fps value.
    /// </summary>
    public static event CameraMain_S.ChangeFrame OnFrameChanged
    {
        add { frameChanged += value; }
        remove { frameChanged -= value; }
    }

    /// <summary>
    /// Subscriptions go to the static qualityChanged delegate, which Check_Frame invokes with the
    /// new state number (1 or 2).
    /// </summary>
    public static event CameraMain_S.ChangeQuality OnQualityChanged
    {
        add { qualityChanged += value; }
        remove { qualityChanged -= value; }
    }

    /// <summary>
    /// Only direct children are processed, plus one extra level under children named Panel or
    /// starting with the two listed prefixes. Text components lose raycastTarget so they do not
    /// block the clicks meant for controls.
    /// </summary>
    public void ChangeUIModel(GameObject Tar)
    {
        // A child named Box marks an object that was already processed, so repeated calls do not
        // stack further colliders.
        foreach (Transform child in Tar.transform)
        {
            if (child.name == "Box")
            { return; }
        }

        foreach (Transform child in Tar.transform)
        {
            if (child.name == "Panel" || child.name.StartsWith("tWTN", System.StringComparison.Ordinal) ||
                child.name.StartsWith("WIC6", System.StringComparison.Ordinal))
            {
                foreach (Transform child2 in child)
                {
                    if (child2.GetComponent<Button>() != null)//button 
                    {
                        AddBox(child2.gameObject, "But");
                    }

                    if (child2.GetComponent<Slider>() != null)//Slider
                    {
                        AddBox(child2.gameObject, "Sld");
                    }

                    if (child2.GetComponent<Scrollbar>() != null)//Scrollbar
                    {
                        AddBox(child2.gameObject, "Scr");
                    }

                    if (child2.GetComponent<Text>() != null)//text 
                    {
                        child2.GetComponent<Text>().raycastTarget = false;
                    }
                }
            }
            // This runs even for a Panel child, so a container that itself holds a Button also
            // gets a box. An object with several control types gets one collider per type, and it
            // keeps the tag of the last match.
            if (child.GetComponent<Button>() != null)//button 
            {
                AddBox(child.gameObject,"But");
            }

            if (child.GetComponent<Slider>() != null)//Slider
            {
                AddBox(child.gameObject, "Sld");
            }

            if (child.GetComponent<Scrollbar>() != null)//Scrollbar
            {
                AddBox(child.gameObject, "Scr");
            }
            if (child.GetComponent<Text>() != null)//text 
            {
                child.GetComponent<Text>().raycastTarget = false;
            }
        }


        // The marker is added only after all boxes exist, and it is what the early return above
        // looks for.
        GameObject boxMarker = new GameObject();
        boxMarker.name = "Box";
        boxMarker.transform.parent = Tar.transform;
    }

    //Func
    private void AddBox(GameObject target,string type)
    {
        // The collider matches the RectTransform's width and height and has zero depth, so a 160
        // by 30 button gets a 160 x 30 x 0 box. The tag must already be defined in the project, or
        // assigning it throws.
        target.gameObject.AddComponent<BoxCollider>().size =
            new Vector3(target.GetComponent<RectTransform>().rect.width,
                target.GetComponent<RectTransform>().rect.height, 0);
        target.transform.tag = type;
    }
    private IEnumerator getScreenTexture(string fileName)
    {
        // Waiting for the end of the frame makes ReadPixels copy the finished, fully rendered
        // image instead of a partial buffer.
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        screenTexture.Apply();
        byte[] pngBytes = screenTexture.EncodeToPNG();
        //Save
        File.WriteAllBytes(fileName, pngBytes);
        Debug.Log("Save camera image" + fileName);
    }

    private IEnumerator getCameraTransform(string fileName)
    {
        yield return new WaitForEndOfFrame();

        // Assumes at least four cameras in Camera.allCameras and at least four SerChange entries,
        // or the indexing throws.
        var ma = DataManage_S.Instance.ma;

        ma.SerChange[0].UserHead_Pos = new float[3] { Camera.allCameras[0].transform.position.x, Camera.allCameras[0].transform.position.y, Camera.allCameras[0].transform.position.z };
        ma.SerChange[0].UserHead_Rot = new float[3] { Camera.allCameras[0].transform.eulerAngles.x, Camera.allCameras[0].transform.eulerAngles.y, Camera.allCameras[0].transform.eulerAngles.z };
        
        ma.SerChange[1].UserHead_Pos = new float[3] { Camera.allCameras[1].transform.position.x, Camera.allCameras[1].transform.position.y, Camera.allCameras[1].transform.position.z };
        ma.SerChange[1].UserHead_Rot = new float[3] { Camera.allCameras[1].transform.eulerAngles.x, Camera.allCameras[1].transform.eulerAngles.y, Camera.allCameras[1].transform.eulerAngles.z };

        ma.SerChange[2].UserHead_Pos = new float[3] { Camera.allCameras[2].transform.position.x, Camera.allCameras[2].transform.position.y, Camera.allCameras[2].transform.position.z };
        ma.SerChange[2].UserHead_Rot = new float[3] { Camera.allCameras[2].transform.eulerAngles.x, Camera.allCameras[2].transform.eulerAngles.y, Camera.allCameras[2].transform.eulerAngles.z };

        ma.SerChange[3].UserHead_Pos = new float[3] { Camera.allCameras[3].transform.position.x, Camera.allCameras[3].transform.position.y, Camera.allCameras[3].transform.position.z };
        ma.SerChange[3].UserHead_Rot = new float[3] { Camera.allCameras[3].transform.eulerAngles.x, Camera.allCameras[3].transform.eulerAngles.y, Camera.allCameras[3].transform.eulerAngles.z };
  

        // The whole ma object is serialized, so the file holds the four poses together with the
        // rest of its fields.
        var json = JsonUtility.ToJson(DataManage_S.Instance.ma);
        //Save
        File.WriteAllText(fileName, json);
        Debug.Log("Save message"+ fileName);
        yield return true;
    }
  
    //Frame
    private void Init_Frame()
    {
        isCheck_Frame = true;
        curState_Frame = 0;
        // Level 3 is state 0. Check_Frame lowers it to level 2 when the frame rate stays low.
        QualitySettings.SetQualityLevel(3);
        QualitySettings.antiAliasing = initAntiAliasing_OS_WINDOWS;
        Application.targetFrameRate = 120;
    }
    private void Update_Frame()
    {
        frames++;
        // Example: 60 frames counted when 0.5 real seconds have passed gives 60 / 0.5 = 120 fps.
        // Real time is used, so time scale does not affect the measurement.
        if (Time.realtimeSinceStartup > this.lastInterval + updateInterval)
        {
            this.fps = (float)((double)this.frames / (Time.realtimeSinceStartup - this.lastInterval));
            frames = 0;
            this.lastInterval = Time.realtimeSinceStartup;
            if (frameChanged != null)
                frameChanged(fps);
            if (isCheck_Frame)
                Check_Frame(fps);
        }
    }
    /// <summary>
    /// Averages a ring of the last updateCount_Frame samples; until the ring is full nothing is
    /// judged. Below 30 average drops to level 2 with 2x antialiasing and empties the ring, then
    /// checking pauses 5 seconds, so only the new level's frame rates fill it before the next step.
    /// </summary>
    private void Check_Frame(float curFPS)
    {
        if (list_fps.Count < updateCount_Frame)
        {
            list_fps.Add(curFPS);
            return;
        }
        // Once the ring is full, each new sample overwrites the oldest slot, and curCount_Frame
        // wraps back to 0.
        list_fps[curCount_Frame] = curFPS;
        curCount_Frame++;
        if (curCount_Frame >= updateCount_Frame)
            curCount_Frame = 0;

        float fpsSum = 0;
        for (int index = 0; index < list_fps.Count; ++index)
            fpsSum += list_fps[index];

        float fpsAverage = fpsSum / updateCount_Frame;
        if (curState_Frame == 0)
        {
            if (fpsAverage <= 30f)
            {
                isCheck_Frame = false;
                list_fps.Clear();
                curCount_Frame = 0;
                curState_Frame = 1;
                QualitySettings.SetQualityLevel(2);
                QualitySettings.antiAliasing = 2;
                if (qualityChanged != null)
                    qualityChanged(curState_Frame);
                StartCoroutine(WaitForSeconds(5f, () => isCheck_Frame = true));
            }
        }
        else if (curState_Frame == 1)
        {
            // Only the state changes and the event fires here, and the quality level is not
            // altered. No step in this file sets isCheck_Frame back to true after this, so the
            // frame rate is no longer judged.
            if (fpsAverage <= 20f)
            {
                isCheck_Frame = false;
                curState_Frame = 2;
                if (qualityChanged != null)
                    qualityChanged(curState_Frame);
            }
        }

    }
    private IEnumerator WaitForSeconds(float time, CameraMain_S.Fun function)
    {
        // This uses scaled time, so with Time.timeScale at 0 the callback never runs.
        yield return new WaitForSeconds(time);
        function();
    }

    private IEnumerator ChangeVRSDK(string name)
    {
        SteamVR_load.Setting_Name(name);

        // The one second wait uses real time, so it also ends while the game is paused. Publishing
        // the load operation lets other code read its progress, and it is cleared once the scene
        // has loaded.
        yield return new WaitForSecondsRealtime(1);

        DataManage_S.AsyncOperation = SceneManager.LoadSceneAsync(name, LoadSceneMode.Single);
        yield return DataManage_S.AsyncOperation;
        DataManage_S.AsyncOperation = null;
    }

    private void OnApplicationQuit()
    {
        // Every saved preference is erased on quit, so each launch starts from defaults in a 1600
        // by 900 window.
        PlayerPrefs.DeleteAll();
        Screen.SetResolution(1600, 900, false);
    }
}
