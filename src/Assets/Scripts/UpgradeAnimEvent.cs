/*
 * Shows the four upgrades (fire speed, fire power, coins, offline coins) and buys them through the
 * shared DataCtrl singleton. The kind numbers 0 to 3 index both the text arrays and the level and
 * cost lookups, so levelTexts and costTexts need four entries in that order. Upgrade checks the
 * next level's cost against the coins held, raises the level in DataCtrl, then passes -cost to
 * UICtrl.AddCoinsAndRefreshUpgrade.
 */
using UnityEngine;
using UnityEngine.UI;

//升级面板：0 射速 1 火力 2 金币 3 离线
public class UpgradeAnimEvent : MonoBehaviour
{
    public Text[] levelTexts;
    public Text[] costTexts;

    void Start()
    {
        ShowUpgradeStatus();
    }

    int GetLv(int kind)
    {
        DataCtrl d = DataCtrl.Instance;
        return new int[] { d.fireSpeedLv, d.firePowerLv, d.coinsUpgradeLv, d.offlineCoinsLv }[kind];
    }

    //下一级的花费，满级返回-1
    int GetCost(int kind)
    {
        DataCtrl d = DataCtrl.Instance;
        int next = GetLv(kind) + 1;
        switch (kind)
        {
            case 0: return next < d.fireSpeeds.Count ? d.fireSpeeds[next].cost : -1;
            case 1: return next < d.firePowers.Count ? d.firePowers[next].cost : -1;
            case 2: return next < d.coinsUpgrades.Count ? d.coinsUpgrades[next].cost : -1;
            default: return next < d.offlineCoins.Count ? d.offlineCoins[next].cost : -1;
        }
    }

    public void ShowUpgradeStatus()
    {
        for (int i = 0; i < 4; i++)
        {
            int cost = GetCost(i);
            levelTexts[i].text = GetLv(i).ToString();
            costTexts[i].text = cost < 0 ? DataCtrl.Instance.localizationData.max : UtilsCtrl.Instance.FormatNum(cost);
        }
    }

    public void Upgrade(int kind)
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        int cost = GetCost(kind);
        if (cost < 0 || DataCtrl.Instance.coinsAmount < cost)
        {
            return;
        }
        // The cost was read from the old level before this call, so the price charged is the one
        // for the level just reached.
        DataCtrl.Instance.SetUpgradeLv(kind);
        GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoinsAndRefreshUpgrade(-cost);
    }
}
