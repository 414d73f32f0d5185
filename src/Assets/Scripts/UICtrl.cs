/*
 * Drives the in-game HUD (score, best score, coins, stage progress, boss life bar, endless life
 * and survival timer, level-up banner), reading and writing shared game state on the DataCtrl
 * singleton. Start sets the localized text and the mode display, and Update runs the boss warning
 * countdown and refreshes the endless timer each frame. Enemy counts come in through
 * setEnemySmallAmount and AddEnemyKilledAmount, which refresh the stage bar. Once the stage's
 * enemy total is reached, they lead to GotoNextStage, which advances the stage and rebuilds the
 * layout through SetLevelInfo, or hands off to the weapon-cleared screen. SetLevelInfo chooses the
 * normal or boss layout from the stage type, and ChangeProgressMode switches the music and the
 * MyGame status to match. Score and coins are kept in fields here and written to local storage by
 * SaveData and AddCoinsAndRefreshUpgrade.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UICtrl : MonoBehaviour
{
    public GameObject addiction;
    public Sprite[] titleSprites;
    public Image title;
    public GameObject weaponCleared;
    public GameObject loading;

    public Button btnSkin;
    public Text gameScore;
    public Text gameBestScore;
    public Text gameCoins;
    public GameObject background;
    public Image lifeBar;
    public Image stageBar;
    public Text progressText;
    public GameObject warning;
    public GameObject offline;
    public GameObject skinObj;
    public GameObject stageObj;
    public GameObject bossLeft;
    public GameObject bossRight;
    public Text stageNow;
    public Text stageNext;
    public GameObject nextObj;
    public GameObject endlessLifeObj;
    public Image endlessLifeBar;
    public Text stageEndless;
    public Text endlessLiving;
    public Text levelUp;
    public Text currentLevel;
    public Text nextLevel;
    public Text startShoot;
    public Text warningText;
    
    /// <summary>
    /// Kept as a float so fractional additions accumulate; shown, posted and compared values round
    /// up with CeilToInt, e.g. 10.2 becomes 11.
    /// </summary>
    private float scoreCount;
    /// <summary>
    /// coinsCount is the full wallet, seeded from DataCtrl in Start; currCoins counts only coins
    /// added with isGaming true.
    /// </summary>
    private int coinsCount;
    private int currCoins;
    /// <summary>
    /// Seconds the boss warning stays up; Update compares it with the time elapsed since
    /// timeWarning.
    /// </summary>
    private int bossInitCd;
    private float timeWarning;
    /// <summary>
    /// enemyKilledAmount feeds the stage bar, while enemySmallAmount is a weighted tally (see
    /// setEnemySmallAmount) compared against GetStageTotalEnemy.
    /// </summary>
    private int enemyKilledAmount;
    private int enemySmallAmount;
    /// <summary>
    /// Cleared only in the level-mode branch of AddEnemyKilledAmount; in endless mode SetLevelInfo
    /// uses it to choose between filling the life bar and changing enemy speed and size.
    /// </summary>
    private bool isFirstGame = true;
    /// <summary>
    /// Starts at 2 of 4, so the endless life bar opens at 2/4 = 0.5; RefreshEndlessLife clamps it
    /// to 0..4.
    /// </summary>
    private int endlessLifeAmount = 2;
    private int endlessLifeTotal = 4;
    /// <summary>
    /// Set when CheckWeaponCleared returns 0 in GotoNextStage and never reset in this class.
    /// </summary>
    private bool weapon0Cleard;

    private void Start()
    {
        // Simplified Chinese uses title sprite index 1 and shows the addiction panel; every other
        // language uses index 0 and hides it, so titleSprites needs two entries.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            title.sprite = titleSprites[1];
            ShowAddiction(true);
        }
        else
        {
            title.sprite = titleSprites[0];
            ShowAddiction(false);
        }
        
        // Global physics gravity is reset to the base value so a previous run's change does not
        // carry over.
        Physics.gravity = DataCtrl.Instance.baseGravity;
        isFirstGame = true;

        // 初始化
        gameScore.text = Mathf.CeilToInt(scoreCount).ToString();
        // The displayed wallet starts from the persisted amount; AddCoins and
        // AddCoinsAndRefreshUpgrade add to it.
        coinsCount = DataCtrl.Instance.coinsAmount;
        gameCoins.text = coinsCount.ToString();
        ShowEndlessAliveTime();

        // 多语言界面文本替换
        levelUp.text = DataCtrl.Instance.localizationData.levelUp;
        startShoot.text = DataCtrl.Instance.localizationData.startShooting;
        warningText.text = DataCtrl.Instance.localizationData.warning;

        // 最高分
        ChangeMode();
        
        // 标识游戏正式开始
        DataCtrl.Instance.stageSceneId = DataCtrl.Instance.currentScene;
        
        // 离线奖励初始化
        offline.GetComponent<OfflineReward>().ShowOfflineCoins(UtilsCtrl.Instance.GetOfflineTimeCount());

        // Set after ShowEndlessAliveTime has run above, so the per-frame call from Update sees the
        // stages value this assignment stores.
        DataCtrl.Instance.ioMode = (int)RankMode.stages;
        loading.SetActive(false);
        // IAPManager toggles the loading overlay through ShowLoading.
        IAPManager.Instance.SetLoadingCallback(ShowLoading);
    }

    public void ShowAddiction(bool isShow)
    {
        addiction.SetActive(isShow);
    }

    // 无尽生存时间
    private void ShowEndlessAliveTime()
    {
        // Skipped after game over, so the shown time and endlessAliveTimeCount stay at their last
        // values.
        if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetStatus() == GameStatus.GAMEOVER) return;
        
        if (DataCtrl.Instance.currentMode == (int)GameMode.endless && DataCtrl.Instance.ioMode == (int)RankMode.stages)
        {
            endlessLiving.gameObject.SetActive(true);
            // Stored in DataCtrl so PostLeaderboard can upload it as the endless survival time.
            DataCtrl.Instance.endlessAliveTimeCount = Time.time - DataCtrl.Instance.endlessStartTime;
            endlessLiving.text = UtilsCtrl.Instance.FormatTimeWithMillisecond(DataCtrl.Instance.endlessAliveTimeCount);
        }
        else
        {
            endlessLiving.gameObject.SetActive(false);
        }
    }

    public bool IsWeapon0Cleard()
    {
        return weapon0Cleard;
    }

    public void ShowLoading(bool isShow)
    {
        loading.SetActive(isShow);
    }

    public void ChangeMode()
    {
        // Any mode other than level or endless leaves the skin, best-score text and skin button
        // unchanged.
        if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 闯关模式
        {
            skinObj.GetComponent<SkinAnimEvent>().ShowSkin(DataCtrl.Instance.currentScene);
            gameBestScore.text = DataCtrl.Instance.localizationData.highestScore + DataCtrl.Instance.bestScore;
            btnSkin.interactable = true;
        }
        else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) // 无尽模式
        {
            skinObj.GetComponent<SkinAnimEvent>().ShowSkin(-1);
            gameBestScore.text = DataCtrl.Instance.localizationData.highestScore + DataCtrl.Instance.bestScoreEndless;
            btnSkin.interactable = false;
        }
    }

    /// <summary>
    /// initGame only adds the activation of the mode's panel; the refresh below runs on every call.
    /// </summary>
    public void SetLevelInfo(bool initGame = false)
    {
        if (initGame)
        {
            if (DataCtrl.Instance.currentMode == (int)GameMode.level)
            {
                stageObj.SetActive(true); // 闯关模式
            }
            else if (DataCtrl.Instance.currentMode == (int)GameMode.endless)
            {
                endlessLifeObj.SetActive(true); // 无尽模式
            }
        }
        
        if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 闯关模式
        {
            stageNow.text = (DataCtrl.Instance.currentStage + 1).ToString();
            stageNext.text = (DataCtrl.Instance.GetNextStage() + 1).ToString();
            // bossMode为默认的Unready
            if (DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].type == 1)
            {
                bossLeft.SetActive(false);
                nextObj.SetActive(true);
                lifeBar.gameObject.SetActive(false);
                stageBar.gameObject.SetActive(true);
                // bossRight is only switched on here and only switched off in the type 2 branch
                // when the following stage is type 1.
                if (DataCtrl.Instance.stageLists[DataCtrl.Instance.GetNextStage()].type == 2)
                {
                    bossRight.SetActive(true);
                }
                
                // 每个阶段的关卡进度
                RefreshStage();
                // Sets boss mode to UNREADY and the status to GAMING, with normal music.
                ChangeProgressMode(false);
                
                // 关卡道具
                UtilsCtrl.Instance.InitLevelProps();
            }
            else if (DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].type == 2)
            {
                bossLeft.SetActive(true);
                nextObj.SetActive(false);
                lifeBar.gameObject.SetActive(true);
                stageBar.gameObject.SetActive(false);
                if (DataCtrl.Instance.stageLists[DataCtrl.Instance.GetNextStage()].type == 1)
                {
                    bossRight.SetActive(false);
                }
                // Starts the boss warning that Update ends after bossStageInitCD seconds.
                ChangeProgressMode(true);
            }
        } 
        else if  (DataCtrl.Instance.currentMode == (int)GameMode.endless) // 无尽模式
        {
            if (isFirstGame)
            {
                // Only fills the bar on the first game; later calls retune enemy spawn interval
                // and size instead.
                endlessLifeBar.fillAmount = (endlessLifeAmount * 1f) / endlessLifeTotal;
            }
            else
            {
                // 无尽模式改变速度
                GameObject.Find("ScriptsMgr").GetComponent<MyGame>().SetEnemyInterval();
                
                // 无尽模式改变敌人大小
                UtilsCtrl.Instance.InitEnemySize();
            }
        }
    }

    // 翻倍得分
    public void DoubleScore()
    {
        // Unlike AddScore, this is not blocked at game over, and it posts and saves at the end.
        scoreCount *= 2;
        int tmpScoreCount = Mathf.CeilToInt(scoreCount);
        gameScore.text = tmpScoreCount.ToString();
        var seq = DOTween.Sequence();
        // Short punch animation, scaling to 1.1 and back in 0.02 s each.
        seq.Append(gameScore.transform.DOScale(1.1f, 0.02f)).Append(gameScore.transform.DOScale(1, 0.02f)).Play();
        
        if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 首页分数，数据初始化
        {
            if (DataCtrl.Instance.bestScore < tmpScoreCount)
            {
                DataCtrl.Instance.bestScore = tmpScoreCount;
                gameBestScore.text = DataCtrl.Instance.localizationData.highestScore + DataCtrl.Instance.bestScore;
            }
        }
        else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) // 首页分数，数据初始化
        {
            if (DataCtrl.Instance.bestScoreEndless < tmpScoreCount)
            {
                DataCtrl.Instance.bestScoreEndless = tmpScoreCount;
                gameBestScore.text = DataCtrl.Instance.localizationData.highestScore + DataCtrl.Instance.bestScoreEndless;
            }
        }
        
        // Posts the rounded score first, then SaveData writes the best score and coins to storage.
        PostLeaderboard();
        SaveData();
    }

    // 加分
    public void AddScore(float scoreAdd)
    {
        // Ignored after game over; the best score is only updated in memory until SaveData runs.
        if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetStatus() == GameStatus.GAMEOVER) return;
        scoreCount += scoreAdd;
        int tmpScoreCount = Mathf.CeilToInt(scoreCount);
        gameScore.text = tmpScoreCount.ToString();
        var seq = DOTween.Sequence();
        seq.Append(gameScore.transform.DOScale(1.1f, 0.02f)).Append(gameScore.transform.DOScale(1, 0.02f)).Play();

        if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 首页分数，数据初始化
        {
            if (DataCtrl.Instance.bestScore < tmpScoreCount)
            {
                DataCtrl.Instance.bestScore = tmpScoreCount;
                gameBestScore.text = DataCtrl.Instance.localizationData.highestScore + DataCtrl.Instance.bestScore;
            }
        }
        else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) // 首页分数，数据初始化
        {
            if (DataCtrl.Instance.bestScoreEndless < tmpScoreCount)
            {
                DataCtrl.Instance.bestScoreEndless = tmpScoreCount;
                gameBestScore.text = DataCtrl.Instance.localizationData.highestScore + DataCtrl.Instance.bestScoreEndless;
            }
        }
    }

    public void AddCoins(int coinsAdd, bool isGaming = true)
    {
        // Ignored after game over; coins are not written to storage here, only by SaveData.
        if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetStatus() == GameStatus.GAMEOVER) return;
        coinsCount += coinsAdd;
        
        gameCoins.text = coinsCount.ToString();
        if (isGaming)
        {
            // With isGaming false the coins reach the wallet but not the per-run count returned by
            // GetCurrCoins.
            currCoins += coinsAdd;
        }
        
        CoinsAddEffect();
    }
    
    // 界面升级加金币
    public void AddCoinsAndRefreshUpgrade(int coinsAdd)
    {
        // Not gated on game status, and it writes coins straight to storage before refreshing the
        // upgrade panel found by path.
        coinsCount += coinsAdd;
        
        gameCoins.text = coinsCount.ToString();
        DataCtrl.Instance.coinsAmount = coinsCount;
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.COINSAMOUNT, DataCtrl.Instance.coinsAmount);
        GameObject.Find("Canvas/StartObject/UpgradeObject").GetComponent<UpgradeAnimEvent>().ShowUpgradeStatus();

        CoinsAddEffect();
    }

    // 金币尘效
    private void CoinsAddEffect()
    {
        var seq = DOTween.Sequence();
        seq.Append(gameCoins.transform.DOScale(1.1f, 0.1f)).Append(gameCoins.transform.DOScale(1, 0.1f)).Play();
        
        // Takes a particle from the pool for the coin effect.
        ParticlePool.Instance.Obtain();
    }

    public int GetCurrCoins()
    {
        return currCoins;
    }

    public void PostLeaderboard()
    {
        // Level mode posts the rounded score; endless mode posts it plus either stars (rank mode)
        // or the survival time.
        if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 闯关模式
        {
            ELVOFENGameManager.Instance.PostScoreToLeaderboard(Mathf.CeilToInt(scoreCount));
        }
        else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) // 无尽模式
        {
            ELVOFENGameManager.Instance.PostEndlessToLeaderboard(Mathf.CeilToInt(scoreCount));
            
            // 上传离线数据
            if (DataCtrl.Instance.ioMode == (int)RankMode.rank)
            {
                ELVOFENGameManager.Instance.PostStarToLeaderboard(DataCtrl.Instance.starsAmount);
            }
            else
            {
                ELVOFENGameManager.Instance.PostEndlessTimeToLeaderboard(DataCtrl.Instance.endlessAliveTimeCount);
            }
        }
    }

    public bool IsCanDoubleScore()
    {
        if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 闯关模式
        {
            // True only if doubling would beat the mode's best, e.g. score 60 with best 100 gives
            // 120 > 100, but score 50 gives 100, which is not greater.
            return GetScoreCount() * 2 > DataCtrl.Instance.bestScore;
        }
        else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) // 无尽模式
        {
            return GetScoreCount() * 2 > DataCtrl.Instance.bestScoreEndless;
        }
        return false;
    }

    public void SaveData()
    {
        // The wallet is copied into DataCtrl first, so the later write stores the current total.
        DataCtrl.Instance.coinsAmount = coinsCount;
        
        if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 闯关模式
        {
            // Only the active mode's best score is written.
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BESTSCORE, DataCtrl.Instance.bestScore);
        } 
        else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) // 无尽模式
        {
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.BESTSCOREENDLESS, DataCtrl.Instance.bestScoreEndless);
        }
        
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.COINSAMOUNT, DataCtrl.Instance.coinsAmount);
    }

    private void ChangeProgressMode(bool isToBossMode)
    {
        if (isToBossMode)
        {
            AudioCtrl.Instance.PlayBgm(AudioType.BGMBOSS);
            // The boss path sets BOSSCOMMING, plays the warning sound, and records the start time
            // that Update times the warning from, then initialises the boss.
            GameObject.Find("ScriptsMgr").GetComponent<MyGame>().setStatus(GameStatus.BOSSCOMMING);
            AudioCtrl.Instance.PlaySfx(AudioType.WARNING);
            warning.gameObject.SetActive(true);
            bossInitCd = DataCtrl.Instance.commonData.bossStageInitCD;
            timeWarning = Time.time;
            GameObject.Find("BossObject").GetComponent<BossCtrl>().Init();
        }
        else
        {
            AudioCtrl.Instance.PlayBgm(AudioType.BGMNORMAL);
            GameObject.Find("ScriptsMgr").GetComponent<MyGame>().SetBossMode(BossModeStatus.UNREADY);
            GameObject.Find("ScriptsMgr").GetComponent<MyGame>().setStatus(GameStatus.GAMING);
        }
        
    }

    public void RefreshStage()
    {
        if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 闯关模式
        {
            int tmpEnemyKilledAmount = enemyKilledAmount;
            // Kills are clamped to the stage target parm1 so the bar never passes full, e.g. parm1
            // 40 and 10 kills give 0.25, shown as "25%".
            if (tmpEnemyKilledAmount > DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].parm1)
            {
                tmpEnemyKilledAmount = DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].parm1;
            }
            stageBar.fillAmount = tmpEnemyKilledAmount * 1f / DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].parm1;
            progressText.text = Math.Round(stageBar.fillAmount * 100, 2) + "%";
        }
    }

    public int RefreshEndlessLife(int addLife)
    {
        endlessLifeAmount += addLife;
        
        // Clamps to 0..4, e.g. 3 + 2 gives 4; the clamped value is returned to the caller.
        if (endlessLifeAmount > endlessLifeTotal)
        {
            endlessLifeAmount = endlessLifeTotal;
        }
        else if (endlessLifeAmount <= 0)
        {
            endlessLifeAmount = 0;
        }
        
        endlessLifeBar.fillAmount = (endlessLifeAmount * 1f) / endlessLifeTotal;
        return endlessLifeAmount;
    }

    public void RefreshLife(float currLife, float totalLife)
    {
        // Shares progressText with RefreshStage, but shows the rounded current life instead of a
        // percentage.
        lifeBar.fillAmount = currLife / totalLife;
        progressText.text = Mathf.RoundToInt(currLife) + string.Empty;
    }

    private void Update()
    {
        if (warning.gameObject.activeInHierarchy)
        {
            // Hiding the warning object below means this block runs once per boss warning.
            if (Time.time - timeWarning >= bossInitCd)
            {
                AudioCtrl.Instance.StopSfx(AudioType.WARNING);
                warning.gameObject.SetActive(false);
                // Enemies in the pool are cleared before the boss starts.
                EnemysPool.Instance.clear();
                GameObject.Find("BossObject").GetComponent<BossCtrl>().StartBossing();
            }
        }
        
        // Runs every frame, so the endless timer keeps counting until game over.
        ShowEndlessAliveTime();
    }

    public int GetScoreCount()
    {
        return Mathf.CeilToInt(scoreCount);
    }
    
    public void AddEnemyKilledAmount(bool isClear = false)
    {
        if (isClear)
        {
            // A clear sets kills equal to the weighted tally, which satisfies the second test
            // below.
            enemyKilledAmount = enemySmallAmount;
        }
        else
        {
            enemyKilledAmount++;
        }
        
        RefreshStage();
        // IsReachLvAmount always runs first; in endless mode it advances the stage itself and
        // zeroes enemySmallAmount, so the banner branch below only acts in level mode.
        if (IsReachLvAmount() && enemyKilledAmount >= enemySmallAmount)
        {
            if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 闯关模式
            {
                if (isFirstGame)
                {
                    isFirstGame = false;
                }

                // The banner starts at y 0, holds for 2 s, rises to 300 in 0.5 s, and then resets
                // both counters before GotoNextStage so the next stage starts from zero.
                levelUp.transform.localPosition = new Vector3(levelUp.transform.localPosition.x, 0, levelUp.transform.localPosition.z);
                currentLevel.text = (DataCtrl.Instance.currentStage + 1).ToString();
                nextLevel.text = (DataCtrl.Instance.GetNextStage() + 1).ToString();
                levelUp.gameObject.SetActive(true);
                var seq = DOTween.Sequence();
                seq.Append(levelUp.transform.DOLocalMoveY(0, 2f)).Append(levelUp.transform.DOLocalMoveY(300, 0.5f)).AppendCallback(() =>
                {
                    levelUp.gameObject.SetActive(false);
                    enemyKilledAmount = 0;
                    enemySmallAmount = 0;

                    GotoNextStage();

                }).Play();
            }
        }
    }

    public void GotoNextStage()
    {
        // 关卡升级回调
        GameObject.Find("Character").GetComponent<Emitter>().ResetCarGravity();
        // Gravity and the character's car gravity are reset before the new stage begins.
        Physics.gravity = DataCtrl.Instance.baseGravity;
        UtilsCtrl.Instance.islevelUp = true;
        
        if (DataCtrl.Instance.currentMode == (int)GameMode.level)
        {
            DataCtrl.Instance.stageSceneId = DataCtrl.Instance.currLevelSceneId;
            // Posts the stage just finished, before currentStage moves on and is saved.
            ELVOFENGameManager.Instance.PostLevelToLeaderboard(DataCtrl.Instance.currentStage);
            DataCtrl.Instance.currentStage = DataCtrl.Instance.GetNextStage();
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTSTAGE, DataCtrl.Instance.currentStage);
            DynamicCtrl.Instance.ResetContinuousFailTimes();
        }
        else if (DataCtrl.Instance.currentMode == (int)GameMode.endless)
        {
            DataCtrl.Instance.currentEndlessStage = DataCtrl.Instance.GetNextEndlessStage();
            DynamicCtrl.Instance.CheckEndlessLevelClear();
        }
        
        if (DataCtrl.Instance.currentMode == (int)GameMode.level)
        {
            // 进入下一个关卡时，检查全武器升级达成，重置武器等级
            DataCtrl.Instance.ResetWeaponLevel();
            int weaponAdd = DataCtrl.Instance.CheckWeaponCleared();
            if (weaponAdd >= 0)
            {
                if (weaponAdd == 0)
                {
                    weapon0Cleard = true;
                }
                weaponCleared.GetComponent<WeaponCleared>().GetNewWeapon(weaponAdd);
            }
            else
            {
                // 正常新关卡初始化
                SetLevelInfo();
            }
        }
        else
        {
            // 正常新关卡初始化
            SetLevelInfo();
        }
    }

    public bool IsReachLvAmount()
    {
        // In endless mode, reaching the total has the side effect of resetting the tally and
        // moving to the next stage.
        bool isReachLevelAmount = enemySmallAmount >= DataCtrl.Instance.GetStageTotalEnemy();

        if (DataCtrl.Instance.currentMode == (int)GameMode.level) // 闯关模式
        {
            return isReachLevelAmount;
        }
        else if (DataCtrl.Instance.currentMode == (int)GameMode.endless && isReachLevelAmount) // 无尽模式
        {
            enemySmallAmount = 0;
            GotoNextStage();
        }

        return isReachLevelAmount;
    }

    public void setEnemySmallAmount(int enemySize)
    {
        // Size 2 adds 4, size 1 adds 2, size 0 adds 1, and any other size adds nothing, e.g. one
        // large and one small enemy give 5.
        if (enemySize == 2)
        {
            enemySmallAmount += 4;
        }
        else if (enemySize == 1)
        {
            enemySmallAmount += 2;
        }
        else if (enemySize == 0)
        {
            enemySmallAmount++;
        }
    }
}
