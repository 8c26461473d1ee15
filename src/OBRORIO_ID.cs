using UnityEngine;

public class OBRORIO_ID
{
    /// <summary>
    /// Some object names and tags share the same text, so an object can be found by name or by tag
    /// with one value.
    /// </summary>
    public static readonly string _OBRORIO           = "VelveTor";
    public static readonly string _GearVRMain    = "_GearVRMain";
    public static readonly string _Camera        = "_Camera";
    public static readonly string _Loading       = "_Loading";
    public static readonly string _TobeContinue  = "-TobeContinue-";
    public static readonly string _Normal        = "Prefab_Normal";
    public static readonly string _Select        = "Prefab_Select";
    public static readonly string _EffectEye     = "_EffectEye";

    public static readonly string Tag_OBRORIO        = "VelveTor";
    public static readonly string Tag_OBRORIO_VRMain = "_GearVRMain";
    public static readonly string Tag_OBRORIO_Camera = "_Camera";
    public static readonly string Tag_OBRORIO_Item   = "VelveTor_Item";
    public static readonly string Tag_IEM        = "OBRORIO_Monitor";

    /// <summary>
    /// These layer and tag names must exist in the project settings or lookups by them fail.
    /// </summary>
    public static readonly string Layer_VRLog    = "IELVR_ExtraLog";
    public static readonly string Layer_IEM      = "OBRORIO_Monitor";

    /// <summary>
    /// Child names looked up under the VR rig.
    /// </summary>
    public static readonly string _VRVisualfocus = "_VRVisualfocus";
    public static readonly string _IELUI         = "_IELUI";

    /// <summary>
    /// Message keys and protocol names shared by teacher and students; each value is its own name.
    /// </summary>
    public static readonly string Data                         = "Data";
    public static readonly string OBRORIO_ID_ServerHostInfo    = "ServerHostInfo";
    public static readonly string OBRORIO_UPGS_Login           = "OBRORIO_UPGS_Login";
    public static readonly string OBRORIO_UPGS_LoginSync       = "OBRORIO_UPGS_LoginSync";
    public static readonly string OBRORIO_UPGS_Debug_Authority = "OBRORIO_UPGS_Debug_Authority";
    public static readonly string _NetSceneData                = "_NetSceneData";
    public static readonly string _NetCode                     = "_NetCode";
    public static readonly string _Type                        = "_Type";

    /// <summary>
    /// Folder of this device's screenshot thumbnails (PNG; Screenshot writes them there), offered
    /// to the teacher's photo viewer.
    /// </summary>
    public static readonly string _CapturePath = Application.dataPath + "/Screenshot/Thumbnail/";

    /// <summary>
    /// Configuration store (OBRORIO_Config): the Resources text it is read from, the file it is
    /// written to under Application.dataPath + "/Resources/", the key:value separator and the line
    /// separator. The file and the Resources text are the same file.
    /// </summary>
    public static readonly string N_112562 = "OBRORIO_Config";
    public static readonly string N_112538 = "OBRORIO_Config.txt";
    public static readonly string N_112530 = "/Resources/";
    public static readonly string N_5164   = "/Resources/";
    public static readonly string N_5520   = "/";
    public static readonly string N_18786  = ":";
    public static readonly string N_48     = "\n";

    /// <summary>
    /// Error texts are static but not readonly, so other code can replace them at runtime.
    /// </summary>
    public static string Error_1001 = "[Error 1001] Missing '_GearVRMain'.";
    public static string Error_1002 = "[Error 1002] Missing 'Prefab_Normal' && 'Prefab_Select'.";
    public static string Error_1003 = "[Error 1003] Missing OBRORIO_Camera 'Prefab_Normal' && 'Prefab_Select'.";
    public static string Error_1004 = "[Error 1004] Missing 'Prefab_Normal' && 'Prefab_Select'.";
    public static string Error_1005 = "[Error 1005] Missing '_Camera'.";
    public static string Error_1006 = "[Error 1006] Missing Data OBRORIO_CameraType.";
}
