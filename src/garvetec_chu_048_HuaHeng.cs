/*
 * Keeps a bar stretched between two marker children. Start looks up the Dot1, Dot2 and HuaHeng
 * children and caches the parent, and Update reads those references every frame. When both markers
 * sit inside a band around the parent's x, the bar is centred between them in the x-z plane,
 * turned to the angle of the line joining them, and its x scale is set in proportion to their
 * distance.
 */
using UnityEngine;

public class garvetec_chu_048_HuaHeng : MonoBehaviour {
    public GameObject Dot1;
    public GameObject Dot2;
    GameObject gmePatent;
    GameObject HuaHeng;
    float _ScaleX;
    // Use this for initialization
    void Start () {
        Dot1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Dot1");
        Dot2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Dot2");
        HuaHeng = Lab3D.GetChildGameObjectStartsWith(gameObject, "HuaHeng");
        HuaHeng.transform.localEulerAngles = new Vector3(0, 0, 0);
        // Start reads the parent without a null check, unlike Update.
        gmePatent = gameObject.transform.parent.transform.gameObject;
    }
	
	// Update is called once per frame
	void Update () {
        if (gameObject.transform.parent != null)
        {
            // The band is 0.1 times the parent's x scale on either side of the parent's x. With
            // parent x 0 and scale 2, Dot1 needs x <= 0.2 and Dot2 needs x >= -0.2.
            if ((Dot1.transform.position.x <= gmePatent.transform.position.x + 0.1f * transform.parent.localScale.x) && (Dot2.transform.position.x >= gmePatent.transform.position.x - 0.1f * transform.parent.localScale.x))
            {
                // Differing z keeps the vector's y non-zero, so Angle never divides zero by zero.
                if (Dot1.transform.position.z != Dot2.transform.position.z)
                {
                    float Ang = Angle(new Vector2(Dot1.transform.position.x - Dot2.transform.position.x, Dot1.transform.position.z - Dot2.transform.position.z));
                    HuaHeng.transform.position = new Vector3((Dot1.transform.position.x + Dot2.transform.position.x) * 0.5f, HuaHeng.transform.position.y, (Dot1.transform.position.z + Dot2.transform.position.z) * 0.5f);
                    // A zero angle leaves rotation and scale unchanged for that frame.
                    if (Ang != 0)
                    {
                        gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
                        HuaHeng.transform.localEulerAngles = new Vector3(0, Ang, 0);

                        if (Vector3.Distance(Dot1.transform.position, Dot2.transform.position) > 0)
                        {
                            // Scale grows in step with distance: 0.02767228 gives 0.00276336, and
                            // twice that distance gives twice the scale.
                            _ScaleX = 0.00276336f * (Vector3.Distance(Dot1.transform.position, Dot2.transform.position) / 0.02767228f);
                            
                            HuaHeng.transform.localScale = new Vector3(_ScaleX, HuaHeng.transform.localScale.y, HuaHeng.transform.localScale.z);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns degrees from the arccosine of x over length, negated for most positive-y vectors.
    /// For example, (1,1) gives -45 and (-1,-1) gives 135.
    /// </summary>
    float Angle(Vector2 XiangLiang)
    {
        float ang;
        if (XiangLiang.x > 0)
        {
            if (XiangLiang.y > 0)
            {
                ang = -Mathf.Acos(XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y)) * (180 / Mathf.PI);
            }
            else if (XiangLiang.y <= 0)
            {
                ang = Mathf.Acos(XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y)) * (180 / Mathf.PI);
            }
            else
            {
                ang = 0;
            }
        }
        else if (XiangLiang.x >= 0)
        {
            // Here x is exactly 0, so both branches give 90.
            if (XiangLiang.y >= 0)
            {
                ang = 180 - Mathf.Acos(XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y)) * (180 / Mathf.PI);
            }
            else
            {
                ang = Mathf.Acos(XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y)) * (180 / Mathf.PI);
            }
        }
        else if (XiangLiang.x < 0)
        {
            if (XiangLiang.y > 0)
            {
                ang = Mathf.Acos(XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y)) * (180 / Mathf.PI);
                ang = -ang;
            }
            else
            {
                ang = Mathf.Acos(XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y)) * (180 / Mathf.PI);
            }
        }
        else
        {
            ang = 0;
        }
        return ang;
    }
}
