/// <summary>
/// Three item categories, normal, special and mission, numbered from 0.
/// </summary>
public enum AllItemType
{
    Normal,
    Special,
    Mission,
}
