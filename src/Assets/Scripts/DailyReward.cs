/*
 * Daily sign-in popup. OnBtnDailys opens it only once DataCtrl reports it has the time, and lists
 * the next ten days with their reward icons. OnBtnDailyReward builds the drop list for the current
 * day and passes it to UtilsCtrl. It then stores the sign-in time, advances and saves the day
 * counter, and closes the popup. dailyReward serves as the zero-based index of the day being
 * claimed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
    public Text dailyDays;
    public Text loginsDays;
    public GameObject sign;
    public Text dailyText;
    public GameObject[] dailyRewards;
    public Sprite[] spriteRewards;
    // Start is called before the first frame update
    void Start()
    {
        dailyText.text = DataCtrl.Instance.localizationData.dailyReward;
    }

    private void ShowRewardList()
    {
        dailyDays.text = DataCtrl.Instance.dailyReward.ToString();
        sign.SetActive(UtilsCtrl.Instance.CanSignIn());
        RedDotTips.Instance.RefreshDailyTips();
        // Expects at least ten dailyRewards entries. In each slot, child 0 is the icon and child 3
        // the day label. The label is one-based, so with dailyReward 3 the slots read days 4 to
        // 13.
        for (int i=0; i < 10; i++)
        {
            dailyRewards[i].transform.GetChild(0).GetComponent<Image>().sprite = GetRewardSprite(DataCtrl.Instance.dailyReward + i);
            dailyRewards[i].transform.GetChild(3).GetComponent<Text>().text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.localizationData.day, DataCtrl.Instance.dailyReward+1+i);
        }
    }

    /// <summary>
    /// Picks an icon by zero-based day. Days 0 to 4 map to sprites 1 to 5, day 6 to sprite 6, day 9
    /// to sprite 7, and day 13 to sprite 8. Every other day, including 5, uses sprite 0.
    /// </summary>
    private Sprite GetRewardSprite(int dailyReward)
    {
        Sprite sp = spriteRewards[0];
        if (dailyReward == 0)
        {
            sp = spriteRewards[1];
        }
        else if (dailyReward == 1)
        {
            sp = spriteRewards[2];
        }
        else if (dailyReward == 2)
        {
            sp = spriteRewards[3];
        }
        else if (dailyReward == 3)
        {
            sp = spriteRewards[4];
        }
        else if (dailyReward == 4)
        {
            sp = spriteRewards[5];
        }
        else if (dailyReward == 6)
        {
            sp = spriteRewards[6];
        }
        else if (dailyReward == 9)
        {
            sp = spriteRewards[7];
        }
        else if (dailyReward == 13)
        {
            sp = spriteRewards[8];
        }
        return sp;
    }

    public void OnBtnDailys()
    {
        if (!DataCtrl.Instance.isGotTime)
        {
            Msg.Instance.ShowMsg(DataCtrl.Instance.localizationData.you);
            return;
        }
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        this.gameObject.SetActive(true);
        ShowRewardList();
    }
    public void OnBtnDailyReward()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        int t = 1; int m = 0;
        // Days 0 to 6 read type and amount from signAwards. Days 9 and 13 give scenes 8 and 9.
        // Every other day gives GetSignInCoins coins.
        if (DataCtrl.Instance.dailyReward < 7)
        {
            t = DataCtrl.Instance.signAwards[DataCtrl.Instance.dailyReward].type;
            m = DataCtrl.Instance.signAwards[DataCtrl.Instance.dailyReward].award;
        }
        else if(DataCtrl.Instance.dailyReward == 9)
        {
            t = 2;m = 8;
        }
        else if (DataCtrl.Instance.dailyReward == 13)
        {
            t = 2; m = 9;
        }
        else
        {
            t = 1;m = DataCtrl.Instance.GetSignInCoins();
        }
        List<DropData> oList = new List<DropData>();
        DropData dd;
        // Type 1 means coins, 2 a scene and 3 a car, with m as the amount or id. Any other type
        // adds no main entry.
        if (t == 1)
        {
            dd.dropType = DropType.COIN;
            dd.id = 0;
            dd.num = m;
            oList.Add(dd);
        }
        else if (t == 2)
        {
            dd.dropType = DropType.SKIN;
            dd.id = m;
            dd.num = 1;
            oList.Add(dd);
        }
        else if (t == 3)
        {
            dd.dropType = DropType.CAR;
            dd.id = m;
            dd.num = 1;
            oList.Add(dd);
        }
        // Catch-up grants. From day 10 on, scene 8 is added if its state is still 0, and from day
        // 14 on, scene 9 is added the same way. dd is a struct, so reusing it leaves entries
        // already added unchanged.
        if( DataCtrl.Instance.dailyReward >= 10 && DataCtrl.Instance.GetSceneState(8) == 0)
        {
            dd.dropType = DropType.SKIN;
            dd.id = 8;
            dd.num = 1;
            oList.Add(dd);
        }
        if (DataCtrl.Instance.dailyReward >= 14 && DataCtrl.Instance.GetSceneState(9) == 0)
        {
            dd.dropType = DropType.SKIN;
            dd.id = 9;
            dd.num = 1;
            oList.Add(dd);
        }
        UtilsCtrl.Instance.ShowDrop(oList, false);
        // The sign-in time and the advanced counter are both written to local storage through
        // DataCtrl right after the drops are handed over.
        DataCtrl.Instance.lastSignInTime = DataCtrl.Instance.dateNow;
        DataCtrl.Instance.WriteUserLocalStringData(DataObject.LASTSIGNINTIME, DataCtrl.Instance.lastSignInTime);
        DataCtrl.Instance.dailyReward++;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.DAILYREWARD, DataCtrl.Instance.dailyReward);
        this.gameObject.SetActive(false);
    }

    public void OnBtnClose()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        this.gameObject.SetActive(false);
    }
}
