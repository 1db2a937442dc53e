/// <summary>
/// 闯关成功; the code only opens it, so there is nothing to refresh and back is ignored.
/// </summary>
public class UIComplete : BaseUI
{
    public override void RefreshPage(params int[] param)
    {
    }

    public override void OnKeyBackPressed()
    {
    }
}
