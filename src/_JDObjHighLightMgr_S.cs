/*
 * Fades in a constant highlight: while constant is off, constantColor copies color; once on, its
 * alpha climbs each frame by deltaTime times tweenDuration, then is pinned at 1.
 */
using UnityEngine;
using HighlightingSystem;

public class _JDObjHighLightMgr_S : MonoBehaviour
{
    Highlighter highLight;

	// Use this for initialization
	void Start () {
        highLight = GetComponent<Highlighter>();

    }
	
	// Update is called once per frame
	void Update () {

        if (!highLight.constant)
        {
            highLight.constantColor = highLight.color;
            return;
        }

        if (highLight.constantColor.a < 1.0f)
        {
            highLight.constantColor += new Color(0, 0, 0, Time.deltaTime * highLight.tweenDuration);
            return;
        }

        // The last step can push alpha past 1, so it is set back to exactly 1.
        highLight.constantColor = new Color(highLight.constantColor.r, highLight.constantColor.g, highLight.constantColor.b, 1.0f);
    }
}
