/*
 * Removes objects from the scene as this canvas wakes. Each name or hierarchy path in a fixed list
 * is looked up, and any match is destroyed at once. Matches are removed only if they already exist
 * and are active at that moment.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 通用脚本。方便统计场景内部物体
/// </summary>
public class Canvas_S : MonoBehaviour
{
    private void Awake()
    {
        GameObject go;

        // GameObject.Find returns only active objects, so an inactive match is left in place.
        go = GameObject.Find("DemoUi(Clone)");
        if (go != null)
        {
            // DestroyImmediate removes the object within this call, so later Find calls here, and
            // other scripts in the same frame, no longer see it.
            DestroyImmediate(go);
        }

        go = GameObject.Find("_CanvasMain");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        go = GameObject.Find("DemoUi");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        // A name containing "/" is treated as a path, so this matches only InControl under an
        // object named Scripts, separate from the _Scripts lookup below.
        go = GameObject.Find("Scripts/InControl");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        go = GameObject.Find("LaserPointer");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        go = GameObject.Find("Light");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        go = GameObject.Find("_Scripts/CameraMain_S");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        go = GameObject.Find("Install");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        go = GameObject.Find("_Scripts/InControl");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        go = GameObject.Find("_Scene/Models/MAXIS");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        go = GameObject.Find("_HightLight_Single_S");
        if (go != null)
        {
            DestroyImmediate(go);
        }

        go = GameObject.Find("UIApp_Manager");
        if (go != null)
        {
            DestroyImmediate(go);
        }


    }

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
}
