using UnityEngine;

public class _BodyTieSi_S : MonoBehaviour
{
    private void Start()
    {
        // Runs Update once before the first frame is drawn.
        Update();
    }

    /// <summary>
    /// Unity also calls this every frame; the body is empty.
    /// </summary>
    private void Update()
    {
    }
}
