/*
 * Shows the player's cash and diamond totals and keeps them current. It registers change callbacks
 * with the game state in Awake and removes them in OnDestroy, so the state keeps no callbacks into
 * a destroyed panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Zombie3D;

public class UIMoneyPanel : MonoBehaviour
{
    public Text DiaNum;

    public Text CoinNum;

    protected GameState gameState;

    public void Awake() {
        gameState = GameApp.GetInstance().GetGameState();
        CoinNum.text = gameState.Cash.ToString();
        DiaNum.text = gameState.Diamond.ToString();
        gameState.RegisterCashNum(OnCashChanged);
        gameState.RegisterDiaNum(OnDiamondChanged);
    }

    private void OnDestroy() {
        if (gameState == null) {
            return;
        }
        gameState.RemoveCashNum(OnCashChanged);
        gameState.RemoveDiaNum(OnDiamondChanged);
    }

    public void DoOpenShop() {
        Singleton<UIMgr>.Instance.ShowUI(UIPage.UIShop, new int[0]);
    }

    private void OnCashChanged() {
        CoinNum.text = gameState.Cash.ToString();
    }

    private void OnDiamondChanged() {
        DiaNum.text = gameState.Diamond.ToString();
    }
}
