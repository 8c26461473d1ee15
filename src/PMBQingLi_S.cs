/*
 * Handles a popup-menu button that, unless a dialog is showing, empties the chemistry container of
 * the last selected lab object, clears the lastRongQi link of a BoLiBang object, hides whichever
 * menu container holds this button and restores mouse control.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBQingLi_S : MonoBehaviour
{
    public Sprite qingLiEng;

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
            // Objects whose name starts with XuanZhuanShiJiYe skip ClearYP; every other target is
            // cast to LabObjectChem so its chemContainer can be cleared.
            if (!targetLabObj.gmeObj.name.StartsWith("XuanZhuanShiJiYe"))
            {
                (targetLabObj as LabObjectChem).chemContainer.ClearYP();
            }
            if (targetLabObj.gmeObj.name.StartsWith("BoLiBang"))
            {
                //还原BoLiBang属性的类型
                targetLabObj.gmeObj.GetComponent<_BoLiBang_S>().lastRongQi = null;
            }
            if (transform.parent.name == "PMBContainer")
                GameObject.Find("PMBContainer").SetActive(false);
            else
            {
                GameObject pmbContainerBuWei = GameObject.Find("PMBContainerBuWei");
                pmbContainerBuWei.SetActive(false);
            }
            targetLabObj.labMenu.isShowing = false;
            Lab3D.isMouseSelected = false;
            CameraMain_S.hitObjByMouse = null;
            Lab3D.isMouseCtrlButton = true;
        }
    }
}
