/// <summary>
/// Shop page; the code only opens it, so there is nothing to refresh.
/// </summary>
public class UIShop : BaseUI
{
    public override void RefreshPage(params int[] param)
    {
    }

    public override void OnKeyBackPressed()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
    }
}
