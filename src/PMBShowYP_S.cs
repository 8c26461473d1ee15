/*
 * Drives a popup-menu button that instantiates the IJPingBei prefab from Resources under FeiCao in
 * exam mode or FeiCao_fci in contest mode, the same panels PMBShowFCS_S uses. The copy is
 * parented, set to unit scale and moved left by half the panel width with local z zeroed. Any
 * other LabModel spawns nothing but still closes the menu and resets selection and mouse state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBShowYP_S : MonoBehaviour
{
    public Sprite showYP;
    public Sprite showYP_Eng;
    void Start()
    {
        transform.GetChild(0).GetComponent<Image>().sprite = showYP;
    }

    void Update()
    {
        
    }

    public void OnPointDown()
    {
        GameObject fpb, tar;
        Rect rect;
        if (Lab3D.LabModel == "exam")
        {
            fpb = Instantiate(Resources.Load("IJPingBei"), new Vector3(0, 0, 0),
                    Quaternion.identity) as GameObject;
            tar = GameObject.Find("FeiCao");
            fpb.transform.SetParent(tar.transform);
            fpb.transform.localScale = new Vector3(1, 1, 1);
            // The panel's rect is read after parenting; for a panel 300 wide the prefab lands at
            // anchoredPosition (-150, 0).
            rect = tar.GetComponent<RectTransform>().rect;
            fpb.GetComponent<RectTransform>().anchoredPosition = new Vector2(-rect.width / 2, 0);
            fpb.transform.localPosition = new Vector3(fpb.transform.localPosition.x, fpb.transform.localPosition.y, 0);
        }
        else if (Lab3D.LabModel == "contest")
        {
            fpb = Instantiate(Resources.Load("IJPingBei"), new Vector3(0, 0, 0),
                    Quaternion.identity) as GameObject;
            tar = GameObject.Find("FeiCao_fci");
            fpb.transform.SetParent(tar.transform);
            fpb.transform.localScale = new Vector3(1, 1, 1);
            rect = tar.GetComponent<RectTransform>().rect;
            fpb.GetComponent<RectTransform>().anchoredPosition = new Vector2(-rect.width / 2, 0);
            fpb.transform.localPosition = new Vector3(fpb.transform.localPosition.x, fpb.transform.localPosition.y, 0);
        }
        if (transform.parent.name == "PMBContainer")
            GameObject.Find("PMBContainer").SetActive(false);
        else
        {
            GameObject buWei = GameObject.Find("PMBContainerBuWei");
            buWei.SetActive(false);
        }
        // No LabObject reference is kept here, so the menu flag is cleared through a fresh lookup
        // by the selected name.
        Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName).labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }
}
