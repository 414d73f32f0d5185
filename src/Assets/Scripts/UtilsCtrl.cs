/*
 * Supplies shared gameplay helpers through a singleton: Awake publishes the instance, requests
 * network time from SdkCtrl and measures the visible world area, and Start resets per-run flags
 * and builds the chest and turntable tables. Random picks use weighted lists built from DataCtrl
 * settings: an Init method fills a list of small integers and their sum, and the matching Get
 * method draws 1..sum and subtracts entries until it reaches zero. Enemy numbers scale
 * DataCtrl.GetDps by mode and stage rates, with DynamicCtrl adjusting difficulty. The rest formats
 * numbers and times, settles match stars, classifies touches, compares dates and fills localized
 * text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Globalization;

public class UtilsCtrl : MonoBehaviour {
    /// <summary>
    /// Returns whichever instance ran Awake most recently; it is null until one has.
    /// </summary>
    public static UtilsCtrl Instance {
        get { return utilsInstance; }
    }
    static UtilsCtrl utilsInstance = null;

    /// <summary>
    /// World-space bounds of the camera view at the emitter's depth, filled once in Awake.
    /// </summary>
    public ScreenEdge screenEdge { get; set; }

    public GameObject emitter;
    public GameObject commonDrop;

    /// <summary>
    /// Start sets this to 1 and clears the three flags below; islevelUp feeds GetChest and
    /// isChestOpend blocks CanShowInstAds.
    /// </summary>
    public int reviveTimes { get; set; }
    public bool islevelUp { get; set; }
    public bool isChestOpend { get; set; }
    public bool isWeaponTryoutClear { get; set; }

    void Awake()
    {
        // The instance is published before the network-time request and the edge calculation, so
        // anything those calls reach can already use UtilsCtrl.Instance.
        utilsInstance = this;
        SdkCtrl.Instance.GetTimeFromNet();
        ScreenEdge();
    }

    // Use this for initialization
    void Start () {
        reviveTimes = 1;
        islevelUp = false;
        isChestOpend = false;
        isWeaponTryoutClear = false;

        // Both tables read the DataCtrl lists only here, and nothing else in this class rebuilds
        // them, so later changes to chestRewards or turnTableLists are not picked up by GetChest
        // or GetTurn.
        InitChest();
        InitTurn();
    }

    void ScreenEdge() {
        ScreenEdge edge = default(ScreenEdge);
        edge.gamePosZ = emitter.transform.position.z;
        // Viewport corner (1,1), projected at the distance between the camera and the emitter's z,
        // gives the top-right world point; the left and bottom borders mirror it across the camera
        // position, so the rectangle is centred on the camera. Example: a camera at (0,0,-10),
        // emitter z 0 and top-right (3,5) give left -3, right 3, top 5, bottom -5.
        Vector3 pos = Camera.main.ViewportToWorldPoint(new Vector3(
            1, 1, Mathf.Abs(-Camera.main.transform.position.z + edge.gamePosZ)));
        edge.leftBorder = Camera.main.transform.position.x - (pos.x - Camera.main.transform.position.x);
        edge.rightBorder = pos.x;
        edge.topBorder = pos.y;
        edge.downBorder = Camera.main.transform.position.y - (pos.y - Camera.main.transform.position.y);
        edge.width = edge.leftBorder - edge.rightBorder;
        edge.height = edge.topBorder - edge.downBorder;
        screenEdge = edge;
    }

    #region enemy size
    /// <summary>
    /// Latches true once the low-dps opening balls of level mode are done; nothing in this class
    /// sets it back, so the opening phase happens once per component lifetime.
    /// </summary>
    private bool isInitedBalls = false;
    private int totalSum;
    private List<int> enemySize = new List<int>();
    /// <summary>
    /// Builds the size table that GetEnemySize draws from and must run before it, since an empty
    /// table makes GetEnemySize return 0. In level mode commonData.enemyRate[0..2] give how many
    /// entries of 1, 2 and 3 to add; in endless mode the current stage's small, middle and large
    /// rates do the same, but only for normal stages.
    /// </summary>
    public void InitEnemySize() {
        enemySize.Clear();
        totalSum = 0;
        if (DataCtrl.Instance.currentMode == (int)GameMode.level) {
            for (int idx = 1; idx <= 3; idx++) {
                for (int i = 0; i < DataCtrl.Instance.commonData.enemyRate[idx - 1]; i++) {
                    enemySize.Add(idx);
                    totalSum += idx;
                }
            }
        } else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) {
            if (DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].type == (int)EndlessType.normal) {
                for (int i = 0; i < DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].smallRate; i++) {
                    enemySize.Add(1);
                    totalSum += 1;
                }
                for (int i = 0; i < DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].middleRate; i++) {
                    enemySize.Add(2);
                    totalSum += 2;
                }
                for (int i = 0; i < DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].largeRate; i++) {
                    enemySize.Add(3);
                    totalSum += 3;
                }
            }
        }
    }
    /// <summary>
    /// Prop and electric enemies get the fixed result 1. Otherwise an entry of value v covers v
    /// consecutive numbers of 1..totalSum, so a size is chosen with weight count × value, and v − 1
    /// is returned. Example: enemyRate {2,1,1} gives [1,1,2,3] and sum 7; draws 1–2 return 0, 3–4
    /// return 1 and 5–7 return 2.
    /// </summary>
    public int GetEnemySize(bool isPropEnemy = false, bool isElecEnemy = false) {
        if (isPropEnemy || isElecEnemy)
            return 1;

        // Unity's int Range excludes the upper bound, so the +1 makes totalSum itself drawable.
        int randNum = UnityEngine.Random.Range(1, totalSum + 1);
        for (int i = 0; i < enemySize.Count; i++) {
            randNum -= enemySize[i];
            if (randNum <= 0)
                return enemySize[i] - 1;
        }
        // Reached only when the table is empty.
        return 0;
    }
    #endregion

    #region enemy number
    /// <summary>
    /// Returns a float of at least 1 for an enemy's number, built as a random range scaled by
    /// DataCtrl.GetDps(false). Branches are tried in order: prop or electric enemies first, then
    /// ordinary enemies when skillId is -1, then skill enemies, which enemyId splits into bonus
    /// balls and boss skills.
    /// </summary>
    public float GetEnemyNum(int enemyTotal, bool isBounce, int bounceIdx, int skillId = -1, int enemyId = (int)BallType.boss, bool isPropEnemy = false, bool isElecEnemy = false) {
        float number = 0;
        if (isPropEnemy || isElecEnemy) {
            number = UnityEngine.Random.Range(DataCtrl.Instance.GetDps(false) * DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm3,
                DataCtrl.Instance.GetDps(false) * DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm4);
        }
        else if (skillId == -1) {
            if (DataCtrl.Instance.currentMode == (int)GameMode.level) {
                // While fewer than initLowDpsBallCount enemies exist in level mode, numbers stay
                // in 1..dps × initDpsRate; the first call past that count sets isInitedBalls, so
                // later drops below the count no longer return to this branch.
                if (enemyTotal < DataCtrl.Instance.commonData.initLowDpsBallCount && !isInitedBalls) {
                    // Rates are stored as strings and parsed with the invariant culture, so a
                    // decimal point is read the same under any device locale.
                    number = UnityEngine.Random.Range(1, DataCtrl.Instance.GetDps(false) * float.Parse(DataCtrl.Instance.commonData.initDpsRate, CultureInfo.InvariantCulture));
                } else {
                    if (!isInitedBalls) {
                        isInitedBalls = true;
                    }
                    // Range(0,100)/100 gives 0.00–0.99, so a hard rate of 0.3 takes this branch
                    // for 30 of the 100 draws. Example: dps 100, normalDpsRate 0.8, hardDpsRate
                    // 1.5 and dynamicRate 1 give 80–150, while the easy branch gives 1–80.
                    if (UnityEngine.Random.Range(0, 100) / 100f < DynamicCtrl.Instance.GetHardRate()) {
                       number = UnityEngine.Random.Range(DataCtrl.Instance.GetDps(false) * float.Parse(DataCtrl.Instance.commonData.normalDpsRate, CultureInfo.InvariantCulture), DataCtrl.Instance.GetDps(false) * float.Parse(DataCtrl.Instance.commonData.hardDpsRate, CultureInfo.InvariantCulture) * DataCtrl.Instance.dynamicRate);
                    } else {
                        number = UnityEngine.Random.Range(1, DataCtrl.Instance.GetDps(false) * float.Parse(DataCtrl.Instance.commonData.normalDpsRate, CultureInfo.InvariantCulture) * DataCtrl.Instance.dynamicRate);
                    }
                }
                // The DynamicCtrl factor applies to both level-mode branches, including the
                // opening balls.
                number *= DynamicCtrl.Instance.GetNomalEnemyNumRate();
            } else if (DataCtrl.Instance.currentMode == (int)GameMode.endless) {
                // Non-normal endless stages set nothing here, so number stays 0 and is raised to 1
                // below.
                if (DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].type == (int)EndlessType.normal) {
                    if (isBounce) {
                        // bounceIdx indexes DataCtrl.bounceBalls and must be valid whenever
                        // isBounce is true.
                        number = UnityEngine.Random.Range(DataCtrl.Instance.GetDps(false) * DataCtrl.Instance.bounceBalls[bounceIdx].lowRate,
                            DataCtrl.Instance.GetDps(false) * DataCtrl.Instance.bounceBalls[bounceIdx].highRate);
                    } else if (UnityEngine.Random.Range(0, 100) / 100f < DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].maxNumRate) {
                        number = UnityEngine.Random.Range(DataCtrl.Instance.GetDps(false) * float.Parse(DataCtrl.Instance.commonData.normalDpsRate, CultureInfo.InvariantCulture), DataCtrl.Instance.GetDps(false) * float.Parse(DataCtrl.Instance.commonData.hardDpsRate, CultureInfo.InvariantCulture));
                    } else {
                        number = UnityEngine.Random.Range(1, DataCtrl.Instance.GetDps(false) * float.Parse(DataCtrl.Instance.commonData.normalDpsRate, CultureInfo.InvariantCulture));
                    }
                }
            }
        } else {
            // With the default enemyId, any skill call is treated as a boss skill indexed by
            // skillId; only boss numbers get the DynamicCtrl boss factor.
            if (enemyId != (int)BallType.boss) {
                number = UnityEngine.Random.Range(DataCtrl.Instance.bonusBalls[enemyId].lowRate * DataCtrl.Instance.GetDps(false),
                    DataCtrl.Instance.bonusBalls[enemyId].highRate * DataCtrl.Instance.GetDps(false));
            } else {
                number = UnityEngine.Random.Range(DataCtrl.Instance.bossSkills[skillId].lowRate * DataCtrl.Instance.GetDps(false),
                    DataCtrl.Instance.bossSkills[skillId].highRate * DataCtrl.Instance.GetDps(false));
                number *= DynamicCtrl.Instance.GetBossEnemyNumRate();
            }
        }

        // Clamps every result, including the 0 left by unmatched branches, to at least 1.
        if (number < 1)
            number = 1;

        return number;
    }
    #endregion

    #region props
    private int totalPropSum;
    private List<int> propSize = new List<int>();
    /// <summary>
    /// Fills the endless prop table: each of the four endlessProps adds its value idx about rate ×
    /// 100 times, so with the subtraction walk in GetProps the chance of prop k is proportional to
    /// its rate times k.
    /// </summary>
    public void InitProps() {
        propSize.Clear();
        totalPropSum = 0;
        for (int idx = 1; idx <= 4; idx++) {
            for (int i = 0; i < DataCtrl.Instance.endlessProps[idx - 1].rate * 100; i++) {
                propSize.Add(idx);
                totalPropSum += idx;
            }
        }
    }
    /// <summary>
    /// Returns a prop index 0–3, or -1 for none. Only normal endless stages roll, first against
    /// DynamicCtrl's prop rate and then over the weighted table; if InitProps has not run, the draw
    /// finds nothing and falls through to -1.
    /// </summary>
    public int GetProps() {
        if (DataCtrl.Instance.currentMode == (int)GameMode.endless) {
            if (DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].type == (int)EndlessType.normal) {
                if (UnityEngine.Random.Range(0, 100) / 100f < DynamicCtrl.Instance.GetEndlessPropRate()) {
                    int randNum = UnityEngine.Random.Range(1, totalPropSum + 1);
                    for (int i = 0; i < propSize.Count; i++) {
                        randNum -= propSize[i];
                        if (randNum <= 0)
                            return propSize[i] - 1;
                    }
                }
            }
        }
        return -1;
    }

    private int totalPropLevelSum;
    private List<int> propLevelSize = new List<int>();
    /// <summary>
    /// Same scheme as InitProps for level mode, but the current stage's propRate1–4 are multiplied
    /// by 10, so a rate of 0.5 adds five entries.
    /// </summary>
    public void InitLevelProps() {
        propLevelSize.Clear();
        totalPropLevelSum = 0;
        for (int i = 0; i < DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].propRate1 * 10; i++) {
            propLevelSize.Add(1);
            totalPropLevelSum += 1;
        }
        for (int i = 0; i < DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].propRate2 * 10; i++) {
            propLevelSize.Add(2);
            totalPropLevelSum += 2;
        }
        for (int i = 0; i < DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].propRate3 * 10; i++) {
            propLevelSize.Add(3);
            totalPropLevelSum += 3;
        }
        for (int i = 0; i < DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].propRate4 * 10; i++) {
            propLevelSize.Add(4);
            totalPropLevelSum += 4;
        }
    }
    /// <summary>
    /// Returns 0–3, or -1 for none; the stage's propRate is the chance that any prop appears at
    /// all, before the table picks which one.
    /// </summary>
    public int GetLevelProps() {
        if (DataCtrl.Instance.currentMode == (int)GameMode.level) {
            if (DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].type == (int)EndlessType.normal) {
                if (UnityEngine.Random.Range(0, 100) / 100f < DataCtrl.Instance.stageLists[DataCtrl.Instance.currentStage].propRate) {
                    int randNum = UnityEngine.Random.Range(1, totalPropLevelSum + 1);
                    for (int i = 0; i < propLevelSize.Count; i++) {
                        randNum -= propLevelSize[i];
                        if (randNum <= 0)
                            return propLevelSize[i] - 1;
                    }
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Maps a result of GetLevelProps to a prop id; any index outside 0–3 gives 0.
    /// </summary>
    public int GetLevelPropId(int idx) {
        int id = 0;
        switch (idx) {
            case 0: id = 6; break;
            case 1: id = 5; break;
            case 2: id = 2; break;
            case 3: id = 4; break;
        }
        return id;
    }
    #endregion

    #region bounce balls
    /// <summary>
    /// True with chance bounceBallRate, and only on normal endless stages; level mode always gets
    /// false.
    /// </summary>
    public bool IsBounce() {
        if (DataCtrl.Instance.currentMode == (int)GameMode.endless) {
            if (DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].type == (int)EndlessType.normal) {
                if (UnityEngine.Random.Range(0, 100) / 100f < DataCtrl.Instance.endlessStages[DataCtrl.Instance.currentEndlessStage].bounceBallRate) {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region chest
    private int totalChestSum;
    private List<int> chestSize = new List<int>();
    /// <summary>
    /// Each value 1–5 is added chestRewards.Count times, so the count cancels out and GetChest
    /// picks 0–4 with chances 1/15 through 5/15. An empty chestRewards leaves the table empty, and
    /// GetChest then returns -1.
    /// </summary>
    private void InitChest() {
        chestSize.Clear();
        totalChestSum = 0;
        for (int idx = 1; idx <= 5; idx++) {
            for (int i = 0; i < DataCtrl.Instance.chestRewards.Count; i++) {
                chestSize.Add(idx);
                totalChestSum += idx;
            }
        }
    }
    public int GetChest() {
        // A chest can drop in level mode after a level-up, once the score reaches 20 × dps, or
        // from stage 30 on; in endless stage mode from stage 2; or in endless rank mode while the
        // player's rank is 3 or better. Then 70 of the 100 draws pick a chest and the rest return
        // -1. In level mode without a level-up it looks up the object named Canvas and its UICtrl,
        // which must exist.
        if (DataCtrl.Instance.currentMode == (int)GameMode.level && (islevelUp || GameObject.Find("Canvas").GetComponent<UICtrl>().GetScoreCount() >= DataCtrl.Instance.GetDps(false) * 20 || DataCtrl.Instance.currentStage >= 30) || (DataCtrl.Instance.currentMode == (int)GameMode.endless && DataCtrl.Instance.ioMode == (int)RankMode.stages && DataCtrl.Instance.currentEndlessStage >= 2) || (DataCtrl.Instance.currentMode == (int)GameMode.endless && DataCtrl.Instance.ioMode == (int)RankMode.rank && DataCtrl.Instance.playerRank <= 3)) {
            if (UnityEngine.Random.Range(0, 100) < 70) {
                int randNum = UnityEngine.Random.Range(1, totalChestSum + 1);
                for (int i = 0; i < chestSize.Count; i++) {
                    randNum -= chestSize[i];
                    if (randNum <= 0)
                        return chestSize[i] - 1;
                }
            }
        }
        return -1;
    }
    #endregion

    #region turn table
    private int totalTurnSum;
    private List<int> turnSize = new List<int>();
    /// <summary>
    /// Each of the ten turnTableLists entries adds its index idx rate times, so GetTurn returns
    /// slot idx − 1 with weight rate × idx.
    /// </summary>
    private void InitTurn() {
        turnSize.Clear();
        totalTurnSum = 0;
        for (int idx = 1; idx <= 10; idx++) {
            for (int i = 0; i < DataCtrl.Instance.turnTableLists[idx - 1].rate; i++) {
                turnSize.Add(idx);
                totalTurnSum += idx;
            }
        }
    }
    /// <summary>
    /// Returns slot 0–9, or 0 when the table is empty.
    /// </summary>
    public int GetTurn() {
        int randNum = UnityEngine.Random.Range(1, totalTurnSum + 1);
        for (int i = 0; i < turnSize.Count; i++) {
            randNum -= turnSize[i];
            if (randNum <= 0)
                return turnSize[i] - 1;
        }
        return 0;
    }
    #endregion
    /// <summary>
    /// Gates every ShowTextMessage overload; nothing in this class changes it.
    /// </summary>
    private bool showDebug = true;


    /// <summary>
    /// Below 1000 it gives the plain number, from 1000 to 9999 two decimals, and from 10000 up one
    /// decimal. Example: 999 gives 999, 1500 gives 1.50k and 12345 gives 12.3k. Negative values
    /// always take the plain branch, and the decimal separator follows the current culture.
    /// </summary>
    public string FormatNum(int num) {
        string ret = string.Empty;
        int idx = num / 1000;
        if (idx < 1) {
            ret = num.ToString();
        } else if (idx < 10) {
            ret = (num / 1000.0).ToString("0.00") + "k";
        } else {
            ret = (num / 1000.0).ToString("0.0") + "k";
        }
        return ret;
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds, each padded to two digits; 3725 gives
    /// 01:02:05. Zero or less gives a placeholder. Hours are not capped, so values over 99 widen
    /// that field.
    /// </summary>
    public string FormatTime(int seconds) {
        if (seconds <= 0)
            return "--:--:--";

        int hours = seconds / 60 / 60;
        int minutes = (seconds - (hours * 60 * 60)) / 60;
        int seconds2 = seconds - (hours * 60 * 60) - (minutes * 60);
        return string.Format("{0:D2}", hours) + ":" + string.Format("{0:D2}", minutes) + ":" + string.Format("{0:D2}", seconds2);
    }
    /// <summary>
    /// Same split on the whole seconds, plus hundredths cut from the fraction; 65.437 gives
    /// 00:01:05.43.
    /// </summary>
    public string FormatTimeWithMillisecond(float seconds) {
        if (seconds <= 0)
            return "--:--:--.--";

        int ss = Mathf.FloorToInt(seconds);
        int hours = ss / 60 / 60;
        int minutes = (ss - (hours * 60 * 60)) / 60;
        int seconds2 = ss - (hours * 60 * 60) - (minutes * 60);
        int mm = Mathf.FloorToInt((seconds - ss) * 100);
        return string.Format("{0:D2}", hours) + ":" + string.Format("{0:D2}", minutes) + ":" + string.Format("{0:D2}", seconds2) + "." + string.Format("{0:D2}", mm);
    }
    /// <summary>
    /// Minutes are not wrapped into hours, so 3700 gives 61:40.
    /// </summary>
    public string FormatTimeNoHour(int seconds) {
        if (seconds <= 0)
            return "--:--";

        int minutes = seconds / 60;
        int seconds2 = seconds - (minutes * 60);
        return string.Format("{0:D2}", minutes) + ":" + string.Format("{0:D2}", seconds2);
    }

    /// <summary>
    /// Unlike FormatNum it uses an upper-case K and the #.## pattern, which drops trailing zeros:
    /// 1500 gives 1.5K and 2000 gives 2K.
    /// </summary>
    public string FormatNumber(int num) {
        float tmp = num / 1000f;
        if (tmp < 1f) {
            return num.ToString();
        }
        return tmp.ToString("#.##") + "K";
    }

    /// <summary>
    /// Adds or removes stars by final rank, saves the total and returns the change as a signed
    /// label. Ranks 1–6 gain 12, 10, 8, 7, 3 and 1; rank 7 and any rank outside 1–10 gain nothing;
    /// ranks 8–10 lose 2, 4 and 6 but never take the total below 20.
    /// </summary>
    public string GetMatchStars(int rank) {
        string ret = "+0";
        switch (rank) {
            case 1:
                ret = "+12";
                DataCtrl.Instance.starsAmount += 12;
                break;
            case 2:
                ret = "+10";
                DataCtrl.Instance.starsAmount += 10;
                break;
            case 3:
                ret = "+8";
                DataCtrl.Instance.starsAmount += 8;
                break;
            case 4:
                ret = "+7";
                DataCtrl.Instance.starsAmount += 7;
                break;
            case 5:
                ret = "+3";
                DataCtrl.Instance.starsAmount += 3;
                break;
            case 6:
                ret = "+1";
                DataCtrl.Instance.starsAmount += 1;
                break;
            case 7:
                ret = "+0";
                break;
            case 8:
                if (DataCtrl.Instance.starsAmount - 2 >= 20) {
                    ret = "-2";
                    DataCtrl.Instance.starsAmount -= 2;
                } else {
                    // When the full penalty would cross 20, only the part above 20 is taken: 23
                    // stars at rank 10 lose 3 and show -3, and at 20 or fewer nothing is taken and
                    // the label is -0.
                    int sub = (DataCtrl.Instance.starsAmount - 20) > 0 ? (DataCtrl.Instance.starsAmount - 20) : 0;
                    ret = "-" + sub;
                    DataCtrl.Instance.starsAmount -= sub;
                }
                break;
            case 9:
                if (DataCtrl.Instance.starsAmount - 4 >= 20) {
                    ret = "-4";
                    DataCtrl.Instance.starsAmount -= 4;
                } else {
                    int sub = (DataCtrl.Instance.starsAmount - 20) > 0 ? (DataCtrl.Instance.starsAmount - 20) : 0;
                    ret = "-" + sub;
                    DataCtrl.Instance.starsAmount -= sub;
                }
                break;
            case 10:
                if (DataCtrl.Instance.starsAmount - 6 >= 20) {
                    ret = "-6";
                    DataCtrl.Instance.starsAmount -= 6;
                } else {
                    int sub = (DataCtrl.Instance.starsAmount - 20) > 0 ? (DataCtrl.Instance.starsAmount - 20) : 0;
                    ret = "-" + sub;
                    DataCtrl.Instance.starsAmount -= sub;
                }
                break;
        }

        // Saved on every call, even when the total is unchanged.
        DataCtrl.Instance.WriteUserLocalIntData(DataObject.STARSAMOUNT, DataCtrl.Instance.starsAmount);

        return ret;
    }

    public void Vibrate() {
        // Vibrates only when the stored setting is 0.
        if (DataCtrl.Instance.vibrate == 0) {
            Handheld.Vibrate();
        }
    }

    public void Restart() {
        // Time.timeScale is global and survives a scene load, so it is reset here in case the game
        // was paused or slowed.
        Time.timeScale = 1f;
        SceneManager.LoadScene((int)SceneType.scene1);
    }

    /// <summary>
    /// Without a touch it returns UI, so mouse input is never classed as game input here. With a
    /// touch, the first raycast hit on one of six named layers decides the panel type; hits on
    /// other layers are skipped, and no match gives GAME.
    /// </summary>
    public TouchedType IsPointerOverUIObject() {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        if (Input.touchCount > 0) {
            eventDataCurrentPosition.position = Input.GetTouch(0).position;
        } else {
            return TouchedType.UI;
        }

        List<RaycastResult> results = new List<RaycastResult>();
        // Without an EventSystem the results stay empty and the touch counts as GAME.
        if (EventSystem.current)
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        for (int i = 0; i < results.Count; i++) {
            if (results[i].gameObject.layer == LayerMask.NameToLayer("UI")) {
                return TouchedType.UI;
            } else if (results[i].gameObject.layer == LayerMask.NameToLayer("Skin")) {
                return TouchedType.SKINPANEL;
            } else if (results[i].gameObject.layer == LayerMask.NameToLayer("Daily")) {
                return TouchedType.DAILYPANEL;
            } else if (results[i].gameObject.layer == LayerMask.NameToLayer("Car")) {
                return TouchedType.CARPANEL;
            } else if (results[i].gameObject.layer == LayerMask.NameToLayer("Drop")) {
                return TouchedType.DROPPANEL;
            } else if (results[i].gameObject.layer == LayerMask.NameToLayer("Feedback")) {
                return TouchedType.FEEDBACKPANEL;
            }
        }
        return TouchedType.GAME;
    }

    public float GetAngle(Vector3 v1, Vector3 v2) {
        // Degrees of Atan2(dx, -dy): 0 when v2 is straight below v1, 90 when it is to the right,
        // -90 to the left and 180 above.
        return Mathf.Atan2(v2.x - v1.x, v1.y - v2.y) * 180 / Mathf.PI;
    }

    /// <summary>
    /// Whole days between the network date and the register date, or -1 before network time arrives
    /// or while the stored date has two characters or fewer. Both strings are parsed with
    /// Convert.ToDateTime, which uses the current culture.
    /// </summary>
    public int DaysFromRegist() {
        if (!DataCtrl.Instance.isGotTime) {
            return -1;
        }
        if (DataCtrl.Instance.registerDate.Length <= 2) {
            return -1;
        }
        return (Convert.ToDateTime(DataCtrl.Instance.dateNow) - Convert.ToDateTime(DataCtrl.Instance.registerDate)).Days;
    }

    /// <summary>
    /// Counts the weapons in tryout state, n, and draws a float in 0..0.999n; flooring gives 0 to n
    /// − 1 because the top stays below n. Three tryout weapons give 0, 1 or 2; none gives -1.
    /// </summary>
    public int GetWeaponTryoutId() {
        float dist = 0;
        for (int i = 0; i < DataCtrl.Instance.weaponCount; i++) {
            if (DataCtrl.Instance.GetWeaponStatus(i) == (int)WeaponStatusType.tryout) {
                dist += 0.999f;
            }
        }
        if (dist > 0)
            return Mathf.FloorToInt(UnityEngine.Random.Range(0, dist));
        else
            return -1;
    }
    /// <summary>
    /// False after a chest was opened or when noAds is yes; from stage 19 on, the float draw of
    /// 0–100 passes at 50 or below, about half the time; earlier stages always get false.
    /// </summary>
    public bool CanShowInstAds(int state) {
        if (isChestOpend || DataCtrl.Instance.noAds == (int)State.yes) {
            return false;
        }

        if (DataCtrl.Instance.currentStage >= 19 && UnityEngine.Random.Range(0f, 100f) <= 50f) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Needs network time and a stored last sign-in longer than two characters. An unclaimed daily
    /// reward allows sign-in at once; otherwise TimeSpan.Days counts full 24-hour periods, so 23
    /// hours after the last sign-in still gives false even across midnight.
    /// </summary>
    public bool CanSignIn() {
        if (!DataCtrl.Instance.isGotTime) {
            return false;
        }

        if (DataCtrl.Instance.lastSignInTime.Length <= 2) {
            return false;
        }

        if (DataCtrl.Instance.dailyReward == (int)State.no) {
            return true;
        }

        DateTime now = Convert.ToDateTime(DataCtrl.Instance.dateNow);
        DateTime last = Convert.ToDateTime(DataCtrl.Instance.lastSignInTime);

        return (now - last).Days >= 1;
    }

    /// <summary>
    /// Returns four values indexed by OfflineTime: the hour, minute and second parts of the time
    /// since login, and the total seconds capped at commonData.offlineTimeCountMax. Hours is only
    /// the part under a day while the total uses TotalHours, so 1 day 2 h 3 min 4 s gives hour 2
    /// but 93784 seconds before capping. Without network time, or with short stored strings, all
    /// four stay 0.
    /// </summary>
    public List<int> GetOfflineTimeCount() {
        List<int> offlineTimeCount = new List<int> { 0, 0, 0, 0 };
        int offlineSeconds = 0;
        if (DataCtrl.Instance.isGotTime && DataCtrl.Instance.loginTime.Length > 2 && DataCtrl.Instance.timeNow.Length > 2) {
            DateTime login = Convert.ToDateTime(DataCtrl.Instance.loginTime);
            DateTime now = Convert.ToDateTime(DataCtrl.Instance.timeNow);
            TimeSpan ts = now - login;
            offlineTimeCount[(int)OfflineTime.hour] = ts.Hours;
            offlineTimeCount[(int)OfflineTime.min] = ts.Minutes;
            offlineTimeCount[(int)OfflineTime.sec] = ts.Seconds;
            offlineSeconds = (int)ts.TotalHours * 60 * 60 + ts.Minutes * 60 + ts.Seconds;

            if (offlineSeconds > DataCtrl.Instance.commonData.offlineTimeCountMax) {
                offlineSeconds = DataCtrl.Instance.commonData.offlineTimeCountMax;
            }
            offlineTimeCount[(int)OfflineTime.secFromStr] = offlineSeconds;
        }

        return offlineTimeCount;
    }

    /************************ 掉落框 *************************/
    public void ShowDrop(List<DropData> list, bool isChest = false) {
        // Duplicates, as judged by DropData equality, are dropped before CommonDrop shows the set,
        // and a HashSet keeps no guaranteed order.
        HashSet<DropData> set = new HashSet<DropData>(list);
        commonDrop.GetComponent<CommonDrop>().ShowDrop(set, isChest);
    }

    /// <summary>
    /// Fills placeholders: @ takes the first value, # the second and * the third, and every
    /// occurrence is replaced. Numbers are turned into text with the current culture.
    /// </summary>
    public string GetLocalizeData(string localize, int replace) {
        string rep = replace + string.Empty;
        return localize.Replace("@", rep);
    }

    public string GetLocalizeData(string localize, int replace1, int replace2) {
        string rep1 = replace1 + string.Empty;
        string rep2 = replace2 + string.Empty;
        return localize.Replace("@", rep1).Replace("#", rep2);
    }

    public string GetLocalizeData(string localize, int replace1, int replace2, int replace3) {
        string rep1 = replace1 + string.Empty;
        string rep2 = replace2 + string.Empty;
        string rep3 = replace3 + string.Empty;
        return localize.Replace("@", rep1).Replace("#", rep2).Replace("*", rep3);
    }

    public string GetLocalizeData(string localize, float replace) {
        string rep = replace + string.Empty;
        return localize.Replace("@", rep);
    }

    public string GetLocalizeData(string localize, float replace1, float replace2) {
        string rep1 = replace1 + string.Empty;
        string rep2 = replace2 + string.Empty;
        return localize.Replace("@", rep1).Replace("#", rep2);
    }

    public string GetLocalizeData(string localize, float replace1, float replace2, float replace3) {
        string rep1 = replace1 + string.Empty;
        string rep2 = replace2 + string.Empty;
        string rep3 = replace3 + string.Empty;
        return localize.Replace("@", rep1).Replace("#", rep2).Replace("*", rep3);
    }

    /// <summary>
    /// The replacements run in turn, so a # or * inside replace1 is itself replaced by the later
    /// steps.
    /// </summary>
    public string GetLocalizeData(string localize, string replace1, string replace2, string replace3) {
        return localize.Replace("@", replace1).Replace("#", replace2).Replace("*", replace3);
    }

    public void ShowTextMessage(string msg) {
        if (showDebug) {
            Debug.Log(msg);
        }
    }
    public void ShowTextMessage(int msg) {
        ShowTextMessage(msg.ToString());
    }
    public void ShowTextMessage(float msg) {
        ShowTextMessage(msg.ToString());
    }
    /// <summary>
    /// Booleans are logged as 1 or 0.
    /// </summary>
    public void ShowTextMessage(bool msg) {
        ShowTextMessage(msg ? "1" : "0");
    }
}
