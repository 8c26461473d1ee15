/*
 * Counts from 0 to num over five seconds, showing the tens digit in t1 and the ones digit in t2;
 * comp hides the parent object one second after it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class time_monpass : MonoBehaviour {
    public Text t1;
    public Text t2;
    public int num;
    void Start () {
        // Counts from 0 to num linearly over 5 seconds, calling funFloat by name each tween update.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", num, "time",5f,
            "easetype", iTween.EaseType.linear,"onupdate", "funFloat"));
    }

    void Update () {
    }
    void funFloat(float value)
    {
        fun((int)value);
    }
    void fun(int value)
    {
        // For example, 37 shows 3 and 7; values of 100 or more put several digits in t1.
        t1.text = (value / 10).ToString();
        t2.text = (value % 10).ToString();
    }
    void comp()
    {
        Invoke("compadd", 1f);
    }
    void compadd()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
