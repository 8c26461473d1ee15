/*
 * Handles a popup-menu reset button: when no dialog is showing it sends
 * ClearDhChemStandardSolution to the selected object, hides the menu container holding this
 * button, clears the selection name and returns the object to the MouseInteract layer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBReset_S : MonoBehaviour
{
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
            LabObjectChem targetRongQi = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
            // SendMessage invokes ClearDhChemStandardSolution on each script attached to the
            // object that defines it.
            targetRongQi.gmeObj.SendMessage("ClearDhChemStandardSolution");
            //销毁sp菜单
            if (transform.parent.name == "PMBContainer")
                GameObject.Find("PMBContainer").SetActive(false);
            else
            {
                GameObject buWeiMenu = GameObject.Find("PMBContainerBuWei");
                buWeiMenu.SetActive(false);
            }
            Lab3D.lastSelectedGmeObjName = "";
            targetRongQi.labMenu.isShowing = false;
            targetRongQi.gmeObj.layer = LayerMask.NameToLayer("MouseInteract");
            CameraMain_S.hitObjByMouse = null;
            Lab3D.isMouseCtrlButton = true;
        }
    }
}
