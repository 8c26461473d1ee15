/*
 * Plays a one-time two-stage cylinder animation once the object is on the "high" layer, then hides
 * the object. Update advances step from -1 (idle) to 0 (Cylinder005 and Cylinder007 turn 180
 * degrees), then 1 (Cylinder007 and Cylinder006 turn 180 degrees), then 2, which starts the hiding
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class scn_xiao_015_LZ_S : MonoBehaviour {
    private GameObject Cylinder005;
    private GameObject Cylinder007;
    private GameObject Cylinder006;

    private float angel;
    private int step;
    /// <summary>
    /// done stops the layer check from resetting step to 0 on later frames.
    /// </summary>
    private bool done;

    // Use this for initialization
    private void Start() {
        Cylinder007 = Lab3D.GetChildGameObjectByName(gameObject, "Cylinder007");
        Cylinder005 = Lab3D.GetChildGameObjectByName(gameObject, "Cylinder005");
        Cylinder006 = Lab3D.GetChildGameObjectByName(gameObject, "Cylinder006");
        done = false;
        step = -1;
        angel = 0;
    }

    // Update is called once per frame
    private void Update() {
        if (gameObject.layer == LayerMask.NameToLayer("high")) {
            if (!done) {
                step = 0;
                done = true;
            }
        }
        if (step == 0) {
            // At 300 degrees per second, each 180-degree stage lasts about 0.6 seconds.
            angel += 300f * Time.deltaTime;
            Cylinder005.transform.localRotation = Quaternion.Euler(-90 + angel, -90, 90);
            Cylinder007.transform.localRotation = Quaternion.Euler(-90 + angel, -90, -90);
            if (180 <= angel) {
                step = 1;
                angel = 0;
            }
        }
        if (step == 1) {
            angel += 300f * Time.deltaTime;
            Cylinder007.transform.localRotation = Quaternion.Euler(90 + angel, 0, 0);
            Cylinder006.transform.localRotation = Quaternion.Euler(270 - angel, -180, 0);
            if (angel >= 180) {
                step = 2;
                // No branch handles step 2, so the animation stops and the coroutine starts only
                // once.
                angel = -1;
                StartCoroutine(waitting());
            }
        }
    }
    private IEnumerator waitting() {
        float i = 0.3f;
        while (true) {
            // Counts down 0.3 seconds of frame time, then deactivates the object and ends.
            if (i < 0) {
                gameObject.SetActive(false);
                break;
            } else {
                yield return 0;
                i -= Time.deltaTime;
            }
        }
    }
}
