/*
 * Resizes and positions a name label (child 2) and its backing element (child 3) every frame from
 * the label's character count, and copies this object's rotation onto the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class S_PartName : MonoBehaviour
{


	void Start () 
    {
		
	}

	void Update () 
    {
        int length = transform.GetChild(2).GetComponent<Text>().text.Length;
        transform.GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(14 * length, 16);
        transform.GetChild(2).GetComponent<RectTransform>().localEulerAngles = transform.localEulerAngles;

        // Example: a 5-character name gives a 70x16 label at x 88.4, and a backing element 249
        // wide at x 87.6.
        transform.GetChild(3).GetComponent<RectTransform>().sizeDelta = new Vector2(19 + 46 * length, 104.360f);
        transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(52.6f + 7 * length, 32.280f);
        transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(53.4f + 7 * length, 41);
    }
}
