/*
 * Shrinks and darkens a stick dipped into a container: while its trigger overlaps the container's
 * child collider, OnTriggerStay records how far below the liquid surface it reaches, and Update
 * turns that depth into a shorter body cube and a fading core colour.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_chu_066_MuTiao : MonoBehaviour {
    public GameObject gmeXiKouPing;
	private LabObjectChem labXiKouPing;
    public GameObject gmeBodyCube;
    public GameObject gmeCubeXin;
    private float height;
    private float time;
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start () {
		labXiKouPing = Lab3D.FindLabObjectByGameObject(gmeXiKouPing) as LabObjectChem;
    }
	
	// Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update () {
        if (this.gameObject.layer == LayerMask.NameToLayer("ActiveObject") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (transform.eulerAngles != Vector3.zero)
            {
                transform.eulerAngles = Vector3.zero;
            }
        }

        // height starts at 0 and only ever decreases, so this block runs only after the stick reaches the liquid.
        if (height < 0f)
        {
            if (time > 0f)
            {
                time -= Time.deltaTime;
            }
            else
            {
                // Only shrinks: height 0 gives scale 1 and height -0.05 gives 0.75.
                if (gmeBodyCube.transform.localScale.y >= (0.2f + height) / 0.2f)
                {
                    gmeBodyCube.transform.localScale = new Vector3(1, (0.2f+height)/0.2f, 1);
                }
                // The three-argument Color has alpha 1, so alpha fades too, by 0.05 per second.
                gmeCubeXin.GetComponent<MeshRenderer>().material.color -= new Color(1,1,1) * Time.deltaTime * 0.05f;
            }
        }

    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerStay(Collider other)
    {
        if (other.transform.parent != null)
        {
            if (other.transform.parent.gameObject == gmeXiKouPing)
            {
                if (!labXiKouPing.chemContainer.isMiFeng && transform.position.y > gmeXiKouPing.transform.position.y)
                {
                    // Signed distance from this object to the liquid surface, negative once below
                    // it; height keeps the lowest value seen.
                    float tempValue = transform.position.y - (gmeXiKouPing.transform.position.y + labXiKouPing.labRongQi.liquidHeight);

                    if (height > tempValue)
                    {
                        height = tempValue;
                    }
                }
            }
        }

    }
    /// <summary>
    /// Waits one second, sets the scale for the given depth, then uses iTween to fade the core
    /// towards 0.9 grey over five seconds.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator waitFor(float height) {
        yield return new WaitForSeconds(1);
        gmeBodyCube.transform.localScale = new Vector3(1, (0.2f + height) / 0.2f, 1);
        iTween.ColorTo(gmeCubeXin, Color.white - new Color(1, 1, 1) * 0.1f, 5f);
    }
}
