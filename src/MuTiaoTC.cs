/*
 * Each frame this MonoBehaviour checks one gas's share of the total gas in the GmeJiQiPing
 * container, and may put out its own flame. That check only runs when the active scene has the
 * name the code expects. The flame goes out only when all of these hold: the share is below 0.19,
 * the container is not sealed, state is 1, and Fire sits over JiQiPingKou. It then hides gmeFire,
 * darkens GmeHuoXin, plays the smoke and sets state to 2. The smoke is hidden 4.5 seconds later.
 * OnTriggerStay lifts the object while it touches BoLiPian.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Runtime.CompilerServices;
using Assets.Scripts;
using UnityEngine.SceneManagement;

/// <summary>
/// 木条脚本
/// </summary>
public partial class MuTiaoTC : MonoBehaviour {


    public GameObject BoLiPian;//玻璃片

    private GameObject Fire;//木条火星

    private GameObject GmeHuoXin;//火星

    private GameObject GmeCubeXin;//碰撞体心

    public GameObject GmeJiQiPing;//集气瓶

    private LabObjectChem LabJiQiPing;//集气瓶组件

    private GameObject JiQiPingKou;//集气瓶口

    private LabObjectChem labObjMutiao;

    private GameObject gmeSmoke; //烟雾

    private GameObject gmeFire; //火焰
    private float EndTime;

    private int state = 0;  //0-不在集气瓶，1-已进入集气瓶，2-熄灭

    private float fO2mol;

    private float fpersent;

    private RaycastHit hit;

    private Vector3 _offset;//木条根部相对火星的偏移

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
	void Start () {

        Fire = Lab3D.GetChildGameObjectStartsWith(this.gameObject, DataBridge.KX0HrYNeb(81772));
        // This stores the world-space distance from Fire to the root at start-up. OnTriggerStay
        // uses it to place the root again from Fire's position.
        _offset = transform.position - Fire.transform.position;
        GmeHuoXin = Lab3D.GetChildGameObjectStartsWith(this.gameObject, DataBridge.KX0HrYNeb(83732));
        GmeCubeXin = Lab3D.GetChildGameObjectStartsWith(this.gameObject, DataBridge.KX0HrYNeb(83748));
        JiQiPingKou = Lab3D.GetChildGameObjectStartsWith(GmeJiQiPing, DataBridge.KX0HrYNeb(35432));

        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, DataBridge.KX0HrYNeb(39252));//烟雾的游戏物体
        gmeFire = Lab3D.GetChildGameObjectStartsWith(this.gameObject, DataBridge.KX0HrYNeb(39402));//火焰的游戏物体

        Scene scene = SceneManager.GetActiveScene();
        // LabJiQiPing is looked up only in this scene, and Update returns early in any other
        // scene, so its fields are only read where it was found. If several entries in labObjs
        // match, the last one wins.
        if (scene.name == DataBridge.KX0HrYNeb(39678))
        {
            foreach(LabObject item in Lab3D.labObjs)
            {
                if(item.gmeObj == GmeJiQiPing)
                {
                    LabJiQiPing = item as LabObjectChem;
                }
            }
        }

        if (GmeCubeXin != null)
        {
            GmeCubeXin.GetComponent<BoxCollider>().isTrigger = false;
        }

        labObjMutiao = new LabObjectChem();
        labObjMutiao.gmeObj = this.gameObject;
        labObjMutiao.name = this.gameObject.name;
        labObjMutiao.showName = DataBridge.KX0HrYNeb(20922) + (Lab3D.ObjNameNO - 1);
        labObjMutiao.parentName = "";
        labObjMutiao.isFreeObject = true;
        
    }

    /// <summary>
    /// 更新
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
	void Update () {
        Scene scene = SceneManager.GetActiveScene();
        if (scene.name != DataBridge.KX0HrYNeb(39678))
        {
            return;
        }

        // GetYPIndex returns -1 when the container has no entry of that name.
        int index = LabJiQiPing.chemContainer.GetYPIndex(DataBridge.KX0HrYNeb(39506));

        // If the jar holds no oxygen entry, fO2mol is 0.
        if (index != -1)
        {
            fO2mol = LabJiQiPing.chemContainer.yp_mol[index];
        }
        else
        {
            fO2mol = 0f;
        }

        // Totals below 1e-10 count as an empty container, so there is no divide by zero. For
        // example, 0.2 mol out of 1.0 mol gives 0.2, which is not below 0.19, so nothing happens.
        if (LabJiQiPing.chemContainer.all_qiti_mol < 1e-10)
        {
            fpersent = 0f;
        }
        else
        {
            fpersent = fO2mol / LabJiQiPing.chemContainer.all_qiti_mol;
        }

        // The dark colour marks a flame that is already out, so this branch does not run again
        // after it has gone out.
        if (fpersent < 0.19f && GmeHuoXin.GetComponent<MeshRenderer>().material.color != new Color(0.1f, 0.1f, 0.1f))
        {
            if (!LabJiQiPing.chemContainer.isMiFeng && Physics.Raycast(new Ray(Fire.transform.position, -Vector3.up), out hit))
            {
                // The ray must hit the container, or a child with the mouth's name. Fire must be
                // within 0.016 of JiQiPingKou along x, and no higher than 0.0793 above the
                // container's origin.
                if (hit.transform.name == GmeJiQiPing.name || hit.transform.name == DataBridge.KX0HrYNeb(35432))
                {
                    //火星熄灭
                    if (Mathf.Abs(Fire.transform.position.x - JiQiPingKou.transform.position.x) <= 0.016f && state == 1
                        && Fire.transform.position.y <= GmeJiQiPing.transform.position.y + 0.0793f)
                    {
                        gmeFire.SetActive(false);
                        this.GmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);

                        gmeSmoke.GetComponent<ParticleSystem>().Play();

                        // EndTime is the start of the 4.5-second wait before the smoke object is
                        // hidden below.
                        EndTime = Time.time;
                        state = 2;
                    }
                }
            }
        }
        else if (GmeCubeXin != null)
        {
            GmeCubeXin.GetComponent<BoxCollider>().isTrigger = false;
        }

        //烟雾消失
        if (gmeSmoke.GetComponent<ParticleSystem>().isPlaying && state == 2 && Time.time - EndTime > 4.5f)
        {
            gmeSmoke.SetActive(false);
        }

	}

    /// <summary>
    /// 碰撞时
    /// </summary>
    /// <param name="other"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
	void OnTriggerStay(Collider other)
    {
        // Nothing moves unless BoLiPian's local x is within ±0.031, the contact is BoLiPian
        // itself, Fire is no higher than BoLiPian, and BoLiPian has the expected tag.
        if (Mathf.Abs(BoLiPian.transform.localPosition.x) <= 0.031f)
        {
            if (other.transform.name == BoLiPian.transform.name)
            {
                if (Fire.transform.position.y <= BoLiPian.transform.position.y)
                {
                    if (BoLiPian.transform.tag == DataBridge.KX0HrYNeb(680))
                    {
                        // This moves the root 0.003 above where _offset puts it relative to Fire.
                        // It repeats on every stay callback while the conditions hold.
                        transform.position = _offset + Fire.transform.position + new Vector3(0f, 0.003f, 0f);
                    }
                }
            }
        }
    }

}
