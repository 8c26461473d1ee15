/*
 * Mirrors this object's inspector movement settings into an entry in the shared Lab3D.tranCtrls
 * list. Awake adds the entry, Refresh copies edited values into it, and RemoveTC takes it out.
 * Update either records or restores the object's local position, depending on its tag and layer.
 */
using UnityEngine;

public partial class TCControler : MonoBehaviour
{
    public int tcType;
    public bool isLocal;
    public bool isCheckMinMax;
    public Vector3 tcPosition;
    public Vector3 tcRotate;
    public Vector3 max;
    public Vector3 min;
    public Vector3 lineBegin;
    public Vector3 lineEnd;
    Vector3 localPosition;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // Each Awake adds a new entry. Refresh and RemoveTC later find that entry by comparing its
        // gameObject with this one.
        Lab3D.TranslateControl tempTC = new Lab3D.TranslateControl();
        tempTC.type = tcType;
        tempTC.isLocal = isLocal;
        tempTC.gameObject = gameObject;
        tempTC.position = tcPosition;
        tempTC.rotate = tcRotate;
        tempTC.max = max;
        tempTC.min = min;
        tempTC.lineBegin = lineBegin;
        tempTC.lineEnd = lineEnd;
        tempTC.isCheckMinMax = isCheckMinMax;
        tempTC.max.y = max.y;
        tempTC.max.z = max.z;
        Lab3D.tranCtrls.Add(tempTC);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // This first local position is the value Update restores until the object is on the bench
        // layer.
        localPosition = gameObject.transform.localPosition;//获取轨道的本地坐标
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()//修正物体的localPosition,否则实验退出运行后恢复默认值时会报错
    {
        // Only objects tagged "Grab Object" have their position recorded or corrected.
        if (gameObject.tag != "Grab Object")
            return;
        // On the "Physical Bench" layer the object may move and its position is recorded. On any
        // other layer it is snapped back to the last recorded position.
        if (gameObject.layer == LayerMask.NameToLayer("Physical Bench"))
            localPosition = gameObject.transform.localPosition;  //更新轨道上物体的本地坐标
        else
            gameObject.transform.localPosition = localPosition;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Refresh()
    {
        // When no entry matches, for example after RemoveTC, Refresh changes nothing.
        Lab3D.TranslateControl tempTC = Lab3D.FindTCByGameObject(gameObject);
        if (tempTC == null)
            return;
        tempTC.type = tcType;
        tempTC.isLocal = isLocal;
        tempTC.position = tcPosition;
        tempTC.rotate = tcRotate;
        tempTC.max = max;
        tempTC.min = min;
        tempTC.lineBegin = lineBegin;
        tempTC.lineEnd = lineEnd;
        tempTC.isCheckMinMax = isCheckMinMax;
        tempTC.max.y = max.y;
        tempTC.max.z = max.z;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void RemoveTC()
    {
        for (int i = 0; i < Lab3D.tranCtrls.Count; i++)
        {
            // Matches by object, so only this object's own entry is removed.
            if (Lab3D.tranCtrls[i].gameObject == gameObject)
            {
                // Returning right after the removal ends the loop before any shifted indices are
                // visited, so at most one entry is removed.
                Lab3D.tranCtrls.Remove(Lab3D.tranCtrls[i]);
                return;
            }
        }
    }
}
