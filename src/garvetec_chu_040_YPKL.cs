using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class garvetec_chu_040_YPKL : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        // The shared counter goes up by one on each rename, which gives every spawned sample a
        // distinct scene name.
        gmeObjMain.name = "garvetec_chu_040_YPKL_Obj" + Lab3D.ObjNameNO++;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        
    }

    /// <summary>
    /// After a half-second wait, this checks once per frame and destroys the object once it has no
    /// parent. The loop only ends when the name equals the unnumbered base name.
    /// </summary>
    IEnumerator DelYP()
    {
        
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            
            GameObject body = gameObject;
            if (body.transform.parent == null)
            {
                Destroy(gameObject);
            }

            if (body.name == "garvetec_chu_040_YPKL")
                break;
            yield return false;
        }
    }
}
