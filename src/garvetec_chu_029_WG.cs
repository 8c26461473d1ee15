/*
 * Animates the electrolysis of water. After KSTD sets isRefush, FixedUpdate splits one water
 * molecule about once per second. Each split swaps the molecule's child meshes to ion materials
 * and moves its two hydrogen children under liZiHParent with gravity-free rigidbodies. On every
 * fixed step, split oxygen ions drift toward zhengPos and hydrogens toward fuPos, and pairs of
 * close, active ions are hidden and replaced by instantiated O2 or H2 objects. numSplit is the
 * shared counter: it counts the splits done and bounds every movement loop.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class garvetec_chu_029_WG : MonoBehaviour
{
    private GameObject labRoom;

    public GameObject water;//水管理脚本
    public GameObject liZiHParent;//氢离子父物体
    public Material liZiH;//氢离子材质
    public Material liZiO;//氧离子材质
    public Material yuanZiH;//氢原子材质
    public Material yuanZiO;//氧原子材质
    public GameObject tongDianButton;//通电按钮
    public Transform fuPos;//负极位置
    public Transform zhengPos;//正极位置
    public GameObject H2;//氢气
    public GameObject O2;//氧气
    public GameObject O2Parent;//氧气父物体
    public GameObject H2Parent;//氢气父物体
    private bool isRefush;//是否通电
    private int numSplit;//走到第几个水
    private int numWater;
    private int numCount;

    private float time;//计时
    private int liZiOCount;
    private int liZiHCount;

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.4f, -1.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.4f, 0);
        isRefush = false;
        // Splitting only reparents grandchildren, so water's direct child count stays fixed and
        // child index a always names the same molecule.
        numCount = water.transform.childCount;
        numWater = water.transform.childCount;
    }

    // Update is called once per frame
    void Update()
    {
        // Once labRoom is cached, the lookup stops. That matters because GameObject.Find does not
        // return inactive objects, and the room is deactivated right after it is found.
        if (labRoom == null)
        {
            GameObject s = GameObject.Find("lab_room");
            if (s != null)
            {
                labRoom = s;
                labRoom.SetActive(false);
                GameObject.Find("CloudS").gameObject.SetActive(false);
                GameObject.Find("Cloud1").gameObject.SetActive(false);
                GameObject.Find("Main Camera").GetComponent<Camera>().backgroundColor = new Color32(107, 220, 241, 255);
            }
        }
    }

    void FixedUpdate()
    {
        //判断是否通电
        if (isRefush)
        {
            // With 10 molecules, splits land at about 1 s, 2 s … 10 s. The tenth split makes
            // numSplit 10 and clears isRefush.
            if (numSplit < numCount)
            {
                time += Time.fixedDeltaTime;
                //如果时间大于等于1
                if (time >= 1)
                {
                    // Children 2 and 3 of a molecule must each have their own child at index 1 for
                    // the hydrogen material swaps to work.
                    water.transform.GetChild(numSplit).GetChild(1).GetComponent<MeshRenderer>().material = liZiO;
                    water.transform.GetChild(numSplit).GetChild(2).GetChild(1).GetComponent<MeshRenderer>().material = liZiH;
                    water.transform.GetChild(numSplit).GetChild(3).GetChild(1).GetComponent<MeshRenderer>().material = liZiH;
                    water.transform.GetChild(numSplit).GetChild(3).gameObject.AddComponent<Rigidbody>();
                    water.transform.GetChild(numSplit).GetChild(3).gameObject.GetComponent<Rigidbody>().useGravity = false;
                    water.transform.GetChild(numSplit).GetChild(2).gameObject.AddComponent<Rigidbody>();
                    water.transform.GetChild(numSplit).GetChild(2).gameObject.GetComponent<Rigidbody>().useGravity = false;
                    // Child 3 is reparented before child 2, so child 2 keeps index 2. In the
                    // reverse order, child 3 would shift down to index 2 before it was read.
                    water.transform.GetChild(numSplit).GetChild(3).parent = liZiHParent.transform;
                    water.transform.GetChild(numSplit).GetChild(2).parent = liZiHParent.transform;
                    numSplit++;
                    time = 0;
                    if (numSplit == numCount)
                    {
                        isRefush = false;
                    }
                }
            }
        }

        // Before the first split there is nothing to move or pair.
        if (numSplit <= 0)
        {
            return;
        }

        //氧离子向正极移动
        for (int a = 0; a < numSplit; a++)
        {
            // Oxygen ions step 0.005 units per fixed step, which is 0.25 units per second at 50
            // steps per second. Indices below numSplit are the molecules already split.
            water.transform.GetChild(a).localPosition = Vector3.MoveTowards(water.transform.GetChild(a).localPosition, zhengPos.position, 0.005f);
            // Pairing is only tested once this distance is below 5.2, and then only against later
            // split molecules within 0.1.
            if (Vector3.Distance(water.transform.GetChild(a).localPosition, zhengPos.position) < 5.2f)
            {
                if (a < numSplit - 1)
                {
                    for (int b = a + 1; b < numSplit; b++)
                    {
                        if (Vector3.Distance(water.transform.GetChild(a).localPosition, water.transform.GetChild(b).localPosition) < 0.1f)
                        {
                            // Both ions must still be active, so each ion joins at most one O2.
                            // Hidden ions stay in the loop and keep moving.
                            if (water.transform.GetChild(a).gameObject.activeSelf)
                            {
                                if (water.transform.GetChild(b).gameObject.activeSelf)
                                {
                                    water.transform.GetChild(a).gameObject.SetActive(false);
                                    water.transform.GetChild(b).gameObject.SetActive(false);
                                    //将氧原子变为气体
                                    GameObject o2 = GameObject.Instantiate(O2, water.transform.GetChild(a).transform.position, Quaternion.Euler(water.transform.GetChild(a).eulerAngles), O2Parent.transform);
                                }
                            }
                        }
                    }
                }
            }
        }

        //氢离子向负极移动
        for (int c = 0; c < numSplit * 2; c++)
        {
            // Each split moves two hydrogens into liZiHParent, so numSplit * 2 indexes them only if
            // that parent starts with no children.
            liZiHParent.transform.GetChild(c).localPosition = Vector3.MoveTowards(liZiHParent.transform.GetChild(c).localPosition, fuPos.position, 0.005f);
            // The hydrogen check uses the same 5.2 gate, but pairs need to be closer than 0.05,
            // half the oxygen distance.
            if (Vector3.Distance(liZiHParent.transform.GetChild(c).localPosition, fuPos.position) < 5.2f)
            {
                if (c < (numSplit * 2) - 1)
                {
                    for (int d = c + 1; d < numSplit * 2; d++)
                    {
                        if (Vector3.Distance(liZiHParent.transform.GetChild(c).localPosition, liZiHParent.transform.GetChild(d).localPosition) < 0.05f)
                        {
                            if (liZiHParent.transform.GetChild(c).gameObject.activeSelf)
                            {
                                if (liZiHParent.transform.GetChild(d).gameObject.activeSelf)
                                {
                                    liZiHParent.transform.GetChild(c).gameObject.SetActive(false);
                                    liZiHParent.transform.GetChild(d).gameObject.SetActive(false);
                                    //产生氢气
                                    GameObject h2 = GameObject.Instantiate(H2, liZiHParent.transform.GetChild(c).transform.position, Quaternion.Euler(liZiHParent.transform.GetChild(c).eulerAngles), H2Parent.transform);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void YCYL()
    {
        // SceneManager.LoadScene finishes on the next frame, so Lab3D.Init1 runs before the ycyl
        // scene is active.
        SceneManager.LoadScene("ycyl");
        Lab3D.Init1();
    }

    public void KSTD()
    {
        // The button is hidden so splitting is started only once from the UI. A later call after
        // all splits finds numSplit equal to numCount, so no more splits happen.
        isRefush = true;
        tongDianButton.SetActive(false);
    }
}
