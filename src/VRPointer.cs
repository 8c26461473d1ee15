/*
 * Drives UI interaction from a VR controller ray each time Process is called. It casts through the
 * EventSystem's raycasters from the ShowLine ray origin and direction. It then hands the pointer
 * data and hit list to each watcher in a fixed order, and writes the first hit back into ShowLine
 * state. All of this is skipped while ShowLine.UseObj is set or ShowLine.Droping is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.XR;

public class VRPointer : MonoBehaviour
{
    /// <summary>
    /// Created once and reused, so any state stored on it carries from one Process call to the
    /// next.
    /// </summary>
    PointerEventData m_pointerData;

    /// <summary>
    /// Looked up on each access, so this component must sit on the same GameObject as the
    /// EventSystem.
    /// </summary>
    EventSystem m_eventSystem
    {
        get
        {
            return GetComponent<EventSystem>();
        }
    }

    public interface IWatcher
    {
        void Process(PointerEventData pointData, List<RaycastResult> raycastResults);

    }

    public void Process()
    {
        if (ShowLine.UseObj != null)
        {
            return;
        }

        if (ShowLine.Droping)
        {
            return;
        }

        // The search for an object named VPupes repeats on every call while none is assigned; if
        // several exist, the last one found wins.
        if (ShowLine.IsShowUIPoint && ShowLine.UIHit_Sign == null)
        {
            GameObject[] gos = SceneManager.GetActiveScene().GetRootGameObjects();

            for (int i = 0; i < gos.Length; i++)
            {
                Transform[] ts = gos[i].GetComponentsInChildren<Transform>(true);
                for (int j = 0; j < ts.Length; j++)
                {
                    if (ts[j].name == "VPupes")
                    {
                        ShowLine.UIHit_Sign = ts[j].gameObject;
                    }
                }
            }
        }

        if (m_pointerData == null)
        {
            m_pointerData = new PointerEventData(m_eventSystem);
        }

        ///射线检测的结果
        List<RaycastResult> results = RaycastAll(ref m_pointerData);//射线发射的结果
        ///一个个检测
        foreach (IWatcher watcher in m_watchers)
        {
            ///这个的处理是具体的 比如处理注视选中
            watcher.Process(m_pointerData, results);
        }

        // results[0] is the first entry in the EventSystem's sorted order, and it supplies the UI
        // point and hit object.
        if (results.Count != 0)
        {
            if (ShowLine.UseObj == null)
            {
                ShowLine.IsVRUI = true;
            }

            ShowLine.UIPoint = results[0].worldPosition;
            ShowLine.UIHitObj = results[0].gameObject;

            if (ShowLine.IsShowUIPoint)
            {
                if (ShowLine.UIHit_Sign != null)
                {
                    // A NaN x coordinate is treated as an unusable hit point, so the marker is
                    // hidden instead of moved there.
                    if (!float.IsNaN(ShowLine.UIPoint.x))
                    {
                        ShowLine.UIHit_Sign.SetActive(true);
                        ShowLine.UIHit_Sign.transform.position = ShowLine.UIPoint;
                    }
                    else
                    {
                        ShowLine.UIHit_Sign.SetActive(false);
                    }
                }
            }
            else
            {
                if (ShowLine.UIHit_Sign != null && ShowLine.UIHit_Sign.activeSelf)
                {
                    ShowLine.UIHit_Sign.SetActive(false);
                }
            }
        }
        else
        {
            if (ShowLine.UseObj == null)
            {
                ShowLine.IsVRUI = false;
            }

            if (ShowLine.UIHit_Sign != null)
            {
                ShowLine.UIHit_Sign.SetActive(false);
            }
        }
    }


    ///创建一个list记录射线TM所碰到的东西
    private List<RaycastResult> RaycastAll(ref PointerEventData pointData)
    {

        // The ray travels in the current raycast's worldPosition and worldNormal fields, and
        // WorldCanvasRaycast reads them back to build its Ray.
        pointData.pointerCurrentRaycast = new RaycastResult()
        {
            worldPosition = ShowLine.RayOrigin.transform.position,
            worldNormal = ShowLine.VRcontroller_dir,
        };

        List<RaycastResult> raycastResults = new List<RaycastResult>();
        // Every active raycaster appends to the list, and the EventSystem sorts it before
        // returning.
        m_eventSystem.RaycastAll(pointData, raycastResults);
        return raycastResults;
    }

    //获取属性当前在用的物体
    private GameObject GetSelectedObject()
    {
        return m_eventSystem.currentSelectedGameObject;
    }

    private void NewObjectSelected(GameObject obj)
    {
        m_eventSystem.SetSelectedGameObject(obj);
    }

    ///枚举我们关心的物体、将他们放到watcher数组中
    private IWatcher[] m_watchers
    {
        get
        {
            if (__watchers == null)
            {
                //待处理的事情
                __watchers = new IWatcher[]{

                new UI_EnterExit(),//处理物体滑上去滑下来的状态
                 new UI_SelectDeslect(GetSelectedObject, NewObjectSelected),//选中取消物体
                 new UI_DownUpClick(),//击键抬起物体
                 new UI_Drag(),
                 new UI_Scroll(),
                };

            }
            return __watchers;
        }
    }
    private IWatcher[] __watchers;

}
