/*
 * This rotates the object around Z by direction degrees each time a timer reaches Interval. The
 * timer counts unscaled seconds multiplied by Speed.
 */
using UnityEngine;

public class OBRORIO_UIPhotoAnimaton : MonoBehaviour
{
    [Range(0.5f, 5.0f)]
    public float Speed = 1;                     //速度
    float timer;
    [Range(0.01f, 5.0f)]
    public float Interval = 1;                  //间隔
    [Range(-45, 45)]
    public float direction = 10;                //角度

    void Start()
    {

    }

    void Update()
    {
        if (timer >= Interval)
        {
            timer = 0;
            transform.eulerAngles = new Vector3(transform.eulerAngles.x,
                transform.eulerAngles.y,
                transform.eulerAngles.z + direction);
        }
        else
        {
            // Unscaled time keeps it turning during pause. For example, Speed 2 and Interval 1
            // step about every half real second.
            timer += Time.unscaledDeltaTime * Speed;
        }
    }

}
