/// <summary>
/// Callback signature that receives the LevelTarget chosen for a level.
/// </summary>
public delegate void SetLevelType(LevelTarget target);
