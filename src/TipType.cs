/// <summary>
/// Tip kinds for currency, gun purchase, video cooldown or limit, failures and messages.
/// </summary>
public enum TipType
{
    CASH,
    DIAMOND,
    BUYGUN,
    DIAMOND_NOT_ENOUGH,
    VIDEO_CD,
    VIDEO_MAX,
    BUY_FAIL,
    TIP_MSG,
}
