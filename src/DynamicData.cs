/// <summary>
/// 运行时数据，跨场景保留
/// </summary>
public class DynamicData : Singleton<DynamicData>
{
    public bool isInit = false;
    public GameMode gameMode = GameMode.NORMAL;
    /// <summary>
    /// Set by UILevel.OnLevelPressed and reported together with gameMode by
    /// GameApp.SendStartGameLog.
    /// </summary>
    public int SelectLevel = 1;
    /// <summary>
    /// Passed as the first parameter when UICover or UISelectGun opens UILevel.
    /// </summary>
    public int playerEquiGunIndex = 0;
    public int reviveNum = 0;
    public string targetScene;
    public float levelStartTime;

    public IntParamDelegate killNumListener;
    public IntParamDelegate headShotNumListener;
    public IntParamDelegate bossKillListener;

    //SDK 下发的礼包列表数据
    public string serverData;

    public void SetServerData(string data)
    {
        serverData = data;
    }
}
