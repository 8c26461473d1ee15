/*
 * Offers four presets for the selected chemistry container. Each handler turns off isQingDao, sets
 * isForceDeg, writes its preset into intDates[0], flags a full redraw, then hides PMBContainer and
 * releases mouse selection. The four methods differ only in the value written: 0, -45, -95 or 180.
 * None of them checks Lab3D.isShowingDialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBShiGuanDeg : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }

    public void OnPointDown0()
    {
        LabObjectChem targetRongQi = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        targetRongQi.labRongQi.isQingDao = false;
        // isQingDao was just set false, so this always sets isForceDeg to true.
        targetRongQi.labRongQi.isForceDeg = !targetRongQi.labRongQi.isQingDao;


        // Example: OnPointDown45 stores -45 here, the name's number with the sign flipped, while
        // OnPointDown180 stores a positive 180.
        targetRongQi.intDates[0] = 0;
        // Set after intDates[0] already holds the new value.
        targetRongQi.labRongQi.isReDrawAll = true;

        Lab3D.isMouseCtrlButton = true;

        // Only PMBContainer is hidden here, whatever this button's parent is; PMBContainerBuWei is
        // never checked.
        GameObject.Find("PMBContainer").SetActive(false);
        targetRongQi.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
    }
    public void OnPointDown45()
    {
        LabObjectChem targetRongQi = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        targetRongQi.labRongQi.isQingDao = false;
        targetRongQi.labRongQi.isForceDeg = !targetRongQi.labRongQi.isQingDao;


        targetRongQi.intDates[0] = -45;
        targetRongQi.labRongQi.isReDrawAll = true;

        Lab3D.isMouseCtrlButton = true;

        GameObject.Find("PMBContainer").SetActive(false);
        targetRongQi.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
    }
    public void OnPointDown95()
    {
        LabObjectChem targetRongQi = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        targetRongQi.labRongQi.isQingDao = false;
        targetRongQi.labRongQi.isForceDeg = !targetRongQi.labRongQi.isQingDao;


        targetRongQi.intDates[0] = -95;
        targetRongQi.labRongQi.isReDrawAll = true;

        Lab3D.isMouseCtrlButton = true;

        GameObject.Find("PMBContainer").SetActive(false);
        targetRongQi.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
    }
    public void OnPointDown180()
    {
        LabObjectChem targetRongQi = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        targetRongQi.labRongQi.isQingDao = false;
        targetRongQi.labRongQi.isForceDeg = !targetRongQi.labRongQi.isQingDao;


        targetRongQi.intDates[0] = 180;
        targetRongQi.labRongQi.isReDrawAll = true;

        Lab3D.isMouseCtrlButton = true;

        GameObject.Find("PMBContainer").SetActive(false);
        targetRongQi.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
    }

}
