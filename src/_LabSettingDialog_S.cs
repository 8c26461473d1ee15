/*
 * Drives a three-tab settings dialog that edits the live lab rendering settings in
 * Lab3D.labSetting, the simulation rates in ChemCommon and a working copy of the blackboard
 * discovery notes. Start snapshots the lab settings, fills the controls from the shared values and
 * opens the system tab. Lab controls write straight into Lab3D.labSetting and call RefreshNow,
 * which pushes the values onto scene lights, QualitySettings and the glass material, so changes
 * show at once. Update also polls the two colour swatches. OnOK converts the sliders back into
 * rates and publishes the notes, while OnCancel swaps the snapshot back in; both destroy the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class _LabSettingDialog_S : MonoBehaviour
{
    public GameObject gmePanelSystemSetting;
    public GameObject gmePanelLabSetting;
    public GameObject gmePanelBlackboard;

    public GameObject gmeButtonSystemSetting;
    public GameObject gmeButtonLabSetting;
    public GameObject gmeButtonBlackboard;

    public Toggle isLabRoom;
    public Toggle isHalfSphere;
    public Toggle isPureColor;
    public GameObject gmeBGColor;

    public Slider HJLight;
    public Slider SYLight;

    public Toggle isShadow;
    public Toggle isRefect;

    public Dropdown antiAliasing;

    public GameObject gmeglassColor;
    public Slider glassMetallic;
    public Slider glassSmoothness;

    private Color oldGlassColor;
    /// <summary>
    /// Snapshot filled in Start with Copy, so it is a separate object from the live settings.
    /// OnCancel makes this object the live settings again.
    /// </summary>
    LabSetting oldLabSetting = new LabSetting();

    public Slider sliderRunSpeed;
    public Slider sliderRongJieSpeed;
    public Slider sliderQingDaoSpeed;
    public Slider sliderQiPao;
    public Slider sliderChenDian;

    public InputField inputFieldText;
    public InputField inputFieldText1;
    public InputField inputFieldText2;
    public InputField inputFieldText3;
    public InputField inputFieldText4;
    public InputField inputFieldText5;
    public InputField inputFieldText6;
    public InputField inputFieldTextNotes;

    public Toggle ToggleIsShowLine;

    public GameObject gmePanel1;
    public GameObject gmePanel2;
    public GameObject gmePanel3;
    public GameObject gmePanel4;
    public GameObject gmePanel5;
    public GameObject gmePanel6;
    public GameObject gmePanelLine;

    /// <summary>
    /// Working copy of the notes. Text-field and notes edits collect here and reach
    /// ChemCommon.chemDiscoveryNotes only in OnOK, so cancelling drops them.
    /// </summary>
    ChemDiscoveryNotes chemDiscoveryNotes = new ChemDiscoveryNotes();
    // Use this for initialization
    void Start()
    {
        // Selects the system tab first, so only that panel is visible when the dialog opens.
        ShowSystemSetting();
        // The snapshot is taken before any control is set. Setting slider, toggle or dropdown
        // values below can fire their change events, and those handlers write into
        // Lab3D.labSetting, so the snapshot must hold the values from before the dialog touched
        // them.
        oldLabSetting.Copy(Lab3D.labSetting);

        // One surrounding toggle is turned on to match the stored name. A name that matches none
        // of the three leaves all three toggles as they were.
        if (Lab3D.labSetting.strSurrounding == _Setting_PlaneBlackboard_Discovery_S.strLab)
        {
            isLabRoom.isOn = true;
            isHalfSphere.isOn = false;
            isPureColor.isOn = false;
        }
        else if (Lab3D.labSetting.strSurrounding == _Setting_PlaneBlackboard_Discovery_S.strHalfSphere)
        {
            isLabRoom.isOn = false;
            isHalfSphere.isOn = true;
            isPureColor.isOn = false;
        }
        else if (Lab3D.labSetting.strSurrounding == _Setting_PlaneBlackboard_Discovery_S.strPureColor)
        {
            isLabRoom.isOn = false;
            isHalfSphere.isOn = false;
            isPureColor.isOn = true;
        }

        gmeBGColor.GetComponent<Image>().color = Lab3D.labSetting.colGB;

        HJLight.value = Lab3D.labSetting.fHJLight;
        SYLight.value = Lab3D.labSetting.fSYLight;

        if (Lab3D.labSetting.isShadow)
            isShadow.isOn = true;
        else
            isShadow.isOn = false;

        if (Lab3D.labSetting.isRefect)
            isRefect.isOn = true;
        else
            isRefect.isOn = false;

        // Sample count maps to dropdown index as 0→0, 2→1, 4→2 and 8→3, the inverse of
        // OnDropdownAntiAliasingChanged. Any other stored count leaves the dropdown unchanged.
        if (Lab3D.labSetting.iAntiAliasing == 0)
            antiAliasing.value = 0;
        else if (Lab3D.labSetting.iAntiAliasing == 2)
            antiAliasing.value = 1;
        else if (Lab3D.labSetting.iAntiAliasing == 4)
            antiAliasing.value = 2;
        else if (Lab3D.labSetting.iAntiAliasing == 8)
            antiAliasing.value = 3;

        gmeglassColor.GetComponent<Image>().color = Lab3D.labSetting.colGlass;
        glassMetallic.value = Lab3D.labSetting.fMetallicGlass;
        glassSmoothness.value = Lab3D.labSetting.fSmoothnessGlass;

        // Rates are shown on a split scale: values of 1 or more sit at value+9, and smaller ones
        // at value×10. For example, 3 shows as 12 and 0.5 shows as 5. A value of 1 lands on 10,
        // where both halves meet. OnOK applies the inverse.
        if (ChemCommon.fRunSpeed >= 1)
            sliderRunSpeed.value = ChemCommon.fRunSpeed + 9;
        else
            sliderRunSpeed.value = ChemCommon.fRunSpeed * 10;

        if (ChemCommon.fRongJieSpeed >= 1)
            sliderRongJieSpeed.value = ChemCommon.fRongJieSpeed + 9;
        else
            sliderRongJieSpeed.value = ChemCommon.fRongJieSpeed * 10;

        if (ChemCommon.fQingDaoSpeed >= 1)
            sliderQingDaoSpeed.value = ChemCommon.fQingDaoSpeed + 9;
        else
            sliderQingDaoSpeed.value = ChemCommon.fQingDaoSpeed * 10;

        if (ChemCommon.fQiPaoRate >= 1)
            sliderQiPao.value = ChemCommon.fQiPaoRate + 9;
        else
            sliderQiPao.value = ChemCommon.fQiPaoRate * 10;

        if (ChemCommon.fChenDianRate >= 1)
            sliderChenDian.value = ChemCommon.fChenDianRate + 9;
        else
            sliderChenDian.value = ChemCommon.fChenDianRate * 10;

        // Copies into the working notes so that edits don't touch the shared notes until OK.
        chemDiscoveryNotes.Copy(ChemCommon.chemDiscoveryNotes);

        inputFieldText.text = chemDiscoveryNotes.strTitle;
        inputFieldText1.text = chemDiscoveryNotes.strText1;
        inputFieldText2.text = chemDiscoveryNotes.strText2;
        inputFieldText3.text = chemDiscoveryNotes.strText3;
        inputFieldText4.text = chemDiscoveryNotes.strText4;
        inputFieldText5.text = chemDiscoveryNotes.strText5;
        inputFieldText6.text = chemDiscoveryNotes.strText6;
        inputFieldTextNotes.text = chemDiscoveryNotes.strText1_Notes;

        // Item 1 starts selected, matching the notes field filled just above from strText1_Notes.
        // OnNotesEndEdit relies on the active panel to know which item the notes belong to.
        gmePanel1.SetActive(true);
        gmePanel2.SetActive(false);
        gmePanel3.SetActive(false);
        gmePanel4.SetActive(false);
        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);

        if (chemDiscoveryNotes.isShowLine)
        {
            gmePanelLine.SetActive(true);
            ToggleIsShowLine.isOn = true;
        }
        else
        {
            gmePanelLine.SetActive(false);
            ToggleIsShowLine.isOn = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Colour choices are not reported here by an event. Each frame, the swatch images are
        // compared with the stored colours, and any difference is copied into Lab3D.labSetting.
        // The change is then applied once through RefreshNow, even if both swatches changed in the
        // same frame.
        bool isTest = false;

        if (Lab3D.labSetting.colGlass != gmeglassColor.GetComponent<Image>().color)
        {
            Lab3D.labSetting.colGlass = gmeglassColor.GetComponent<Image>().color;
            isTest = true;
        }
        if (Lab3D.labSetting.colGB != gmeBGColor.GetComponent<Image>().color)
        {
            Lab3D.labSetting.colGB = gmeBGColor.GetComponent<Image>().color;
            isTest = true;
        }

        // The line panel follows the toggle live every frame. The toggle's value is saved into the
        // notes only in OnOK.
        if (ToggleIsShowLine.isOn)
        {
            gmePanelLine.SetActive(true);
        }
        else
        {
            gmePanelLine.SetActive(false);
        }

        if (isTest)
        {
            RefreshNow();
        }
    }

    /// <summary>
    /// Applies the whole of Lab3D.labSetting to the scene each time, not only the changed value, so
    /// every handler and OnCancel can call it after any change. Lights under SystemPlane's "Point
    /// light - 1" scale with fHJLight, and those under NewMenu scale with fSYLight. A missing root
    /// object skips its group.
    /// </summary>
    public void RefreshNow()
    {
        GameObject gmeSystem = GameObject.Find("SystemPlane");
        GameObject gmeLight1 = null;
        GameObject gmeLight2 = null;

        if (gmeSystem != null)
            gmeLight1 = Lab3D.GetChildGameObjectByName(gmeSystem, "Point light - 1");

        if (gmeLight1 != null)
        {
            // Each light's intensity is a fixed fraction of the slider value. For example,
            // fHJLight 2 gives center 0.9×2 = 1.8 and Point light 1.2, while a value of 0 turns
            // this group dark.
            Lab3D.GetChildGameObjectByName(gmeLight1, "Point light").GetComponent<Light>().intensity = 0.6f * Lab3D.labSetting.fHJLight;
            Lab3D.GetChildGameObjectByName(gmeLight1, "center").GetComponent<Light>().intensity = 0.9f * Lab3D.labSetting.fHJLight;
            Lab3D.GetChildGameObjectByName(gmeLight1, "bianyuan").GetComponent<Light>().intensity = 0.5f * Lab3D.labSetting.fHJLight;
            Lab3D.GetChildGameObjectByName(gmeLight1, "Sphere Light - 1").GetComponent<Light>().intensity = 0.35f * Lab3D.labSetting.fHJLight;
            Lab3D.GetChildGameObjectByName(gmeLight1, "spot light - 2").GetComponent<Light>().intensity = 0.5f * Lab3D.labSetting.fHJLight;
            Lab3D.GetChildGameObjectByName(gmeLight1, "spot light - 3").GetComponent<Light>().intensity = 0.4f * Lab3D.labSetting.fHJLight;
        }

        gmeLight2 = GameObject.Find("NewMenu");
        if (gmeLight2 != null)
        {
            // Uses the same idea with its own fractions of fSYLight. For example, 2 gives center
            // 1.4 and spot light - 3 0.4.
            Lab3D.GetChildGameObjectByName(gmeLight2, "Point light").GetComponent<Light>().intensity = 0.5f * Lab3D.labSetting.fSYLight;
            Lab3D.GetChildGameObjectByName(gmeLight2, "center").GetComponent<Light>().intensity = 0.7f * Lab3D.labSetting.fSYLight;
            Lab3D.GetChildGameObjectByName(gmeLight2, "bianyuan").GetComponent<Light>().intensity = 0.75f * Lab3D.labSetting.fSYLight;
            Lab3D.GetChildGameObjectByName(gmeLight2, "Sphere Light - 1").GetComponent<Light>().intensity = 0.35f * Lab3D.labSetting.fSYLight;
            Lab3D.GetChildGameObjectByName(gmeLight2, "spot light - 2").GetComponent<Light>().intensity = 0.4f * Lab3D.labSetting.fSYLight;
            Lab3D.GetChildGameObjectByName(gmeLight2, "spot light - 3").GetComponent<Light>().intensity = 0.2f * Lab3D.labSetting.fSYLight;
        }

        // Only the center and bianyuan lights of the first group and the bianyuan light of the
        // second group cast shadows. The toggle switches them between soft and none.
        if (Lab3D.labSetting.isShadow)
        {
            if (gmeLight1 != null)
            {
                Lab3D.GetChildGameObjectByName(gmeLight1, "center").GetComponent<Light>().shadows = LightShadows.Soft;
                Lab3D.GetChildGameObjectByName(gmeLight1, "bianyuan").GetComponent<Light>().shadows = LightShadows.Soft;
            }
            if (gmeLight2 != null)
                Lab3D.GetChildGameObjectByName(gmeLight2, "bianyuan").GetComponent<Light>().shadows = LightShadows.Soft;
        }
        else
        {
            if (gmeLight1 != null)
            {
                Lab3D.GetChildGameObjectByName(gmeLight1, "center").GetComponent<Light>().shadows = LightShadows.None;
                Lab3D.GetChildGameObjectByName(gmeLight1, "bianyuan").GetComponent<Light>().shadows = LightShadows.None;
            }
            if (gmeLight2 != null)
                Lab3D.GetChildGameObjectByName(gmeLight2, "bianyuan").GetComponent<Light>().shadows = LightShadows.None;
        }

        // Real-time reflection probes are a global quality setting, so this affects the whole
        // scene.
        if (Lab3D.labSetting.isRefect)
        {
            QualitySettings.realtimeReflectionProbes = true;
        }
        else
        {
            QualitySettings.realtimeReflectionProbes = false;
        }

        // Takes the sample count directly: 0, 2, 4 or 8, as stored by the dropdown handler.
        QualitySettings.antiAliasing = Lab3D.labSetting.iAntiAliasing;

        // Resources.Load returns the shared material asset, so the colour, metallic and smoothness
        // set here show on every renderer using that material. _Metallic and _Glossiness are the
        // Standard shader's property names.
        Material mat = Resources.Load("mat_glass", typeof(Material)) as Material;
        mat.color = Lab3D.labSetting.colGlass;
        mat.SetFloat("_Metallic", Lab3D.labSetting.fMetallicGlass);
        mat.SetFloat("_Glossiness", Lab3D.labSetting.fSmoothnessGlass);
    }

    public void OnIsLabClick()
    {
        // The surrounding buttons act as a radio group. The clicked toggle is forced on, the other
        // two are forced off, and the matching name from _Setting_PlaneBlackboard_Discovery_S is
        // stored.
        isLabRoom.isOn = true;
        isHalfSphere.isOn = false;
        isPureColor.isOn = false;
        Lab3D.labSetting.strSurrounding = _Setting_PlaneBlackboard_Discovery_S.strLab;
        RefreshNow();
    }

    public void OnHalfSphereClick()
    {
        isLabRoom.isOn = false;
        isHalfSphere.isOn = true;
        isPureColor.isOn = false;
        Lab3D.labSetting.strSurrounding = _Setting_PlaneBlackboard_Discovery_S.strHalfSphere;
        RefreshNow();
    }

    public void OnPureColorClick()
    {
        isLabRoom.isOn = false;
        isHalfSphere.isOn = false;
        isPureColor.isOn = true;
        Lab3D.labSetting.strSurrounding = _Setting_PlaneBlackboard_Discovery_S.strPureColor;
        RefreshNow();
    }

    public void OnHJLightValueChanged()
    {
        // The slider value is stored as is and becomes the multiplier that RefreshNow applies to
        // the first light group.
        Lab3D.labSetting.fHJLight = HJLight.value;
        RefreshNow();
    }

    public void OnSYLightValueChanged()
    {
        Lab3D.labSetting.fSYLight = SYLight.value;
        RefreshNow();
    }

    public void OnCancel()
    {
        // Destroy takes effect at the end of the frame, so the lines after it still run. The
        // snapshot object becomes the live settings, and RefreshNow puts its lights, shadows,
        // quality and glass material back on the scene. Rates and notes are written only in OnOK,
        // so they need no undoing.
        Destroy(this.gameObject);

        Lab3D.labSetting = oldLabSetting;
        RefreshNow();

    }

    public void OnOK()
    {
       
        // This is the inverse of the scale used in Start: a slider value of 10 or more gives
        // value−9, and below 10 gives value/10. For example, slider 12 gives 3 and slider 5 gives
        // 0.5. Slider 10 gives 1 from either side.
        if(sliderRongJieSpeed.value >= 10)
        {
            ChemCommon.fRongJieSpeed = sliderRongJieSpeed.value - 9;
        }
        else
        {
            ChemCommon.fRongJieSpeed = sliderRongJieSpeed.value / 10;
        }

        if (sliderQingDaoSpeed.value >= 10)
        {
            ChemCommon.fQingDaoSpeed = sliderQingDaoSpeed.value - 9;
        }
        else
        {
            ChemCommon.fQingDaoSpeed = sliderQingDaoSpeed.value / 10;
        }

        if (sliderRunSpeed.value >= 10)
        {
            ChemCommon.fRunSpeed = sliderRunSpeed.value - 9;
        }
        else
        {
            ChemCommon.fRunSpeed = sliderRunSpeed.value / 10;
        }

        if (sliderQiPao.value >= 10)
        {
            ChemCommon.fQiPaoRate = sliderQiPao.value - 9;
        }
        else
        {
            ChemCommon.fQiPaoRate = sliderQiPao.value / 10;
        }

        if (sliderChenDian.value >= 10)
        {
            ChemCommon.fChenDianRate = sliderChenDian.value - 9;
        }
        else
        {
            ChemCommon.fChenDianRate = sliderChenDian.value / 10;
        }

        // Title and item texts are taken from their fields here. Per-item notes were already
        // stored by OnNotesEndEdit.
        chemDiscoveryNotes.strText1 = inputFieldText1.text;
        chemDiscoveryNotes.strText2 = inputFieldText2.text;
        chemDiscoveryNotes.strText3 = inputFieldText3.text;
        chemDiscoveryNotes.strText4 = inputFieldText4.text;
        chemDiscoveryNotes.strText5 = inputFieldText5.text;
        chemDiscoveryNotes.strText6 = inputFieldText6.text;
        chemDiscoveryNotes.strTitle = inputFieldText.text;
        if (ToggleIsShowLine.isOn)
        {
            chemDiscoveryNotes.isShowLine = true;
        }
        else
        {
            chemDiscoveryNotes.isShowLine = false;
        }

        // Publishes the working copy into the shared notes object through Copy, so the shared
        // instance is kept rather than replaced.
        ChemCommon.chemDiscoveryNotes.Copy(chemDiscoveryNotes);

        // Redraws the blackboard, if it is in the scene, so the new notes and line setting show at
        // once.
        GameObject gmeNodes = GameObject.Find("BlackboardPlaneBG");
        if(gmeNodes !=null)
        {
            gmeNodes.GetComponent<_PlaneBlackboard_Discovery_S>().Refresh();
        }

        // Lab settings are already live, so OK only reapplies and keeps them, and the snapshot
        // goes unused.
        RefreshNow();

        Destroy(this.gameObject);

       
    }

    public void OnIsShadowChanged()
    {
        // Stores the toggle state. RefreshNow then switches the shadow-casting lights between soft
        // and none.
        if (isShadow.isOn)
        {
            Lab3D.labSetting.isShadow = true;
        }
        else
        {
            Lab3D.labSetting.isShadow = false;
        }
        RefreshNow();
    }

    public void OnIsRefectChanged()
    {
        if (isRefect.isOn)
        {
            Lab3D.labSetting.isRefect = true;
        }
        else
        {
            Lab3D.labSetting.isRefect = false;
        }
        RefreshNow();
    }

    public void OnDropdownAntiAliasingChanged()
    {
        // Maps the dropdown index to a sample count, the inverse of the mapping in Start. An index
        // beyond 3 keeps the previous count.
        if (antiAliasing.value == 0)
        {
            Lab3D.labSetting.iAntiAliasing = 0;
        }
        else if (antiAliasing.value == 1)
        {
            Lab3D.labSetting.iAntiAliasing = 2;
        }
        else if (antiAliasing.value == 2)
        {
            Lab3D.labSetting.iAntiAliasing = 4;
        }
        else if (antiAliasing.value == 3)
        {
            Lab3D.labSetting.iAntiAliasing = 8;
        }
        RefreshNow();
    }

    public void OnGlassMetallicValueChanged()
    {
        // Stored as is. RefreshNow writes it to the glass material's _Metallic.
        Lab3D.labSetting.fMetallicGlass = glassMetallic.value;
        RefreshNow();
    }

    public void OnGlassSmoothnessValueChanged()
    {
        // Stored as is. RefreshNow writes it to the glass material's _Glossiness.
        Lab3D.labSetting.fSmoothnessGlass = glassSmoothness.value;
        RefreshNow();
    }

    public void SetGlassColor()
    {
        GameObject gme;
        // The picker is parented under LabRoom when that object exists, and under HalfSphere
        // otherwise.
        if (GameObject.Find("LabRoom") == null)
        {
            gme = GameObject.Find("HalfSphere");
            _       = gme.GetComponent<RectTransform>().rect;
        }
        else
        {
            gme = GameObject.Find("LabRoom");
            _       = gme.GetComponent<RectTransform>().rect;
        }

        // The picker is instantiated at the screen centre, then given the current swatch colour
        // and the swatch itself as gmeReturn. Update notices when that swatch's colour differs
        // from the stored glass colour.
        GameObject gmeColorSetting = (GameObject)Instantiate(Resources.Load("UIColorSetting"), new Vector3(Screen.width / 2, Screen.height / 2, 0), Quaternion.identity);
        gmeColorSetting.transform.SetParent(gme.transform);
        // SetParent keeps world scale by default, so the local scale is reset to 1 under the new
        // parent.
        gmeColorSetting.transform.localScale = new Vector3(1, 1, 1);
        gmeColorSetting.GetComponent<_ColorSetting_S>().color = gmeglassColor.GetComponent<Image>().color;
        gmeColorSetting.GetComponent<_ColorSetting_S>().gmeReturn = gmeglassColor;

    }

    public void SetBGColor()
    {
        // Works like SetGlassColor, but uses the background swatch, which Update compares against
        // colGB.
        GameObject gme;
        if (GameObject.Find("LabRoom") == null)
        {
            gme = GameObject.Find("HalfSphere");
            _ = gme.GetComponent<RectTransform>().rect;
        }
        else
        {
            gme = GameObject.Find("LabRoom");
            _ = gme.GetComponent<RectTransform>().rect;
        }

        GameObject gmeColorSetting = (GameObject)Instantiate(Resources.Load("UIColorSetting"), new Vector3(Screen.width / 2, Screen.height / 2, 0), Quaternion.identity);
        gmeColorSetting.transform.SetParent(gme.transform);
        gmeColorSetting.transform.localScale = new Vector3(1, 1, 1);
        gmeColorSetting.GetComponent<_ColorSetting_S>().color = gmeBGColor.GetComponent<Image>().color;
        gmeColorSetting.GetComponent<_ColorSetting_S>().gmeReturn = gmeBGColor;
    }

    public void ShowSystemSetting()
    {
        ColorBlock buttonColor;

        // The selected tab button gets the orange normal colour. Its ColorBlock is then reused
        // with a white normal colour for the other two buttons, so they also take its other state
        // colours.
        buttonColor = gmeButtonSystemSetting.GetComponent<Button>().colors;
        buttonColor.normalColor = Lab3D.colorOrangeButton;
        gmeButtonSystemSetting.GetComponent<Button>().colors = buttonColor;

        buttonColor.normalColor = Color.white;
        gmeButtonLabSetting.GetComponent<Button>().colors = buttonColor;
        gmeButtonBlackboard.GetComponent<Button>().colors = buttonColor;

        // Exactly one of the three panels is left active.
        gmePanelSystemSetting.SetActive(true);
        gmePanelLabSetting.SetActive(false);
        gmePanelBlackboard.SetActive(false);

    }

    public void ShowLabSetting()
    {
        ColorBlock buttonColor;

        // Same pattern as ShowSystemSetting, with the lab tab highlighted and its panel shown.
        buttonColor = gmeButtonLabSetting.GetComponent<Button>().colors;
        buttonColor.normalColor = Lab3D.colorOrangeButton;
        gmeButtonLabSetting.GetComponent<Button>().colors = buttonColor;

        buttonColor.normalColor = Color.white;
        gmeButtonSystemSetting.GetComponent<Button>().colors = buttonColor;
        gmeButtonBlackboard.GetComponent<Button>().colors = buttonColor;

        gmePanelSystemSetting.SetActive(false);
        gmePanelLabSetting.SetActive(true);
        gmePanelBlackboard.SetActive(false);
    }

    public void ShowBlackboardSetting()
    {
        ColorBlock buttonColor;

        // Same pattern as ShowSystemSetting, with the blackboard tab highlighted and its panel
        // shown.
        buttonColor = gmeButtonBlackboard.GetComponent<Button>().colors;
        buttonColor.normalColor = Lab3D.colorOrangeButton;
        gmeButtonBlackboard.GetComponent<Button>().colors = buttonColor;

        buttonColor.normalColor = Color.white;
        gmeButtonSystemSetting.GetComponent<Button>().colors = buttonColor;
        gmeButtonLabSetting.GetComponent<Button>().colors = buttonColor;

        gmePanelSystemSetting.SetActive(false);
        gmePanelLabSetting.SetActive(false);
        gmePanelBlackboard.SetActive(true);
    }

    public void OnInputFieldText1Down()
    {
        // Selecting item 1 shows only its panel and loads its notes into the single shared notes
        // field. OnNotesEndEdit uses the active panel to save the field back to the right item.
        gmePanel1.SetActive(true);
        gmePanel2.SetActive(false);
        gmePanel3.SetActive(false);
        gmePanel4.SetActive(false);
        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);

        inputFieldTextNotes.text = chemDiscoveryNotes.strText1_Notes;
    }

    public void OnInputFieldText2Down()
    {
        // Same as item 1, for item 2 and strText2_Notes.
        gmePanel1.SetActive(false);
        gmePanel2.SetActive(true);
        gmePanel3.SetActive(false);
        gmePanel4.SetActive(false);
        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);

        inputFieldTextNotes.text = chemDiscoveryNotes.strText2_Notes;
    }

    public void OnInputFieldText3Down()
    {
        // Same as item 1, for item 3 and strText3_Notes.
        gmePanel1.SetActive(false);
        gmePanel2.SetActive(false);
        gmePanel3.SetActive(true);
        gmePanel4.SetActive(false);
        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);
        inputFieldTextNotes.text = chemDiscoveryNotes.strText3_Notes;
    }

    public void OnInputFieldText4Down()
    {
        // Same as item 1, for item 4 and strText4_Notes.
        gmePanel1.SetActive(false);
        gmePanel2.SetActive(false);
        gmePanel3.SetActive(false);
        gmePanel4.SetActive(true);
        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);
        inputFieldTextNotes.text = chemDiscoveryNotes.strText4_Notes;
    }

    public void OnInputFieldText5Down()
    {
        // Same as item 1, for item 5 and strText5_Notes.
        gmePanel1.SetActive(false);
        gmePanel2.SetActive(false);
        gmePanel3.SetActive(false);
        gmePanel4.SetActive(false);
        gmePanel5.SetActive(true);
        gmePanel6.SetActive(false);
        inputFieldTextNotes.text = chemDiscoveryNotes.strText5_Notes;
    }

    public void OnInputFieldText6Down()
    {
        // Same as item 1, for item 6 and strText6_Notes.
        gmePanel1.SetActive(false);
        gmePanel2.SetActive(false);
        gmePanel3.SetActive(false);
        gmePanel4.SetActive(false);
        gmePanel5.SetActive(false);
        gmePanel6.SetActive(true);
        inputFieldTextNotes.text = chemDiscoveryNotes.strText6_Notes;
    }

    public void OnNotesEndEdit()
    {
        // Saves the shared notes field into the item whose panel is active, checking panels 1 to 6
        // in order. If none is active, the text is not stored. Each selection handler activates
        // exactly one panel, so the notes go to the item selected last.
        if (gmePanel1.activeSelf)
        {
            chemDiscoveryNotes.strText1_Notes = inputFieldTextNotes.text;

        }
        else if (gmePanel2.activeSelf)
        {
            chemDiscoveryNotes.strText2_Notes = inputFieldTextNotes.text;
        }
        else if (gmePanel3.activeSelf)
        {
            chemDiscoveryNotes.strText3_Notes = inputFieldTextNotes.text;
        }
        else if (gmePanel4.activeSelf)
        {
            chemDiscoveryNotes.strText4_Notes = inputFieldTextNotes.text;
        }
        else if (gmePanel5.activeSelf)
        {
            chemDiscoveryNotes.strText5_Notes = inputFieldTextNotes.text;
        }
        else if (gmePanel6.activeSelf)
        {
            chemDiscoveryNotes.strText6_Notes = inputFieldTextNotes.text;
        }
    }
}
