/// <summary>
/// What follows when a dialog ends: nothing, a scene or mission change, or ActiveSelf.
/// </summary>
public enum DialogEndAction
{
    None,
    ChangeScene,
    ChangeMission,
    ActiveSelf,
}
