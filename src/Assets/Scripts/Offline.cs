/*
 * Counts online-reward time from server time. GetTimeFromNet starts one WWW request, and SplitTime
 * stores the reply in DataCtrl.timeNow and seeds timeCount. After that, Update adds frame time
 * each frame and refreshes the coin label and red dot. OnBtnGet pays the coins, resets the count
 * and saves a new login time. That time is the fetched time moved forward by the game time since
 * the request.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Globalization;

public class Offline : MonoBehaviour
{
    public GameObject offline;
    public Text offlineTime;
    public Text offlineCoins;
    private float timeCount;
    private int coins;
    /// <summary>
    /// Time.time when the request began; OnBtnGet uses it to turn timeNow into the present moment.
    /// </summary>
    private float startWWWTime;
    private bool isGotTime;

    // Use this for initialization
    void Start()
    {

    }

    public void GetTimeFromNet()
    {
           
        // Once a time has been received, further calls do nothing, so OfflineReward can call this
        // on every path.
        if (isGotTime == false)
        {
            startWWWTime = Time.time;
            StartCoroutine(GetTime());
        }
    }

    IEnumerator GetTime()
    {
        using WWW www = new WWW(SdkCtrl.timeURL);
        while (!www.isDone)
        {
            yield return www;
        }
        SplitTime(www.error, www.text);
    }

    private void SplitTime(string error, string dateTime)
    {
        if (string.IsNullOrEmpty(error) && dateTime != string.Empty && dateTime.Trim() != string.Empty)
        {
            isGotTime = true;
            DataCtrl.Instance.timeNow = dateTime;
            timeCount = UtilsCtrl.Instance.GetOfflineTimeCount()[(int)OfflineTime.secFromStr];
        }
        else
        {
            // An error or blank reply starts a new request at once, with no delay in this code.
            GetTimeFromNet();
        }
    }

    private void ShowStatus()
    {
        int currOfflineTime = Mathf.FloorToInt(timeCount);
        offlineTime.text = UtilsCtrl.Instance.FormatTime(currOfflineTime);
        // Example: 120 s, offlineCoinsBase "0.5", bonus 2 gives floor(120) × 10 = 1200; the
        // invariant culture reads "0.5" the same in every locale.
        coins = Mathf.FloorToInt(currOfflineTime * float.Parse(DataCtrl.Instance.commonData.offlineCoinsBase, CultureInfo.InvariantCulture) * DataCtrl.Instance.offlineCoins[DataCtrl.Instance.offlineCoinsLv].bonus) * 10;
        offlineCoins.text = "+" + coins;
        RedDotTips.Instance.RefreshOnlineTips(coins > 0);
    }

    public void OnBtnGet()
    {
        if (coins > 0 && isGotTime)
        {
            AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
            List<DropData> rewards = new List<DropData>();
            DropData single;
            single.dropType = DropType.COIN;
            single.id = 0;
            single.num = coins;
            rewards.Add(single);
            UtilsCtrl.Instance.ShowDrop(rewards, false);
            timeCount = 0;
            // Example: if the reply arrived 300 s of game time after the request, loginTime
            // becomes the fetched time plus 300 s.
            DataCtrl.Instance.loginTime = Convert.ToDateTime(DataCtrl.Instance.timeNow).AddSeconds(Time.time - startWWWTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            DataCtrl.Instance.WriteUserLocalStringData(DataObject.LOGINTIME, DataCtrl.Instance.loginTime);
        }
    }

    void Update()
    {
        if (isGotTime)
        {
            ShowStatus();
            // Time.deltaTime is scaled, so this count stops while Pause holds timeScale at 0.
            timeCount += Time.deltaTime;
        }
        else
        {
            RedDotTips.Instance.RefreshOnlineTips(false);
        }
    }
}
