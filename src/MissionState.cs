/// <summary>
/// Mission progress with explicit values, so OnGoing is 2 even though it follows Completed.
/// </summary>
public enum MissionState
{
    Unfinished = 0,
    Completed = 1,
    OnGoing = 2
}
