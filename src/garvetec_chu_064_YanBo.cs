/*
 * Hands ziCai over to a "YP" object when this container is being poured. Each frame, if the
 * container is tipped and holds more than 0 but less than 2 of liquid, it casts a ray 0.5 units
 * down from the pour point, on the "jiaoBan" layer only. A hit on another lab object whose name
 * starts with "YP" makes ziCai that object's child, with a fixed local pose. The reference is then
 * cleared, so the handover happens at most once.
 */
using UnityEngine;

public class garvetec_chu_064_YanBo : MonoBehaviour
{
    public GameObject ziCai;
    LabObjectChem labObj;

    // Use this for initialization
    void Start()
    {
        // Looked up once here; Update relies on it.
        labObj = Lab3D.FindLabObjectByGameObject(gameObject) as LabObjectChem;

    }

    // Update is called once per frame
    void Update()
    {
        if (!labObj.labRongQi.isQingDao)
        {
            return;
        }
        if (labObj.chemContainer.liquidV >= 2)
        {
            return;
        }
        if (labObj.chemContainer.liquidV > 0 && ziCai != null)
        {
            //计算y标签的位置
            Vector3 yPPoint = labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint);
            Ray ray = new Ray(yPPoint, Vector3.down);
            //射线的层遮罩
            int layerMask = 1 << LayerMask.NameToLayer("jiaoBan");
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
            {
                // The ray may hit a child collider, so its root object is used for the name check
                // and the lookup.
                GameObject rootGme = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                // This skips a hit on the pouring container itself.
                if (rootGme.name != labObj.name)
                {
                    LabObjectChem hitLab = Lab3D.FindLabObjectByGameObject(rootGme) as LabObjectChem;
                    if (hitLab != null && hitLab.gmeObj.name.StartsWith("YP"))
                    {
                        ziCai.transform.SetParent(rootGme.transform);
                        ziCai.transform.localPosition = new Vector3(0.0058f, 0.0787f, 0.02f);
                        ziCai.transform.localScale = new Vector3(0.5f, 0.7f, 0.7f);
                        ziCai.transform.localEulerAngles = new Vector3(61, 0, 0);
                        // With the reference cleared, the condition above is false in later
                        // frames.
                        ziCai = null;
                    }
                }
            }
        }
    }
}
