/// <summary>
/// State of the eye (fade to black) effect: not started, open, closed, or fading.
/// </summary>
public enum EyeType
{
    none,
    open,
    close,
    run,
}
