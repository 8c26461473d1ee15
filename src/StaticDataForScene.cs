/*
 * Holds x, y and rotation lists and an isChange flag as statics, so any script can share them;
 * OnClearAll empties the lists together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StaticDataForScene : MonoBehaviour
{
    public static List<float> posX = new List<float>();
    public static List<float> posY = new List<float>();
    public static List<float> rotate = new List<float>();
    public static bool isChange = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void OnClearAll()
    {
        // Steps backwards through posX indices only, so posY or rotate entries beyond posX.Count
        // remain: posX of 2 and posY of 3 leaves one posY entry.
        for (int n = posX.Count - 1; n >= 0; n--)
        {
            posX.RemoveAt(n);
            if (n < posY.Count)
            {
                posY.RemoveAt(n);
            }
            if (n < rotate.Count)
            {
                rotate.RemoveAt(n);
            }
        }
    }
}
