using UnityEngine;

/// <summary>
/// Carries no behaviour; Start and Update are empty.
/// </summary>
public class _DeskTop1_S : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
