/// <summary>
/// Scene mode the sample client (ClientState) receives from the teacher as an int.
/// </summary>
public enum Mode
{
    freedom,
}
