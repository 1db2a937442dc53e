/// <summary>
/// 关卡配置
/// </summary>
public class LevelCfg
{
    public int id;
    public int sceneSuffix;
    public int reward;
}
