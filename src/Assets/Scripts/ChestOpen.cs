/*
 * Grants a chest's reward after a rewarded ad finishes. GetReward requests the ad. While this
 * object is active, Update polls the static SdkCtrl flags every frame. When the ad was closed with
 * the reward given, it builds one drop from chestId, passes it to UtilsCtrl as a chest drop, and
 * hides parentNode. Init must set chestId before the reward arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ChestOpen : MonoBehaviour
{
    public GameObject parentNode;
    /// <summary>
    /// Ids 0 to 3 give one level of the speed, power, coins or offline upgrade, using the same id.
    /// Id 4 gives coins. Any other value gives nothing, but parentNode is still hidden.
    /// </summary>
    private int chestId;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void Init(int id)
    {
        chestId = id;
    }

    // Update is called once per frame
    void Update()
    {
        if (SdkCtrl.isRewardAdClosed)
        {
            if (SdkCtrl.isRewardAdGiven == 1)
            {
                SdkCtrl.Instance.ResetRewardState();
                UtilsCtrl.Instance.isChestOpend = true;
                // DropData is a struct, so dd is copied into oList when it is added.
                List<DropData> oList = new List<DropData>();
                DropData dd;
                if (chestId == 0)
                {
                    dd.dropType = DropType.SPEEDLV;
                    dd.id = 0;
                    dd.num = 1;
                    oList.Add(dd);
                    UtilsCtrl.Instance.ShowDrop(oList, true);
                }
                else if (chestId == 1)
                {
                    dd.dropType = DropType.POWERLV;
                    dd.id = 1;
                    dd.num = 1;
                    oList.Add(dd);
                    UtilsCtrl.Instance.ShowDrop(oList, true);
                }
                else if (chestId == 2)
                {
                    dd.dropType = DropType.COINSLV;
                    dd.id = 2;
                    dd.num = 1;
                    oList.Add(dd);
                    UtilsCtrl.Instance.ShowDrop(oList, true);
                }
                else if (chestId == 3)
                {
                    dd.dropType = DropType.OFFLINELV;
                    dd.id = 3;
                    dd.num = 1;
                    oList.Add(dd);
                    UtilsCtrl.Instance.ShowDrop(oList, true);
                }
                else if (chestId == 4)
                {
                    dd.dropType = DropType.COIN;
                    dd.id = 0;
                    // Example: GetDps 800, dailyReward 2, coinsUpgradeLv 4 and offlineCoinsLv 5
                    // give 1600 + 10 = 1610 coins. With GetDps 100 the sum is 310, which is raised
                    // to the floor of 1500.
                    dd.num = Mathf.CeilToInt(DataCtrl.Instance.GetDps(false) * DataCtrl.Instance.dailyReward + DataCtrl.Instance.coinsUpgradeLv * DataCtrl.Instance.offlineCoinsLv * 0.5f);
                    if (dd.num < 1500)
                    {
                        dd.num = 1500;
                    }
                    oList.Add(dd);
                    UtilsCtrl.Instance.ShowDrop(oList, true);
                }
                parentNode.SetActive(false);

            }
        }
    }

    public void GetReward()
    {
        SdkCtrl.Instance.ShowAds(SdkCtrl.ad_chest);
    }
}
