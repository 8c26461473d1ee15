/*
 * Highlights an object by appending a highlight material, loaded from Resources as hightMat, to
 * every child renderer, and removes it again, deciding each frame from static ShowLine state.
 * StateObj picks the rule: 0 follows ObjInSelecting, 1 follows NormalTr, 2 lights while anything
 * is selected or IsVRUI is set, and other values fall through to checks on ShotObj and UseObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class VR_Hight : MonoBehaviour
{
    public int StateObj; //0可选择 1可抓取 2可使用
    public Color LightColor;
    Material highlightMat;
    /// <summary>
    /// Guards OpenHight and CloseHight so the material is added once and removed once, however many
    /// frames call them.
    /// </summary>
    int AddOrRemove = 0;  //[0代表 没有光] [1代表 已经有光]

    void Start()
    {
        highlightMat = (Material)Resources.Load("hightMat", typeof(Material));
    }

    void Update()
    {
        if (StateObj == 0)
        {
            if (ShowLine.ObjInSelecting != base.gameObject)
            {
                CloseHight();
            }
            else
            {
                OpenHight();
            }
            return;
        }
        if (StateObj == 1)
        {
            if (ShowLine.NormalTr != base.gameObject)
            {
                CloseHight();
            }
            else
            {
                OpenHight();
            }
            return;
        }
        if (StateObj == 2)
        {
            if (ShowLine.ObjInSelecting != null || ShowLine.IsVRUI)
            {
                OpenHight();
            }
            else
            {
                CloseHight();
            }
            return;
        }
        // For other StateObj values the highlight is off only when nothing is used, or when the
        // used object has a TCControler and no VRGameObject.
        if (ShowLine.IsVRUI)
        {
            OpenHight();
            return;
        }
        if (ShowLine.ShotObj != null && ShowLine.ShotObj.name == "MainPanel")
        {
            OpenHight();
            return;
        }
        if (ShowLine.UseObj == null)
        {
            CloseHight();
            return;
        }
        if (ShowLine.UseObj.GetComponent<VRGameObject>() != null)
        {
            OpenHight();
            return;
        }
        if (ShowLine.UseObj.GetComponent<TCControler>() != null)
        {
            CloseHight();
        }
        else
        {
            OpenHight();
        }
    }

    //打开高亮
    public void OpenHight()
    {
        if (AddOrRemove != 0)
        {
            return;
        }
        AddOrRemove = 1;
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            Renderer renderer = renderers[i];
            if (renderer)
            {
                List<Material> materials = new List<Material>(renderer.sharedMaterials);
                materials.Add(highlightMat);
                // A renderer with two materials now draws three, the last being the highlight.
                renderer.sharedMaterials = materials.ToArray();
            }
        }
    }

    //关闭高亮
    public void CloseHight()
    {
        if (AddOrRemove != 1)
        {
            return;
        }
        AddOrRemove = 0;
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            Renderer renderer = renderers[i];
            if (renderer)
            {
                List<Material> materials = new List<Material>(renderer.sharedMaterials);
                // Drops the last slot, where OpenHight put the highlight; a renderer with a single
                // material is left alone.
                if (materials.Count > 1)
                {
                    materials.RemoveAt(materials.Count - 1);
                    renderer.sharedMaterials = materials.ToArray();
                }
            }
        }
    }
}
