/*
 * A settings panel whose single toggle mirrors Lab3D.labScene.isTCBoxA. Awake copies the flag into
 * the toggle. OnOk writes the toggle back and makes the scene match: it spawns or removes the
 * follow-car object. After a spawn or removal it refreshes player control and every lab object's
 * links. Either way the panel then destroys itself, so each instance handles one confirmation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _Desktop_PanelSetting_S : MonoBehaviour
{
    GameObject gmeToggle1;
    Toggle toggle1;

    void Awake()
    {
        Debug.Log("isTCBox == true");
        gmeToggle1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Toggle1");
        toggle1 = gmeToggle1.GetComponent<Toggle>();
        if (Lab3D.labScene.isTCBoxA)
        {
            toggle1.isOn = true;
        }
        else
            toggle1.isOn = false;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnOk()
    {
        if (toggle1.isOn)
        {
            Lab3D.labScene.isTCBoxA = true;

            //生成小车
            if (Lab3D.FindLabObjectByNameSW("line") == null)
            {
                Instantiate(Resources.Load("MergeTwo/FollowCar/FollowCar"), new Vector3(0, -0.0004f, 0), Quaternion.identity);

                // Refreshing every object's links lets existing lab objects pick up the new car.
                Lab3D.UpdatePlayerAndPlayerControl();
                foreach (LabObject labObject in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObject);
                }
            }
        }
        else
        {
            Lab3D.labScene.isTCBoxA = false;

            //移除小车
            LabObject followCar = Lab3D.FindLabObjectByNameSW("line");
            if (followCar != null)
            {
                //所有关联关系移除
                Lab3D.RemoveAllLinkeds();
                followCar.gmeObj.tag = "triggerable";
                DestroyImmediate(followCar.gmeObj);
                Lab3D.labObjs.Remove(followCar);

                Lab3D.UpdatePlayerAndPlayerControl();
                foreach (LabObject labObjectLine in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObjectLine);
                }
            }
        }

        // Runs whatever the toggle state, closing the panel after either branch.
        DestroyImmediate(gameObject);
    }
}
