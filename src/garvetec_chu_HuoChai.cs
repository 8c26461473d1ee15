/*
 * Registers this object with Lab3D as a lab item confined to the desktop, then watches the lamp
 * referenced by gmeJiuJingDeng. When the lamp's fire particles are playing and the object is held
 * just above the lamp, it plays a one-time sequence. It tweens to the gmeXin point, waits two
 * seconds, tweens aside, changes layer, shows gmePlanes and hides its own mesh. Every frame it
 * also pushes its position to linked objects and follows objects it is linked to, before
 * Lab3D.FixPosition and Lab3D.FixVelocity run.
 */
using UnityEngine;

public class garvetec_chu_HuoChai : MonoBehaviour {

    private LabObject labObj;

    // ==========================  start =============================
    // 自动生成的代码，对Transform 各个字段的赋值,不要随便修改
    void Awake()
    {
       // Each instance takes the next Lab3D.ObjNameNO value; labObj.name copies this name below,
       // so it must be set first.
       gameObject.name = "StandardObject_" + Lab3D.ObjNameNO++;
       labObj = new LabObject();
       // Bounds are inset 0.03 from the desktop edges in x and z, and y runs from 0.005 above the
       // desktop minimum to 3 above its maximum.
       labObj.limitMinPosition = new Vector3( Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f );
       labObj.limitEZType = 1;
       labObj.limitMaxPosition = new Vector3( Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0.03f );
       labObj.name = gameObject.name;
       labObj.type = "";
       labObj.limitPZType = 2;
       labObj.limitPXType = 2;
       // The starting rotation, position and scale are recorded as they are when Awake runs.
       labObj.eulerAngles0 = transform.eulerAngles;
       labObj.position0 = transform.position;
       labObj.isCastShadows = true;
       labObj.isKinematic = false;
       labObj.gmeObj = gameObject;
       labObj.isRigidbody = false;
       labObj.scale0 = transform.localScale;
       labObj.limitEYType = 1;
       labObj.prefabName = "";
       labObj.limitMinEulerAngles = new Vector3( 0, 0, 0 );
       labObj.limitPYType = 2;
       labObj.parentName = "";
       labObj.isSeparateXZ = true;
       labObj.limitEXType = 1;
       labObj.isUseGravity = false;
       Lab3D.AddTCBoxA( labObj, "AssetsVRTKScriptsControllablesExamplesHA_JC_Chai" );
       Lab3D.labObjs.Add( labObj );
    }
    // ===========================  end  =============================


    public GameObject gmeJiuJingDeng;
    public GameObject gmePlanes;
    public GameObject gmeXin;  //  心

    private garvetec_chu_lazhu_006 script_LaZhu;  // 酒精灯的脚本

    private float fTimeStart;    //  计时开始记录
    private float fTimeEnd;      //  计时结束记录

    private bool isStart;        // 是否已经开始收缩

    // --------------------------------------------------------
    // ==========================  start =============================
    // 自动生成的代码，某方面开启时运行代码
    void Start()
    {
       script_LaZhu = gmeJiuJingDeng.GetComponent<garvetec_chu_lazhu_006>();
       // The planes stay hidden until the burning sequence in Update completes.
       gmePlanes.SetActive(false);
    }
    // ===========================  end  =============================


    // ==========================  start =============================
    // 自动生成的代码，更新时运行代码     Update
    void Update()
    {
       if (script_LaZhu.gmeFire.GetComponent<ParticleSystem>().isPlaying)
       {
          // The trigger point is 0.1 above the lamp's origin, and the object must be within 0.05
          // of it.
          if (Vector3.Distance( gameObject.transform.position, (gmeJiuJingDeng.transform.position + new Vector3(0, 0.1f, 0))) < 0.05f)
          {
             // isStart is never reset, so the start time and the first tween happen once per
             // object.
             if (!isStart)
             {
                fTimeStart = Time.realtimeSinceStartup;
                iTween.MoveTo(gameObject, gmeXin.transform.position + new Vector3(0, 0.02f, 0), 1f);
                isStart = true;
             }

             // realtimeSinceStartup ignores Time.timeScale, so the two-second wait still elapses
             // while game time is slowed or paused.
             if (Time.realtimeSinceStartup - fTimeStart > 2)
             {
                // The target is 0.06 across and 0.15 up from the lamp, about 0.078 from the
                // trigger point, so once there the object is outside the 0.05 range.
                iTween.MoveTo(gameObject, gmeJiuJingDeng.transform.position + new Vector3(0.06f, 0.15f, 0), 1f);
                gameObject.layer = LayerMask.NameToLayer("tcPortable");
                gmePlanes.SetActive(true);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                Lab3D.isFreeze = false;
                // Moving the start time far ahead makes the elapsed-time test false, so this block
                // does not repeat while the object stays in range.
                fTimeStart = 100000f;
             }
          }
       }

       // The link steps run every frame whether or not the sequence is active.
       UpdateLinkByPropertys();
       UpdateLinkToPropertys();
       Lab3D.UpdateLinkTos(labObj);
       UpdateTransFormForLink();
       Lab3D.FixPosition(labObj);
       Lab3D.FixVelocity(labObj);
    }

    // ===========================  end  =============================


    // ==========================  start =============================
    // 自动生成的代码，被连接对象发生改变时的方法     UpdateLinkByPropertys
    public void UpdateLinkByPropertys () {}
    // ===========================  end  =============================


    // ==========================  start =============================
    // 自动生成的代码，更新连接对象的方法     UpdateLinkToPropertys
    public void UpdateLinkToPropertys () 
    {
       foreach( Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys )
       {
          // Each outgoing link only carries the current world position, and Lab3D.UpdateLinkTos
          // runs after this within Update.
          linkToProperty.position = labObj.gmeObj.transform.position;
       }    // foreach linkToProperty
    }
    // ===========================  end  =============================


    // ==========================  start =============================
    // 自动生成的方法，当前物体移动时带动连接关系的物体一起移动及旋转
    public void UpdateTransFormForLink()
    {
       // 如果是丢弃状态  判断是否有连接物体
       if ( 
          gameObject.layer != LayerMask.NameToLayer("TCP") ||
          Lab3D.mouseState != MouseState.DOWN
        )
       {
          // Links are applied unless the object is on the TCP layer while the mouse is down.
          // Non-transform links snap the position to the linked property plus the stored offset.
          foreach( Lab3D.LinkedTo linkedTo in labObj.linkedTos )
          { 
             if ( linkedTo.linkType != "transform" )
             {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
             }

             // A transform link is followed only when it is the sole link or the object is on the
             // TCP layer. It then copies just the linked object's z coordinate and leaves x and y
             // unchanged.
             if ( labObj.linkedTos.Count != 1 && labObj.gmeObj.layer != LayerMask.NameToLayer("TCP"))
             {
                continue;
             }

             if ( Lab3D.FindLabObjectByGuid(linkedTo.guid) == null )
             {
                continue;
             }

             GameObject gmeByLinkedTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;     // 得到物件
             labObj.gmeObj.transform.position = new Vector3( labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeByLinkedTo.transform.position.z );
          }  // foreach
       }
    }
    // ===========================  end  =============================

}
