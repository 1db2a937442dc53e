/// <summary>
/// Video slots per UI screen, all negative values, with NONE as 0.
/// </summary>
public enum VideoID
{
    UIPUSHGIFT = -11,
    UIENDLESSACCOUNT = -10,
    UIArena = -9,
    UIDaily = -8,
    UILottery = -7,
    UINOTENOUGH = -6,
    UIREVIVE = -5,
    UIDOUBLE = -4,
    UISHOP = -3,
    UILEVEL = -2,
    UISELECTGUN = -1,

    NONE = 0,
}
