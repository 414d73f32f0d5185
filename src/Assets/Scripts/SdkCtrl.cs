/*
 * SdkCtrl drives the loading scene. Awake sets the static Instance, keeps the object across scene
 * loads and initializes DataCtrl. Start adds one loading step and starts the time fetch, whose
 * first answer adds a second step; Update then loads scene 1 once DataLoading reports finished,
 * guarded by loaded so it happens once. A successful time reply goes to SetLogin, which fills in
 * unset dates and updates the login counts. The ad methods wrap AdService and leave the outcome in
 * the static isRewardAdClosed and isRewardAdGiven for other code to read.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Ads;

public class SdkCtrl : MonoBehaviour
{
    public static SdkCtrl Instance;
    public static string timeURL = "YOUR_TIME_SERVER_URL";

    public static string ad_reward = "ad_reward";
    public static string ad_chest = "ad_chest";
    public static string ad_int = "ad_int";
    public static string ad_dropDouble = "ad_dropDouble";
    public static string ad_offlineDouble = "ad_offlineDouble";
    public static string ad_overCoinsDouble = "ad_overCoinsDouble";
    public static string ad_overScoreDouble = "ad_overScoreDouble";

    public static bool isRewardAdClosed;
    public static int isRewardAdGiven;

    public DataLoading dataLoading;
    private bool loaded;
    private bool gettingTime;
    private bool sdkLoaded;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        DataCtrl.Instance.InitData();
    }

    void Start()
    {
        //数据加载完成
        dataLoading.AddLoading();
        GetTimeFromNet();
    }

    void Update()
    {
        if (!loaded && dataLoading.LoadedFinished())
        {
            loaded = true;
            SceneManager.LoadScene((int)SceneType.scene1);
        }
    }

    //网络时间，每次运行取一次
    public void GetTimeFromNet()
    {
        // gettingTime is never reset, so each instance starts at most one fetch coroutine.
        if (!DataCtrl.Instance.isGotTime && !gettingTime)
        {
            gettingTime = true;
            StartCoroutine(GetTime());
        }
    }

    IEnumerator GetTime()
    {
        // Loops until success, waiting about 3 s of unscaled time between tries, so a zero
        // timeScale does not stall the retry.
        while (true)
        {
            using WWW www = new WWW(timeURL);
            // Yielding the WWW waits until the request finishes or fails.
            yield return www;
            //SDK初始化完成: 网络时间有了回答或失败
            if (!sdkLoaded)
            {
                sdkLoaded = true;
                dataLoading.AddLoading();
            }
            if (string.IsNullOrEmpty(www.error) && www.text.Trim() != string.Empty)
            {
                SetLogin(www.text.Trim());
                yield break;
            }
            //没取到，几秒后重试
            for (float t = 3f; t > 0; t -= Time.unscaledDeltaTime)
                yield return null;
        }
    }

    private void SetLogin(string time)
    {
        DataCtrl d = DataCtrl.Instance;
        d.timeNow = time;
        // The text before the first space is taken as the date.
        d.dateNow = time.Split(' ')[0];
        d.isGotTime = true;
        // A stored value of two characters or fewer counts as unset here and below.
        if (d.registerDate.Length <= 2)
        {
            d.registerDate = d.dateNow;
            d.WriteUserLocalStringData(DataObject.REGISTERDATE, d.registerDate);
        }
        if (d.lastSignInTime.Length <= 2)
        {
            d.lastSignInTime = d.dateNow;
            d.WriteUserLocalStringData(DataObject.LASTSIGNINTIME, d.lastSignInTime);
        }
        if (d.loginTime.Length <= 2)
        {
            d.loginTime = d.timeNow;
            d.WriteUserLocalStringData(DataObject.LOGINTIME, d.loginTime);
        }
        //新的一天：累计登录和连续登录
        if (d.lastLoginTime != d.dateNow)
        {
            if (d.lastLoginTime.Length > 2)
            {
                // A gap of 1 day extends the streak; any other gap, such as 3, resets it to 1. The
                // very first login only records the date without counting a day.
                int days = (Convert.ToDateTime(d.dateNow) - Convert.ToDateTime(d.lastLoginTime)).Days;
                d.loginDays++;
                d.continuousLoginDays = days == 1 ? d.continuousLoginDays + 1 : 1;
            }
            d.lastLoginTime = d.dateNow;
            d.WriteUserLocalIntData(DataObject.LOGINDAYS, d.loginDays);
            d.WriteUserLocalIntData(DataObject.CONTINUOUSLOGINDAYS, d.continuousLoginDays);
            d.WriteUserLocalStringData(DataObject.LASTLOGINTIME, d.lastLoginTime);
        }
    }

    public bool IsRewardAdsReady(string id)
    {
        return AdService.IsReady(id);
    }

    public void ShowAds(string id)
    {
        // Interstitials leave the reward flags untouched.
        if (id == ad_int)
        {
            AdService.ShowInterstitial(id);
            return;
        }
        ResetRewardState();
        if (!IsRewardAdsReady(id))
        {
            // An ad that isn't ready reports closed with isRewardAdGiven still 0, so no reward
            // follows.
            isRewardAdClosed = true;
            return;
        }
        AdService.ShowRewarded(id, watched => OnRewardClosed(id, watched));
    }

    private void OnRewardClosed(string id, bool watched)
    {
        isRewardAdClosed = true;
        isRewardAdGiven = watched ? 1 : 0;
        if (!watched)
            return;
        DataCtrl d = DataCtrl.Instance;
        if (id == ad_reward)
        {
            d.videoAdsAmount++;
            d.WriteUserLocalIntData(DataObject.VIDEOADSAMOUNT, d.videoAdsAmount);
        }
        else if (id == ad_dropDouble || id == ad_offlineDouble || id == ad_overCoinsDouble)
        {
            d.doubleAdsAmount++;
            d.WriteUserLocalIntData(DataObject.DOUBLEADSAMOUNT, d.doubleAdsAmount);
        }
    }

    public void ResetRewardState()
    {
        isRewardAdClosed = false;
        isRewardAdGiven = 0;
    }
}
