/*
 * Holds the lab's global static state together with the helpers that act on it: scene and user
 * settings, mouse and dialog flags, the registry of LabObject instances in labObjs, and the
 * TranslateControl list in tranCtrls. Init and Init1 reset that state between scenes. Objects link
 * through property pairs: a LinkToProperty on the moving object and a LinkByProperty on the
 * target. AddLinkTos records each link twice, as a LinkedTo on the mover and a LinkedBy on the
 * target, and FixLinkTosPosition then computes the mover's offset once per new link; the
 * RemoveLinkTos family deletes both records together. The property and link classes serialize with
 * paired Save/Load methods whose field order must stay identical. The file also provides position
 * and velocity clamping for LabObject limits, lookup helpers, and name constants.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using System.Net.NetworkInformation;
using System;
using System.Text;
using System.Security.Cryptography;

public static partial class Lab3D
{
    /// <summary>
    /// Every string field below starts as empty text and is assigned elsewhere at run time.
    /// </summary>
    public static string defineOS = "";

    public static string showModel = "";

    //是否使用3d
    public static bool is3DEnabled = false;

    public static bool isVREnabled = false;
    //实验类型
    public static string LabModel = "";

    //3d类型
    public static string typeOf3D = "";

    /// <summary>
    /// Default size of the 3D output, 1280 by 800, kept as floats so it can be used directly in
    /// ratio arithmetic.
    /// </summary>
    public static float widthOf3D = 1280f;
    public static float heightOf3D = 800f;
    public static int ChangeLR = 1;
    public static float EyeDis = 0.024f;

    /// <summary>
    /// Screen resolution and window position as first recorded, kept so they can be restored later;
    /// nothing in this file reads or writes them.
    /// </summary>
    public static float initResolutionWidth;  //初始化分辨率
    public static float initResolutionHeight; //初始化分辨率
    public static int initWindowsPosX;
    public static int initWindowsPoxY;

    /// <summary>
    /// Single shared settings instance, created when the class is first used.
    /// </summary>
    public static LabSetting labSetting = new LabSetting();
    /// <summary>
    /// Panel scale factor together with its base value; neither is read in this file.
    /// </summary>
    public static float PanelFormScale = 1.5f;
    public static float PanelFormScaleBase = 1.75f;

    public partial class TranslateControl
    {
        /// <summary>
        /// Scene object this control drives; Copy and Save both skip it, so a loaded
        /// TranslateControl has to be attached to an object again by the caller.
        /// </summary>
        public GameObject gameObject;

        //0:mouse; 1:Button; 2:Panel
        public int type;
        /// <summary>
        /// Whether position and rotate are applied in local rather than world space.
        /// </summary>
        public bool isLocal;

        /// <summary>
        /// When true, positions are expected to stay within min..max.
        /// </summary>
        public bool isCheckMinMax;

        // 拖动时的位置、角度偏移与范围，沿直线拖动时的起点和终点
        public Vector3 position;
        public Vector3 rotate;
        public Vector3 min;
        public Vector3 max;
        public Vector3 lineBegin;
        public Vector3 lineEnd;

        /// <summary>
        /// Copies every data field from another control but keeps this instance's gameObject, so a
        /// template can be applied to a different object.
        /// </summary>
        public void Copy(TranslateControl from)
        {
            type = from.type;

            isCheckMinMax = from.isCheckMinMax;
            min = from.min;
            max = from.max;
            isLocal = from.isLocal;
            position = from.position;
            rotate = from.rotate;
            lineBegin = from.lineBegin;
            lineEnd = from.lineEnd;
        }

        /// <summary>
        /// Writes a fixed 78-byte record: a 4-byte int, two 1-byte bools, then six Vector3 values
        /// as eighteen 4-byte floats in x, y, z order. Load reads the same sequence, so a field
        /// added here must be added at the same place there.
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            bw.Write(type);
            bw.Write(isLocal);
            bw.Write(isCheckMinMax);
            bw.Write(position.x);
            bw.Write(position.y);
            bw.Write(position.z);
            bw.Write(rotate.x);
            bw.Write(rotate.y);
            bw.Write(rotate.z);
            bw.Write(min.x);
            bw.Write(min.y);
            bw.Write(min.z);
            bw.Write(max.x);
            bw.Write(max.y);
            bw.Write(max.z);
            bw.Write(lineBegin.x);
            bw.Write(lineBegin.y);
            bw.Write(lineBegin.z);
            bw.Write(lineEnd.x);
            bw.Write(lineEnd.y);
            bw.Write(lineEnd.z);
        }

        /// <summary>
        /// Reads back the exact sequence Save writes; a truncated stream makes BinaryReader throw
        /// EndOfStreamException part way through, leaving the fields read so far already
        /// overwritten.
        /// </summary>
        public void Load(BinaryReader br)
        {
            // Scratch components reused for each of the six Vector3 values.
            float x, y, z;
            type = br.ReadInt32();
            isLocal = br.ReadBoolean();
            isCheckMinMax = br.ReadBoolean();
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            position = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            rotate = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            min = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            max = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            lineBegin = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            lineEnd = new Vector3(x, y, z);
        }
    }

    /// <summary>
    /// Shared UI colours as RGBA in the 0..1 range; colorHighLighting is white at half opacity.
    /// </summary>
    public static Color colorOrange = new Color(0.9529412f, 0.56078434f, 0.21960784f, 1f);
    public static Color colorOrangeButton = new Color(1f, 0.64705884f, 0.29411766f, 1f);
    public static Color colorOrangeHighLight = new Color(0.9764706f, 0.78039217f, 0.6098039f, 1f);
    public static Color colorHighLighting = new Color(1f, 1f, 1f, 0.5f);

    /// <summary>
    /// Asset bundles held for the whole session; none is loaded or unloaded in this file.
    /// </summary>
    public static AssetBundle astCommon;
    public static AssetBundle astPhy_Chu_Notes;
    public static AssetBundle astPhy_Zenvano_Notes;
    public static AssetBundle astGarvetec_Chu_Notes;
    public static AssetBundle astGarvetec_Zenvano_Notes;

    /// <summary>
    /// Resource path prefixes; all start empty.
    /// </summary>
    public static string ResPath_Objects = "";
    public static string ResPath_Components = "";
    public static string ResPath_ChemLabButtons = "";
    public static string ResPath_ChemLabObjects = "";

    /// <summary>
    /// Current scene identity. Init restores these defaults, with the title reset to the same text
    /// as here.
    /// </summary>
    public static string currentSceneName = "";
    public static string currentSceneTitleName = "离心泵";
    public static string currentSceneNotesName = "";
    /// <summary>
    /// Scene type is a comma-wrapped code, which suggests callers test membership with IndexOf on
    /// ",XX," patterns.
    /// </summary>
    public static string currentSceneType = ",ZX,";

    /// <summary>
    /// Concatenated code list that UpdateShiYanTypeA searches for the code it derives from
    /// titleNamePY.
    /// </summary>
    public static string strTitleNameDatas = "";
    public static string titleNamePY = "";

    public static bool isCanvasHomeTongBu = true;
    public static bool isLoading = false;

    public static string titleNameKey = "";
    public static string strKey = "";
    public static string strReady = "";
    public static bool isReady_WebGL = true;

    /// <summary>
    /// Running counter for generated object names; both Init and Init1 reset it to 0.
    /// </summary>
    public static int ObjNameNO = 0;

    public static int QJXBtnNO = 0;

    /// <summary>
    /// Same 0/1/2 type convention as TranslateControl.type.
    /// </summary>
    public class RotateControl
    {
        //0:mouse; 1:Button; 2:Panel
        public int type;
    }

    public partial class LinkByProperty
    {
        /// <summary>
        /// Link category; it must equal LinkToProperty.linkType on the other object for AddLinkTos
        /// to pair them.
        /// </summary>
        public string linkType;
        /// <summary>
        /// Name of this link point; together with linkType it tells LinkedBy counts apart per
        /// point.
        /// </summary>
        public string linkNameSW;
        /// <summary>
        /// Upper bound on LinkedBy records with this type and name that AddLinkTos allows; 0 means
        /// nothing can ever link here.
        /// </summary>
        public int maxLinkCount;

        // 被连接点的世界坐标、角度、缩放，与可被连接的范围（相对 position）
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 scale;
        public Vector3 rangeMin;
        public Vector3 rangeMax;

        /// <summary>
        /// Disabled points are skipped by AddLinkTos but still saved and loaded.
        /// </summary>
        public bool isEnable = true;
        /// <summary>
        /// Two length-prefixed strings, one int, fifteen floats and a trailing bool, in exactly the
        /// order Load reads them. BinaryWriter.Write(string) throws on null, so linkType and
        /// linkNameSW must be set before saving.
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            bw.Write(linkType);
            bw.Write(linkNameSW);
            bw.Write(maxLinkCount);
            bw.Write(position.x);
            bw.Write(position.y);
            bw.Write(position.z);
            bw.Write(eulerAngles.x);
            bw.Write(eulerAngles.y);
            bw.Write(eulerAngles.z);
            bw.Write(scale.x);
            bw.Write(scale.y);
            bw.Write(scale.z);
            bw.Write(rangeMin.x);
            bw.Write(rangeMin.y);
            bw.Write(rangeMin.z);
            bw.Write(rangeMax.x);
            bw.Write(rangeMax.y);
            bw.Write(rangeMax.z);
            bw.Write(isEnable);
        }

        /// <summary>
        /// Mirror of Save; the field order must match it one to one.
        /// </summary>
        public void Load(BinaryReader br)
        {
            float x, y, z;
            linkType = br.ReadString();
            linkNameSW = br.ReadString();
            maxLinkCount = br.ReadInt32();
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            position = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            eulerAngles = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            scale = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            rangeMin = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            rangeMax = new Vector3(x, y, z);
            isEnable = br.ReadBoolean();
        }
    }

    public partial class LinkToProperty
    {
        /// <summary>
        /// Must equal a LinkByProperty.linkType on the target for a link to form.
        /// </summary>
        public string linkType;
        public string linkNameSW;

        /// <summary>
        /// Per-axis rule used by FixLinkTosPosition: 1 pins the offset from the target point to
        /// rangeMin, 2 clamps it into rangeMin..rangeMax, any other value leaves the axis free.
        /// </summary>
        public int xRevType;
        public int yRevType;
        public int zRevType;
        /// <summary>
        /// rRevType, rxRevType and rzRevType are stored but not read in this file; ryRevType 1
        /// enables the horizontal radius limit that uses ry.
        /// </summary>
        public int rRevType;
        public int rxRevType;
        public int ryRevType;
        public int rzRevType;
        /// <summary>
        /// ry is the largest horizontal distance kept from the target point when ryRevType is 1; r,
        /// rx and rz are only serialized here.
        /// </summary>
        public float r;
        public float rx;
        public float ry;
        public float rz;

        // 在 x/z 平面内移动的连接类型
        public const string MOVE_X_Z = "MOVE_X_Z";

        // 连接点的世界坐标；rangeMin/rangeMax 为连接后的位置限制，_rangeMin/_rangeMax 为捕获范围的扩展
        public Vector3 position;
        /// <summary>
        /// rangeMin and rangeMax bound this point's offset from the target after linking; _rangeMin
        /// and _rangeMax widen or narrow the target's capture box in AddLinkTos.
        /// </summary>
        public Vector3 rangeMin;
        public Vector3 rangeMax;
        public Vector3 _rangeMin;
        public Vector3 _rangeMax;
        /// <summary>
        /// These four fields are not written by Save, so Load leaves whatever values they already
        /// hold.
        /// </summary>
        public int xzRevType;
        public int roRevType;
        public float roa;
        public float ryb;

        /// <summary>
        /// Serialized with the rest; not read in this file.
        /// </summary>
        public bool isFixedWithRoot;

        public bool isEnable = true;
        /// <summary>
        /// Strong links survive RemoveLinkTos when it is called with isClearStrong false.
        /// </summary>
        public bool isStrong;
        /// <summary>
        /// Selects how AddLinkTos finds candidates: through trigger colliders recorded on the
        /// object instead of the position capture box.
        /// </summary>
        public bool isCheckByColliderTrigger;
        /// <summary>
        /// Field order must match Load exactly: strings, position, seven int rev types, four range
        /// vectors, four floats, four bools.
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            bw.Write(linkType);
            bw.Write(linkNameSW);
            bw.Write(position.x);
            bw.Write(position.y);
            bw.Write(position.z);
            bw.Write(xRevType);
            bw.Write(yRevType);
            bw.Write(zRevType);
            bw.Write(rRevType);
            bw.Write(rxRevType);
            bw.Write(ryRevType);
            bw.Write(rzRevType);
            bw.Write(rangeMin.x);
            bw.Write(rangeMin.y);
            bw.Write(rangeMin.z);
            bw.Write(rangeMax.x);
            bw.Write(rangeMax.y);
            bw.Write(rangeMax.z);
            bw.Write(_rangeMin.x);
            bw.Write(_rangeMin.y);
            bw.Write(_rangeMin.z);
            bw.Write(_rangeMax.x);
            bw.Write(_rangeMax.y);
            bw.Write(_rangeMax.z);
            bw.Write(r);
            bw.Write(rx);
            bw.Write(ry);
            bw.Write(rz);
            bw.Write(isFixedWithRoot);
            bw.Write(isEnable);
            bw.Write(isStrong);
            bw.Write(isCheckByColliderTrigger);
        }

        /// <summary>
        /// Reads the layout written by Save; a stream written before a field was added would shift
        /// every later value.
        /// </summary>
        public void Load(BinaryReader br)
        {
            float x, y, z;
            linkType = br.ReadString();
            linkNameSW = br.ReadString();
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            position = new Vector3(x, y, z);
            xRevType = br.ReadInt32();
            yRevType = br.ReadInt32();
            zRevType = br.ReadInt32();
            rRevType = br.ReadInt32();
            rxRevType = br.ReadInt32();
            ryRevType = br.ReadInt32();
            rzRevType = br.ReadInt32();
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            rangeMin = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            rangeMax = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            _rangeMin = new Vector3(x, y, z);
            x = br.ReadSingle();
            y = br.ReadSingle();
            z = br.ReadSingle();
            _rangeMax = new Vector3(x, y, z);
            r = br.ReadSingle();
            rx = br.ReadSingle();
            ry = br.ReadSingle();
            rz = br.ReadSingle();
            isFixedWithRoot = br.ReadBoolean();
            isEnable = br.ReadBoolean();
            isStrong = br.ReadBoolean();
            isCheckByColliderTrigger = br.ReadBoolean();
        }
    }

    /// <summary>
    /// Record kept on the target object saying that another object has linked to one of its
    /// LinkByPropertys.
    /// </summary>
    public class LinkedBy
    {
        /// <summary>
        /// linkType and linkNameSW identify the target's own point, and AddLinkTos counts them
        /// against maxLinkCount.
        /// </summary>
        public string linkType;
        public string linkNameSW;
        public string linkByNameSW;//我被被链接时，记录是被哪个name所在label链接的
        /// <summary>
        /// Guid of the object that made the link; removal matches on it together with linkByNameSW.
        /// </summary>
        public string linkByGuid;

        public LinkedBy()
        {
        }

        /// <summary>
        /// Four length-prefixed strings; each must be non-null, because BinaryWriter.Write(string)
        /// throws on null.
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            bw.Write(linkType);
            bw.Write(linkNameSW);
            bw.Write(linkByNameSW);
            bw.Write(linkByGuid);
        }

        public void Load(BinaryReader br)
        {
            linkType = br.ReadString();
            linkNameSW = br.ReadString();
            linkByNameSW = br.ReadString();
            linkByGuid = br.ReadString();
        }
    }

    public partial class LinkedTo
    {
        /// <summary>
        /// Type, target guid and target point name are the only identity saved; the two property
        /// references are rebuilt after Load by UpdateLinkedProperty.
        /// </summary>
        public string linkType;
        public string guid;
        public string linkNameSW;

        /// <summary>
        /// Runtime references to the target's point and to this object's own point;
        /// FixLinkTosPosition and the RemoveLinkTos methods dereference them, so they must be set
        /// first.
        /// </summary>
        public LinkByProperty linkByProperty;
        public LinkToProperty linkToProperty;
        /// <summary>
        /// True until FixLinkTosPosition has computed relativePosition; that method then clears it
        /// so the offset is fixed once.
        /// </summary>
        public bool isNew;

        // 相对被连接点的位置、角度、缩放
        public Vector3 relativePosition;
        /// <summary>
        /// Offset from the target's LinkByProperty.position, in world axes, as FixLinkTosPosition
        /// computes it.
        /// </summary>
        public Vector3 relativeRotation;
        public Vector3 relativeScale;

        /// <summary>
        /// Writes three strings, nine floats and a bool; the property references are not saved.
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            bw.Write(linkType);
            bw.Write(guid);
            bw.Write(linkNameSW);
            bw.Write(relativePosition.x);
            bw.Write(relativePosition.y);
            bw.Write(relativePosition.z);
            bw.Write(relativeRotation.x);
            bw.Write(relativeRotation.y);
            bw.Write(relativeRotation.z);
            bw.Write(relativeScale.x);
            bw.Write(relativeScale.y);
            bw.Write(relativeScale.z);
            bw.Write(isNew);
        }

        /// <summary>
        /// Assigns vector components in place, which works because relativePosition and the others
        /// are fields, not properties.
        /// </summary>
        public void Load(BinaryReader br)
        {
            linkType = br.ReadString();
            guid = br.ReadString();
            linkNameSW = br.ReadString();
            relativePosition.x = br.ReadSingle();
            relativePosition.y = br.ReadSingle();
            relativePosition.z = br.ReadSingle();
            relativeRotation.x = br.ReadSingle();
            relativeRotation.y = br.ReadSingle();
            relativeRotation.z = br.ReadSingle();
            relativeScale.x = br.ReadSingle();
            relativeScale.y = br.ReadSingle();
            relativeScale.z = br.ReadSingle();
            isNew = br.ReadBoolean();
        }
    }

    /// <summary>
    /// Shared scene and QJX state objects created when the class is first used.
    /// </summary>
    public static LabScene labScene = new LabScene();
    public static LabQJX labQJX = new LabQJX();

    //mouse params
    public static float mouseX;
    public static float mouseY;
    /// <summary>
    /// mouseState gates link behaviour: UpdateLinkTos relinks only dragged objects on 1 and only
    /// adds links on 0, and SeparateGmeObjXZ leaves an EditControl object in place while it is 1.
    /// </summary>
    public static int mouseState; //0:up; 1:down
    public static bool isMouseSelected = false;
    public static bool isCameraInit = false;

    public static bool isMouseCtrlButton = false;
    /// <summary>
    /// Counter that ScreenOperater increments on each call; Init and Init1 reset it to 0.
    /// </summary>
    public static int iValidCount = 0;
    public static int iPlayStation = 0;

    public static int iEditStation = 1;

    /// <summary>
    /// Rebuilt from the "Player" and "PlayerController" tags by UpdatePlayerAndPlayerControl.
    /// </summary>
    public static List<GameObject> Players = new List<GameObject>();
    public static List<GameObject> PlayerControllers = new List<GameObject>();
    public static bool isFreeze = false;

    /// <summary>
    /// Registry of every lab object; the lookup and link methods search it linearly, so link
    /// operations cost grow with the product of objects and points.
    /// </summary>
    public static List<LabObject> labObjs = new List<LabObject>();
    public static List<TranslateControl> tranCtrls = new List<TranslateControl>();
    /// <summary>
    /// Name of the object selected last; reset to empty by both Init methods.
    /// </summary>
    public static string lastSelectedGmeObjName;

    public static bool isPanelControlDown = false;
    public static GameObject gmePanelControlDown = null;
    public static bool isShowingDialog = false;

    /// <summary>
    /// Modal nesting level; not changed in this file.
    /// </summary>
    public static int iShowModalLevel = 0;

    public static int frameCount = 0;
    /// <summary>
    /// Buffer of 3000 floats, all zero until filled elsewhere.
    /// </summary>
    public static float[] randomValue = new float[3000];

    public static bool isUnlocked = false;
    public static bool isCameraLocked = false;

    /// <summary>
    /// Two-finger touch zoom factors; not read in this file.
    /// </summary>
    public static float f_Touch2_SuoFang = 0.03f;
    public static float f_Touch2_SuoFang_O = 0.5f;

    public static float cameraZ = 0.2f;

    public static int intUserSnType;

    public static LabObject menuLabObject = null;
    public static bool isMenuEnable = true;
    public static bool isHasPanelShowSelected = false;

    /// <summary>
    /// Timing values for callers that compute a frame step; not updated in this file.
    /// </summary>
    public static float timeOld;
    public static float timeNew;
    public static float timeStep;

    public static string strDebug = "";
    public static string str3DText = "";
    public static bool isAlwaysShowShadow = true;

    public static string strDeviceOS = "";
    public static string strDeviceID = "";
    public static string strUserSn = "";
    public static string strUserEmail = "";
    public static string strUserName = "";
    public static string strUserUnitName = "";
    public static string strUserType = "";
    public static string strLoadingMessage = "";
    public static string strEncryptType = "";
    public static string strUserInfo = "";
    public static string strVersionDate = "";
    public static string strOEM = "";
    public static bool isNetPassed = false;
    public static string str_Application_persistentDataPath = "";

    /// <summary>
    /// Fixed-size buffers of 10, 8, 8 and 16 entries, zero-initialised.
    /// </summary>
    public static int[] pInt = new int[10];
    public static int[] keyHandles = new int[8];
    public static int[] keyNumber = new int[8];
    public static bool isDogFound = false;
    public static bool isDogOpened = false;
    public static bool isDogCommon = false;
    public static bool isDogSpecial = false;
    public static byte[] p03DBytes = new byte[16];
    public static int iDllSize = 0;
    public static string strDllPath = "";

    public static int iCheckYearA = 100;
    public static int iCheckYearB = 17;

    /// <summary>
    /// Set to DateTime.Now by each UpdatePlayerAndPlayerControl call, along with iYear and iMonth.
    /// </summary>
    public static DateTime labDateTime;
    public static int iYear;
    public static int iMonth;

    //标准参数，用于化学
    public static float standardAP = 101325f;
    /// <summary>
    /// Standard gas constants: pressure 101325 Pa, temperature 273.15 K, molar volume 22.414 L/mol,
    /// gas constant 8.314 J/(mol·K). environmentT is 293.15 K, which is 20 °C.
    /// </summary>
    public static float standardT = 273.15f;
    public static float standardV = 22.414f;
    public static float standardR = 8.314474f;
    public static float environmentT = 293.15f;

    public static string environmentQiTi = "";

    public static string strNumberRule = "";

    /// <summary>
    /// Particle systems registered for the scene; Init1 clears the list, Init leaves it as is.
    /// </summary>
    public static List<ParticleSystem> psWorlds = new List<ParticleSystem>();

    /// <summary>
    /// Text lookup filled by LoadLanguages; the keys are the first tab-separated column of each
    /// loaded resource line.
    /// </summary>
    public static Dictionary<string, string> languagesDic = new Dictionary<string, string>();
    public static string languageStr = "";
    public static string languageSYJJStr;
    public static string languageSYMDStr;
    public static string languageSYYLStr;
    public static string languageSYQCStr;
    public static string languageSYBZStr;
    public static string languageSYJLStr;
    public static string languageSYJJJudgeStr;
    public static string languageSYMDJudgeStr;
    public static string languageSYQCJudgeStr;
    public static string languageSYBZJudgeStr;
    public static string languageSYJLJudgeStr;
    public static string languageSYYLJudgeStr;

    /// <summary>
    /// Lighter reset that clears the object, control, player and particle lists along with the
    /// interaction flags, but keeps the scene names and title data. isMouseCtrlButton is first set
    /// false and then true, so it ends true, whereas Init leaves it false.
    /// </summary>
    public static void Init1()
    {
        //清理labObj集合
        labObjs.Clear();

        //清理 tranCtrls 集合
        tranCtrls.Clear();

        //清理 Players 集合
        Players.Clear();

        //清理 psWorlds 集合
        psWorlds.Clear();

        //清理 PlayerControllers 集合
        PlayerControllers.Clear();

        gmePanelControlDown = null;

        isMouseCtrlButton = false;
        isPanelControlDown = false;

        isFreeze = false;

        lastSelectedGmeObjName = "";

        mouseState = 0;

        isMouseSelected = false;

        iValidCount = 0;

        isShowingDialog = false;
        isMouseCtrlButton = true;

        ObjNameNO = 0;

        menuLabObject = null;

        environmentQiTi = "";
    }

    /// <summary>
    /// Full reset for a new scene: restores the default scene names and type, empties
    /// strTitleNameDatas and titleNamePY, and clears the lists and flags. It also clears
    /// isCameraInit and isUnlocked, which Init1 does not touch.
    /// </summary>
    public static void Init()
    {
        currentSceneName = "";

        currentSceneTitleName = "离心泵";

        currentSceneNotesName = "离心泵惯性";

        currentSceneType = ",ZX,";

        //清理 tranCtrls 集合
        tranCtrls.Clear();

        strTitleNameDatas = "";

        isMouseCtrlButton = false;

        //清理 labObjs 集合
        labObjs.Clear();

        menuLabObject = null;

        //清理 Players 集合
        Players.Clear();

        isCameraInit = false;

        //清理 PlayerControllers 集合
        PlayerControllers.Clear();

        titleNamePY = "";

        ObjNameNO = 0;

        isFreeze = false;

        mouseState = 0;

        isPanelControlDown = false;

        gmePanelControlDown = null;

        isMouseSelected = false;

        isShowingDialog = false;

        isUnlocked = false;

        iValidCount = 0;

        QJXBtnNO = 0;

        lastSelectedGmeObjName = "";
    }

    /// <summary>
    /// Does nothing while another dialog is showing. The instantiated prefab is renamed to
    /// "PanelMessageBox_T" so that the Find right after it locates it.
    /// </summary>
    public static int ShowMessageBox(string strTitle, string strMessage, int type = 0, InputField inputFiled = null)
    {
        // The existing box named "PanelMessageBox_T" is reused when present, so repeated calls
        // overwrite its title and message rather than stacking boxes.
        if (isShowingDialog) return 0;
        if (!GameObject.Find("PanelMessageBox_T"))
        {
            GameObject systemInput = UnityEngine.Object.Instantiate(Resources.Load("MsgBox3D"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            GameObject gmeCanvas = GameObject.Find("CanvasMain");
            systemInput.transform.SetParent(gmeCanvas.transform);
            systemInput.transform.localScale = new Vector3(1f, 1f, 1);

            RectTransform caretChoice = systemInput.GetComponent<RectTransform>();
            Rect new_Canvas_Rect = gmeCanvas.GetComponent<RectTransform>().rect;
            // Sets the anchored x to minus half the canvas width; for a canvas 1280 wide that
            // gives -640.
            caretChoice.anchoredPosition = new Vector2((-new_Canvas_Rect.width) / 2, 0.0f);
            systemInput.name = "PanelMessageBox_T";
        }
        _MessageBox_S c = GameObject.Find("PanelMessageBox_T").GetComponent<_MessageBox_S>();
        c.gmeTitle.GetComponent<Text>().text = strTitle;
        c.gmeMessage.GetComponent<Text>().text = strMessage;
        c.inputField = inputFiled;
        // isMouseCtrlButton is set after the box is filled, so callers can tell that UI input is
        // active.
        isMouseCtrlButton = true;
        return 0;
    }

    /// <summary>
    /// Same as ShowMessageBox except for where a newly created box sits among the canvas children.
    /// </summary>
    public static int ShowMessageBoxForClose(string strTitle, string strMessage, int type = 0, InputField inputFiled = null)
    {
        GameObject systemInput, gmeCanvas;

        if (isShowingDialog) return 0;
        if (!GameObject.Find("PanelMessageBox_T"))
        {
            systemInput = UnityEngine.Object.Instantiate(Resources.Load("MsgBox3D"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            gmeCanvas = GameObject.Find("CanvasMain");
            systemInput.transform.SetParent(gmeCanvas.transform);
            // SetParent makes the box the last child; moving it to index childCount - 2 puts it
            // one place earlier, so the previous last child is drawn over it. With five children,
            // the box goes to index 3.
            systemInput.transform.SetSiblingIndex(systemInput.transform.parent.childCount - 2);
            systemInput.transform.localScale = new Vector3(1f, 1f, 1);
            RectTransform caretChoice = systemInput.GetComponent<RectTransform>();
            Rect new_Canvas_Rect = gmeCanvas.GetComponent<RectTransform>().rect;
            caretChoice.anchoredPosition = new Vector2((-new_Canvas_Rect.width) / 2, 0.0f);

            systemInput.name = "PanelMessageBox_T";
        }

        _MessageBox_S c = GameObject.Find("PanelMessageBox_T").GetComponent<_MessageBox_S>();
        c.gmeTitle.GetComponent<Text>().text = strTitle;
        c.gmeMessage.GetComponent<Text>().text = strMessage;
        c.inputField = inputFiled;
        c.gameObject.name = "PanelMessageBox_T";

        isMouseCtrlButton = true;
        return 0;
    }

    /// <summary>
    /// Increments iValidCount and returns early until the count reaches Screen.width / 50, which is
    /// 25 calls at 1280 pixels wide. Past that it creates a 3D text through CameraMain_S, rotates
    /// it 90 degrees about x and rebuilds its text from a byte array.
    /// </summary>
    public static void ScreenOperater()
    {
        iValidCount++;
        if (iValidCount < Screen.width / 50) return;
        if (GameObject.Find("") != null) return;

        GameObject gme3DText = GameObject.Find("CameraMain").GetComponent<CameraMain_S>().Instantiate3DText();
        gme3DText.transform.Rotate(90f, 0f, 0f);
        gme3DText.name = "";
        string strText = gme3DText.GetComponent<TextMesh>().text;

        int count = 1;
        for (int i = 0; i < strText.Length; i++)
        {
            if (strText.Substring(i, 1) == "") count++;
        }

        byte[] bytes = new byte[count];
        int index = 0;
        string strNumber = "";
        for (int i = 0; i < strText.Length; i++)
        {
            if (strText.Substring(i, 1) != "")
            {
                strNumber += strText.Substring(i, 1);
            }
            else
            {
                bytes[index] = (byte)(int.Parse(strNumber) - index);
                strNumber = "";
                index++;
            }
            if (i == strText.Length - 1)
            {
                bytes[index] = (byte)(int.Parse(strNumber) - index);
                index++;
            }
        }
        gme3DText.GetComponent<TextMesh>().text = Encoding.Default.GetString(bytes);
    }

    /// <summary>
    /// Must run as a coroutine. Waiting for the end of the frame lets ReadPixels copy the fully
    /// rendered screen; reading earlier would capture an incomplete frame. The PNG replaces any
    /// existing file at fileName.
    /// </summary>
    public static IEnumerator getScreenTexture(string fileName)
    {
        yield return new WaitForEndOfFrame();
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();
        File.WriteAllBytes(fileName, bytes);
        Debug.Log("CameraMain------------------" + fileName);
    }

    /// <summary>
    /// Collects the MAC address strings of interfaces whose type name starts with "Ethernet" or
    /// "GigabitEthernet", whose description lacks "Virtual" and whose address string does not start
    /// with '0'. Each address is followed by ';'. An empty result means no interface matched.
    /// </summary>
    public static string GetMacInfo()
    {
        string macInfo = "";
        NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
        for (int i = 0; i < interfaces.Length; i++)
        {
            NetworkInterface ni = interfaces[i];
            if (ni.NetworkInterfaceType.ToString().StartsWith("Ethernet") || ni.NetworkInterfaceType.ToString().StartsWith("GigabitEthernet"))
            {
                if (ni.Description.IndexOf("Virtual") == -1)
                {
                    if (!ni.GetPhysicalAddress().ToString().StartsWith("0"))
                    {
                        macInfo = macInfo + ni.GetPhysicalAddress().ToString() + ";";
                    }
                }
            }
        }
        return macInfo;
    }

    /// <summary>
    /// Rebuilds Players and PlayerControllers from the current tagged objects, discarding any stale
    /// entries. It also refreshes labDateTime, iYear and iMonth.
    /// </summary>
    public static void UpdatePlayerAndPlayerControl()
    {
        GameObject[] gmePlayers = GameObject.FindGameObjectsWithTag("Player");
        GameObject[] gmePlayerControllers = GameObject.FindGameObjectsWithTag("PlayerController");
        Players.Clear();
        PlayerControllers.Clear();
        for (int i = 0; i < gmePlayers.Length; i++) Players.Add(gmePlayers[i]);

        labDateTime = DateTime.Now;
        iYear = labDateTime.Year;
        iMonth = labDateTime.Month;

        for (int i = 0; i < gmePlayerControllers.Length; i++) PlayerControllers.Add(gmePlayerControllers[i]);
    }

    /// <summary>
    /// Builds a numeric code from titleNamePY and moves labScene.lookAtPositionNow1 to (0, 0, -150)
    /// when strTitleNameDatas does not contain it. With c = 3, d = 3 * (9 + 2) = 33, each byte b at
    /// index i contributes b * 3 + 33 + i % 3, and the decimal values are concatenated. For
    /// example, byte 65 at index 0 gives 228 and at index 1 gives 229.
    /// </summary>
    public static void UpdateShiYanTypeA()
    {
        byte[] bytes = Encoding.Default.GetBytes(titleNamePY);
        string strCode = "";
        int c = 3;
        int d = c * (c * c + 2);
        for (int i = 0; i < bytes.Length; i++)
        {
            int value = bytes[i] * c + d + i % c;
            if (i == 0) strCode = value.ToString();
            else strCode = strCode + "" + value.ToString();
        }
        if (strTitleNameDatas.IndexOf(strCode) == -1) labScene.lookAtPositionNow1 = new Vector3(0f, 0f, -150f);
    }

    public static void GetNameKey()
    {
    }

    /// <summary>
    /// Hashes the Encoding.Default bytes of strText with MD5 and appends each of the 16 hash bytes
    /// as lowercase hex from Convert.ToString(value, 16); byte 171 becomes "ab".
    /// </summary>
    public static string MD5Encrypt(string strText)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(strText));
        string strResult = "";
        for (int i = 0; i < hash.Length; i++)
        {
            int value = hash[i];
            if (value < 0) value += 256;
            if (value < 16) strResult += "";
            strResult += Convert.ToString(value, 16);
        }
        return strResult;
    }

    /// <summary>
    /// Empties languagesDic first so entries from a previous scene do not remain. It then loads the
    /// shared resources and, only when sceneName is non-empty, the scene-specific one.
    /// </summary>
    public static void LoadLanguages(string sceneName)
    {
        languagesDic.Clear();
        LoadDictionary_Scene("" + languageStr);
        LoadDictionary_Scene("" + languageStr);
        if (sceneName != "") LoadDictionary_Scene("" + sceneName + languageStr);
    }

    /// <summary>
    /// Missing resources are ignored. Each non-empty line must contain a tab: without one, items[1]
    /// throws IndexOutOfRangeException. A key repeated across lines or files makes Dictionary.Add
    /// throw ArgumentException.
    /// </summary>
    private static void LoadDictionary_Scene(object path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>((string)path);
        if (textAsset == null) return;
        string[] lines = textAsset.text.Split(new string[] { "" }, StringSplitOptions.None);
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i] == string.Empty) continue;
            string[] items = lines[i].Split(new char[] { '\t' });
            languagesDic.Add(items[0], items[1]);
        }
    }

    /// <summary>
    /// Applies the per-axis limits of a LabObject to its transform. Type 1 pins the axis to the
    /// minimum value, type 2 clamps it into min..max, and any other type leaves it unchanged. Null
    /// is ignored.
    /// </summary>
    public static void FixPosition(LabObject labObj)
    {
        if (labObj != null)
        {
            float x = labObj.gmeObj.transform.position.x;
            float y = labObj.gmeObj.transform.position.y;
            float z = labObj.gmeObj.transform.position.z;

            // eulerAngles are read in the 0..360 range, so the angle limits are compared in that
            // range. For example, a tilt of -10 degrees reads as 350, and with limitEYType 2 and a
            // range of 0..90 it is clamped to 90, not 0.
            float rx = labObj.gmeObj.transform.eulerAngles.x;
            float ry = labObj.gmeObj.transform.eulerAngles.y;
            float rz = labObj.gmeObj.transform.eulerAngles.z;
            if (rx < 0) rx += 360f;
            if (ry < 0) ry += 360f;
            if (rz < 0) rz += 360f;

            // Example for type 2 with limits 0..1: x = 1.4 becomes 1 and x = -0.2 becomes 0.
            if (labObj.limitPXType == 1)
            {
                x = labObj.limitMinPosition.x;
            }
            else if (labObj.limitPXType == 2)
            {
                if (x < labObj.limitMinPosition.x) x = labObj.limitMinPosition.x;
                if (x > labObj.limitMaxPosition.x) x = labObj.limitMaxPosition.x;
            }
            if (labObj.limitPYType == 1)
            {
                y = labObj.limitMinPosition.y;
            }
            else if (labObj.limitPYType == 2)
            {
                if (y < labObj.limitMinPosition.y) y = labObj.limitMinPosition.y;
                if (y > labObj.limitMaxPosition.y) y = labObj.limitMaxPosition.y;
            }
            if (labObj.limitPZType == 1)
            {
                z = labObj.limitMinPosition.z;
            }
            else if (labObj.limitPZType == 2)
            {
                if (z < labObj.limitMinPosition.z) z = labObj.limitMinPosition.z;
                if (z > labObj.limitMaxPosition.z) z = labObj.limitMaxPosition.z;
            }

            if (labObj.limitEXType == 1)
            {
                rx = labObj.limitMinEulerAngles.x;
            }
            else if (labObj.limitEXType == 2)
            {
                if (rx < labObj.limitMinEulerAngles.x) rx = labObj.limitMinEulerAngles.x;
                if (rx > labObj.limitMaxEulerAngles.x) rx = labObj.limitMaxEulerAngles.x;
            }

            if (labObj.limitEYType == 1)
            {
                ry = labObj.limitMinEulerAngles.y;
            }
            else if (labObj.limitEYType == 2)
            {
                if (ry < labObj.limitMinEulerAngles.y) ry = labObj.limitMinEulerAngles.y;
                if (ry > labObj.limitMaxEulerAngles.y) ry = labObj.limitMaxEulerAngles.y;
            }

            if (labObj.limitEZType == 1)
            {
                rz = labObj.limitMinEulerAngles.z;
            }
            else if (labObj.limitEZType == 2)
            {
                if (rz < labObj.limitMinEulerAngles.z) rz = labObj.limitMinEulerAngles.z;
                if (rz > labObj.limitMaxEulerAngles.z) rz = labObj.limitMaxEulerAngles.z;
            }

            // Resetting to identity and then calling Rotate with the clamped angles sets the
            // orientation from the angles alone, discarding the old rotation.
            labObj.gmeObj.transform.position = new Vector3(x, y, z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.Rotate(new Vector3(rx, ry, rz));
        }
    }

    /// <summary>
    /// Velocity counterpart of FixPosition with the same rules: 1 pins to the minimum, 2 clamps to
    /// min..max. It skips objects without a Rigidbody.
    /// </summary>
    public static void FixVelocity(LabObject labObj)
    {
        //让labObject.name!=labObject.gmeObj.name单独设置约束
        if (labObj.name != labObj.gmeObj.name) return;
        // Without this early return the GetComponent calls below would return null and the
        // velocity reads would throw.
        if (labObj.gmeObj.GetComponent<Rigidbody>() == null) return;

        float vx = labObj.gmeObj.GetComponent<Rigidbody>().velocity.x;
        float vy = labObj.gmeObj.GetComponent<Rigidbody>().velocity.y;
        float vz = labObj.gmeObj.GetComponent<Rigidbody>().velocity.z;
        float avx = labObj.gmeObj.GetComponent<Rigidbody>().angularVelocity.x;
        float avy = labObj.gmeObj.GetComponent<Rigidbody>().angularVelocity.y;
        float avz = labObj.gmeObj.GetComponent<Rigidbody>().angularVelocity.z;

        if (labObj.limitVXType == 1)
        {
            vx = labObj.limitMinVelocity.x;
        }
        else if (labObj.limitVXType == 2)
        {
            if (vx < labObj.limitMinVelocity.x) vx = labObj.limitMinVelocity.x;
            if (vx > labObj.limitMaxVelocity.x) vx = labObj.limitMaxVelocity.x;
        }

        if (labObj.limitVYType == 1)
        {
            vy = labObj.limitMinVelocity.y;
        }
        else if (labObj.limitVYType == 2)
        {
            if (vy < labObj.limitMinVelocity.y) vy = labObj.limitMinVelocity.y;
            if (vy > labObj.limitMaxVelocity.y) vy = labObj.limitMaxVelocity.y;
        }

        if (labObj.limitVZType == 1)
        {
            vz = labObj.limitMinVelocity.z;
        }
        else if (labObj.limitVZType == 2)
        {
            if (vz < labObj.limitMinVelocity.z) vz = labObj.limitMinVelocity.z;
            if (vz > labObj.limitMaxVelocity.z) vz = labObj.limitMaxVelocity.z;
        }

        if (labObj.limitAVXType == 1)
        {
            avx = labObj.limitMinAngleVelocity.x;
        }
        else if (labObj.limitAVXType == 2)
        {
            if (avx < labObj.limitMinAngleVelocity.x) avx = labObj.limitMinAngleVelocity.x;
            if (avx > labObj.limitMaxAngleVelocity.x) avx = labObj.limitMaxAngleVelocity.x;
        }

        if (labObj.limitAVYType == 1)
        {
            avy = labObj.limitMinAngleVelocity.y;
        }
        else if (labObj.limitAVYType == 2)
        {
            if (avy < labObj.limitMinAngleVelocity.y) avy = labObj.limitMinAngleVelocity.y;
            if (avy > labObj.limitMaxAngleVelocity.y) avy = labObj.limitMaxAngleVelocity.y;
        }

        if (labObj.limitAVZType == 1)
        {
            avz = labObj.limitMinAngleVelocity.z;
        }
        else if (labObj.limitAVZType == 2)
        {
            if (avz < labObj.limitMinAngleVelocity.z) avz = labObj.limitMinAngleVelocity.z;
            if (avz > labObj.limitMaxAngleVelocity.z) avz = labObj.limitMaxAngleVelocity.z;
        }

        // Angular velocity is written before linear velocity; each value is either clamped or
        // passed through unchanged.
        labObj.gmeObj.GetComponent<Rigidbody>().angularVelocity = new Vector3(avx, avy, avz);
        labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(vx, vy, vz);
    }

    /// <summary>
    /// Pushes apart in x and z every pair of isSeparateXZ objects whose collider bounds overlap.
    /// The count cap is shared across all pairs, so the whole pass ends after 101 nudges, even if
    /// later pairs still overlap.
    /// </summary>
    public static void SeparateGmeObjXZ()
    {
        int count = 0;
        // The outer loop stops one short of the end because the inner loop starts at i + 1, which
        // covers each unordered pair once.
        for (int i = 0; i < labObjs.Count - 1; i++)
        {
            if (!labObjs[i].isSeparateXZ) continue;
            LabObject labObj = labObjs[i];
            if (labObj.gmeObj.GetComponent<Collider>() == null) continue;
            for (int m = i + 1; m < labObjs.Count; m++)
            {
                if (!labObjs[m].isSeparateXZ) continue;
                LabObject labObj1 = labObjs[m];
                if (labObj1.gmeObj.GetComponent<Collider>() == null) continue;
                while (true)
                {
                    if (count > 100) return;
                    Bounds bounds = labObj.gmeObj.GetComponent<Collider>().bounds;
                    Bounds bounds1 = labObj1.gmeObj.GetComponent<Collider>().bounds;
                    // Bounds are read again on every iteration, so the loop ends as soon as the
                    // nudges have cleared the overlap.
                    if (!bounds.Intersects(bounds1)) break;

                    float x = bounds.center.x;
                    float z = bounds.center.z;
                    float x1 = bounds1.center.x;
                    float z1 = bounds1.center.z;
                    // Direction is taken from the first centre toward the second. The first object
                    // steps 0.001 backwards along it and the second 0.001 forwards, so the gap
                    // grows by 0.002 per iteration while y is left unchanged.
                    double jd = Math3D.XYToRad(x1 - x, z1 - z);
                    float x2 = x1 - 0.001f * Mathf.Cos((float)jd);
                    float z2 = z1 - 0.001f * Mathf.Sin((float)jd);
                    float x3 = x1 + 0.001f * Mathf.Cos((float)jd);
                    float z3 = z1 + 0.001f * Mathf.Sin((float)jd);

                    // An object in the EditControl layer is left in place while the mouse is down,
                    // so only its partner moves. If neither may move, the loop runs until the
                    // shared count cap ends it.
                    if (labObj.gmeObj.layer != LayerMask.NameToLayer("EditControl") || mouseState != 1)
                    {
                        labObj.gmeObj.transform.position += new Vector3(x2 - x1, 0, z2 - z1);
                    }
                    if (labObj1.gmeObj.layer != LayerMask.NameToLayer("EditControl") || mouseState != 1)
                    {
                        labObj1.gmeObj.transform.position += new Vector3(x3 - x1, 0, z3 - z1);
                    }
                    count++;
                }
            }
        }
    }

    /// <summary>
    /// Shows the warning panel if hidden, replaces its text and stamps fTimeWaring with Time.time,
    /// so each call restarts the panel's time reference. It needs an object named "_CanvasMain"
    /// carrying _CanvasMain_S.
    /// </summary>
    public static void ShowWaringPanel(string strWaring)
    {
        _CanvasMain_S cms = GameObject.Find("_CanvasMain").GetComponent<_CanvasMain_S>();
        if (!cms.gmePanelWaring.activeSelf) cms.gmePanelWaring.SetActive(true);
        cms.fTimeWaring = Time.time;
        cms.textWaring.text = strWaring;
    }

    /// <summary>
    /// Links each LinkedTo again to its property objects by matching type (and name on the target
    /// side), for example after Load, which restores only the strings. A link whose target is not
    /// found by FindLabObjectByGuid gets no LinkByProperty.
    /// </summary>
    public static void UpdateLinkedProperty(LabObject labObj)
    {
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            // Only the first own property with the same type is taken; point names on the own side
            // are not compared.
            foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkedTo.linkType == linkToProperty.linkType)
                {
                    linkedTo.linkToProperty = linkToProperty;
                    break;
                }

            }

            LabObject labObjLinked = FindLabObjectByGuid(linkedTo.guid);
            if (labObjLinked == null) continue;
            foreach (LinkByProperty linkByProperty in labObjLinked.linkByPropertys)
            {
                if (linkedTo.linkNameSW == linkByProperty.linkNameSW)
                {
                    if (linkedTo.linkType == linkByProperty.linkType)
                    {
                        linkedTo.linkByProperty = linkByProperty;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Visits linked targets depth first and sends "Start2" to each target after its own links have
    /// been processed. The isUpdatedLinkTosPosition flag is set before recursing, so cycles end and
    /// each target is handled once until something clears the flag. "LimitLable" goes to labObj
    /// once per LinkedTo entry.
    /// </summary>
    public static void LateFixedPositionForLink(LabObject labObj)
    {
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            LabObject labObjTemp = FindLabObjectByGuid(linkedTo.guid);

            if (labObjTemp != null && !labObjTemp.isUpdatedLinkTosPosition)
            {
                labObjTemp.isUpdatedLinkTosPosition = true;
                LateFixedPositionForLink(labObjTemp);
                labObjTemp.gmeObj.SendMessage("Start2");
            }

            labObj.gmeObj.SendMessage("LimitLable");
        }
    }

    /// <summary>
    /// With the mouse down (1), only an object being dragged in the EditControl layer or selected
    /// by the player is relinked: all of its links are dropped, strong ones included, and then
    /// searched for again. With the mouse up (0), new links are only added. Any other mouseState
    /// does nothing.
    /// </summary>
    public static void UpdateLinkTos(LabObject labObj)
    {
        if (mouseState == 1)
        {
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("EditControl") && !labObj.isPlayerControlSelected) return;
            // An object with no current links is skipped while dragging, so a drag never creates a
            // first link; that happens once the mouse is back at 0.
            if (labObj.linkedTos.Count == 0) return;
            RemoveLinkTos(labObj, true);
            AddLinkTos(labObj);
            FixLinkTosPosition(labObj);
        }
        else if (mouseState == 0)
        {
            AddLinkTos(labObj);
            FixLinkTosPosition(labObj);
        }
    }

    /// <summary>
    /// Removes every LinkedTo that uses the given own property, together with the first matching
    /// LinkedBy on each target. Decrementing c and i after each removal keeps the next entry, which
    /// has shifted down one index, from being skipped.
    /// </summary>
    public static void RemoveLinkTosByLinkToProperty(LabObject labObj, LinkToProperty linkToProperty)
    {
        if (labObj.linkedTos.Count <= 0) return;
        int c = labObj.linkedTos.Count;
        for (int i = 0; i < c; i++)
        {
            LinkedTo linkedTo_tmp = labObj.linkedTos[i];
            if (linkedTo_tmp.linkToProperty == linkToProperty)
            {
                LabObject linkedLabObj = FindLabObjectByGuid(linkedTo_tmp.guid);
                if (linkedLabObj != null)
                {
                    foreach (LinkedBy linkedBy in linkedLabObj.linkedBys)
                    {
                        // The LinkedBy is matched by own point name and own guid, the two values
                        // AddLinkTos stored in linkByNameSW and linkByGuid.
                        if (linkedBy.linkByNameSW == linkedTo_tmp.linkToProperty.linkNameSW && linkedBy.linkByGuid == labObj.guid)
                        {
                            linkedLabObj.linkedBys.Remove(linkedBy);
                            break;
                        }
                    }
                }
                labObj.linkedTos.Remove(linkedTo_tmp);
                c--;
                i--;
            }
        }
    }

    /// <summary>
    /// Drops every link, or with isClearStrong false every link except those whose LinkToProperty
    /// is strong, removing the matching LinkedBy on each target as well. Each LinkedTo must have
    /// its linkToProperty set, since its isStrong and linkNameSW are read.
    /// </summary>
    public static void RemoveLinkTos(LabObject labObj, bool isClearStrong)
    {
        if (labObj.linkedTos.Count <= 0) return;
        int c = labObj.linkedTos.Count;
        for (int i = 0; i < c; i++)
        {
            LinkedTo linkedTo_tmp = labObj.linkedTos[i];
            if (isClearStrong || !linkedTo_tmp.linkToProperty.isStrong)
            {
                LabObject linkedLabObj = FindLabObjectByGuid(linkedTo_tmp.guid);
                if (linkedLabObj != null)
                {
                    foreach (LinkedBy linkedBy in linkedLabObj.linkedBys)
                    {
                        if (linkedBy.linkByNameSW == linkedTo_tmp.linkToProperty.linkNameSW && linkedBy.linkByGuid == labObj.guid)
                        {
                            linkedLabObj.linkedBys.Remove(linkedBy);
                            break;
                        }
                    }
                }

                labObj.linkedTos.Remove(linkedTo_tmp);
                c--;
                i--;
            }
        }

        // Restores the Rigidbody's kinematic flag to the object's stored default once links are
        // gone.
        if (labObj.gmeObj.GetComponent<Rigidbody>() != null) labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
    }

    /// <summary>
    /// Clears both link lists on every object without any per-link bookkeeping, which is consistent
    /// only because both sides are emptied together.
    /// </summary>
    public static void RemoveAllLinkeds()
    {
        foreach (LabObject labObj in labObjs)
        {
            labObj.linkedBys.Clear();
            labObj.linkedTos.Clear();
        }
    }

    /// <summary>
    /// Searches for new links for each of the object's own points and always returns an empty
    /// string. Objects currently animated by an iTween component are skipped, so links do not form
    /// mid-tween.
    /// </summary>
    public static string AddLinkTos(LabObject labObj)
    {
        if (labObj.linkToPropertys.Count <= 0) return "";
        if (labObj.gmeObj.GetComponent<iTween>()) return "";

        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            bool isOneRound = false; //如果多个点，则进行归一
            bool isFound = false;
            // Objects whose name starts with "ySpace" skip the limit below and may hold any number
            // of links.
            if (!labObj.name.StartsWith("ySpace"))
            {
                foreach (LinkedTo linkedTo in labObj.linkedTos)
                {
                    if (linkedTo.linkType == "(Strong3)")//FLa+已经链接地面，不其他链接了
                    {
                        isFound = true;
                        break;
                    }
                }
                // isOneRound becomes true once the object holds any link that is not of type
                // "(Strong3)". Only "(Strong3)" points may then still link, which allows at most
                // one ordinary link plus the table link. For example, [Strong3] allows more links,
                // while [Strong3, X] allows only Strong3 points.
                if ((labObj.linkedTos.Count > 0 && isFound == false) || (labObj.linkedTos.Count > 1 && isFound == true)) isOneRound = true;
                if (isOneRound && linkToProperty.linkType != "(Strong3)") continue;
            }

            isFound = false;
            // A point that already has a link is not linked again.
            for (int k = 0; k < labObj.linkedTos.Count; k++)
            {
                LinkedTo linkedTo = labObj.linkedTos[k];
                if (linkedTo.linkToProperty == linkToProperty)
                {
                    isFound = true;
                    break;
                }
            }
            if (!isFound)
            {
                if (linkToProperty.isCheckByColliderTrigger)
                {
                    for (int k = 0; k < labObj.gmeLinkByColliders.Count; k++)
                    {
                        // A collider counts when its name contains "RULE_" followed by the link
                        // type and "_". The owning LabObject is then found from that collider's
                        // topmost ancestor.
                        if (labObj.gmeLinkByColliders[k].name.IndexOf("RULE_" + linkToProperty.linkType + "_") != -1)
                        {
                            LabObject labObjTemp = FindLabObjectByGameObject(GetRootGameObjectFormChild(labObj.gmeLinkByColliders[k], 1));

                            if (labObjTemp != null)
                            {
                                foreach (LinkByProperty linkByProperty in labObjTemp.linkByPropertys)
                                {
                                    if (linkToProperty.linkType == linkByProperty.linkType)
                                    {
                                        if (linkByProperty.isEnable && linkToProperty.isEnable)
                                        {
                                            // Counts the target's existing LinkedBy records on
                                            // this exact point, by type and name, so maxLinkCount
                                            // applies per point.
                                            int count = 0;
                                            foreach (LinkedBy linkedBy in labObjTemp.linkedBys)
                                            {
                                                if (linkByProperty.linkType == linkedBy.linkType && linkByProperty.linkNameSW == linkedBy.linkNameSW)
                                                {
                                                    count += 1;
                                                }
                                            }

                                            if (count < linkByProperty.maxLinkCount)
                                            {
                                                LinkedTo linkedTo = new LinkedTo();
                                                linkedTo.linkType = linkByProperty.linkType;
                                                linkedTo.guid = labObjTemp.guid;
                                                linkedTo.linkNameSW = linkByProperty.linkNameSW;
                                                linkedTo.linkByProperty = linkByProperty; //从对方获得参数
                                                linkedTo.linkToProperty = linkToProperty; //从自己获得参数
                                                linkedTo.isNew = true;
                                                labObj.linkedTos.Add(linkedTo);

                                                LinkedBy linkedBy = new LinkedBy();
                                                linkedBy.linkType = linkedTo.linkType;
                                                linkedBy.linkNameSW = linkedTo.linkNameSW;
                                                linkedBy.linkByNameSW = linkToProperty.linkNameSW;
                                                linkedBy.linkByGuid = labObj.guid;
                                                labObjTemp.linkedBys.Add(linkedBy);
                                                // This break leaves only the loop over this target's
                                                // LinkByPropertys, so the scan continues with later
                                                // colliders for the same own point.
                                                break;
                                            }
                                        }
                                    }
                                }

                            }


                        }
                    }

                }
                else
                {
                    foreach (LabObject labObjTemp in labObjs)
                    {
                        // An object is never linked to itself.
                        if (labObjTemp.guid == labObj.guid) continue;
                        foreach (LinkByProperty linkByProperty in labObjTemp.linkByPropertys)
                        {
                            if (linkToProperty.linkType == linkByProperty.linkType)
                            {
                                if (linkByProperty.isEnable && linkToProperty.isEnable)
                                {
                                    int _count = 0;
                                    foreach (LinkedBy linkedBy in labObjTemp.linkedBys)
                                    {
                                        if (linkByProperty.linkType == linkedBy.linkType && linkByProperty.linkNameSW == linkedBy.linkNameSW)
                                        {
                                            _count += 1;
                                        }
                                    }

                                    // The own point must lie strictly inside the target's capture
                                    // box on all three axes: target position plus rangeMin plus
                                    // _rangeMin, up to target position plus rangeMax plus
                                    // _rangeMax. For example, with target x = 1, ranges of ±0.1
                                    // and _range of ±0.05, x must be between 0.85 and 1.15, both
                                    // ends excluded.
                                    if (_count < linkByProperty.maxLinkCount)
                                        if (linkToProperty.position.x > linkByProperty.position.x + linkByProperty.rangeMin.x + linkToProperty._rangeMin.x && linkToProperty.position.x < linkByProperty.position.x + linkByProperty.rangeMax.x + linkToProperty._rangeMax.x)
                                            if (linkToProperty.position.y > linkByProperty.position.y + linkByProperty.rangeMin.y + linkToProperty._rangeMin.y && linkToProperty.position.y < linkByProperty.position.y + linkByProperty.rangeMax.y + linkToProperty._rangeMax.y)
                                                if (linkToProperty.position.z > linkByProperty.position.z + linkByProperty.rangeMin.z + linkToProperty._rangeMin.z && linkToProperty.position.z < linkByProperty.position.z + linkByProperty.rangeMax.z + linkToProperty._rangeMax.z)
                                                {
                                                    // Both records are created together, so removal code
                                                    // can later find the LinkedBy from the LinkedTo's
                                                    // guid and point name.
                                                    LinkedTo linkedTo = new LinkedTo();
                                                    linkedTo.linkType = linkByProperty.linkType;
                                                    linkedTo.guid = labObjTemp.guid;
                                                    linkedTo.linkNameSW = linkByProperty.linkNameSW;
                                                    linkedTo.linkByProperty = linkByProperty; //从对方获得参数
                                                    linkedTo.linkToProperty = linkToProperty; //从自己获得参数
                                                    linkedTo.isNew = true;
                                                    labObj.linkedTos.Add(linkedTo);

                                                    LinkedBy linkedBy = new LinkedBy();
                                                    linkedBy.linkType = linkedTo.linkType;
                                                    linkedBy.linkNameSW = linkedTo.linkNameSW;
                                                    linkedBy.linkByNameSW = linkToProperty.linkNameSW;
                                                    linkedBy.linkByGuid = labObj.guid;
                                                    labObjTemp.linkedBys.Add(linkedBy);
                                                    break;
                                                }
                                }
                            }
                        }
                    }
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Computes relativePosition once for each link still marked isNew. Both the own point and the
    /// target point are converted into the object's local space, the offset is constrained per
    /// axis, and the result is converted back to world space.
    /// </summary>
    public static void FixLinkTosPosition(LabObject labObj)
    {
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.isNew)
            {
                Vector3 newPostion;
                LinkToProperty linkToProperty = linkedTo.linkToProperty;
                LinkByProperty linkByProperty = linkedTo.linkByProperty;
                newPostion = labObj.gmeObj.transform.InverseTransformPoint(linkToProperty.position);
                Vector3 oldPostion = newPostion;
                // rootPosition is the target point in the same local space, so the range tests
                // below act on the local offset between the two points.
                Vector3 rootPosition = labObj.gmeObj.transform.InverseTransformPoint(linkByProperty.position);

                if (linkToProperty.xRevType == 1)
                {
                    newPostion = new Vector3(rootPosition.x + linkToProperty.rangeMin.x, newPostion.y, newPostion.z);
                }
                else if (linkToProperty.xRevType == 2)
                {
                    // Example for type 2: with root x = 0 and range -0.2..0.2, a point at x = 0.5
                    // becomes 0.2.
                    if (newPostion.x - rootPosition.x < linkToProperty.rangeMin.x)
                        newPostion = new Vector3(rootPosition.x + linkToProperty.rangeMin.x, newPostion.y, newPostion.z);
                    else if (newPostion.x - rootPosition.x > linkToProperty.rangeMax.x)
                        newPostion = new Vector3(rootPosition.x + linkToProperty.rangeMax.x, newPostion.y, newPostion.z);
                }

                if (linkToProperty.yRevType == 1)
                {
                    newPostion = new Vector3(newPostion.x, rootPosition.y + linkToProperty.rangeMin.y, newPostion.z);
                }
                else if (linkToProperty.yRevType == 2)
                {
                    if (newPostion.y - rootPosition.y < linkToProperty.rangeMin.y)
                        newPostion = new Vector3(newPostion.x, rootPosition.y + linkToProperty.rangeMin.y, newPostion.z);
                    else if (newPostion.y - rootPosition.y > linkToProperty.rangeMax.y)
                        newPostion = new Vector3(newPostion.x, rootPosition.y + linkToProperty.rangeMax.y, newPostion.z);
                }

                if (linkToProperty.zRevType == 1)
                {
                    newPostion = new Vector3(newPostion.x, newPostion.y, rootPosition.z + linkToProperty.rangeMin.z);
                }
                else if (linkToProperty.zRevType == 2)
                {
                    if (newPostion.z - rootPosition.z < linkToProperty.rangeMin.z)
                        newPostion = new Vector3(newPostion.x, newPostion.y, rootPosition.z + linkToProperty.rangeMin.z);
                    else if (newPostion.z - rootPosition.z > linkToProperty.rangeMax.z)
                        newPostion = new Vector3(newPostion.x, newPostion.y, rootPosition.z + linkToProperty.rangeMax.z);
                }

                // The radius check uses oldPostion, the point before the axis rules. When it
                // fires, it replaces x and z, overriding any x or z clamp applied above. For
                // example, a horizontal distance of 5 with ry = 2 is pulled in to 2 along the same
                // direction.
                if (linkToProperty.ryRevType == 1)
                {
                    float x, y, x1, y1;
                    x = rootPosition.x;
                    y = rootPosition.z;

                    x1 = oldPostion.x;
                    y1 = oldPostion.z;

                    if (Mathf.Sqrt((x1 - x) * (x1 - x) + (y1 - y) * (y1 - y)) > linkToProperty.ry)
                    {
                        double jd = Math3D.XYToRad(x1 - x, y1 - y);
                        x1 = x + linkToProperty.ry * Mathf.Cos((float)jd);
                        y1 = y + linkToProperty.ry * Mathf.Sin((float)jd);
                        newPostion = new Vector3(x1, newPostion.y, y1);
                    }
                }

                Vector3 newPostionTransform = labObj.gmeObj.transform.TransformPoint(newPostion);
                // The offset is stored relative to the target point's world position, not its
                // transform, so it stays valid only while that stored position is current.
                linkedTo.relativePosition = newPostionTransform - linkByProperty.position;
                linkedTo.isNew = false;
            }
        }
    }

    /// <summary>
    /// Adds a "(Strong3)" own point at position (0, 0, 0) with only the z offset pinned (zRevType
    /// 1, rangeMin.z = 0). When it links, its z is set level with the target point while x and y
    /// stay free.
    /// </summary>
    public static void AddTCBoxA(LabObject labObj, string name = "")
    {
        LinkToProperty linkToProperty;
        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "(Strong3)";
        linkToProperty.linkNameSW = name;
        linkToProperty.xRevType = 0;
        linkToProperty.yRevType = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.position = new Vector3(0.0f, 0.0f, 0.0f);

        linkToProperty.rangeMin.z = 0.0f;
        labObj.linkToPropertys.Add(linkToProperty);
    }

    /// <summary>
    /// Deletes child objects first, found through parentName, each through a recursive call; the
    /// index steps back after each deletion because the list has shrunk. Then it removes the
    /// object's links, destroys its GameObject and refreshes the other objects' links.
    /// </summary>
    public static void DeleteLabObject(string labObjName)
    {
        for (int i = 0; i < labObjs.Count; i++)
        {
            if (labObjs[i].parentName == labObjName)
            {
                DeleteLabObject(labObjs[i].name);
                i--;
            }
        }

        LabObject labObj = FindLabObjectByName(labObjName);
        if (labObj == null) return;

        // The default ToString returns the type name, so this matches LabObjectChem instances and
        // destroys their extra gmeLiuShui object as well.
        if (labObj.ToString() == "LabObjectChem") UnityEngine.Object.Destroy(((LabObjectChem)labObj).gmeLiuShui);

        RemoveLinkTos(labObj, true);

        // Detaches the child named "模拟球" so that the DestroyImmediate below does not take it
        // along.
        GameObject gmeML = GetChildGameObjectByName(labObj.gmeObj, "模拟球");
        if (gmeML != null) gmeML.transform.SetParent(null);

        // Removes the matching TranslateControl; if none exists, Remove(null) returns false and
        // nothing changes.
        tranCtrls.Remove(FindTCByGameObject(labObj.gmeObj));
        UnityEngine.Object.DestroyImmediate(labObj.gmeObj);
        labObjs.Remove(labObj);

        UpdatePlayerAndPlayerControl();

        // Runs after removal so that no remaining object can link back to the deleted one.
        foreach (LabObject _tmp in labObjs) UpdateLinkTos(_tmp);
        UnityEngine.Debug.Log("------------LabObjectChem---------DeleteLabObject");
    }

    /// <summary>
    /// Recursion only goes into children tagged "Player", so a non-Player child stops the walk and
    /// any Player-tagged objects below it keep their layer.
    /// </summary>
    public static void SetChildLayer(GameObject tmpGmeObj, string str)
    {
        foreach (Transform child in tmpGmeObj.transform)
        {
            if (child.gameObject.tag == "Player")
            {
                child.gameObject.layer = LayerMask.NameToLayer(str);
                SetChildLayer(child.gameObject, str);
            }
        }
    }

    /// <summary>
    /// str is passed down but never applied. Matching children are set to "Untagged".
    /// </summary>
    public static void SetChildTag(GameObject tmpGmeObj, string str)
    {
        foreach (Transform child in tmpGmeObj.transform)
        {
            if (child.gameObject.tag == "Player" || child.gameObject.tag == "PlayerController")
            {
                child.gameObject.tag = "Untagged";
                SetChildTag(child.gameObject, str);
            }
        }
    }

    /// <summary>
    /// Each of these lookups returns the first match in list order, or null when nothing matches.
    /// </summary>
    public static TranslateControl FindTCByGameObject(GameObject gme)
    {
        foreach (TranslateControl tranCtrl in tranCtrls)
        {
            if (tranCtrl.gameObject == gme) return tranCtrl;
        }
        return null;
    }

    public static LabObject FindLabObjectByGameObject(GameObject tmpGme)
    {
        foreach (LabObject _tmp in labObjs)
        {
            if (_tmp.gmeObj == tmpGme) return _tmp;
        }
        return null;
    }

    public static LabObject FindLabObjectByName(string name)
    {
        foreach (LabObject _tmp in labObjs)
        {
            if (_tmp.name == name) return _tmp;
        }
        return null;
    }

    /// <summary>
    /// Prefix match, so the order of labObjs decides the result when names overlap: "ShiGuan" also
    /// matches "ShiGuanJia_1".
    /// </summary>
    public static LabObject FindLabObjectByNameSW(string nameSW)
    {
        foreach (LabObject _tmp in labObjs)
        {
            if (_tmp.name.StartsWith(nameSW)) return _tmp;
        }
        return null;
    }

    public static LabObject FindLabObjectByGuid(string guid)
    {
        foreach (LabObject _tmp in labObjs)
        {
            if (_tmp.guid == guid) return _tmp;
        }
        return null;
    }

    /// <summary>
    /// Type 1 climbs to the topmost ancestor. Type 2 stops at the first object tagged
    /// "PlayerController", starting with child itself, or at the top. Any other type returns null.
    /// </summary>
    public static GameObject GetRootGameObjectFormChild(GameObject child, int type)
    {
        if (type == 1)
        {
            if (child.transform.parent == null)
            {
                return child;
            }
            else
            {
                return GetRootGameObjectFormChild(child.transform.parent.gameObject, type);
            }
        }
        else if (type == 2)
        {
            if (child.transform.parent == null)
            {
                return child;
            }
            else if (child.tag == "PlayerController")
            {
                return child;
            }
            else
            {
                return GetRootGameObjectFormChild(child.transform.parent.gameObject, type);
            }
        }
        return null;
    }

    /// <summary>
    /// Depth-first search in sibling order that checks each child before its descendants and never
    /// the starting object itself.
    /// </summary>
    public static GameObject GetChildGameObjectStartsWith(GameObject fatherGmeObj, string startsWith)
    {
        GameObject gmeChild = null;
        foreach (Transform child in fatherGmeObj.transform)
        {
            if (child.gameObject.name.StartsWith(startsWith))
            {
                return child.gameObject;
            }
            else
            {
                gmeChild = GetChildGameObjectStartsWith(child.gameObject, startsWith);
                if (gmeChild != null)
                {
                    return gmeChild;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same depth-first order as GetChildGameObjectStartsWith, but needs an exact name match.
    /// </summary>
    public static GameObject GetChildGameObjectByName(GameObject fatherGmeObj, string childName)
    {
        GameObject gmeChild = null;
        foreach (Transform child in fatherGmeObj.transform)
        {
            if (child.gameObject.name == childName)
            {
                return child.gameObject;
            }
            else
            {
                gmeChild = GetChildGameObjectByName(child.gameObject, childName);
                if (gmeChild != null)
                {
                    return gmeChild;
                }
            }
        }
        return null;
    }

    public static LinkedBy FindLinkedByByLinkNameSW(LabObject labObj, string linkNameSW)
    {
        foreach (LinkedBy linkedBy in labObj.linkedBys)
        {
            if (linkedBy.linkNameSW == linkNameSW) return linkedBy;
        }
        return null;
    }

    public static LinkedTo FindLinkedToByType(LabObject labObj, string linkType)
    {
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType == linkType) return linkedTo;
        }
        return null;
    }

    public static LinkByProperty FindLinkByPropertyBylinkNameSW(LabObject labObj, string linkNameSW)
    {
        foreach (LinkByProperty linkByProperty in labObj.linkByPropertys)
        {
            if (linkByProperty.linkNameSW == linkNameSW) return linkByProperty;
        }
        return null;
    }

    /// <summary>
    /// Each LinkedTo here must have linkToProperty set, since its linkNameSW is read.
    /// </summary>
    public static LinkedTo FindLinkedToByLinkToPropertyLinkNameSW(LabObject labObj, string linkNameSW)
    {
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkToProperty.linkNameSW == linkNameSW) return linkedTo;
        }
        return null;
    }

    public static LinkToProperty FindLinkedToPropertyByType(LabObject labObj, string linkType)
    {
        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            if (linkToProperty.linkType == linkType) return linkToProperty;
        }
        return null;
    }

    #region 常量：对象名、层名、连接类型、菜单文字

    /// <summary>
    /// 鼠标状态（mouseState 的取值）：1 为左键按下拖动物体
    /// </summary>
    public static class MouseState
    {
        /// <summary>
        /// Every alias here equals 1, the mouseState value for a pressed button.
        /// </summary>
        public const int Down = 1;
        public const int Drag = 1;
        public const int DRAG = 1;
        public const int MouseDrag = 1;
        public const int Move = 1;
    }

    public enum MOUSE_STATE
    {
        NO = 1
    }

    // 操作状态：抓取物体（左键按下）
    public static class csM
    {
        public const int mu操作抓取 = 1;
    }

    /// <summary>
    /// 限制类型（LabObject 的 limit*Type）：不限制，或固定为最小值
    /// </summary>
    public static class EConstraint
    {
        /// <summary>
        /// none and notConstraint both mean "no limit" (0), and forceMin (1) pins the value to its
        /// minimum, as FixPosition and FixVelocity treat limit types.
        /// </summary>
        public const int none = 0;
        public const int notConstraint = 0;
        public const int forceMin = 1;
    }

    public static class LinkType
    {
        /// <summary>
        /// The same "(Strong3)" text is used by many constants below. They all compare equal, so
        /// any of them matches the table link that AddTCBoxA creates and that AddLinkTos treats as
        /// separate from the one ordinary link.
        /// </summary>
        public const string isOneStop = "(Strong3)";
    }

    public static class Type
    {
        public const string hardObject = "hardObject";
    }

    public static class ObjName
    {
        public const string yaoshao = "YaoShao_";
    }

    public static class CStr
    {
        public const string lnkSwidx支水夹底部 = "支水夹底部";
        public const string lnkTyp滑动间接 = "滑动间接";
        public const string lnkTyp实现物理碰撞 = "(Strong3)";
        public const string csLnk支水夹中心 = "支水夹中心";
        public const string csLnkGeDu = "GeDu";
        public const string lyerNm色杯与东西 = "色杯与东西";
    }

    /// <summary>
    /// 试剂瓶滴管（_ShiJiPingDiGuan_S）用到的名称
    /// </summary>
    public static class Names
    {
        public const string CanvasName = "CanvasMain";
        public const string TishiName = "Tishi";
        public const string TishiPrefab = "garvetec_chu/Prefabs/Tishi";
        public const string TipYQ = "yuquan0";
        public const string TipZXP = "zhiyouping0";
        public const string TipLT = "laotou0";
        public const string TipSB = "shuibeng0";
        public const string TipSG = "shuiguan0";

        public const string LinkCenter = "LinkToCenter";
        public const string JiaoTou = "jiaoTou";
        public const string JiaoTouSkin = "jiaoTouSkin";
        public const string JiaoTouAnimation = "Base Layer.JiaoTouDiGuanShaoShaoShiQu";
        public const string JiaoTouSpeed = "Speed";

        public const string DiGuanNameA = "ShiJiPingDiGuanA";
        public const string DiGuanNameB = "ShiJiPingDiGuanB";
        public const string DiGuanNameC = "ShiJiPingDiGuanC";
        public const string DiGuanNameD = "ShiJiPingDiGuanD";
        public const string DiGuanTypeA = "A";
        public const string DiGuanTypeB = "B";
        public const string DiGuanTypeC = "C";
        public const string DiGuanTypeD = "D";
        public const string DiGuanObjName = "ShiJiPingDiGuan_";
        public const string DiGuanObjNameD = "ShiJiPingDiGuanD_";
        public const string DiGuanPrefabA = "Chem/ShiJiPingDiGuan/ShiJiPingDiGuanA";
        public const string DiGuanPrefabB = "Chem/ShiJiPingDiGuan/ShiJiPingDiGuanB";
        public const string DiGuanPrefabC = "Chem/ShiJiPingDiGuan/ShiJiPingDiGuanC";
        public const string DiGuanPrefabD = "Chem/ShiJiPingDiGuan/ShiJiPingDiGuanD";
        public const string DiGuanTypeError = "ShiJiPingDiGuan: unknown dropper type";
        public const string DiGuanLabType = "ShiJiPingDiGuan";
        // 滴管插在 30 mL 试剂瓶（_ShiJiPing_S）瓶口的连接类型
        public const string DiGuanLinkType = "LINK_BY_TYPE_1";
        public const string DiGuanSettingDialog = "ShiJiPingDiGuanSettingDialog";
        public const string LinkTypeFixed = "(Strong3)";

        public const string MenuItem0 = "吸取液体";
        public const string MenuItem1 = "滴加液体";
        public const string MenuItem2 = "设置";

        public const string LiquidMesh = "_LiquidMesh";
        public const string GasMesh = "_GasMesh";
        public const string SolidMesh = "_SolidMesh";
        public const string SolidMeshFenMo = "_SolidMeshFenMo";
        public const string SolidMeshKeLi = "_SolidMeshKeLi";

        public const string LayerSelected = "JiaoTou_Tui";
        public const string LayerJiaoTouFree = "JiaoTou";
        public const string LayerJiaoTouUsed = "JiaoTou_Used";
        public const string LiquidName = "Liquid";
        public const string ContainerLayer = "RongQi";
        public const string ShiJiScene = "ShiJiPing";
        public const string ShuiDiPrefab = "_ShuiDi";

        // 容器名称前缀：试管（7 个字符）、试管架、长颈漏斗（9 个字符）、水槽、锥形瓶
        public const string NamePrefixA = "ShiGuan";
        public const string NamePrefixB = "ShiGuanJia";
        public const string NamePrefixC = "ChangJing";
        public const string NamePrefixD = "ShuiCao";
        public const string NamePrefixE = "ZhuiXingPing";
        // 射线命中的对象名：锥形瓶（12 个字符）、烧杯（7 个字符）、液面（14 个字符）
        public const string HitName12 = "ZhuiXingPing";
        public const string HitName7 = "ShaoBei";
        public const string HitNameA = "LiquidSurface0";
        public const string HitNameB = "LiquidSurface1";
        public const string HitNameC = "LiquidSurface2";
        public const string HitNameD = "LiquidSurface3";
        public const string HitNameE = "LiquidSurface4";
        public const string HitNameF = "LiquidSurface5";

        /// <summary>
        /// Computed once at class initialisation by the call shown, with the same argument as
        /// LAB_MSG_DecLiquitds.
        /// </summary>
        public static string XiQuSendType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346);
    }

    // 拖动中的物体所在的层
    public const string DEFAULT = "Default";
    public const string layerState1 = "Selected";
    public const string LayerDaoJu = "DaoJu";
    public const string LAB_LAYER_NAME = "Selected";
    public const string EnLayerMaskNameSelect = "Selected";
    public const string ARMolecule = "ARMolecule";
    public const string NAME_LAYER_ZHENDANGIGNORCOLLIDER = "ZhenDangIgnoreCollider";
    public const string NAME_LAYER_TANZHENQI = "TanZhenQi";

    // 试管的子对象名与连接
    public const string BODYNAME = "Body";
    public const string PSQIPAOTYPEANAME = "QiPaoTypeA";
    public const string PSQIPAOTYPEBNAME = "QiPaoTypeB";
    public const string PSCHENDIANTYPEANAME = "ChenDianTypeA";
    public const string PSCHENDIANTYPEBNAME = "ChenDianTypeB";
    public const string LIQUIDMESHNAME = "Liquid";
    public const string GASMESHNAME = "WaterGasMesh";
    public const string SOLIDMESHNAME = "SolidMesh";
    public const string SOLIDMESHFENMONAME = "SolidMeshFenMo";
    public const string LINKTOCENTERNAME = "LinkToCenter";
    public const string LINKBYCENTERSHIGUANKOUNAME = "LinkByCenterShiGuanKou";
    public const string LINKTYPECENTER = "ShiGuanJiaCenter";
    public const string LINKTYPELIANTONGZUBIE = "LianTongZuBie";
    public const string LINKTYPECENTERTOCENTER = "(Strong3)";

    // 连接类型；"(Strong3)" 为 AddTCBoxA 加在桌面上的连接（只对齐 z）
    public const string LINKBY_MIDD = "LinkBy_Midd";
    /// <summary>
    /// LINKBY_U and the names after it are the same "(Strong3)" type under different names.
    /// </summary>
    public const string LINKBY_U = "(Strong3)";
    public const string LINKBY_O = "LinkBy_O";
    public const string NEAR_TO_LINK = "(Strong3)";
    public const string LINKED_TYPE_TRANSFORM = "(Strong3)";
    public const string LinkType_TranForm = "(Strong3)";
    public const string c_LinkTypeGan = "(Strong3)";
    public const string qiMengWu = "(Strong3)";

    // 广口瓶
    public const string LABLINK_TYPE_0 = "GuangKouPing0";
    public const string LABLINK_TYPE_1 = "GuangKouPing1";
    public const string LABLINK_TYPE_2 = "(Strong3)";
    public const string LABLINK_TYPE_3 = "GuangKouPing3";
    public const string LABLINK_TYPE_4 = "GuangKouPing4";
    public const string LABLINK_SW_BROKEN = "GuangKouPing";
    public const string LABMENU_ADD_WENDU = "设置温度";
    public const string LABMENU_ADD_YAN = "加入烟";
    public const string LABMENU_ADD_GAS = "加入气体";

    // 集气瓶
    public const string ML_JiQiPing1 = "1";
    public const string ML_JiQiPing2 = "2";
    public const string ML_JiQiPing1_Small = "1_Small";
    public const string ML_JiQiPing2_Big = "2_Big";
    public const string OBJNAME_JiQiPing1 = "JiQiPing1_";
    public const string OBJNAME_JiQiPing2 = "JiQiPing2_";
    public const string OBJNAME_JiQiPing1_Small = "JiQiPing1Small_";
    public const string OBJNAME_JiQiPing2_Big = "JiQiPing2Big_";
    public const string strGarvetecQiuJiQiPingSmall = "qiu_jiqiping_small";
    public const string strGarvetecQiuJiQiPingBig = "qiu_jiqiping_big";
    public const string PATH_P_Garvetec_014_JiQiPing_1 = "Garvetec/Prefabs/Garvetec_014_JiQiPing_1";
    public const string PATH_P_Garvetec_014_JiQiPing_1_Small = "Garvetec/Prefabs/Garvetec_014_JiQiPing_1_Small";
    public const string PATH_P_Garvetec_015_JiQiPing_2 = "Garvetec/Prefabs/Garvetec_015_JiQiPing_2";
    public const string PATH_P_Garvetec_015_JiQiPing_2_Big = "Garvetec/Prefabs/Garvetec_015_JiQiPing_2_Big";
    public const string PATH_P_Garvetec_2_2b_2_Feu_Fe3O4 = "Garvetec/Prefabs/Fe3O4";
    public const string strGarvetec_2_2b_2_FeuFe3O4 = "Fe3O4";
    public const string TYPE_CHEM_JiQiPing1 = "JiQiPing1";
    public const string TYPE_CHEM_JiQiPing2 = "JiQiPing2";
    public const string TYPE_CHEM_JiQiPing1_Small = "JiQiPing1_Small";
    public const string TYPE_CHEM_JiQiPing2_Big = "JiQiPing2_Big";
    public const string strGarvetecMiFeng1 = "BoLiPian";
    public const string strGarvetecMiFeng2 = "XiangPiSai_Mini_";
    public const string strGarvetecMiFeng3 = "XiangPiSai_011_";
    public const string strGarvetecMiFeng4 = "XiangPiSai_022_";
    public const string strSu = "Fe3O4";
    public const string guiMingMing = "JiQiPing";
    public const string guiQiuJiQiPing = "QiuJiQiPing";
    public const string linkNameJiQiPing = "JiQiPingKou";
    public const string guiJiQiPingLinkA = "JiQiPingLinkA";
    public const string guiJiQiPingLinkB = "JiQiPingLinkB";
    public const string guiJiQiPingLinkC = "JiQiPingLinkC";
    public const string guiJiQiPingLinkD = "JiQiPingLinkD";
    public const string guiJiQiPing = "集气瓶设置对话框";
    public const string mingPingGuiLuShuiJiQiPing = "集气瓶";
    public const string guiXuanFuYiDong = "悬浮移动";
    public const string guiXiangZuoXuanZhuan = "向左旋转";
    public const string guiXiangYouXuanZhuan = "向右旋转";
    public const string guiXiangShangQianJin = "向上前进";
    public const string guiXiangXiaHouTui = "向下后退";
    public const string guiXiangZuoZuoYi = "向左左移";
    public const string guiXiangYouYouYi = "向右右移";
    public const string guiDaoZhiDingXiang = "倒置定向";
    public const string guiQuXiaoDaoZhi = "取消倒置";
    // 集气瓶倒置时会倒出的物态：液体；以及未密封时的溶液、离子、固体、气体
    public static string strWuTai1 = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27030);
    public static string strWuTai2 = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27038);
    public static string strWuTai3 = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27046);
    public static string strWuTai4 = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27268);
    public static string strWuTai5 = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27022);

    // 容器之间传送药品：倒液体、倒固体（LabRongQi.SendYaoPin 的 sendType）
    public static string LAB_MSG_DecLiquitds = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346);
    public static string LAB_MSG_KeepTheTryngWater = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58508);
    // 玻璃棒名称前缀（引流用）
    public const string LAB_ID_101_JIU_JING = "Ch10_S";
    public const string LAB_ID_XINGOU_GUAN = "BoLiBangC";

    // 其他对象类型与名称
    public const string Chem_YboBangz = "YanBoBang";
    public const string guideBookChem = "GuideBook";
    public const string strMenuSou = "收起";
    public const string namePd = "garvetec_chu_062";
    public const string cameraPath = "Main Camera";
    public const string MODE_AR = "showModel_AR";
    public const string MODE_RTSAR = "showModel_RTSAR";

    // 分子对象的名称前缀（按分子类型）
    public static Dictionary<string, string> ShiJianWuTiPiXingZhuCe = new Dictionary<string, string>
    {
        { "DAN_TI", "FenZi_" }
    };

    // 纸花实验用到的药品
    public static string[] CMYMNameList = { "H2O", "CaCO3[s]" };

    /// <summary>
    /// 返回登记在 labObjs 中的对象本身，未登记时返回 null。
    /// </summary>
    public static GameObject FindLabObject(GameObject gme)
    {
        // Returns the same GameObject it was given when that object is registered.
        LabObject labObj = FindLabObjectByGameObject(gme);
        return labObj == null ? null : labObj.gmeObj;
    }

    public static string GetTagNameByEnum(LabObjTag tag)
    {
        // Returns the enum member's name, so renaming a member changes the returned tag text.
        return tag.ToString();
    }
    #endregion
}
