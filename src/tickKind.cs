/// <summary>
/// Ticket kinds with explicit values from 1 to 4.
/// </summary>
public enum tickKind
{
    zhizaoji = 1,
    choujiang = 2,
    shilianchou = 3,
    video_mian = 4,
}
