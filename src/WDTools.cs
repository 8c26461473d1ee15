/*
 * Builds a transform's hierarchy path by recursing up through its parents and joining names with
 * backslashes. Root A with child B gives "A\B".
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class WDTools
{
    [MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetPathName(Transform go)
    {
        if (go == null)
        {
            // A null transform yields an empty string.
            return "";
        }
        if (go.parent != null)
        {
            return GetPathName(go.parent) +"\\"+ go.name;
        }
        else
        {
            return go.name;
        }
    }
}
