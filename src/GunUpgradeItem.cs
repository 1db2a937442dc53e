/*
 * Drives one attribute row (accuracy, damage, fire rate, reload or magazine) on the gun screen.
 * SetCurWeapon binds the weapon and owning screen, then RefreshDatas reads the level, price and
 * values for bindType and sets the two sliders and text. While enabled the row listens for cash
 * changes to toggle its red point. OnUpgradePressed either runs a purchase flow for a gun not yet
 * owned or asks GameState to upgrade the bound attribute; on success it refreshes, counts the
 * daily task, logs and saves, otherwise it shows how much currency is missing.
 */
using UnityEngine;
using Zombie3D;
using UnityEngine.UI;

public class GunUpgradeItem : MonoBehaviour
{
    //配置界面索引类
    public GunAttributeType bindType;
    //按钮
    public GameObject btnUpgrade;
    //红点
    public GameObject redPoint;
    //升级价格
    public Text upgradePrice;
    //当前数值亮条
    public Slider curSlider;
    //升级后数值亮条
    public Slider nextSlider;
    //数值字显示
    public Text disPlayValue;

    public Button btn;
    //当前武器
    protected Weapon wp;
    //价格
    protected int price;
    //是否满
    protected bool isMax;
    protected int curlevel;
    
    protected float curValue;
    protected float nextValue;
    protected float maxValue;

    //升级后回调
    public NoneParamDelegate upgradeCallBack;
    protected UISelectGun mainPage;

    public void SetCurWeapon(Weapon weapon, UISelectGun mainpage)
    {
        mainPage = mainpage;
        wp = weapon;
        btn.interactable = wp.Exist == WeaponExistState.Owned;
        // RefreshDatas runs first so OnCashChanged compares cash against the current price.
        RefreshDatas();
        OnCashChanged();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the handler is registered only while the row is
        // enabled.
        GameApp.GetInstance().GetGameState().RegisterCashNum(OnCashChanged);
    }

    public void OnDisable()
    {
        GameApp.GetInstance().GetGameState().RemoveCashNum(OnCashChanged);
    }

    public void OnUpgradePressed()
    {
        if (wp.Exist != WeaponExistState.Owned)
        {
            UINotEnough needbuy = (UINotEnough)UIMgr.Instance.ShowUI(UIPage.UINeedBuy, new int[]{ (int)TipType.BUYGUN });
            needbuy.SetConfirmCallBack(delegate()
            {
                int gunPrice = wp.WConf.price;
                // A positive price is paid in cash (passed negated), a negative one in diamonds
                // (passed as is); && binds tighter than ||, so only the matching currency's call
                // runs and its result decides the purchase.
                if (gunPrice > 0 && GameApp.GetInstance().GetGameState().Alert_cash(-gunPrice) || gunPrice < 0 && GameApp.GetInstance().GetGameState().Alert_diamond(gunPrice))
                {
                    wp.Exist = WeaponExistState.Owned;
                    mainPage.RefreshEquipGunInfo();
                    DailyTaskMgr.Instance.AddDailyTaskNum(DailyTask.BUY_GUN, 1, true);
                    GameApp.GetInstance().Save();
                } 
                else
                {
                    if (gunPrice > 0)
                    {
                        // Shortfall in cash: price 500 with 320 cash gives 180.
                        GameApp.GetInstance().GetGameState().needGot = gunPrice - GameApp.GetInstance().GetGameState().Cash;
                    }
                    else
                    {
                        // Shortfall in diamonds for a negative price: price -30 with 12 diamonds
                        // gives |12 - 30| = 18.
                        GameApp.GetInstance().GetGameState().needGot = Mathf.Abs(GameApp.GetInstance().GetGameState().Diamond + gunPrice);
                    }
                    UIMgr.Instance.ShowUI(UIPage.UINeedBuy, new int[]{gunPrice > 0 ? (int)TipType.CASH : (int)TipType.DIAMOND});
                }
            });
            return;
        }
        bool success = false;
        GameState st = GameApp.GetInstance().GetGameState();
        switch (bindType)
        {
            case GunAttributeType.Accuracy:
                // Argument slots as used here are damage, fire rate, accuracy, reload, magazine,
                // then price; each step adds baseData * upFactor, so base 10 with factor 0.1 adds
                // 1 per level.
                success = st.UpgradeWeapon(wp, 0, 0, wp.WConf.accuracyConf.baseData * wp.WConf.accuracyConf.upFactor, 0, 0, wp.GetAccuracyUpgradePrice());
                break;
            case GunAttributeType.Damage:
                success = st.UpgradeWeapon(wp, wp.WConf.damageConf.baseData * wp.WConf.damageConf.upFactor,0,0,0,0, wp.GetDamageUpgradePrice());
                break;
            case GunAttributeType.Frequency:
                success = st.UpgradeWeapon(wp,0,wp.WConf.attackRateConf.baseData * wp.WConf.attackRateConf.upFactor,0,0, 0, wp.GetFrequencyUpgradePrice());
                break;
            case GunAttributeType.Reload:
                success = st.UpgradeWeapon(wp,0,0,0, wp.WConf.reloadConf.baseData * wp.WConf.reloadConf.upFactor, 0, wp.GetReloadUpgradePrice());
                break;
            case GunAttributeType.Charger:
                // The magazine increment is the factor alone, cast to int.
                success = st.UpgradeWeapon(wp, 0,0,0,0, (int)wp.WConf.chargerConf.upFactor, wp.GetChargerUpgradePrice());
                break;
        }
        if (!success)
        {
            // Uses the price cached by the last RefreshDatas, with the same shortfall rule as the
            // purchase path.
            if (price > 0)
            {
                GameApp.GetInstance().GetGameState().needGot = price - GameApp.GetInstance().GetGameState().Cash;
            }
            else
            {
                GameApp.GetInstance().GetGameState().needGot = Mathf.Abs(GameApp.GetInstance().GetGameState().Diamond + price);
            }
            UIMgr.Instance.ShowUI(UIPage.UINeedBuy, new int[]{(int)TipType.CASH});
        }
        else
        {
            if (upgradeCallBack != null)
            {
                // Runs before RefreshDatas, so the callback sees this row's old level values.
                upgradeCallBack();
            }
            RefreshDatas();
            DailyTaskMgr.Instance.AddDailyTaskNum(

                 DailyTask.UPGRADE_GUN
                 , 1,true);
            GameApp.SendPageLog(false, UIPage.UISelectGun.ToString(), UIPage.UISelectGun.ToString() + "_" + bindType.ToString(), wp.Name);
            GameApp.GetInstance().Save();
        }
    }

    void OnCashChanged()
    {
        // Strictly greater: with price 200 and cash 200 the red point stays hidden.
        redPoint.SetActive(GameApp.GetInstance().GetGameState().Cash > price && wp.Exist == WeaponExistState.Owned);
    }

    void RefreshDatas()
    {
        switch (bindType)
        {
            case GunAttributeType.Accuracy:
                curlevel = wp.AccuracyLevel;
                price = wp.GetAccuracyUpgradePrice();
                isMax = wp.IsMaxLevelAccuracy();
                // Accuracy and damage are rounded up for display; fire rate, reload and magazine
                // use the raw values.
                curValue = Mathf.CeilToInt(wp.Accuracy);
                nextValue = isMax ? 0 : wp.GetNextLevelAccuracy();
                maxValue = Mathf.CeilToInt(wp.GetMaxAccuracy());
                // Fraction of the way from base to max: base 10, current 14, max 20 gives 0.4.
                curSlider.value = (curValue - wp.WConf.accuracyConf.baseData) / (maxValue - wp.WConf.accuracyConf.baseData);
                nextSlider.value = (nextValue - wp.WConf.accuracyConf.baseData) / (maxValue - wp.WConf.accuracyConf.baseData);
                break;
            case GunAttributeType.Damage:
                curlevel = wp.DamageLevel;
                isMax = wp.IsMaxLevelDamage();
                price = wp.GetDamageUpgradePrice();
                curValue = Mathf.CeilToInt(wp.Damage);
                nextValue = isMax ? 0 : wp.GetNextLevelDamage();
                maxValue = Mathf.CeilToInt(wp.GetMaxDamage());
                curSlider.value = (curValue - wp.WConf.damageConf.baseData) / (maxValue - wp.WConf.damageConf.baseData);
                nextSlider.value = (nextValue - wp.WConf.damageConf.baseData) / (maxValue - wp.WConf.damageConf.baseData);
                break;
            case GunAttributeType.Frequency:
                curlevel = wp.FrequencyLevel;
                isMax = wp.IsMaxLevelCD();
                price = wp.GetFrequencyUpgradePrice();
                curValue = wp.AttackFrequency;
                nextValue = isMax ? 0 : wp.GetNextLevelFrequency();
                maxValue = wp.GetMaxFrenquency();
                // Fire rate and reload improve by falling, so the fraction is measured downward:
                // base 1.0, current 0.8, max 0.5 gives 0.4.
                curSlider.value = (wp.WConf.attackRateConf.baseData - curValue) / (wp.WConf.attackRateConf.baseData - maxValue);
                nextSlider.value = (wp.WConf.attackRateConf.baseData - nextValue) / (wp.WConf.attackRateConf.baseData - maxValue);
                break;
            case GunAttributeType.Reload:
                curlevel = wp.ReloadLevel;
                isMax = wp.IsMaxLevelReload();
                price = wp.GetReloadUpgradePrice();
                curValue = wp.Reload;
                nextValue = isMax ? 0 : wp.GetNextLevelReload();
                maxValue = wp.GetMaxReload();
                curSlider.value = (wp.WConf.reloadConf.baseData - curValue) / (wp.WConf.reloadConf.baseData - maxValue);
                nextSlider.value = (wp.WConf.reloadConf.baseData - nextValue) / (wp.WConf.reloadConf.baseData - maxValue);
                break;
            case GunAttributeType.Charger:
                curlevel = wp.ChargerLevel;
                isMax = wp.isMaxLevelCharger();
                price = wp.GetChargerUpgradePrice();
                curValue = wp.Charger;
                nextValue = isMax ? 0 : wp.GetNextLevelCharger();
                maxValue = wp.GetMaxCharger();
                curSlider.value = (curValue - wp.WConf.chargerConf.baseData) / (maxValue - wp.WConf.chargerConf.baseData);
                nextSlider.value = (nextValue - wp.WConf.chargerConf.baseData) / (maxValue - wp.WConf.chargerConf.baseData);
                break;
        }
        // At max level the upgrade button is hidden, but the price text is still written.
        btnUpgrade.SetActive(!isMax);
        upgradePrice.text = price.ToString();
        // At max, nextValue was set to 0, which the formulas above do not map to a meaningful
        // fraction, so the next bar is cleared here.
        if (isMax)
        {
            nextSlider.value = 0;
        }
        // Shows current over max, such as "14/20".
        disPlayValue.text = curValue.ToString() + "/" + maxValue.ToString();
    }
}
