/*
 * Runs the no-ads panel and purchase restore. OnBtnNoAds opens the panel and shows the buy and
 * restore sections only while their flags are still State.no. Buy passes IapCallBack to
 * IAPManager; that callback turns on no-ads, gives coins and car 7, and hides the buy section.
 * Restore passes IapCallBackRestore, which maps each returned id to rewards, shows them together,
 * and hides the restore section.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class NoAds : MonoBehaviour {
    public Text title;
    public Text restoreText;
    public Text price;
    public GameObject buyObj;
    public GameObject restoredObj;
	void Start () {
        title.text = DataCtrl.Instance.localizationData.gift;
        restoreText.text = DataCtrl.Instance.localizationData.restored;
	}
	
	public void OnBtnNoAds () {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        this.gameObject.SetActive(true);
        if (DataCtrl.Instance.noAds == (int)State.no)
        {
            buyObj.SetActive(true);
        }
        else
        {
            buyObj.SetActive(false);
        }
        if (DataCtrl.Instance.restored == (int)State.no)
        {
            restoredObj.SetActive(true);
        }
        else
        {
            restoredObj.SetActive(false);
        }
	}

    public void Buy(string id)
    {
        DataCtrl.Instance.iapType = IAPType.NONE;
        IAPManager.Instance.Purchase(id,IapCallBack);
    }
    /// <summary>
    /// pId is not read; any successful purchase is treated as the no-ads item.
    /// </summary>
    private void IapCallBack(int pId)
    {
        DataCtrl.Instance.SetNoAds((int)State.yes);

        List<DropData> rewards = new List<DropData>();
        DropData noAdsCoin;
        noAdsCoin.dropType = DropType.NOADSCOIN;
        noAdsCoin.id = 0;
        // Example: GetDps 10, dailyReward 100, coinsUpgradeLv 4, offlineCoinsLv 2 gives 1000 + 4 =
        // 1004, which the next check raises to the 5000 floor.
        noAdsCoin.num = Mathf.CeilToInt(DataCtrl.Instance.GetDps(false) * DataCtrl.Instance.dailyReward + DataCtrl.Instance.coinsUpgradeLv * DataCtrl.Instance.offlineCoinsLv * 0.5f);
        if (noAdsCoin.num < 5000)
        {
            noAdsCoin.num = 5000;
        }
        rewards.Add(noAdsCoin);
        DropData customCar;
        customCar.dropType = DropType.CAR;
        customCar.id = 7;
        customCar.num = 1;
        rewards.Add(customCar);
        if (rewards.Count > 0)
        {
            UtilsCtrl.Instance.ShowDrop(rewards, false);
        }
        buyObj.SetActive(false);
    }

    public void Restore()
    {
        DataCtrl.Instance.iapType = IAPType.NONE;
        IAPManager.Instance.Restore(IapCallBackRestore);
    }
    private void IapCallBackRestore(List<int> itemIds)
    {
        List<DropData> rewards = new List<DropData>();
        for(int i=0;i<itemIds.Count;i++)
        {
            int id = itemIds[i];
            // Ids 7 and up are car ids; a car is granted and unlocked only while its state is 0.
            // Ids 2 to 6, and 0 or below, add nothing.
            if (id >= 7)
            {
                if (DataCtrl.Instance.GetCarState(id) == 0)
                {
                    DropData car;
                    car.dropType = DropType.CAR;
                    car.id = id;
                    car.num = 1;
                    rewards.Add(car);
                    DataCtrl.Instance.SetCarUnlocked(id);
                }
            }
            else if (id == 1)
            {
                if (DataCtrl.Instance.noAds == (int)State.no)
                {
                    DropData noAdsCoin;
                    noAdsCoin.dropType = DropType.NOADSCOIN;
                    noAdsCoin.id = 0;
                    noAdsCoin.num = Mathf.CeilToInt(DataCtrl.Instance.GetDps(false) * DataCtrl.Instance.dailyReward + DataCtrl.Instance.coinsUpgradeLv * DataCtrl.Instance.offlineCoinsLv * 0.5f);
                    if (noAdsCoin.num < 5000)
                    {
                        noAdsCoin.num = 5000;
                    }
                    rewards.Add(noAdsCoin);
                    DataCtrl.Instance.SetNoAds((int)State.yes);
                    buyObj.SetActive(false);
                }
                if (DataCtrl.Instance.GetCarState(7) == 0)
                {
                    DropData oldCustomCar;
                    oldCustomCar.dropType = DropType.CAR;
                    oldCustomCar.id = 7;
                    oldCustomCar.num = 1;
                    rewards.Add(oldCustomCar);
                }
            }
        }
        if (rewards.Count > 0)
        {
            UtilsCtrl.Instance.ShowDrop(rewards, false);
        }
        // The restore section is hidden even when the list is empty or grants nothing.
        restoredObj.SetActive(false);
    }

    public void Close () {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        // Refreshing the ads tip on close lets the red dot reflect a purchase or restore made
        // while the panel was open.
        RedDotTips.Instance.RefreshAdsTips();
        this.gameObject.SetActive(false);
	}
}
