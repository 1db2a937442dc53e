/// <summary>
/// 封面: the start button hides the cover and opens the level page, as SceneControl does on later
/// entries of the Main scene.
/// </summary>
public class UICover : BaseUI
{
    public void OnClickStart()
    {
        Singleton<UIMgr>.Instance.HideUI(page, true);
        Singleton<UIMgr>.Instance.ShowUI(UIPage.UILevel, new int[] { Singleton<DynamicData>.Instance.playerEquiGunIndex, 0 });
    }

    public override void RefreshPage(params int[] param)
    {
    }

    public override void OnKeyBackPressed()
    {
    }
}
