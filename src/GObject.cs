/*
 * Base component that builds a lookup path from the active scene name and whatever
 * WDTools.GetPathName returns for this transform, and computes it once on first read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// OBject 自定义继承类
/// </summary>
public abstract class GObject : MonoBehaviour
{
    private string pathName;//生成出的物体的路径
    private void Awake()
    {
       
    }

    /// <summary>
    /// 路径
    /// </summary>
    public string PathName
    {
        get
        {
            if (string.IsNullOrEmpty(pathName))
            {
                pathName = SceneManager.GetActiveScene().name + "/" + WDTools.GetPathName(transform);
            }
            return pathName;
        }
        set
        {
            // The given value replaces the scene-name prefix, and the transform path is still
            // appended after a slash.
            pathName = value + "/" + WDTools.GetPathName(transform);
        }
    }
}
