/*
 * Tints a line's material grey, then after a three-second delay changes its colour every tenth of
 * a second over 201 steps, with green rising from 0 to 200, blue rising along a circular curve and
 * red derived from them, then keeps the last colour.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_chu_066_Line : MonoBehaviour {
    private float time;
    private Material mat;
    private int colorR, colorG, colorB;
	private int addNumber;
    private float changeTime;
	// Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start () {
		mat = transform.GetComponent<LineRenderer>().material;
        mat.color = new Color32((byte)200, (byte)200, (byte)200, 255);
        transform.GetComponent<LineRenderer>().material = mat;
	}
	
	// Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update () {
		
        
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate() {

        // time stops growing once it reaches 3, so this delay happens only once.
        if (time < 3) {
            time += Time.deltaTime;
            return;
        }
        else
        {
            changeTime += Time.deltaTime;
        }

        if (changeTime > 0.1f)
        {
            // addNumber starts at 0 and steps down to -200, one colour step each time; the first
            // step gives colorR = 0*2 - colorB = 0, colorG = 0, colorB = 200 - sqrt(40000) = 0.
            if (addNumber <= 0 && addNumber >= -200)
            {
                if (colorR < 180) {
                    // Uses green and blue from the previous step, because they are reassigned
                    // below.
                    colorR = colorG * 2 - colorB;
                }
                else
                {
                    colorR = (int)Mathf.Sqrt(40000 - (200+addNumber) * (200 + addNumber));
                }
                colorG = -addNumber;
                // Example: addNumber -100 gives green 100 and blue 200 - 173.2, truncated to 26.
                colorB = (int)(200 - Mathf.Sqrt(40000 - addNumber * addNumber));
                mat.color = new Color( colorR/ 255f, colorG/255f, colorB/255f, 1);
                addNumber--;
            }
            changeTime = 0;
        }
		
	}
}
