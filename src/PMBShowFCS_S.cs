/*
 * Drives a popup-menu button that spawns the FeiCao prefab from Resources into a UI panel chosen
 * by Lab3D.LabModel: FeiCao in exam mode, FeiCao_fci in contest mode. The copy is parented to that
 * panel, scaled to one and placed half the panel's width left of its anchor with local z zeroed.
 * In any other mode nothing is spawned, but the menu still closes and selection and mouse state
 * are reset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBShowFCS_S : MonoBehaviour
{
    public Sprite showFCS;
    public Sprite showFCS_Eng;
    void Start()
    {
        // The first child must carry an Image component, which gets the showFCS sprite.
        transform.GetChild(0).GetComponent<Image>().sprite = showFCS;
    }

    void Update()
    {
        
    }
    //弹出废槽
    public void OnPointDown()
    {
        GameObject fci,tar;
        Rect rect;
        if (Lab3D.LabModel == "exam")
        {
            fci = Instantiate(Resources.Load("FeiCao"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            tar = GameObject.Find("FeiCao");
            fci.transform.SetParent(tar.transform);
            fci.transform.localScale = new Vector3(1, 1, 1);
            rect = tar.GetComponent<RectTransform>().rect;
            // Example: a panel 400 wide gives an anchoredPosition of (-200, 0).
            fci.GetComponent<RectTransform>().anchoredPosition = new Vector2(-rect.width / 2, 0);
            fci.transform.localPosition = new Vector3(fci.transform.localPosition.x, fci.transform.localPosition.y, 0);
        }
        else if (Lab3D.LabModel == "contest")
        {
            fci = Instantiate(Resources.Load("FeiCao"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            tar = GameObject.Find("FeiCao_fci");
            fci.transform.SetParent(tar.transform);
            fci.transform.localScale = new Vector3(1, 1, 1);
            rect = tar.GetComponent<RectTransform>().rect;
            fci.GetComponent<RectTransform>().anchoredPosition = new Vector2(-rect.width / 2, 0);
            fci.transform.localPosition = new Vector3(fci.transform.localPosition.x, fci.transform.localPosition.y, 0);
        }
        if (transform.parent.name == "PMBContainer")
            GameObject.Find("PMBContainer").SetActive(false);
        else
        {
            GameObject buWei = GameObject.Find("PMBContainerBuWei");
            buWei.SetActive(false);
        }
        Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName).labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }
}
