/*
 * Drives a timed blink on one UI target held in static fields, so any code can call SetUIHighLight
 * while an instance of this component in the scene does the work each frame. Update advances a
 * shared clock and, while the switch is on, HighLight toggles between highlight and normal colours
 * at a fixed rate until the toggle budget is used up. Before each highlight the current colours
 * are pushed into static lists, and the restore step reads them back by array index, or by index 0
 * for a single target. CloseUIHighLight restores the normal colour if needed, then clears the
 * target, the lists and the counter.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class _JDUIHighLightMgr_S : MonoBehaviour
{
    // highLightObj暂支持以下几种UI类型：
    // 1. Selectable
    // 2. MaskableGraphics
    // 3. Selectable或MaskableGraphics数组
    // 4. 由以上三种组成的数组

    public Color highLightColor;            //高亮颜色
    /// <summary>
    /// Each blink is two colour toggles, so a run stops when totalCount reaches twice this value.
    /// </summary>
    public int highLightCount;              //一次闪烁次数
    public static bool isUIHighLighting;    //控制开关
    public static object highLightObj;      //高亮的物体
    /// <summary>
    /// Counts toggles, not blinks; it is shared by all instances and reset only in
    /// ReSetUIHighLight.
    /// </summary>
    private static int totalCount;          //总次数
    /// <summary>
    /// Per-instance total of unscaled seconds since the last toggle, so blinking continues even
    /// when the time scale is zero.
    /// </summary>
    private float tmpTime;                  //闪烁计时器
    private float frequency = 2;            //一秒闪烁次数

    /// <summary>
    /// Tells CloseUIHighLight whether colours must be restored before the reset.
    /// </summary>
    private static bool isHighLightColor;                           //判断是否正处于高亮状态
    private static ColorBlock tmpCb;                                //选项组的原始ColorBlock
    /// <summary>
    /// Both lists grow on every highlight toggle and are cleared only at reset, so index i always
    /// points at the values recorded on the first pass.
    /// </summary>
    private static List<Color> tmpHighLightColorList = new List<Color>();   //高亮的临时Color列表
    private static List<Color> tmpNormalColorList = new List<Color>();      //正常状态Color列表

    private static ChangeType tmpCt;                                //记录更改方式

    public enum ChangeType
    {
        relative,
        irrelative
    }

    /// <summary>
    /// Scaled seconds since Start; it is static so that the static SetUIHighLight can refuse calls
    /// during the first three seconds.
    /// </summary>
    private static float time;                                      //计时器

    #region 周期性调用
    
    //使用说明：
    //1. 高亮调用方式：_JDUIHighLightMgr_S.SetUIHighLight(UIobj);即可实现对UIobj的高亮，例如：_JDUIHighLightMgr_S.SetUIHighLight(this.topBtnGroup);
    //2. 对于Selectable选择关联方式。
    //      Relative：颜色变为其原有的highlightedColor
    //      Irrelative：颜色直接变为高亮颜色
    //      MaskableGraphic总是直接变为高亮颜色
    //      此外，额外注意：有些Button将highlight的颜色和normal的颜色搞成一样的了，这样Relative方式下无论怎么变都不会改变颜色

    private void Start() {
        // Start resets the shared clock and replaces any inspector value of highLightColor with a
        // mid grey.
        time = 0;
        highLightColor = new Color(0.4f, 0.4f, 0.4f);
    }

    private void Update() {
        time += Time.deltaTime;
        UpdateHighLighting();
    }

    private void UpdateHighLighting() {
        if (!isUIHighLighting) {
            return;
        }
        // A null target with the switch on is logged, and the switch is turned off before anything
        // is cast or coloured.
        if (highLightObj == null) {
            Debug.Log(this.gameObject.name + ": high light switch is on but obj is null");
            isUIHighLighting = false;
            return;
        }
        HighLight(highLightObj, frequency, highLightCount, tmpCt);
    }

    #endregion

    #region 高亮设置（外部调用）

    /// <summary>
    /// 设置需要高亮的UI
    /// </summary>
    /// <param name="obj">高亮物体</param>
    /// <param name="ct">更改方式</param>
    public static void SetUIHighLight(object obj, ChangeType ct = ChangeType.relative) {
        // Requests made before the shared clock reaches 3 s are dropped without any message.
        if (time < 3) return;
        // A different target first gets its old colours restored and its records cleared; an equal
        // target keeps the running count and state, so asking for it again does not restart the
        // blink.
        if (highLightObj != null && !isSameHighLightObj(obj)) {     //如果设置过且和之前设置的不同
            CloseUIHighLight();
        }
        isUIHighLighting = true;
        highLightObj = obj;
        tmpCt = ct;
    }

    #endregion

    #region 高亮物体参数

    /// <summary>
    /// Equality is by GameObject name, not by reference, so two separate components with the same
    /// name count as the same target. Arrays match only when their lengths agree and each pair has
    /// the same kind and name; an element of any other type makes them differ.
    /// </summary>
    private static bool isSameHighLightObj(object obj) {
        //高亮物体都为MaskableGraphic
        if (obj is MaskableGraphic) {
            if (!(highLightObj is MaskableGraphic)) {
                return false;
            }
            if (((MaskableGraphic)obj).name == ((MaskableGraphic)highLightObj).name) {
                return true;
            }
            else {
                return false;
            }
        }

        //高亮物体都为Selectable
        else if (obj is Selectable) {
            if (!(highLightObj is Selectable)) {
                return false;
            }
            if(((Selectable)obj).name == ((Selectable)highLightObj).name) {
                return true;
            }
            else {
                return false;
            }
        }

        //高亮物体皆为数组
        else if(obj is object[]) {
            if (!(highLightObj is object[])) {
                return false;
            }
            object[] objs = (object[])obj;
            object[] highLightObjs = (object[])highLightObj;
            if (objs.Length != highLightObjs.Length) {
                return false;
            }
            else {
                for (int i = 0; i < objs.Length; i++) {
                    if (objs[i] is MaskableGraphic) {
                        if (!(highLightObjs[i] is MaskableGraphic)) {
                            return false;
                        }
                        if(((MaskableGraphic)objs[i]).name != ((MaskableGraphic)highLightObjs[i]).name) {
                            return false;
                        }
                    }
                    else if (objs[i] is Selectable) {
                        if (!(highLightObjs[i] is Selectable)) {
                            return false;
                        }
                        if(((Selectable)objs[i]).name != ((Selectable)highLightObjs[i]).name) {
                            return false;
                        }
                    }
                    else {
                        return false;
                    }
                }
                return true;
            }
        }
        // Any other type, null included, is treated as a different target.
        return false;
    }
    #endregion

    #region 高亮API

    /// <summary>
    /// 控制高亮闪烁
    /// </summary>
    /// <param name="obj">高亮物体</param>
    /// <param name="frequency">频率</param>
    /// <param name="count">次数</param>
    private void HighLight(object obj ,float frequency, int count ,ChangeType ct = ChangeType.relative) {
        tmpTime += Time.unscaledDeltaTime;

        // The colours toggle every 1 / frequency seconds, every half second at 2.
        if (tmpTime > 1 / frequency) {
            if (isHighLightColor) {
                ChangeNormalColor(obj, ct);
            }
            else {
                ChangeHighLightColor(obj, ct);
            }
            tmpTime = 0;
            totalCount++;
        }

        // Example: count 3 gives six toggles, starting with highlight, so the sixth leaves normal
        // colours and closing only resets; count 0 closes in this same call.
        if (totalCount >= 2 * count) {
            CloseUIHighLight();
            return;
        }
    }

    /// <summary>
    /// 关闭UI高亮
    /// </summary>
    public static void CloseUIHighLight() {
        // Colours are restored only when the last toggle left them highlighted; as a static entry
        // point this also lets callers stop a blink early.
        if (isHighLightColor) {
            ChangeNormalColor(highLightObj, tmpCt);
        }
        ReSetUIHighLight();
    }

    /// <summary>
    /// 重设UI状态
    /// </summary>
    private static void ReSetUIHighLight() {
        // tmpTime is per instance and is not cleared here, so the first toggle of the next run can
        // come sooner than the full interval.
        totalCount = 0;
        tmpHighLightColorList.Clear();        //临时高亮列表清空
        tmpNormalColorList.Clear();           //正常颜色列表清空
        highLightObj = null;
        isUIHighLighting = false;
    }

    /// <summary>
    /// 改变物体高亮颜色
    /// </summary>
    /// <param name="obj">高亮物体</param>
    private void ChangeHighLightColor(object obj, ChangeType ct = ChangeType.relative) {
        // Each element is passed its own index, so its recorded colours land at the position the
        // restore pass reads.
        if (obj is object[]) {                  //Selectable[]或MaskableGraphic[]
            object[] tmp = (object[])obj;
            for (int i = 0; i < tmp.Length; i++) {
                ChangeHighLightColorSingle(tmp[i], ct, i);
            }
        }
        else {                                  //Selectable或MaskableGraphic
            ChangeHighLightColorSingle(obj, ct);
        }
        isHighLightColor = true;
    }

    /// <summary>
    /// 改变物体高亮颜色
    /// </summary>
    /// <param name="obj">高亮物体</param>
    private void ChangeHighLightColorSingle(object obj, ChangeType ct = ChangeType.relative , int i = -1) {
        Selectable tmpSelectable;
        MaskableGraphic tmpMaskableGraphic;
        if (obj is Selectable) {                //Selectable
            tmpSelectable = (Selectable)obj;
            // ColorBlock is a struct, so the copy is edited and then written back through colors
            // for the change to take effect.
            tmpCb = tmpSelectable.colors;
            tmpNormalColorList.Add(tmpCb.normalColor);
            if (ct == ChangeType.relative) {
                tmpHighLightColorList.Add(tmpCb.highlightedColor);
                if(i != -1) {
                    // With index i, the colour read back is the one recorded on the first pass,
                    // not necessarily the one just added.
                    tmpCb.normalColor = tmpHighLightColorList[i];
                }
                else {
                    tmpCb.normalColor = tmpHighLightColorList[0];
                }
            }
            else if (ct == ChangeType.irrelative) {
                tmpCb.normalColor = highLightColor;
            }
            if (tmpSelectable != null) {
                tmpSelectable.colors = tmpCb;
            }
        }
        else if (obj is MaskableGraphic) {      //MaskableGraphic
            tmpMaskableGraphic = (MaskableGraphic)obj;
            // The previous colour is recorded before being overwritten so ChangeNormalColorSingle
            // can put it back.
            tmpNormalColorList.Add(tmpMaskableGraphic.color);
            if (tmpMaskableGraphic != null) {
                tmpMaskableGraphic.color = highLightColor;
            }
        }
        else {
            // An element of any other type ends the whole highlight run, not just this element.
            Debug.Log(this.gameObject.name + ": high light obj doesn't have the valid type");
            CloseUIHighLight();
            return;
        }
    }

    /// <summary>
    /// 恢复物体正常颜色
    /// </summary>
    /// <param name="obj">高亮物体</param>
    private static void ChangeNormalColor(object obj, ChangeType ct = ChangeType.relative) {
        if (obj is object[]) {                  //Selectable[]或MaskableGraphic[]
            object[] tmp = (object[])obj;
            for(int i = 0; i < tmp.Length; i++) {
                ChangeNormalColorSingle(tmp[i], ct, i);
            }
        }
        else {                                  //Selectable或MaskableGraphic
            ChangeNormalColorSingle(obj ,ct);
        }
        isHighLightColor = false;
    }

    /// <summary>
    /// 恢复物体正常颜色
    /// </summary>
    /// <param name="obj">高亮物体</param>
    private static void ChangeNormalColorSingle(object obj, ChangeType ct = ChangeType.relative, int i = -1) {
        Selectable tmpSelectable;
        MaskableGraphic tmpMaskableGraphic;
        if (obj is Selectable) {                //Selectable
            tmpSelectable = (Selectable)obj;
            tmpCb = tmpSelectable.colors;
            // The slot matches the element's array position; a single target reads slot 0, the
            // first colour recorded for it.
            if(i != -1) {
                tmpCb.normalColor = tmpNormalColorList[i];
            }
            else {
                tmpCb.normalColor = tmpNormalColorList[0];
            }
            if(tmpSelectable != null) {
                tmpSelectable.colors = tmpCb;
            }
        }
        else if(obj is MaskableGraphic) {       //MaskableGraphic
            tmpMaskableGraphic = (MaskableGraphic)obj;
            if(i != -1) {
                tmpMaskableGraphic.color = tmpNormalColorList[i];
            }
            else {
                tmpMaskableGraphic.color = tmpNormalColorList[0];
            }
        }
    }
    #endregion

}
