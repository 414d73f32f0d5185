/*
 * Builds the game-over screen. Start fills the labels and the best score for the current mode. It
 * may show an interstitial and counts level-mode failures. It then posts to the leaderboard and
 * saves, offers a double score in endless mode, and shows the coins earned. Next it saves
 * brokenBalls and shows scene unlocks earned by score and by broken balls. Last, it ends any car
 * tryout and resets weapon levels in level mode. The double buttons set doubleType and show an ad;
 * Update pays out when the SDK's reward flags are set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Over : MonoBehaviour
{
    public Text gameCoins;
    public GameObject doubleCoins;
    public Text best;
    public Text score;
    public Text scoreText;
    public Text restartText;
    public Text doubleText;
    public GameObject doubleScores;
    public Text highestText;
    private int currCoins;
    /// <summary>
    /// Stays -1 until a double button is pressed, so Update ignores reward flags raised by other
    /// ads.
    /// </summary>
    private int doubleType = -1; //0 coins 1 score

    // Use this for initialization
    void Start()
    {
        restartText.text = DataCtrl.Instance.localizationData.tapContinue;
        doubleText.text = DataCtrl.Instance.localizationData.doubleCoins;
        scoreText.text = DataCtrl.Instance.localizationData.score;
        best.text = DataCtrl.Instance.localizationData.highestScore + (DataCtrl.Instance.currentMode == (int)GameMode.level ? DataCtrl.Instance.bestScore : DataCtrl.Instance.bestScoreEndless);
        score.text = GameObject.Find("Canvas").GetComponent<UICtrl>().GetScoreCount() + "";
        AudioCtrl.Instance.PlaySfx(AudioType.UICOUNT);

        if (UtilsCtrl.Instance.CanShowInstAds(0))
        {
            SdkCtrl.Instance.ShowAds(SdkCtrl.ad_int);
        }
        if (DataCtrl.Instance.currentMode == (int)GameMode.level)
        {
            DynamicCtrl.Instance.AddContinuousFailTimes();
        }
        GameObject.Find("Canvas").GetComponent<UICtrl>().PostLeaderboard(); 
        GameObject.Find("Canvas").GetComponent<UICtrl>().SaveData();

        // Double score is offered only in endless mode and only when UICtrl allows it.
        if (DataCtrl.Instance.currentMode == (int)GameMode.endless&&GameObject.Find("Canvas").GetComponent<UICtrl>().IsCanDoubleScore())
        {
            doubleScores.SetActive(true);
            highestText.text = DataCtrl.Instance.localizationData.score + " X2";
        }
        else
        {
            doubleScores.SetActive(false);
        }
        currCoins = GameObject.Find("Canvas").GetComponent<UICtrl>().GetCurrCoins();
        gameCoins.text = "+" + currCoins;
        // With no coins earned there is nothing to double, so the button is hidden.
        if (currCoins == 0)
        {
            doubleCoins.SetActive(false);
        }
        else
        {
            doubleCoins.SetActive(true);
        }
        // brokenBalls is saved here, before it is used below as the input for unlock condition 3.
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.BROKENBALLS, DataCtrl.Instance.brokenBalls);
        List<DropData> rewards = DataCtrl.Instance.GetSceneUnlockList(2,GameObject.Find("Canvas").GetComponent<UICtrl>().GetScoreCount());
        List<DropData> rewards2 = DataCtrl.Instance.GetSceneUnlockList(3, DataCtrl.Instance.brokenBalls);
        rewards.AddRange(rewards2);
        if (rewards.Count > 0)
        {
            UtilsCtrl.Instance.ShowDrop(rewards, false);
        }

        // Tryout state 1 becomes 2 when the run ends and the selection returns to the saved tank
        // (default 0); RedDotTips stops suggesting a car once its state is 2.
        if (DataCtrl.Instance.GetCarTryout(DataCtrl.Instance.selectedTank) == 1)
        {
            DataCtrl.Instance.SetCarTryout(DataCtrl.Instance.selectedTank, 2);
            DataCtrl.Instance.selectedTank = PlayerPrefs.GetInt(DataObject.SELECTEDTANK, 0);
        }

        if (DataCtrl.Instance.currentMode == (int)GameMode.level)
        {
            DataCtrl.Instance.ResetWeaponLevel();
        }
    }

    public void Restart()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        UtilsCtrl.Instance.Restart();
    }

    void Update()
    {
        if (SdkCtrl.isRewardAdClosed && SdkCtrl.isRewardAdGiven == 1)
        {
            SdkCtrl.Instance.ResetRewardState();
            if (doubleType == 0)
            {
                GameObject.Find("ScriptsMgr").GetComponent<MyGame>().setStatus(GameStatus.IDEL);
                // Example: 50 coins earned gives 100 more to the canvas count and to coinsAmount;
                // the label is then reread from UICtrl.
                int x2Coins = currCoins * 2;
                GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoins(x2Coins, true);
                DataCtrl.Instance.coinsAmount += x2Coins;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.COINSAMOUNT, DataCtrl.Instance.coinsAmount);
                currCoins = GameObject.Find("Canvas").GetComponent<UICtrl>().GetCurrCoins();
                gameCoins.text = "+" + currCoins;
                doubleCoins.SetActive(false);
            }
            else if (doubleType == 1)
            {
                GameObject.Find("ScriptsMgr").GetComponent<MyGame>().setStatus(GameStatus.IDEL);
                GameObject.Find("Canvas").GetComponent<UICtrl>().DoubleScore();
                // After DoubleScore both labels are read from bestScoreEndless.
                score.text = DataCtrl.Instance.bestScoreEndless + "";
                best.text = DataCtrl.Instance.localizationData.highestScore + DataCtrl.Instance.bestScoreEndless;
                doubleScores.SetActive(false);
            }
        }
    }

    public void DoubleCoins()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        doubleType = 0;
        SdkCtrl.Instance.ShowAds(SdkCtrl.ad_overCoinsDouble);
    }

    public void DoubleScore()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        doubleType = 1;
        SdkCtrl.Instance.ShowAds(SdkCtrl.ad_overScoreDouble);
    }
}
