/// <summary>
/// 任务类型
/// </summary>
public enum MissionType
{
    /// <summary>
    /// Implicit values: Kill_Num 0, Kill_Wave 1, Collect_Item 2, KeepTime 3.
    /// </summary>
    Kill_Num,
    Kill_Wave,

    Collect_Item,

    KeepTime,
}
