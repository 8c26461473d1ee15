using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only the values set from outside; it has no behaviour of its own.
/// </summary>
public class _DialogWaring_S : MonoBehaviour
{
    //传入参数
    public float width;
    public float height;
    public string dialogType;
    public string text;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
