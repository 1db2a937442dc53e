/// <summary>
/// Where a spawned enemy comes out from: a grave or a door.
/// </summary>
public enum SpawnFromType
{
    Grave,
    Door,
}
