/*
 * Runs the offline-earnings popup and the rewards chained after it. ShowOfflineCoins works out
 * coins from the time list and shows the popup at most once while isGotOfflineCoins stays true;
 * otherwise it goes straight to ShowCarAward. Collect pays at once. Double only starts an ad, and
 * Update pays three times the coins when the SDK reports the reward. Each path ends in
 * ShowCarAward. It starts Offline's time fetch, shows car unlocks, or opens daily sign-in only
 * when no car unlock is pending.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Globalization;

public class OfflineReward : MonoBehaviour
{
    public Text offlineCoin;
    public Text offlineText;
    public Text collectText;
    public Text doubleText;
    public Text offlineTimeText;
    public GameObject daily;
    public GameObject onlineReward;
    private int coins;
    // Use this for initialization
    void Start()
    {
        offlineText.text = DataCtrl.Instance.localizationData.offlineReward;
        collectText.text = DataCtrl.Instance.localizationData.collect;
        doubleText.text = DataCtrl.Instance.localizationData.doubleCoins;
    }

    public void ShowOfflineCoins(List<int> offlineTime)
    {
        // The last element of the list is used as the time value.
        int time = offlineTime[offlineTime.Count - 1];
        // Example: 3600 × 0.5 × bonus 1 = 1800 coins; unlike Offline this rounds up and has no
        // ×10.
        coins = Mathf.CeilToInt(time * float.Parse(DataCtrl.Instance.commonData.offlineCoinsBase, CultureInfo.InvariantCulture) * DataCtrl.Instance.offlineCoins[DataCtrl.Instance.offlineCoinsLv].bonus);
        if (time > 0 && coins > 0 && DataCtrl.Instance.isGotOfflineCoins == false)
        {
            offlineCoin.text = "X " + coins;
            // Hour and minute are joined without padding, so 1 h 5 min shows "1:5".
            offlineTimeText.text = offlineTime[(int)OfflineTime.hour] + ":" + offlineTime[(int)OfflineTime.min];
            gameObject.SetActive(true);
            DataCtrl.Instance.isGotOfflineCoins = true;
        }
        else
        {
            gameObject.SetActive(false);
            ShowCarAward();
        }
    }

    public void BtnGetOfflineCoins(bool isDouble)
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        if (isDouble)
        {
            SdkCtrl.Instance.ShowAds(SdkCtrl.ad_offlineDouble);
        }
        else
        {
            // Resetting loginTime to the fetched time starts the next offline period from now.
            DataCtrl.Instance.loginTime = DataCtrl.Instance.timeNow;
            DataCtrl.Instance.WriteUserLocalStringData(DataObject.LOGINTIME, DataCtrl.Instance.loginTime);
            GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoinsAndRefreshUpgrade(coins);
            AudioCtrl.Instance.PlaySfx(AudioType.COINPICK);
            ParticlePool.Instance.SetCoinsExtra(false);
            GameObject particle = ParticlePool.Instance.GetPooledObject(Vector3.zero, 2);
            particle.SetActive(true);
            gameObject.SetActive(false);
            ShowCarAward();
        } 
    }

    void Update()
    {
        // Over.Update polls the same SDK flags; ResetRewardState runs first so only one reader
        // pays per ad. This only polls while the popup is active.
        if (SdkCtrl.isRewardAdClosed && SdkCtrl.isRewardAdGiven == 1)
        {
            SdkCtrl.Instance.ResetRewardState();
            DataCtrl.Instance.loginTime = DataCtrl.Instance.timeNow;
            DataCtrl.Instance.WriteUserLocalStringData(DataObject.LOGINTIME, DataCtrl.Instance.loginTime);
            GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoinsAndRefreshUpgrade(coins * 3);
            AudioCtrl.Instance.PlaySfx(AudioType.COINPICK);
            ParticlePool.Instance.SetCoinsExtra(true);
            GameObject particle = ParticlePool.Instance.GetPooledObject(Vector3.zero, 2);
            particle.SetActive(true);
            gameObject.SetActive(false);
            ShowCarAward();
        }
    }

    private void ShowCarAward()
    {
        onlineReward.GetComponent<Offline>().GetTimeFromNet();
        // Car unlock lists for conditions 2, 3 and 4 are merged and shown in one drop.
        List<DropData> rewards = DataCtrl.Instance.GetCarUnlockList(2);
        List<DropData> rewards2 = DataCtrl.Instance.GetCarUnlockList(3);
        List<DropData> rewards3 = DataCtrl.Instance.GetCarUnlockList(4);
        rewards.AddRange(rewards2);
        rewards.AddRange(rewards3);
        if (rewards.Count > 0)
        {
            UtilsCtrl.Instance.ShowDrop(rewards, false);
        }
        else
        {
            if (UtilsCtrl.Instance.CanSignIn())
            {
                daily.GetComponent<DailyReward>().OnBtnDailys();
            }
        }
    }
}
