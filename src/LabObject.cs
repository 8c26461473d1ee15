/*
 * Holds the editable state of one lab scene object (names, guid, physics flags, per-axis limits,
 * link lists, switch values, 3D text settings and free-form data lists) and moves that state
 * between objects and binary streams. Copy, Save and Load each walk the fields in a fixed order
 * and end by calling a virtual hook (SubCopy, SubSave, SubLoad) so a subclass can add its own
 * state after the base fields. Save and Load must match field for field in order and type, because
 * the stream holds only values and list counts, not field names. Save also reads the live gmeObj
 * transform, so gmeObj must be set first; Load only fills fields and lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using static Lab3D;

public partial class LabObject
{
    /// <summary>
    /// Neither Copy, Save nor Load touches this field, so it is not carried into copies or files.
    /// </summary>
    public string strClassName;
    /// <summary>
    /// Scene object this data describes. Save reads its transform, but neither Copy nor Load
    /// assigns it, so a copied or loaded object still needs its own gmeObj before it can be saved.
    /// </summary>
    public GameObject gmeObj;

    public string name;         // 显示名称
    public string showName;
    public string parentName;
    public string prefabName; // 对象预设类型
    public string settingDialogName;
    public string type;     // 物体类型
    /// <summary>
    /// Identity that links refer to. It is written and read as a length-prefixed string like the
    /// other names.
    /// </summary>
    public string guid;
    public bool isFreeObject;           // 是否自由对象
    public bool isCastShadows;
    public bool isCollider;
    public bool isTrigger;
    public bool isSeparateXZ;
    public bool isRigidbody;
    public bool isUseGravity;
    public bool isKinematic;
    public float mass;
    public bool isDetectCollisions;
    public int collisionDetectionMode;

    public int interpolationMode;

    /// <summary>
    /// Twelve per-axis limit codes, each stored as a 32-bit int. Save writes the P and E sets just
    /// before the position and angle ranges, and the V and AV sets just before the velocity ranges.
    /// </summary>
    public int limitPXType, limitPYType, limitPZType;
    public int limitEXType, limitEYType, limitEZType;
    public int limitVXType, limitVYType, limitVZType;
    public int limitAVXType, limitAVYType, limitAVZType;

    public List<TranslateControl> translateControls;
    public List<LinkByProperty> linkByPropertys;
    public List<LinkToProperty> linkToPropertys;
    public List<LinkedTo> linkedTos;
    public List<LinkedBy> linkedBys;
    /// <summary>
    /// Lives only in memory: Copy, Save and Load all leave this list alone.
    /// </summary>
    public List<GameObject> gmeLinkByColliders;    // 碰撞者列表

    /// <summary>
    /// The three switch flags and fSwitch values are saved and loaded, but Copy does not copy them,
    /// so a copy keeps its own.
    /// </summary>
    public bool isSwitchOn1;
    public bool isSwitchOn2;
    public bool isSwitchOn3;
    public float fSwitch1;
    public float fSwitch2;
    public float fSwitch3;
    public string textString;         // 三维文本
    public Color textColor;
    public float textSize;
    public bool isTextActive;
    public bool isTextShadow;
    /// <summary>
    /// Each data list is saved as an Int32 count followed by its items, so an empty list still
    /// takes 4 bytes in the stream.
    /// </summary>
    public List<int> intDates;
    public List<float> floatDates;
    public List<string> strDates;

    public bool isMenuEnable;
    public bool isMenuAutoControl;
    public LabMenu labMenu;
    public bool isUpdatedLinkTosPosition;
    public bool isPlayerControlSelected;
    public bool isDianRaning;
    public bool isXiMieing;
    public bool isChuiFeng;
    public bool isSongKaiIng;
    public bool isChanged;
    public bool isMouseOperateEnable;

    // 初始位置、角度、缩放
    public Vector3 position0;
    /// <summary>
    /// Save overwrites position0, eulerAngles0 and scale0 from gmeObj just before writing them, so
    /// whatever was stored here earlier is replaced by the current pose.
    /// </summary>
    public Vector3 eulerAngles0;
    public Vector3 scale0;
    // 位置、角度、速度、角速度的限制范围
    public Vector3 limitMinPosition, limitMaxPosition;
    public Vector3 limitMinEulerAngles, limitMaxEulerAngles;
    public Vector3 limitMinVelocity, limitMaxVelocity;
    public Vector3 limitMinAngleVelocity, limitMaxAngleVelocity;
    public Vector3 centerOfMass;
    public Vector3 textPosition;        // 三维文本位置
    /// <summary>
    /// Saved as a count and then three floats per vector. Two vectors take 4 + 2 × 12 = 28 bytes.
    /// </summary>
    public List<Vector3> vector3Dates;
    public Vector3 limitMinScale;

    // 连接类型；"(Strong3)" 为 Lab3D.AddTCBoxA 加在桌面上的连接（只对齐 z）
    public const string strNone = "(Strong3)";
    public const string LINKTYPE_WS = "(Strong3)";
    public const string LINKTYPE_RIGID1 = "(Strong3)";
    public const string LINKTYPE_RIGID2 = "Rigid2";
    public const string LINKTYPE_SC = "SC";
    // 连接点名称：任意
    public const string LINKNAMESW_ALL = "ALL";
    // 对象类型
    public const string TYPE_ZQ = "ZQ";
    public const string NAME_TYPE_TCBoxA = "_TCBoxA";
    // 三维文本的父对象名
    public const string Texts = "Texts";

    // 鼠标操作状态（Lab3D.mouseState 的取值）
    public enum CtrlState
    {
        mouseDown = 1
    }

    /// <summary>
    /// 限制类型：0 不限制，1 固定为最小值，2 限制在最小值与最大值之间（见 Lab3D.FixPosition）
    /// </summary>
    public static class lmType
    {
        public const int Free = 0;
        public const int Fixed = 1;
        public const int Adjust = 2;
    }

    /// <summary>
    /// 新对象带一个唯一的 guid（链接按 guid 找对象）与空的链接表、数据表。
    /// </summary>
    public LabObject()
    {
        name = "";
        showName = "";
        parentName = "";
        prefabName = "";
        settingDialogName = "";
        type = "";
        guid = System.Guid.NewGuid().ToString();
        textString = "";
        // These lists are created once and never replaced. Copy clears and refills them, but Load
        // only appends to them, so Load expects an object just made by this constructor.
        translateControls = new List<TranslateControl>();
        linkByPropertys = new List<LinkByProperty>();
        linkToPropertys = new List<LinkToProperty>();
        linkedTos = new List<LinkedTo>();
        linkedBys = new List<LinkedBy>();
        gmeLinkByColliders = new List<GameObject>();
        intDates = new List<int>();
        floatDates = new List<float>();
        strDates = new List<string>();
        vector3Dates = new List<Vector3>();
    }
    #region copy save load
    /// <summary>
    /// Empty hook that Copy calls last. An override copies subclass state after every base field is
    /// already set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SubCopy(LabObject from)
    {
    }
    /// <summary>
    /// Copies state from another object into this one in place. Unlike Save and Load, its field
    /// order has no format to match. It skips gmeObj, strClassName, the switch values, the menu and
    /// mouse flags and gmeLinkByColliders.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Copy(LabObject from)
    {
        limitMaxPosition = from.limitMaxPosition;
        limitMinPosition = from.limitMinPosition;
        position0 = from.position0;
        eulerAngles0 = from.eulerAngles0;
        scale0 = from.scale0;

        limitMinVelocity = from.limitMinVelocity;
        limitMaxVelocity = from.limitMaxVelocity;
        limitMinAngleVelocity = from.limitMinAngleVelocity;
        limitMaxAngleVelocity = from.limitMaxAngleVelocity;

        limitMaxEulerAngles = from.limitMaxEulerAngles;
        limitMinEulerAngles = from.limitMinEulerAngles;

        centerOfMass = from.centerOfMass;
        settingDialogName = from.settingDialogName;
        isFreeObject = from.isFreeObject;
        isCastShadows = from.isCastShadows;
        isCollider = from.isCollider;
        isTrigger = from.isTrigger;
        isSeparateXZ = from.isSeparateXZ;
        isRigidbody = from.isRigidbody;
        isUseGravity = from.isUseGravity;
        isKinematic = from.isKinematic;
        mass = from.mass;
        isDetectCollisions = from.isDetectCollisions;
        collisionDetectionMode = from.collisionDetectionMode;
        interpolationMode = from.interpolationMode;

        limitPXType = from.limitPXType;
        limitPYType = from.limitPYType;
        limitPZType = from.limitPZType;
        limitEXType = from.limitEXType;
        limitEYType = from.limitEYType;
        limitEZType = from.limitEZType;
        limitVXType = from.limitVXType;
        limitVYType = from.limitVYType;
        limitVZType = from.limitVZType;
        limitAVXType = from.limitAVXType;
        limitAVYType = from.limitAVYType;
        limitAVZType = from.limitAVZType;

        // Each list is cleared first so that repeated copies do not pile up entries. Source
        // elements are then added as they are, with no element-level copy method called.
        translateControls.Clear();
        foreach (TranslateControl tt in from.translateControls)
        {
            translateControls.Add(tt);
        }
        linkByPropertys.Clear();
        foreach (LinkByProperty lbp in from.linkByPropertys)
        {
            linkByPropertys.Add(lbp);
        }
        linkToPropertys.Clear();
        foreach (LinkToProperty ltp in from.linkToPropertys)
        {
            linkToPropertys.Add(ltp);
        }
        linkedBys.Clear();
        foreach (LinkedBy lb in from.linkedBys)
        {
            linkedBys.Add(lb);
        }
        linkedTos.Clear();
        foreach (LinkedTo lt in from.linkedTos)
        {
            linkedTos.Add(lt);
        }

        intDates.Clear();
        foreach (int x in from.intDates)
        {
            intDates.Add(x);
        }
        floatDates.Clear();
        foreach (float x in from.floatDates)
        {
            floatDates.Add(x);
        }
        strDates.Clear();
        foreach (string x in from.strDates)
        {
            strDates.Add(x);
        }
        vector3Dates.Clear();
        foreach (Vector3 x in from.vector3Dates)
        {
            Vector3 v3 = new Vector3(x.x, x.y, x.z);
            vector3Dates.Add(v3);
        }

        // The guid comes from the source and replaces the one the constructor made, so after Copy
        // both objects carry the same guid.
        guid = from.guid;
        name = from.name;
        showName = from.showName;
        parentName = from.parentName;
        type = from.type;
        textString = from.textString;
        textPosition = from.textPosition;
        textColor = from.textColor;
        textSize = from.textSize;
        isTextActive = from.isTextActive;
        isTextShadow = from.isTextShadow;
        prefabName = from.prefabName;

        isChanged = from.isChanged;

        // Runs after all base fields, so an override can rely on them being final.
        SubCopy(from);
    }

    /// <summary>
    /// Empty hook that Save calls last. Whatever an override writes follows the vector3Dates block
    /// in the stream, and SubLoad must read it back in the same order.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SubSave(BinaryWriter bw)
    {
    }
    /// <summary>
    /// Writes every persisted field with BinaryWriter: strings as length-prefixed UTF-8, bools as 1
    /// byte, ints and floats as 4 bytes each. Load reads exactly this sequence, so any added,
    /// removed or reordered write here needs the same change in Load, or every later read is
    /// misaligned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(BinaryWriter bw)
    {
        bw.Write(name);
        bw.Write(showName);
        bw.Write(parentName);
        bw.Write(prefabName);
        bw.Write(settingDialogName);
        bw.Write(type);
        bw.Write(guid);
        bw.Write(isFreeObject);

        // Captures gmeObj's world position into position0 before writing, so the saved start pose
        // is where the object stands now. This step fails if gmeObj is null.
        position0 = gmeObj.transform.position;
        bw.Write(position0.x);
        bw.Write(position0.y);
        bw.Write(position0.z);

        eulerAngles0 = gmeObj.transform.eulerAngles;
        bw.Write(eulerAngles0.x);
        bw.Write(eulerAngles0.y);
        bw.Write(eulerAngles0.z);

        // Scale is taken as local scale, while position and angles above are world values.
        scale0 = gmeObj.transform.localScale;
        bw.Write(scale0.x);
        bw.Write(scale0.y);
        bw.Write(scale0.z);

        bw.Write(isCastShadows);
        bw.Write(isCollider);
        bw.Write(isTrigger);
        bw.Write(isSeparateXZ);
        bw.Write(isRigidbody);
        bw.Write(isUseGravity);
        bw.Write(isKinematic);
        bw.Write(mass);

        bw.Write(centerOfMass.x);
        bw.Write(centerOfMass.y);
        bw.Write(centerOfMass.z);

        bw.Write(isDetectCollisions);
        bw.Write(collisionDetectionMode);
        bw.Write(interpolationMode);

        // Only the position (P) and angle (E) limit codes are written here. The velocity codes
        // come later, after the angle ranges, and Load mirrors that split.
        bw.Write(limitPXType);
        bw.Write(limitPYType);
        bw.Write(limitPZType);
        bw.Write(limitEXType);
        bw.Write(limitEYType);
        bw.Write(limitEZType);
        // === 线性最大最小值
        bw.Write(limitMinPosition.x);
        bw.Write(limitMinPosition.y);
        bw.Write(limitMinPosition.z);
        bw.Write(limitMaxPosition.x);
        bw.Write(limitMaxPosition.y);
        bw.Write(limitMaxPosition.z);
        bw.Write(limitMinEulerAngles.x);
        bw.Write(limitMinEulerAngles.y);
        bw.Write(limitMinEulerAngles.z);
        bw.Write(limitMaxEulerAngles.x);
        bw.Write(limitMaxEulerAngles.y);
        bw.Write(limitMaxEulerAngles.z);

        bw.Write(limitVXType);
        bw.Write(limitVYType);
        bw.Write(limitVZType);
        bw.Write(limitAVXType);
        bw.Write(limitAVYType);
        bw.Write(limitAVZType);

        bw.Write(limitMinVelocity.x);
        bw.Write(limitMinVelocity.y);
        bw.Write(limitMinVelocity.z);
        bw.Write(limitMaxVelocity.x);
        bw.Write(limitMaxVelocity.y);
        bw.Write(limitMaxVelocity.z);
        bw.Write(limitMinAngleVelocity.x);
        bw.Write(limitMinAngleVelocity.y);
        bw.Write(limitMinAngleVelocity.z);
        bw.Write(limitMaxAngleVelocity.x);
        bw.Write(limitMaxAngleVelocity.y);
        bw.Write(limitMaxAngleVelocity.z);

        // Each list is written as its count followed by that many records from the element's own
        // Save. Load reads the count first and then rebuilds the elements one by one.
        bw.Write(translateControls.Count);
        for (int n = 0; n < translateControls.Count; ++n)
        {
            translateControls[n].Save(bw);
        }

        bw.Write(linkByPropertys.Count);
        foreach (LinkByProperty lbp in linkByPropertys)
        {
            lbp.Save(bw);
        }

        bw.Write(linkToPropertys.Count);
        foreach (LinkToProperty ltp in linkToPropertys)
        {
            ltp.Save(bw);
        }

        // linkedBys are written before linkedTos, and Load reads them in that same order.
        bw.Write(linkedBys.Count);
        foreach (LinkedBy lb in linkedBys)
        {
            lb.Save(bw);
        }

        bw.Write(linkedTos.Count);
        foreach (LinkedTo lt in linkedTos)
        {
            lt.Save(bw);
        }

        bw.Write(isSwitchOn1);
        bw.Write(isSwitchOn2);
        bw.Write(isSwitchOn3);
        bw.Write(fSwitch1);
        bw.Write(fSwitch2);
        bw.Write(fSwitch3);
        bw.Write(textString);

        bw.Write(textPosition.x);
        bw.Write(textPosition.y);
        bw.Write(textPosition.z);

        // Color takes four floats in r, g, b, a order, 16 bytes in all.
        bw.Write(textColor.r);
        bw.Write(textColor.g);
        bw.Write(textColor.b);
        bw.Write(textColor.a);
        bw.Write(textSize);
        bw.Write(isTextActive);
        bw.Write(isTextShadow);

        // For example, intDates {3, 7} writes 2, 3 and 7 as three Int32 values, 12 bytes in all.
        bw.Write(intDates.Count);
        foreach (int i in intDates)
        {
            bw.Write(i);
        }
        bw.Write(floatDates.Count);
        foreach (float f in floatDates)
        {
            bw.Write(f);
        }
        bw.Write(strDates.Count);
        foreach (string s in strDates)
        {
            bw.Write(s);
        }
        bw.Write(vector3Dates.Count);
        foreach (Vector3 v3 in vector3Dates)
        {
            bw.Write(v3.x);
            bw.Write(v3.y);
            bw.Write(v3.z);
        }
        // Subclass data is written last, after all base fields.
        SubSave(bw);
    }
    /// <summary>
    /// Empty hook that Load calls last. An override must read exactly the bytes its SubSave wrote,
    /// in the same order.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SubLoad(BinaryReader br)
    {
    }

    /// <summary>
    /// Reads fields back in the order Save wrote them. Scalar fields are overwritten, but the link
    /// and data lists are only appended to, so entries already present stay in front of the loaded
    /// ones. It never touches gmeObj, and position0, eulerAngles0 and scale0 are only stored in
    /// fields, not applied to any transform.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Load(BinaryReader br)
    {
        name = br.ReadString();
        showName = br.ReadString();
        parentName = br.ReadString();
        prefabName = br.ReadString();
        settingDialogName = br.ReadString();
        type = br.ReadString();
        // The stored guid replaces the one the constructor generated, which keeps links that point
        // to this object by guid working after a reload.
        guid = br.ReadString();
        isFreeObject = br.ReadBoolean();

        position0.x = br.ReadSingle();
        position0.y = br.ReadSingle();
        position0.z = br.ReadSingle();

        eulerAngles0.x = br.ReadSingle();
        eulerAngles0.y = br.ReadSingle();
        eulerAngles0.z = br.ReadSingle();

        scale0.x = br.ReadSingle();
        scale0.y = br.ReadSingle();
        scale0.z = br.ReadSingle();

        isCastShadows = br.ReadBoolean();
        isCollider = br.ReadBoolean();
        isTrigger = br.ReadBoolean();
        isSeparateXZ = br.ReadBoolean();
        isRigidbody = br.ReadBoolean();
        isUseGravity = br.ReadBoolean();
        isKinematic = br.ReadBoolean();
        mass = br.ReadSingle();

        centerOfMass.x = br.ReadSingle();
        centerOfMass.y = br.ReadSingle();
        centerOfMass.z = br.ReadSingle();

        isDetectCollisions = br.ReadBoolean();
        collisionDetectionMode = br.ReadInt32();
        interpolationMode = br.ReadInt32();

        limitPXType = br.ReadInt32();
        limitPYType = br.ReadInt32();
        limitPZType = br.ReadInt32();
        limitEXType = br.ReadInt32();
        limitEYType = br.ReadInt32();
        limitEZType = br.ReadInt32();

        // === 线性最大最小值
        limitMinPosition.x = br.ReadSingle();
        limitMinPosition.y = br.ReadSingle();
        limitMinPosition.z = br.ReadSingle();
        limitMaxPosition.x = br.ReadSingle();
        limitMaxPosition.y = br.ReadSingle();
        limitMaxPosition.z = br.ReadSingle();
        limitMinEulerAngles.x = br.ReadSingle();
        limitMinEulerAngles.y = br.ReadSingle();
        limitMinEulerAngles.z = br.ReadSingle();
        limitMaxEulerAngles.x = br.ReadSingle();
        limitMaxEulerAngles.y = br.ReadSingle();
        limitMaxEulerAngles.z = br.ReadSingle();

        limitVXType = br.ReadInt32();
        limitVYType = br.ReadInt32();
        limitVZType = br.ReadInt32();
        limitAVXType = br.ReadInt32();
        limitAVYType = br.ReadInt32();
        limitAVZType = br.ReadInt32();

        limitMinVelocity.x = br.ReadSingle();
        limitMinVelocity.y = br.ReadSingle();
        limitMinVelocity.z = br.ReadSingle();
        limitMaxVelocity.x = br.ReadSingle();
        limitMaxVelocity.y = br.ReadSingle();
        limitMaxVelocity.z = br.ReadSingle();
        limitMinAngleVelocity.x = br.ReadSingle();
        limitMinAngleVelocity.y = br.ReadSingle();
        limitMinAngleVelocity.z = br.ReadSingle();
        limitMaxAngleVelocity.x = br.ReadSingle();
        limitMaxAngleVelocity.y = br.ReadSingle();
        limitMaxAngleVelocity.z = br.ReadSingle();

        int n;
        int c;
        int d;
        int e;
        int f;
        int g;
        int h;

        // Each element starts from its parameterless constructor and then fills itself from the
        // stream. A wrong count or element format shifts every read that follows.
        c = br.ReadInt32(); // TranslateControl 数量
        for (n = 0; n < c; ++n)
        {
            TranslateControl tt = new TranslateControl();
            tt.Load(br);
            translateControls.Add(tt);
        }
        d = br.ReadInt32(); // LinkByProperty 数量
        for (n = 0; n < d; ++n)
        {
            LinkByProperty lbp = new LinkByProperty();
            lbp.Load(br);
            linkByPropertys.Add(lbp);
        }

        e = br.ReadInt32(); // LinkToProperty 数量
        for (n = 0; n < e; ++n)
        {
            LinkToProperty ltp = new LinkToProperty();
            ltp.Load(br);
            linkToPropertys.Add(ltp);
        }

        // The LinkedBy count is read before the LinkedTo count, matching Save. That is why g is
        // read ahead of f here.
        g = br.ReadInt32(); // LinkedBy 数量
        for (n = 0; n < g; ++n)
        {
            LinkedBy lb = new LinkedBy();
            lb.Load(br);
            linkedBys.Add(lb);
        }

        f = br.ReadInt32(); // LinkedTo 数量
        for (n = 0; n < f; ++n)
        {
            LinkedTo lt = new LinkedTo();
            lt.Load(br);
            linkedTos.Add(lt);
        }

        // switch
        isSwitchOn1 = br.ReadBoolean();
        isSwitchOn2 = br.ReadBoolean();
        isSwitchOn3 = br.ReadBoolean();
        fSwitch1 = br.ReadSingle();
        fSwitch2 = br.ReadSingle();
        fSwitch3 = br.ReadSingle();
        // Switch flags and values come before the text block, in the same order Save wrote them.
        textString = br.ReadString();

        textPosition.x = br.ReadSingle();
        textPosition.y = br.ReadSingle();
        textPosition.z = br.ReadSingle();

        textColor.r = br.ReadSingle();
        textColor.g = br.ReadSingle();
        textColor.b = br.ReadSingle();
        textColor.a = br.ReadSingle();
        textSize = br.ReadSingle();
        isTextActive = br.ReadBoolean();
        isTextShadow = br.ReadBoolean();

        // h is reused for all four data-list counts, and each count is read just before its own
        // items.
        h = br.ReadInt32();
        for (n = 0; n < h; ++n)
        {
            intDates.Add(br.ReadInt32());
        }
        h = br.ReadInt32();
        for (n = 0; n < h; ++n)
        {
            floatDates.Add(br.ReadSingle());
        }
        h = br.ReadInt32();
        for (n = 0; n < h; ++n)
        {
            strDates.Add(br.ReadString());
        }
        // Every vector is read as three consecutive floats x, y and z and rebuilt into one
        // Vector3.
        h = br.ReadInt32();
        float x;
        float y;
        float z;
        for (n = 0; n < h; ++n)
        {
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            vector3Dates.Add(new Vector3(x, y, z));
        }

        // Subclass data is read last, from the bytes that follow the base fields.
        SubLoad(br);
    }
    #endregion
}
