/*
 * Lets the user split an apparatus into its parts and put it back together, with the parts
 * animated by iTween, and keeps the apparatus resting on the floor. Start records the assembled
 * world positions: every child of this object, plus named parts for the "方桌" or "圆桌" tables chosen
 * by _CanvasHomeTongBu_S.prefabname. ChaiFen, for those tables, and Cf, for any other apparatus,
 * use those positions to return parts and flip isAssembled. Both toggles read and write the same
 * isAssembled, so one toggle's call changes the state the other sees. All the static methods
 * depend on a Start having run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Gmeformove : MonoBehaviour
{
    /// <summary>
    /// Tag given to each moved part when it is split; AssembledTag replaces it when the part is put
    /// back.
    /// </summary>
    private const string SplitTag = "SplitPart";

    private const string AssembledTag = "AssembledPart";

    /// <summary>
    /// Name of the UI object whose Image colour ChaiFen changes, and only in its "方桌" branch.
    /// </summary>
    private const string SplitButtonName = "SplitButton";

    /// <summary>
    /// Cf neither moves nor retags a child with this name.
    /// </summary>
    private const string FixedPartName = "Base";

    /// <summary>
    /// Filled by DealParent with the children it detached; after a call it holds that call's
    /// children in their original order.
    /// </summary>
    public static List<Transform> ChildTransform = new List<Transform>();

    public static bool isAssembled = false;

    /// <summary>
    /// Scale factor Cf applies to each recorded child position to get its split position.
    /// </summary>
    private static float k = 2f;

    /// <summary>
    /// Cf and DealParent read gmeApparatus.transform, so calling them before any Start has set this
    /// throws.
    /// </summary>
    public static GameObject gmeApparatus;

    /// <summary>
    /// Multiplies the 0.002 height threshold in Update: 0.002 * 4 = 0.008.
    /// </summary>
    private static int BeiShu = 4;

    /// <summary>
    /// World positions of gmeApparatus's children, indexed by child order. Cf reads bujianpos[i]
    /// for child i, so the children must keep the order and count they had at Start; more children
    /// would index past the list's end.
    /// </summary>
    private static List<Vector3> bujianpos;

    /// <summary>
    /// Assembled positions of the "方桌" parts, recorded in Start and restored by ChaiFen.
    /// </summary>
    private static Vector3 jjgai, jjxin, jjdt;

    /// <summary>
    /// Assembled positions of the "圆桌" parts, recorded in Start and restored by ChaiFen.
    /// </summary>
    private static Vector3 youmapos, biaochipos, panleftpos, panrightpos, panjialeftpos, panjiarightpos,
        hengliangpos, fendupanpos, zhizhenpos, dizuopos, luomuleftpos, luomurightpos;

    static Gmeformove()
    {
        // Created once here, so Start only needs to Clear it and not allocate it.
        bujianpos = new List<Vector3>();
    }

    /// <summary>
    /// Records the assembled layout that ChaiFen and Cf later return to. isAssembled = true marks the
    /// apparatus as assembled, and gmeApparatus holds the last Gmeformove to start, so the static methods act
    /// on that one object only.
    /// </summary>
    private void Start()
    {
        isAssembled = true;
        gmeApparatus = base.gameObject;
        // Clearing first means a later Start replaces the list instead of appending, which keeps
        // index i matched to child i.
        bujianpos.Clear();
        for (int i = 0; i < gmeApparatus.transform.childCount; i++)
        {
            // transform.position is the world position, and the world position is what Cf tweens
            // back to.
            bujianpos.Add(gmeApparatus.transform.GetChild(i).transform.position);
        }

        // Each GameObject.Find below returns null for a missing or inactive object, and reading
        // .transform from null throws, so every named part must be present and active when Start
        // runs.
        if (_CanvasHomeTongBu_S.prefabname == "方桌")
        {
            jjgai = GameObject.Find("jjgai_control").transform.position;
            jjxin = GameObject.Find("jjxin_control").transform.position;
            jjdt = GameObject.Find("jiajiandt").transform.position;
        }

        if (_CanvasHomeTongBu_S.prefabname == "圆桌")
        {
            youmapos = GameObject.Find("yuanmacaidan").transform.position;
            biaochipos = GameObject.Find("biaochi").transform.position;
            panleftpos = GameObject.Find("panleft").transform.position;
            panrightpos = GameObject.Find("panright").transform.position;
            panjialeftpos = GameObject.Find("panjialeft").transform.position;
            panjiarightpos = GameObject.Find("panjiaright").transform.position;
            hengliangpos = GameObject.Find("hengliang").transform.position;
            fendupanpos = GameObject.Find("fendupan").transform.position;
            zhizhenpos = GameObject.Find("zhiqianpin").transform.position;
            dizuopos = GameObject.Find("dizuo").transform.position;
            luomuleftpos = GameObject.Find("luomuleftz").transform.position;
            luomurightpos = GameObject.Find("luomurightz").transform.position;
        }
    }

    private void Update()
    {
        // Clamps the apparatus to the floor at y = 0.
        if (base.transform.position.y < 0f)
        {
            base.transform.position = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
        }

        // A lifted apparatus that is no longer held gets a Rigidbody so it falls. This needs y
        // above 0.008, mouse button 0 up and ShowLine.UseObj null. Rotation is frozen so it drops
        // without tipping, and the return skips the removal check this frame.
        if (base.transform.position.y > 0.002f * BeiShu && !Input.GetMouseButton(0) && ShowLine.UseObj == null)
        {
            if (base.GetComponent<Rigidbody>() == null)
            {
                base.gameObject.AddComponent<Rigidbody>();
            }

            base.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            return;
        }

        // Once below 0.008 the Rigidbody is removed at once, so the object stops. Example:
        // released at y = 0.05, it falls; on the first frame below 0.008 the body is destroyed. At
        // exactly 0.008 neither branch acts.
        if (base.transform.position.y < 0.002f * BeiShu && base.GetComponent<Rigidbody>() != null)
        {
            UnityEngine.Object.DestroyImmediate(base.GetComponent<Rigidbody>());
        }
    }

    /// <summary>
    /// Toggles between split and assembled for the table named by _CanvasHomeTongBu_S.prefabname;
    /// for any other name it does nothing and isAssembled is left unchanged.
    /// </summary>
    public static void ChaiFen()
    {
        // Any prefab name other than the two checked here makes ChaiFen do nothing.
        if (_CanvasHomeTongBu_S.prefabname == "方桌")
        {
            if (isAssembled)
            {
                // Each part is found again by name on every call, so a renamed or inactive part
                // makes the tag assignment below throw.
                GameObject dt = GameObject.Find("jiajiandt");
                GameObject gai = GameObject.Find("jjgai_control");
                GameObject xin = GameObject.Find("jjxin_control");
                GameObject table = GameObject.Find("方桌");
                // SplitTag and AssembledTag must exist in the project's tag list for these
                // assignments to work.
                dt.tag = SplitTag;
                gai.tag = SplitTag;
                xin.tag = SplitTag;
                // Called after the tags change and before the tweens start, in every branch.
                Lab3D.UpdatePlayerAndPlayerControl();
                // The table returns to the origin in 0.2 s while the parts take 0.5 s, because the
                // split targets below are fixed world coordinates.
                iTween.MoveTo(table, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
                // jiajiandt goes to its recorded position in both branches, so splitting does not
                // move it away from its assembled place.
                iTween.MoveTo(dt, iTween.Hash("position", jjdt, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(gai, iTween.Hash("position", new Vector3(0f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(xin, iTween.Hash("position", new Vector3(0f, 0.6f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                // The button is tinted light cyan while split and reset to white on assembling.
                GameObject.Find(SplitButtonName).GetComponent<Image>().color = new Color(0.5019608f, 1f, 1f, 1f);
                // The flag flips only after all tweens are started; the tweens themselves finish
                // later.
                isAssembled = false;
            }
            else
            {
                GameObject dt = GameObject.Find("jiajiandt");
                GameObject gai = GameObject.Find("jjgai_control");
                GameObject xin = GameObject.Find("jjxin_control");
                GameObject table = GameObject.Find("方桌");
                dt.tag = AssembledTag;
                gai.tag = AssembledTag;
                xin.tag = AssembledTag;
                Lab3D.UpdatePlayerAndPlayerControl();
                iTween.MoveTo(table, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(dt, iTween.Hash("position", jjdt, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(gai, iTween.Hash("position", jjgai, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(xin, iTween.Hash("position", jjxin, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                GameObject.Find(SplitButtonName).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                isAssembled = true;
            }
        }
        else if (_CanvasHomeTongBu_S.prefabname == "圆桌")
        {
            // Twelve parts are retagged here. youma is found and moved but keeps its tag.
            if (isAssembled)
            {
                GameObject biaochi = GameObject.Find("biaochi");
                GameObject youma = GameObject.Find("yuanmacaidan");
                GameObject panLeft = GameObject.Find("panleft");
                GameObject panRight = GameObject.Find("panright");
                GameObject panjiaLeft = GameObject.Find("panjialeft");
                GameObject panjiaRight = GameObject.Find("panjiaright");
                GameObject hengliang = GameObject.Find("hengliang");
                GameObject fendupan = GameObject.Find("fendupan");
                GameObject zhizhen = GameObject.Find("zhiqianpin");
                GameObject table = GameObject.Find("圆桌");
                GameObject dizuo = GameObject.Find("dizuo");
                GameObject luomuLeft = GameObject.Find("luomuleftz");
                GameObject luomuRight = GameObject.Find("luomurightz");
                biaochi.tag = SplitTag;
                panLeft.tag = SplitTag;
                panRight.tag = SplitTag;
                panjiaLeft.tag = SplitTag;
                panjiaRight.tag = SplitTag;
                hengliang.tag = SplitTag;
                fendupan.tag = SplitTag;
                zhizhen.tag = SplitTag;
                table.tag = SplitTag;
                dizuo.tag = SplitTag;
                luomuLeft.tag = SplitTag;
                luomuRight.tag = SplitTag;
                Lab3D.UpdatePlayerAndPlayerControl();
                // On split dizuo is retagged but not tweened. Every other part goes to a fixed
                // spot between x = -0.8 and 0.9 at heights 0.5 to 1.
                iTween.MoveTo(table, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(biaochi, iTween.Hash("position", new Vector3(0f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(youma, iTween.Hash("position", new Vector3(-0.3f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(panLeft, iTween.Hash("position", new Vector3(-0.7f, 0.7f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(panRight, iTween.Hash("position", new Vector3(0.9f, 0.8f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(panjiaLeft, iTween.Hash("position", new Vector3(-0.8f, 0.5f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(panjiaRight, iTween.Hash("position", new Vector3(0.8f, 0.5f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(hengliang, iTween.Hash("position", new Vector3(0f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(fendupan, iTween.Hash("position", new Vector3(0f, 0.7f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(zhizhen, iTween.Hash("position", new Vector3(0f, 1f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(luomuLeft, iTween.Hash("position", new Vector3(-0.5f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(luomuRight, iTween.Hash("position", new Vector3(0.5f, 0.9f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                isAssembled = false;
            }
            else
            {
                GameObject biaochi = GameObject.Find("biaochi");
                GameObject youma = GameObject.Find("yuanmacaidan");
                GameObject panLeft = GameObject.Find("panleft");
                GameObject panRight = GameObject.Find("panright");
                GameObject panjiaLeft = GameObject.Find("panjialeft");
                GameObject panjiaRight = GameObject.Find("panjiaright");
                GameObject hengliang = GameObject.Find("hengliang");
                GameObject fendupan = GameObject.Find("fendupan");
                GameObject zhizhen = GameObject.Find("zhiqianpin");
                GameObject table = GameObject.Find("圆桌");
                GameObject dizuo = GameObject.Find("dizuo");
                GameObject luomuLeft = GameObject.Find("luomuleftz");
                GameObject luomuRight = GameObject.Find("luomurightz");
                biaochi.tag = AssembledTag;
                panLeft.tag = AssembledTag;
                panRight.tag = AssembledTag;
                panjiaLeft.tag = AssembledTag;
                panjiaRight.tag = AssembledTag;
                hengliang.tag = AssembledTag;
                fendupan.tag = AssembledTag;
                zhizhen.tag = AssembledTag;
                table.tag = AssembledTag;
                dizuo.tag = AssembledTag;
                luomuLeft.tag = AssembledTag;
                luomuRight.tag = AssembledTag;
                Lab3D.UpdatePlayerAndPlayerControl();
                iTween.MoveTo(table, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
                // Each part returns to the world position Start recorded for it.
                iTween.MoveTo(biaochi, iTween.Hash("position", biaochipos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(youma, iTween.Hash("position", youmapos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(panLeft, iTween.Hash("position", panleftpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(panRight, iTween.Hash("position", panrightpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(panjiaLeft, iTween.Hash("position", panjialeftpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(panjiaRight, iTween.Hash("position", panjiarightpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(hengliang, iTween.Hash("position", hengliangpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(fendupan, iTween.Hash("position", fendupanpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(zhizhen, iTween.Hash("position", zhizhenpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                // dizuo is tweened back to dizuopos even though splitting left it where it was.
                iTween.MoveTo(dizuo, iTween.Hash("position", dizuopos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(luomuLeft, iTween.Hash("position", luomuleftpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                iTween.MoveTo(luomuRight, iTween.Hash("position", luomurightpos, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                isAssembled = true;
            }
        }
    }

    public static void Cf()
    {
        // Toggles the generic apparatus: when isAssembled is true every child except the one named
        // FixedPartName moves out to k times its recorded position, otherwise back to it; isAssembled flips
        // only after the loop.
        if (isAssembled)
        {
            for (int i = 0; i < gmeApparatus.transform.childCount; i++)
            {
                // Index i is used both for the child and for bujianpos[i], which is why the child
                // order has to match Start's.
                if (gmeApparatus.transform.GetChild(i).name != FixedPartName)
                {
                    gmeApparatus.transform.GetChild(i).tag = SplitTag;
                    // This call and the origin tween below run again for every moved child, not
                    // once per toggle.
                    Lab3D.UpdatePlayerAndPlayerControl();
                    iTween.MoveTo(gmeApparatus, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
                    // With k = 2, a part recorded at (0.1, 0.3, 0) goes to (0.2, 0.6, 0). The
                    // scaling is about the world origin, which is why gmeApparatus is first tweened to
                    // Vector3.zero.
                    iTween.MoveTo(gmeApparatus.transform.GetChild(i).gameObject, iTween.Hash("position", k * bujianpos[i], "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                }
            }

            isAssembled = false;
        }
        else
        {
            for (int i = 0; i < gmeApparatus.transform.childCount; i++)
            {
                if (gmeApparatus.transform.GetChild(i).name != FixedPartName)
                {
                    gmeApparatus.transform.GetChild(i).tag = AssembledTag;
                    Lab3D.UpdatePlayerAndPlayerControl();
                    iTween.MoveTo(gmeApparatus, iTween.Hash("position", Vector3.zero, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCubic));
                    // Returns the child to the world position Start recorded for that index.
                    iTween.MoveTo(gmeApparatus.transform.GetChild(i).gameObject, iTween.Hash("position", bujianpos[i], "time", 0.5f, "easetype", iTween.EaseType.easeInOutCubic));
                }
            }

            isAssembled = true;
        }
    }

    /// <summary>
    /// Sets gmeApparatus's rotation to zero while its children keep their world poses: each child is detached,
    /// the parent is rotated, then the child is reattached.
    /// </summary>
    public static void DealParent()
    {
        ChildTransform.Clear();
        // The children are copied into a list first, because reparenting while enumerating
        // gmeApparatus.transform would change the collection being walked.
        List<Transform> children = new List<Transform>();
        foreach (Transform child in gmeApparatus.transform)
        {
            children.Add(child);
        }

        foreach (Transform child in children)
        {
            child.SetParent(null);
            // ChildTransform is static; it is cleared at the start of each call, so the reattach
            // loop below reparents only this call's children.
            ChildTransform.Add(child);
        }

        // The children are detached at this point, so resetting the parent's rotation does not
        // carry them with it.
        gmeApparatus.transform.eulerAngles = Vector3.zero;
        foreach (Transform child in ChildTransform)
        {
            // SetParent keeps each child's world pose by default. Reattaching in list order
            // restores the original child order, so bujianpos indices still line up.
            child.SetParent(gmeApparatus.transform);
        }
    }

    public static void AddTc(GameObject obj)
    {
        // AddTc adds the component once; calling it again leaves an existing TCControler and its
        // settings unchanged.
        if (obj.GetComponent<TCControler>() != null)
        {
            return;
        }

        obj.AddComponent<TCControler>();
        TCControler controler = obj.gameObject.GetComponent<TCControler>();
        // tcRotate is 90 degrees about x. min is set to (-4, 0, 0) and max to (4, 4, 0), so min
        // and max are equal on z.
        controler.tcRotate = new Vector3(90f, 0f, 0f);
        controler.min.x = -4f;
        controler.min.y = 0f;
        controler.min.z = 0f;
        controler.max.x = 4f;
        controler.max.y = 4f;
        controler.max.z = 0f;
    }
}
