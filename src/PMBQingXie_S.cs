/*
 * Handles a popup-menu button that, when no dialog is showing, looks for a child of the selected
 * lab object whose name starts with Pipette. If that child is a chemistry container holding
 * liquid, it tells the TiJiChuanGan-tagged component to start sending. It then hides the menu and
 * resets selection, layer and mouse state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBQingXie_S : MonoBehaviour
{
    public Sprite qingXieEng;

    Image image;
    void Start()
    {
        
    }
    void Update()
    {
        
    }

    public void OnPointDown()
    {
        if (Lab3D.isShowingDialog==false)
        {
            LabObject targetLabObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
            if (Lab3D.GetChildGameObjectStartsWith(targetLabObj.gmeObj, "Pipette") != null)
            {
                LabObjectChem targetRongQi = Lab3D.FindLabObjectByGameObject(Lab3D.GetChildGameObjectStartsWith(targetLabObj.gmeObj, "Pipette")) as LabObjectChem;
                if (targetRongQi != null && targetRongQi.chemContainer.all_yeti_tiji > 0)
                {
                    // The destination is 0.1 units above the selected object, and overPos is
                    // written before isStartSend so the target is in place when sending is
                    // switched on.
                    GameObject.FindGameObjectWithTag("TiJiChuanGan").GetComponent<garvetec_chu_031_S>().overPos = targetLabObj.gmeObj.transform.position + new Vector3(0, 0.1f, 0);
                    GameObject.FindGameObjectWithTag("TiJiChuanGan").GetComponent<garvetec_chu_031_S>().isStartSend = true;
                }
            }
            if (transform.parent.name == "PMBContainer")
                GameObject.Find("PMBContainer").SetActive(false);
            else
            {
                GameObject.Find("PMBContainerBuWei").SetActive(false);
            }
            Lab3D.lastSelectedGmeObjName = "";
            targetLabObj.labMenu.isShowing = false;
            targetLabObj.gmeObj.layer = LayerMask.NameToLayer("MouseInteract");
            CameraMain_S.hitObjByMouse = null;
            Lab3D.isMouseCtrlButton = true;
        }
    }
}
