/// <summary>
/// Holds a level, an integer cash amount and two string-valued fields for one entry.
/// </summary>
public class ArenaRewardInGame
{
    public int lv;
    public int cash;
    public string dia;
    public string probability;
}
