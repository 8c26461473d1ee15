/*
 * Keeps the direct children of this object drifting. At Start, and then roughly every quarter
 * second, each child's Rigidbody gets a new random velocity, with each axis drawn from -Speed to
 * Speed and multiplied by that axis's scale.
 */
using System;
using UnityEngine;

public class FenZiMove : MonoBehaviour
{
    // Start is called before the first frame update
    private float time = 0;
    public float Speed = 1;
    public float xSpeedScale = 1;
    public float ySpeedScale = 1;
    public float zSpeedScale = 1;
    void Start()
    {
        time = 0;
        //刚创建时随机飞行方向
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Every direct child needs a Rigidbody, because velocity is set on what GetComponent
            // returns. Example: Speed 2 and xSpeedScale 0.5 give an x speed between -1 and 1.
            this.transform.GetChild(i).GetComponent<Rigidbody>().velocity = new Vector3(xSpeedScale * UnityEngine.Random.Range(-Speed, Speed), ySpeedScale * UnityEngine.Random.Range(-Speed, Speed), zSpeedScale * UnityEngine.Random.Range(-Speed, Speed));
        }
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time > .25f)
        {
            // Resetting to 0 instead of subtracting 0.25 drops the overshoot, so each interval
            // lasts at least a quarter second plus part of a frame.
            time = 0;
            //随机飞行方向,这是一种比较低效的方法，一个方向变了，整个球体就都在变，飞半天才变一个方向，如果idle情况下可以选择换，巨人的移动脚本用的是这个策略
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).GetComponent<Rigidbody>().velocity = new Vector3(xSpeedScale * UnityEngine.Random.Range(-Speed, Speed), ySpeedScale * UnityEngine.Random.Range(-Speed, Speed), zSpeedScale * UnityEngine.Random.Range(-Speed, Speed));
            }
        }
    }
}
