/*
 * Fills a UI text with the details of whichever lab object is selected. It does this by polling
 * Lab3D.lastSelectedGmeObjName every frame and comparing it with the name remembered from the last
 * frame. The text is rebuilt only when that name changes, and it is cleared whenever the name is
 * empty. Start also sets the lab scene's field-of-view limits, and NoMove sets a shared mouse
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;


public class InfromationShow : MonoBehaviour
{
    public Text now_Text;
    private string oldLastName;
    private string ObjName;
    /// <summary>
    /// Only sets the shared Lab3D.isMouseCtrlButton flag to true; nothing in this class sets it
    /// back.
    /// </summary>
    public void NoMove()
    {
        Lab3D.isMouseCtrlButton = true;
    }
    void Awake()
    {

    }
    void Start()
    {
        // Seeding from the current selection means an object already selected at start fills no
        // text until the selection changes.
        oldLastName = Lab3D.lastSelectedGmeObjName;
        Lab3D.labScene.minfieldOfView1 = 25;
        Lab3D.labScene.maxfieldOfView1 = 150;
    }
    void Update()
    {
        // An empty selection clears the text on every frame, whatever name was remembered.
        if (Lab3D.lastSelectedGmeObjName == "")
        {
            now_Text.text = "";
        }
        else if (Lab3D.lastSelectedGmeObjName != oldLastName)
        {
            // Only a molecule selection fills the panel; any other selection clears it.
            LabObjectFenZi fenzi_ = Lab3D.FindLabObjectByGameObject(GameObject.Find(Lab3D.lastSelectedGmeObjName)) as LabObjectFenZi;

            // The as cast yields null whenever the lookup result is not a LabObjectFenZi.
            if (fenzi_ == null)
                now_Text.text = "";
            else
            now_Text.text = "名称：" + fenzi_.sName + "\r\n" +
                "分子式：" + fenzi_.sFenZiShi + "\r\n" +
                "类型:" + fenzi_.sType + "\r\n" +
                "背景:" + fenzi_.sNote + "\n" +
                "熔解:" + fenzi_.sRongJie + "\r\n" +
                "分子量:" + fenzi_.sFenZiLiang + "\r\n" +
                "熔点:" + fenzi_.sRongDian + "\r\n" +
                "沸点:" + fenzi_.sFeiDian + "\r\n" +
                "密度:" + fenzi_.sMiDu;
        }
        // This is stored on every frame, so the text is rebuilt only on the frame the selection
        // actually changes.
        oldLastName = Lab3D.lastSelectedGmeObjName;
    }
}
