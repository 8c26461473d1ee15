/*
 * Extension that tests whether a transform is a given transform or sits beneath it in the
 * hierarchy.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public static class TransformExt
{
    public static bool BeToHi(this Transform sub, Transform hi)
    {
        // Climbing past the root without a match gives false.
        if (sub == null)
            return false;
        if (sub == hi)
            return true;
        return BeToHi(sub.transform.parent, hi);
    }
}
