/*
 * A component with no startup or per-frame behaviour.
 */
using UnityEngine;

public class VR_Player_S : MonoBehaviour
{
    string path;

    void Start()
    {
    }

    void Update()
    {
    }
}
