/// <summary>
/// 无尽模式得分界面; the code only opens it, so there is nothing to refresh and back is ignored.
/// </summary>
public class UIEndlessAccount : BaseUI
{
    public override void RefreshPage(params int[] param)
    {
    }

    public override void OnKeyBackPressed()
    {
    }
}
