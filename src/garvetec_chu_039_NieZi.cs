/*
 * Drives a grabbing tool that takes a copy of a template piece out of gmeGuangKouPing, lowers that
 * container's Na2CO3 amount, and drops the piece into gmeShiGuan. Whether the tool holds something
 * is read from Yp's child count: 1 means only the template is there, and 2 means a clone is held
 * at index 1. The trigger callbacks set poses, the target vec and the move flags, and Update turns
 * each flag into a single iTween move. The object removes itself once garvetec_chu.State reaches
 * 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class garvetec_chu_039_NieZi : MonoBehaviour
{
    //试管           
    public GameObject gmeShiGuan;
    //广口瓶
    public GameObject gmeGuangKouPing;
    public GameObject gmeGuangKouPingPingGai;
    LabObjectChem labShiGuan;
    LabObjectChem labGuangKouPing;
    GameObject shape1;
    GameObject shape2;
    /// <summary>
    /// Holder whose child 0 is the template for picked pieces; a held clone sits after it.
    /// </summary>
    GameObject yp;
    GameObject yp_Prefab;
    bool isMove;
    bool isNextMove;
    /// <summary>
    /// Target shared by both move flags; whichever trigger set it last decides where the tween
    /// goes.
    /// </summary>
    Vector3 vec;
    public garvetec_chu_039_S garvetec_chu;
    void Start()
    {
        shape1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Shape1");
        shape2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Shape2");
        yp = Lab3D.GetChildGameObjectStartsWith(gameObject, "Yp");
        yp_Prefab = yp.transform.GetChild(0).gameObject;
        // Links the inspector GameObjects to their LabObjectChem entries; a field stays null if no
        // entry matches.
        foreach (var lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeShiGuan)
                labShiGuan = lab as LabObjectChem;
            if (lab.gmeObj == gmeGuangKouPing)
                labGuangKouPing = lab as LabObjectChem;
        }
    }
    void Update()
    {
        if (gameObject.layer == LayerMask.NameToLayer("Shuiniu"))
        {
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                // Clicking the tool while it is turned about y and empty snaps it back to z 270 at
                // height 0.07.
                if (transform.localEulerAngles.y != 0)
                {
                    if (yp.transform.childCount == 1)
                    {
                        transform.localEulerAngles = new Vector3(0, 0, 270);
                        transform.position = new Vector3(transform.position.x, 0.07f, 0);
                    }
                }
            }
        }
        // Each flag is cleared as soon as it is used, so MoveTo is issued once instead of every
        // frame.
        if (isMove)
        {
            iTween.MoveTo(gameObject, vec, 1f);
            isMove = false;
        }
        if (isNextMove)
        {
            iTween.MoveTo(gameObject, vec, 1f);
            isNextMove = false;
        }
        // While the tool is empty, this restores the open shape pose; the exact -0.0005 check
        // skips the rewrite once it is applied.
        if (yp.transform.childCount == 1)
        {
            if (shape1.transform.localPosition.y != -0.0005f)
            {
                shape1.transform.localEulerAngles = new Vector3(272, 90, 270);
                shape1.transform.localPosition = new Vector3(0, -0.0005f, 0);
                shape2.transform.localEulerAngles = new Vector3(272, 270, 270);
            }
        }
        // At state 5 the tool is untagged and Lab3D's player control is refreshed before the
        // object is destroyed.
        if (garvetec_chu.State == 5)
        {
            gameObject.tag = "Untagged";
            Lab3D.UpdatePlayerAndPlayerControl();
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Any entry in the bottle's linkedBys makes the tool ignore every trigger.
        if (labGuangKouPing.linkedBys.Count != 0)
        {
            return;
        }
        if (other.name == gmeGuangKouPing.name)
        {
            if (yp.transform.childCount == 1)
            {
                transform.localEulerAngles = new Vector3(0, 0, 270);
                isMove = true;
                gameObject.layer = 0;
                ShowLine.IsResUse = true;
                // Jumps to 0.15 above the bottle, then Update tweens it down to 0.08 above; for
                // example, a bottle at y 1.0 gives a jump to 1.15 and a glide to 1.08.
                transform.position = new Vector3(gmeGuangKouPing.transform.position.x, gmeGuangKouPing.transform.position.y + 0.15f, 0);
                vec = new Vector3(gmeGuangKouPing.transform.position.x, gmeGuangKouPing.transform.position.y + 0.08f, 0);
            }
        }
        else if (other.name == "Ziding_FixHand_L")
        {
            if (yp.transform.childCount == 1)
            {
                // Closes the shapes into the gripping pose and spawns the held clone.
                shape1.transform.localEulerAngles = new Vector3(270, 90, 270);
                shape1.transform.localPosition = new Vector3(0, -0.0003f, 0);
                shape2.transform.localEulerAngles = new Vector3(272, 270, 270);
                GameObject clone = Instantiate(yp_Prefab);
                clone.transform.position = yp_Prefab.transform.position;
                clone.transform.localRotation = new Quaternion(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
                clone.transform.localScale = 7 * yp_Prefab.transform.localScale;
                // SetParent keeps the clone's world position, since worldPositionStays defaults to
                // true.
                clone.transform.SetParent(yp.transform);
                clone.name = "YpCopy";
                clone.SetActive(true);
                //广口瓶内的液体处理
                for (int i = 0; i < labGuangKouPing.chemContainer.yp.Count; i++)
                {
                    // Every Na2CO3 entry loses 0.01 mol per pick, and the container is refreshed
                    // right after; for example, 0.05 becomes 0.04.
                    if (labGuangKouPing.chemContainer.yp[i].symbol == "Na2CO3")
                    {
                        labGuangKouPing.chemContainer.yp_mol[i] -= 0.01f;
                        //碳酸钠更新
                        LabRongQi.UpdateChemContainer(labGuangKouPing.chemContainer, 0);
                    }
                }
                isNextMove = true;
                // Lifts the tool to 0.16 above the bottle, higher than the 0.08 entry height.
                vec = new Vector3(gmeGuangKouPing.transform.position.x, gmeGuangKouPing.transform.position.y + 0.16f, 0);
            }
        }
        else if (other.name == gmeShiGuan.name)
        {
            if (yp.transform.childCount == 2)
            {
                // While holding a piece, the tool copies the tube's rotation, turned 90 degrees
                // less about z.
                transform.localEulerAngles = gmeShiGuan.transform.localEulerAngles - new Vector3(0, 0, 90);
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject == gmeShiGuan)
        {
            if (yp.transform.childCount != 1)
            {
                // Release needs all of these: mouse up, the held clone inside a container
                // according to LabRongQi, State 1, and the tube's 液体 mesh hidden.
                if (Lab3D.mouseState == MouseState.UP)
                {
                    float height = 0;
                    if (LabRongQi.WorldPositionInWitchRongQi(yp.transform.GetChild(1).position, out height) != null)
                    {
                        if (garvetec_chu.State == 1)
                        {
                            MeshRenderer mesh = gmeShiGuan.transform.Find("液体").GetComponent<MeshRenderer>();
                            if (mesh.enabled == false)
                            {
                                GameObject obj = yp.transform.GetChild(1).gameObject;
                                // The clone falls into the tube, and Yp drops back to one child,
                                // which marks the tool empty.
                                obj.transform.SetParent(gmeShiGuan.transform);
                                obj.GetComponent<BoxCollider>().isTrigger = false;
                                obj.GetComponent<Rigidbody>().useGravity = true;
                            }
                        }
                    }
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == gmeShiGuan)
        {
            // After a release, leaving the tube tweens it upright over 1 second; the coroutine
            // waits that long before RefushRotation.
            if (yp.transform.childCount == 1)
            {
                transform.localEulerAngles = new Vector3(0, 0, 180);
                iTween.RotateTo(other.gameObject, new Vector3(0, 0, 0), 1f);
                transform.localEulerAngles = new Vector3(0, 0, 270);
                StartCoroutine(DelayRefush());
            }
        }
        if (other.gameObject == gmeGuangKouPing)
        {
            if (transform.localEulerAngles.z != 0)
            {
                if (yp.transform.childCount == 2)
                {
                    // Leaving the bottle while holding a piece with z not 0 sets z to 180.
                    transform.localEulerAngles = new Vector3(0, 0, 180);
                }
            }
        }
    }
    //刷新试管的_PosRot
    IEnumerator DelayRefush()
    {
        yield return new WaitForSeconds(1);
        gmeShiGuan.transform.GetComponent<garvetec_chu_039_ShiGuan>().RefushRotation();
    }
}
