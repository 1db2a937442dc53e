/// <summary>
/// Callback signature that receives one GameObject when the all-enemies-died event fires.
/// </summary>
public delegate void OnAllEnemyDie(UnityEngine.GameObject obj);
