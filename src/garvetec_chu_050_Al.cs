/*
 * Each frame, places a child object midway between two child marker objects, stretches its local Y
 * scale in proportion to their distance, and turns it about Z to follow the line between them.
 */
using UnityEngine;

public class garvetec_chu_050_Al : MonoBehaviour
{
	public GameObject Dot1;
	public GameObject Dot2;
	GameObject HuaHeng;
	float _ScaleY;
    // Use this for initialization
    void Start()
	{
        Dot1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject,"1S1001");
        Dot2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "1S1002");
        HuaHeng = Lab3D.GetChildGameObjectStartsWith(this.gameObject,"StickerShi");
        HuaHeng.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
	}

    // Update is called once per frame
    void Update()
	{
        if (this.gameObject.transform.parent != null)
        {
            // While parented, the local rotation is forced back every frame.
            this.gameObject.transform.localEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
        }
        HuaHeng.transform.position = new Vector3((Dot1.transform.position.x + Dot2.transform.position.x) * 0.5f, (Dot1.transform.position.y + Dot2.transform.position.y) * 0.5f, (Dot1.transform.position.z + Dot2.transform.position.z) * 0.5f);
        // Scale grows linearly with distance: at 0.05479 apart the Y scale is 0.02739945, and at
        // double that distance it doubles.
        this._ScaleY = 0.02739945f * (Vector3.Distance(Dot1.transform.position, Dot2.transform.position) / 0.05479f);
        HuaHeng.transform.localScale = new Vector3(HuaHeng.transform.localScale.x, _ScaleY, HuaHeng.transform.localScale.z);
        if (Vector3.Distance(Dot1.transform.position, Dot2.transform.position) > 0.0f)
        {
            // Rotation only updates when the heights differ, so level markers keep the last angle
            // set.
            if (Dot1.transform.position.y != Dot2.transform.position.y)
            {
                float d = Angle(new Vector2(Dot1.transform.position.x - Dot2.transform.position.x, Dot1.transform.position.y - Dot2.transform.position.y));
                if (d != 0)
                {
                    HuaHeng.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f - d);
                }
            }
        }
	}

    /// <summary>
    /// Returns the angle from the +X axis in degrees, 0 to 180, negated when y is positive. For
    /// example, (1,1) gives -45, so Z becomes 135, while (1,-1) gives 45, so Z becomes 45.
    /// </summary>
    float Angle(Vector2 XiangLiang)
    {
        float angle = 0;
        angle = Mathf.Acos(XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y)) * Mathf.Rad2Deg;
        if (XiangLiang.x >= 0)
        {
            if (XiangLiang.x > 0 && XiangLiang.y > 0)
                angle = -angle;
        }
        else if (XiangLiang.x < 0)
        {
            if (XiangLiang.y > 0)
                angle = -angle;
        }
        return angle;
    }
}
