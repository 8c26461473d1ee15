namespace CydaLin.Paths
{
    /// <summary>
    /// The frame step in which a path mover advances.
    /// </summary>
    public enum UpdateMode
    {
        Update,
        LateUpdate,
        FixedUpdate
    }
}
