/*
 * Puts a transparent overlay Image over a button and blocks the button when the current user lacks
 * the permission chosen by RMS_Type. Start asks JurisdictionManage for that permission, finds the
 * shared hint UI once through the parent UI manager, and hooks a click listener onto an
 * OBRORIO_DButton. Each frame, if the permission is missing, the target button is disabled and the
 * overlay starts catching raycasts, so clicks land here and show a confirmation prompt instead.
 * The hint reference is static, so all instances share it, and it is cleared when any instance is
 * destroyed.
 */
using OBRORIO;
using OBRORIO.UI;
using System;
using UnityEngine;
using UnityEngine.UI;
using DALMEVIA.Jurisdiction;

public class OBRORIO_RMSButton : MonoBehaviour
{
    private Image originImage;
    /// <summary>
    /// If this is read before Start runs, it creates the overlay Image the same way Start does:
    /// fully transparent and not blocking clicks.
    /// </summary>
    public Image OriginImage
    {
        get
        {
            if (originImage == null)
            {
                originImage = GetComponent<Image>();
                if (originImage == null)
                {
                    originImage = gameObject.AddComponent<Image>();
                }
                originImage.raycastTarget = false;
                originImage.color = new Color(0, 0, 0, 0);
            }
            return originImage;
        }
    }

    public OBRORIO_ButtonBase target;

    /// <summary>
    /// Set once in Start and never checked again, so a permission change only takes effect on a new
    /// instance.
    /// </summary>
    private bool IsRMS;
    public RMSType RMS_Type;


    private OBRORIO_DButton DButton;

    /// <summary>
    /// Static, so the search through the parent UI manager runs only for the first instance that
    /// finds it null.
    /// </summary>
    private static OBRORIO_Hint UIHint;
    public enum RMSType
    {
        /// <summary>
        /// 学生状态
        /// </summary>
        ClientState,
        /// <summary>
        /// 截图统计
        /// </summary>
        Screenshot,
        /// <summary>
        /// 黑屏
        /// </summary>
        BlankScreen,
        /// <summary>
        /// 监控
        /// </summary>
        Monitor,
    }
    // Start is called before the first frame update
    void Start()
    {
        originImage = GetComponent<Image>();
        if (originImage == null)
        {
            originImage = gameObject.AddComponent<Image>();
        }
        originImage.color = new Color(0, 0, 0, 0);
        originImage.raycastTarget = false;

        switch (RMS_Type)
        {
            case RMSType.BlankScreen:
                IsRMS = JurisdictionManage.instans.IsJurisdiction(JurisdictionData.HeiPing);
                break;
            case RMSType.ClientState:
                IsRMS = JurisdictionManage.instans.IsJurisdiction(JurisdictionData.XueShengZhuangTai);
                break;
            case RMSType.Screenshot:
                IsRMS = JurisdictionManage.instans.IsJurisdiction(JurisdictionData.JieTu);
                break;
            case RMSType.Monitor:
                IsRMS = JurisdictionManage.instans.IsJurisdiction(JurisdictionData.JianKong);
                break;
            default:
                // Any enum value without a case here throws, so each new RMSType needs its own
                // permission mapping.
                throw new ArgumentOutOfRangeException();
        }

        if (UIHint == null)
        {
            UIHint = OBRORIO_Kit.FindParent<OBRORIO_UIManager>(gameObject).FindScript(OBRORIO_UIScript.UI_Hint) as OBRORIO_Hint;
        }
        DButton = GetComponent<OBRORIO_DButton>();
        if (DButton == null)
        {
            DButton = gameObject.AddComponent<OBRORIO_DButton>();
        }
        DButton.Event_Click.AddListener(OnClick);
    }

    // Update is called once per frame
    void Update()
    {
        if (RMS_Type == RMSType.Screenshot)
        {
            if (IsRMS)
            {
                if (OBRORIO_Server.ServerInfo.IsBlankScreen)
                {
                    return;
                }
            }
        }

        // This runs every frame, so the target is switched off again even if other code turns it
        // back on.
        if (!IsRMS)
        {
            if (target)
            {
                if (target.Interactable)
                {
                    target.Interactable = false;
                }

                if (!target.Interactable)
                {
                    // With raycasts on, the invisible overlay takes the pointer clicks, and the
                    // DButton on the same object sends them to OnClick.
                    originImage.raycastTarget = true;
                }
            }
        }
    }

    private void OnClick()
    {
        // The hint is null if the lookup failed or another instance's OnDestroy cleared it, and
        // then a click does nothing.
        if (UIHint)
        {
            UIHint.ShowMBSConfirmUI();
        }
    }

    private void OnDestroy()
    {
        if (UIHint)
        {
            UIHint = null;
        }
    }
}
