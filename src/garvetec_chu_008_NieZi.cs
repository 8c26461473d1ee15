/*
 * Registers this object with Lab3D in Awake, before any Start runs, as an entry of type 镊子 with a
 * three-slot menu, so scene scripts can find it in Lab3D.labObjs.
 */
using UnityEngine;
public class garvetec_chu_008_NieZi : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObjectChem labObj;
    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        // The shared counter is post-incremented, so the name uses its current value and then the
        // counter advances; for example, 5 gives 烧杯5 and leaves 6.
        gmeObjMain.name = "烧杯" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.prefabName = "";
        labObj.type = "镊子";
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0;
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = "动画";
        labObj.labMenu.iMenuState[0] = 2;
        Lab3D.labObjs.Add(labObj);
    }


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
