/*
 * Moves a child named "ziCai" onto the ShaBu object once the beaker has more than nine children
 * and at least one second has passed, then floats ShaBu upward until it is destroyed. isJiYa
 * latches this so the transfer happens only once.
 */
using UnityEngine;

public class garvetec_chu_064_ShaoBei : MonoBehaviour
{
    public GameObject ShaBu;
    GameObject ziCai;
    bool isJiYa = false;
    float timeJiShi;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.childCount > 9 && !isJiYa)
        {
            if (ziCai == null)
            {
                ziCai = transform.Find("ziCai").gameObject;
            }
            if (ziCai != null)
            {
                // The timer only advances while the child-count condition holds, and it is never
                // reset.
                timeJiShi += Time.deltaTime;
                if (timeJiShi > 1)
                {
                    ziCai.transform.localScale = new Vector3(0.2f, 0.3f, 0.3f);
                    ziCai.transform.SetParent(ShaBu.transform);
                    // ShaBu's second child is shown and its first is hidden.
                    ShaBu.transform.GetChild(1).gameObject.SetActive(true);
                    ShaBu.transform.GetChild(0).gameObject.SetActive(false);
                    isJiYa = true;
                }
            }
        }
        if (isJiYa && ShaBu != null)
        {
            // The step is per frame, not per second, so speed depends on frame rate. Starting from
            // y = 0, y passes 0.02 after 51 frames. Once ShaBu is destroyed, Unity's null check
            // stops this block.
            ShaBu.transform.localPosition += new Vector3(0, 0.0004f, 0);
            if (ShaBu.transform.localPosition.y > 0.02f)
            {
                Destroy(ShaBu);
            }
        }
    }
}
