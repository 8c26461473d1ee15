/*
 * Handles saving the camera state and switching to VR for the camera controller.
 * SaveCameraTransform writes the camera position, the look-at point and a canvas mask offset to a
 * text file after the frame finishes. Wait runs a callback after a delay. LoadDevice loads an XR
 * device, spawns the VR head rig and resets mouse input. Each coroutine runs only when started
 * through StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public partial class CameraMain_S : MonoBehaviour
{
    /// <summary>
    /// 将摄像机的位置写入指定txt
    /// </summary>
    /// <param name="fileName">需携带后缀.txt</param>
    private IEnumerator SaveCameraTransform(string fileName)
    {
        // Waiting for the end of the frame records the values left after this frame's updates and
        // rendering.
        yield return new WaitForEndOfFrame();
        // CreateText creates the file or overwrites it, so each call leaves exactly one line.
        StreamWriter streamWriter = new FileInfo(fileName).CreateText();
        GameObject blackBoard = gme_CanvasMain.GetComponent<_CanvasMain_TongBu_S>().blackBoard;

        // The line holds x, y and z of the camera, x, y and z of the look-at point, then x and y
        // of the mask's anchored position, formatted with the current culture.
        streamWriter.WriteLine("Camera的position为:" + "x=" + gameObject.transform.position.x + "," + "y="
        + gameObject.transform.position.y + "," + "z=" + gameObject.transform.position.z + "  "
        + "视野中心位置为：" + "x=" + Lab3D.labScene.lookAtPositionNow1.x + "," + "y="
        + Lab3D.labScene.lookAtPositionNow1.y + "," + "z=" + Lab3D.labScene.lookAtPositionNow1.z
        + "第四块遮罩的位置为：" + "x=" + blackBoard.GetComponent<RectTransform>().anchoredPosition.x + "," + "y="
        + blackBoard.GetComponent<RectTransform>().anchoredPosition.y);
        streamWriter.Flush();
        streamWriter.Dispose();
        streamWriter.Close();
    }

    #region Function

    /// <summary>
    /// 委托函数
    /// </summary>
    private delegate void Fun();

    /// <summary>
    /// 利用托管线程时间的协程来支持委托，以延时执行
    /// </summary>
    /// <param name="time"></param>
    /// <param name="function"></param>
    /// <returns></returns>
    IEnumerator Wait(float time, Fun function)
    {
        // WaitForSeconds counts scaled time, so the callback is held back while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(time);
        if (function != null)
            function();
    }


    #endregion

    /// <summary>
    /// 加载指定的VR设备，并重新指定VR头显
    /// </summary>
    /// <param name="name">设备名称</param>
    IEnumerator LoadDevice(string name)
    {
        UnityEngine.XR.XRSettings.LoadDeviceByName(name);
        // LoadDeviceByName takes effect at the end of the frame, so enabling XR must wait one
        // frame.
        yield return null;
        UnityEngine.XR.XRSettings.enabled = true;

        GameObject vrHead = (GameObject)Instantiate(Resources.Load("VR_Head"), new Vector3(0, -0.8587947f, -0.3f), Quaternion.identity);
        foreach (Transform child in vrHead.transform)
        {
            // Only direct children are checked; if none matches, ShowLine.VR_Head keeps its
            // previous value.
            if (child.name == "Camera (eye)")
                ShowLine.VR_Head = child.gameObject;
        }
        ChangeLEDShow("Canvas_Warning");

        // Input restarts from a released mouse state after the switch.
        Lab3D.mouseState = MouseState.UP;
        isFirstMouseDown = false;
    }

    public delegate void ChangeFrame(float fps);

    public delegate void ChangeQuality(int i);

    /// <summary>
    /// 结构体，用于获得当前屏幕分辨率
    /// </summary>
    private struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
