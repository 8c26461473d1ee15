using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_zenvano_058_isCJ : MonoBehaviour
{
    /// <summary>
    /// Public so it can be set from the Inspector; nothing in this class reads it.
    /// </summary>
    public bool isCaiJian;

    // Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
		
    }
    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
		
    }
}
