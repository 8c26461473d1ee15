/*
 * Pop-menu button that resets the selected vessel's tilt. A ShaoBei000 object with a ZhiJiaKou
 * link keeps its state. Any other object gets isQingDao set, isDaoZhi cleared, its rotation reset,
 * a redraw requested and its BiaoQian label turned. In either case the menu closes, unless a
 * dialog blocks the press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// pop menu button qingDao
public class PMBQingDao_S : MonoBehaviour
{
    public Sprite qingDaoEng;
    Image image;
    bool isShiGuanInZhiJia; // 是否有试管插在支架上

    // Use this for initialization
    void Start()
    {
        isShiGuanInZhiJia = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointDown()
    {
        if (Lab3D.isShowingDialog)
        {
            return;
        }

        LabObjectChem labObj = (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName)) as LabObjectChem;
        LabRongQi labRongQi = labObj.labRongQi;

        GameObject gmeBiaoQian;
        int cntTos;
        // Reset on each press so the result of an earlier press never carries over.
        isShiGuanInZhiJia = false;
        if (labObj.name.StartsWith("ShaoBei000"))
        {
            for (cntTos = 0; cntTos < labObj.linkedTos.Count; cntTos++)
            {
                if (labObj.linkedTos[cntTos].linkType == "ZhiJiaKou")
                {
                    isShiGuanInZhiJia = true;
                    break;
                }
            }
        }

        if (isShiGuanInZhiJia != true)
        {
            labRongQi.isQingDao = true;
            labRongQi.isDaoZhi = false;

            if (labObj.name.StartsWith("ShaoBei000")) // 土烧杯的标签特殊处理
            {
                // The pivot sits at half of qingDaoPoint.y on the local up axis. Rotating about
                // world forward by minus the z angle zeroes z; for example, a z of 330 turns by
                // -330, the same as +30.
                Vector3 loaclPosLabelCenter = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                Vector3 worldPosLabelCenter = labObj.gmeObj.transform.TransformPoint(loaclPosLabelCenter);
                labObj.gmeObj.transform.RotateAround(worldPosLabelCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            }
            else
            {
                // Other objects lose all rotation, not only z.
                labObj.gmeObj.transform.rotation = Quaternion.identity;
            }

            labRongQi.oldQingDaoDeg = 0; // 防止倾倒二次执行bug
            labRongQi.isReDrawAll = true;

            gmeBiaoQian = Lab3D.GetChildGameObjectStartsWith(labObj.gmeObj, "BiaoQian");
            if (gmeBiaoQian != null)
            {
                // Once the object is reset, the label is set to a fixed local angle of 270 about
                // y.
                gmeBiaoQian.transform.localEulerAngles = new Vector3(0, 270, 0);
            }
        }

        if (transform.parent.name == "PanelPopMenu")
        {
            GameObject.Find("PanelPopMenu").SetActive(false);
        }
        else
        {
            GameObject panelPopMenuSub = GameObject.Find("PanelPopMenuSub");
            panelPopMenuSub.SetActive(false);
        }
        labObj.labMenu.isShowing = false;

        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }
}
