/*
 * Drips liquid from the selected lab object into a vessel found just below it. OnPointDown caches
 * the object, its DiSan particle system and its noneLian14 Animator, starts the animation and
 * makes one drip attempt through OnDianDi; OnPointUp stops the animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PMBDiJia_S : MonoBehaviour
{
    bool _InDianDi = false;
    float fDianDiTime = 0;
    float fDianDiStep = 0.1f;
    float startTime;

    GameObject GmeTmpYiqi;
    GameObject Tishi;
    GameObject Canvas;
    LabObjectChem labObj;
    LabObjectChem tmpLabObj;
    ParticleSystem ps;
    Animator animatorJiaoTou;

    void Start()
    {
    }

    public void OnPointDown()
    {
        labObj = (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName)) as LabObjectChem;
        ps = Lab3D.GetChildGameObjectByName(labObj.gmeObj, "DiSan").GetComponent<ParticleSystem>();
        animatorJiaoTou = Lab3D.GetChildGameObjectByName(labObj.gmeObj, "noneLian14").GetComponent<Animator>();
        Canvas = GameObject.Find("Canvas");
        startTime = Time.time;
        _InDianDi = true;

        Lab3D.isMouseCtrlButton = true;
        if (animatorJiaoTou != null)
            animatorJiaoTou.SetBool("isDoing", true);
        OnDianDi();
    }

    public void OnPointUp()
    {
        _InDianDi = false;
        if(animatorJiaoTou!=null)
        animatorJiaoTou.SetBool("isDoing", false);
    }

    void OnDianDi()
    {
        GameObject gmeObj;
        Vector3 point;
        Ray ray;
        RaycastHit hit = new RaycastHit();
        int layer;
        int maskWaterStar;
        if (Lab3D.isShowingDialog)
        {
            return;
        }
        Lab3D.isMouseCtrlButton = true;

        //滴管尖朝下时滴液体
        point = labObj.gmeObj.transform.position;
        // The ray runs from the object's origin along its local down axis and, with the 0.5 limit
        // below, only reaches a vessel close under the tip.
        ray = new Ray(point, -labObj.gmeObj.transform.up);
        {
            // Shifting each layer index gives its mask bit; indices 8 and 9 would give 256 and
            // 512, which OR to 768, so the ray tests both layers.
            layer = 1 << LayerMask.NameToLayer("川金属口防碰撞");
            maskWaterStar = 1 << LayerMask.NameToLayer("HuiRongQi");
            layer = layer | maskWaterStar;
        }
        if (!Physics.Raycast(ray, out hit, 0.5f, layer))
        {
            return;
        }

        gmeObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
        tmpLabObj = Lab3D.FindLabObjectByGameObject(gmeObj) as LabObjectChem;
        if (tmpLabObj == null)
        {
            return;
        }
        GmeTmpYiqi = gmeObj;

        float Y = 0;
        LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, point, out Y);

        // Volumes of 0.01 or less count as empty, so no particles play; otherwise the whole
        // all_yeti_tiji is passed as the amount to send.
        if (labObj.chemContainer.all_yeti_tiji > 0.01f)
        {
            if (ps != null)
            {
                ps.Play();
            }
            LabRongQi.SendYaoPin("Yi", labObj.chemContainer, tmpLabObj.chemContainer, labObj.chemContainer.all_yeti_tiji);
        }
    }
}
