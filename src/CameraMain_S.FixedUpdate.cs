/*
 * Adds to the class a Unity FixedUpdate callback, which runs each physics step and does nothing.
 */
using UnityEngine;

public partial class CameraMain_S : MonoBehaviour
{

    private void FixedUpdate()
    {
    }

}
