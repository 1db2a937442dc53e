/// <summary>
/// Lottery prize kinds: cash, diamonds or a gun, numbered from 0.
/// </summary>
public enum LotteryType
{
    CASH,
    DIAMOND,
    GUN,
}
