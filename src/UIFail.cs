/// <summary>
/// 闯关失败; the code only opens it, so there is nothing to refresh and back is ignored.
/// </summary>
public class UIFail : BaseUI
{
    public override void RefreshPage(params int[] param)
    {
    }

    public override void OnKeyBackPressed()
    {
    }
}
