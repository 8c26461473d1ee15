/*
 * Highlights one row of an add-FCS table when it is pressed, so that only one row shows orange at
 * a time. Start finds the panel by object name, caches its _PanelAddFCS_S script and flattens the
 * row's local z. OnPointDown resets the panel's stored row through that row's OnPointExit, colours
 * this row's five images and stores this row as current. OnPointExit restores white but leaves the
 * stored row unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class TableLineFCSInAddFCS_S : MonoBehaviour {

    /// <summary>
    /// Each of these five objects needs an Image component, because both handlers recolour all five
    /// together.
    /// </summary>
    public GameObject gmeButtonFCS;
    public GameObject gmeInputFieldTiaoJian;
    public GameObject gmeInputFieldSpeed;
    public GameObject gmeInputFieldK;
    public GameObject gmeInputFieldJ;

    //2D Panel
    private _PanelAddFCS_S scriptPanelAddFCS_S;
    public GameObject gmePanelAddFCS;
    public ChemContainer chemContainer;
	// Use this for initialization
	void Start () {
        // Each for(;;) body runs exactly once, since it ends in break.
        for (; ; )
        {
            gmePanelAddFCS = GameObject.Find("_PanelAddFCS_S");
            break;
        }
        for (; ; )
        {
            scriptPanelAddFCS_S = gmePanelAddFCS.GetComponent<_PanelAddFCS_S>();
            break;
        }
        for (; ; )
        {
            // Keeps x and y but sets z to 0, e.g. (120, -40, 15) becomes (120, -40, 0).
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 0);
            break;
        }
    }
	
	// Update is called once per frame
	void Update () {
    }
    /// <summary>
    /// 在鼠标悬停时
    /// </summary>
    public void OnPointDown()
    {
        for (; ; )
        {
            // Null on the first press. If the stored row is this row, it is whitened here and then
            // re-highlighted below.
            if (scriptPanelAddFCS_S.currentLineFCS != null)
            {
                scriptPanelAddFCS_S.currentLineFCS.GetComponent<TableLineFCSInAddFCS_S>().OnPointExit();
            }
            break;
        }
        for (; ; )
        {
            gmeButtonFCS.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            break;
        }

        for (; ; )
        {
            gmeInputFieldTiaoJian.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            break;
        }

        for (; ; )
        {
            gmeInputFieldSpeed.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            break;
        }

        for (; ; )
        {
            gmeInputFieldK.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            break;
        }
        for (; ; )
        {
            gmeInputFieldJ.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            break;
        }
        for (; ; )
        {
            // Set last, so the check above still sees the previous row.
            scriptPanelAddFCS_S.currentLineFCS = this.gameObject;
            break;
        }
    }
    /// <summary>
    /// 在鼠标离开时
    /// </summary>
    public void OnPointExit()
    {
        for (; ; )
        {
            gmeButtonFCS.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            break;
        }

        for (; ; )
        {
            gmeInputFieldTiaoJian.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            break;
        }
        for (; ; )
        {
            gmeInputFieldSpeed.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            break;
        }

        for (; ; )
        {
            gmeInputFieldK.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            break;
        }
        for (; ; )
        {
            gmeInputFieldJ.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            break;
        }
    }
}
