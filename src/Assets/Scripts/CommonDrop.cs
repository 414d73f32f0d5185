/*
 * Shows reward drops one at a time in a popup and applies each reward when it is displayed.
 * Incoming drops go to the front of dropList, and the list's last entry is the one being handled.
 * ShowDrop fills the panel for that entry and grants it if its guard passes. CloseDrop removes it
 * after a one-second debounce and shows the next entry through ShowDrops. When the list is empty
 * the popup hides, and for chest drops the game-over panel opens. Update polls the shared
 * rewarded-ad flags so a COIN drop can be paid a second time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommonDrop : MonoBehaviour
{
    public Image dropImage;
    public Text dropCount;
    public GameObject doubleObj;
    public Text dropText;
    public Text collectText;
    public Text doubleText;

    public GameObject upgradeProp;
    public Text lvDescText;
    public Text descText;
    public Text currLvText;
    public Text currValueText;
    public Text addValueText;

    /// <summary>
    /// Sprites are picked by the drop's id: scenes for SKIN drops, cars for CAR drops, and
    /// upgradeLvs for the four level-up drop types.
    /// </summary>
    public Sprite[] scenes;
    public Sprite[] cars;
    public Sprite gold;
    public Sprite[] upgradeLvs;

    /// <summary>
    /// Queue of pending drops. The end of the list is the drop on screen, and earlier entries wait
    /// their turn.
    /// </summary>
    private List<DropData> dropList = new List<DropData>();
    /// <summary>
    /// Copy of the drop on screen. Update reads its num to pay doubled coins, and CloseDrop
    /// switches on its dropType.
    /// </summary>
    private DropData dropData;
    private DropType dropType;
    /// <summary>
    /// Time after which the next CloseDrop is accepted. Start sets it to Time.time, so a close only
    /// counts once Time.time has moved past it.
    /// </summary>
    private float nextTime;
    /// <summary>
    /// Seconds after an accepted close during which further CloseDrop calls return without doing
    /// anything.
    /// </summary>
    private float touchInterval = 1f;
    /// <summary>
    /// Taken from the latest ShowDrop call only. When the queue empties, a true value opens the
    /// game-over panel.
    /// </summary>
    private bool isChest;
    // Start is called before the first frame update
    void Start()
    {
        dropText.text = DataCtrl.Instance.localizationData.congratulations;
        collectText.text = DataCtrl.Instance.localizationData.collect;
        doubleText.text = DataCtrl.Instance.localizationData.doubleCoins;
        nextTime = Time.time;
    }

    public void ShowDrop(HashSet<DropData> list, bool chest = false)
    {
        // New drops are inserted in front of any drops still waiting. The displayed entry is the
        // list's last one, which belongs to this batch only if nothing was pending. Example:
        // pending [A] plus new {B, C} gives [B, C, A], and A is shown. HashSet enumeration order
        // is not guaranteed, so the caller's order doesn't decide which drop of a batch comes up
        // first.
        dropList.InsertRange(0, list);
        dropData = dropList[dropList.Count - 1];
        dropType = dropData.dropType;
        isChest = chest;
        switch (dropType)
        {
            case DropType.COIN://金币
                // A COIN drop is paid here, when it is shown. The double button stays visible so
                // Update can pay the same amount again through an ad.
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(true);
                    upgradeProp.SetActive(false);
                    dropImage.overrideSprite = gold;
                    dropCount.text = "X " + dropData.num;
                    GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoinsAndRefreshUpgrade(dropData.num);
                }
                break;
            // NOADSCOIN pays the same way as COIN but hides the double button, and BtnDoubleCoins
            // ignores it.
            case DropType.NOADSCOIN://金币
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(false);
                    dropImage.overrideSprite = gold;
                    dropCount.text = "X " + dropData.num;
                    GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoinsAndRefreshUpgrade(dropData.num);
                }
                break;
            case DropType.SKIN://皮肤
                // SKIN and CAR check id rather than num. With an id of 0 or less, neither the
                // image nor the count changes and nothing is unlocked, but the popup is still
                // activated below.
                if (dropData.id > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(false);
                    dropImage.overrideSprite = scenes[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    DataCtrl.Instance.SetSceneUnlocked(dropData.id);
                }
                break;
            case DropType.CAR://角色
                if (dropData.id > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(false);
                    dropImage.overrideSprite = cars[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    DataCtrl.Instance.SetCarUnlocked(dropData.id);
                }
                break;
            // Upgrade drops show the level and value from before SetUpgradeLv runs at the end of
            // the case, plus the step to the next table entry.
            case DropType.SPEEDLV://攻速升级
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(true);
                    dropImage.overrideSprite = upgradeLvs[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    lvDescText.text = DataCtrl.Instance.localizationData.level + ":";
                    currLvText.text = DataCtrl.Instance.fireSpeedLv.ToString();
                    descText.text = DataCtrl.Instance.localizationData.speed + ":";
                    // The speed shown adds commonData.initFireSpeed. The other upgrade types show
                    // the table value alone.
                    currValueText.text = (DataCtrl.Instance.fireSpeeds[DataCtrl.Instance.fireSpeedLv].speed + DataCtrl.Instance.commonData.initFireSpeed).ToString();
                    int nextLv = DataCtrl.Instance.fireSpeedLv + 1;
                    // At the last table entry, nextLv is pulled back to the current level, so the
                    // step reads "+0". Example: with 5 entries and fireSpeedLv 4, nextLv 5 becomes
                    // 4.
                    if (nextLv >= DataCtrl.Instance.fireSpeeds.Count)
                    {
                        nextLv = DataCtrl.Instance.fireSpeedLv;
                    }
                    addValueText.text = "+" + (DataCtrl.Instance.fireSpeeds[nextLv].speed - DataCtrl.Instance.fireSpeeds[DataCtrl.Instance.fireSpeedLv].speed);
                    // The same id picks the upgradeLvs sprite and is passed to SetUpgradeLv.
                    // ChestOpen pairs ids 0 to 3 with speed, power, coins and offline.
                    DataCtrl.Instance.SetUpgradeLv(dropData.id);
                }
                break;
            case DropType.POWERLV://攻击升级
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(true);
                    dropImage.overrideSprite = upgradeLvs[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    lvDescText.text = DataCtrl.Instance.localizationData.level + ":";
                    currLvText.text = DataCtrl.Instance.firePowerLv.ToString();
                    descText.text = DataCtrl.Instance.localizationData.power + ":";
                    currValueText.text = DataCtrl.Instance.firePowers[DataCtrl.Instance.firePowerLv].power.ToString();
                    int nextLv = DataCtrl.Instance.firePowerLv + 1;
                    if (nextLv >= DataCtrl.Instance.firePowers.Count)
                    {
                        nextLv = DataCtrl.Instance.firePowerLv;
                    }
                    // The "0.0" format keeps one decimal, so a step of 2.5 shows "+2.5" and a step
                    // of 3 shows "+3.0". The speed step above uses default formatting.
                    addValueText.text = "+" + (DataCtrl.Instance.firePowers[nextLv].power - DataCtrl.Instance.firePowers[DataCtrl.Instance.firePowerLv].power).ToString("0.0");
                    DataCtrl.Instance.SetUpgradeLv(dropData.id);
                }
                break;
            case DropType.COINSLV://金币升级
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(true);
                    dropImage.overrideSprite = upgradeLvs[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    lvDescText.text = DataCtrl.Instance.localizationData.level + ":";
                    currLvText.text = DataCtrl.Instance.coinsUpgradeLv.ToString();
                    descText.text = DataCtrl.Instance.localizationData.coins + ":";
                    currValueText.text = DataCtrl.Instance.coinsUpgrades[DataCtrl.Instance.coinsUpgradeLv].bonus.ToString();
                    int nextLv = DataCtrl.Instance.coinsUpgradeLv + 1;
                    if (nextLv >= DataCtrl.Instance.coinsUpgrades.Count)
                    {
                        nextLv = DataCtrl.Instance.coinsUpgradeLv;
                    }
                    addValueText.text = "+" + (DataCtrl.Instance.coinsUpgrades[nextLv].bonus - DataCtrl.Instance.coinsUpgrades[DataCtrl.Instance.coinsUpgradeLv].bonus).ToString("0.0");
                    DataCtrl.Instance.SetUpgradeLv(dropData.id);
                }
                break;
            case DropType.OFFLINELV://离线奖励升级
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(true);
                    dropImage.overrideSprite = upgradeLvs[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    lvDescText.text = DataCtrl.Instance.localizationData.level + ":";
                    currLvText.text = DataCtrl.Instance.offlineCoinsLv.ToString();
                    descText.text = DataCtrl.Instance.localizationData.offline + ":";
                    currValueText.text = DataCtrl.Instance.offlineCoins[DataCtrl.Instance.offlineCoinsLv].bonus.ToString();
                    int nextLv = DataCtrl.Instance.offlineCoinsLv + 1;
                    if (nextLv >= DataCtrl.Instance.offlineCoins.Count)
                    {
                        nextLv = DataCtrl.Instance.offlineCoinsLv;
                    }
                    addValueText.text = "+" + (DataCtrl.Instance.offlineCoins[nextLv].bonus - DataCtrl.Instance.offlineCoins[DataCtrl.Instance.offlineCoinsLv].bonus).ToString("0.0");
                    DataCtrl.Instance.SetUpgradeLv(dropData.id);
                }
                break;
            default:
                break;
        }
        // The popup is activated on every call, whichever case ran.
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// Uses the same display-and-grant cases as ShowDrop for the next queued drop after CloseDrop.
    /// It reads the list's last entry, leaves the queue and isChest unchanged, and relies on the
    /// popup already being active.
    /// </summary>
    private void ShowDrops(List<DropData> list)
    {
        dropData = list[list.Count-1];
        dropType = dropData.dropType;
        switch (dropType)
        {
            case DropType.COIN://金币
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(true);
                    upgradeProp.SetActive(false);
                    dropImage.overrideSprite = gold;
                    dropCount.text = "X " + dropData.num;
                    // The coins are added as soon as this drop comes up, before the player taps
                    // collect.
                    GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoinsAndRefreshUpgrade(dropData.num);
                }
                break;
            case DropType.NOADSCOIN://金币
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(false);
                    dropImage.overrideSprite = gold;
                    dropCount.text = "X " + dropData.num;
                    GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoinsAndRefreshUpgrade(dropData.num);
                }
                break;
            case DropType.SKIN://皮肤
                if (dropData.id > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(false);
                    dropImage.overrideSprite = scenes[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    DataCtrl.Instance.SetSceneUnlocked(dropData.id);
                }
                break;
            case DropType.CAR://角色
                if (dropData.id > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(false);
                    dropImage.overrideSprite = cars[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    DataCtrl.Instance.SetCarUnlocked(dropData.id);
                }
                break;
            case DropType.SPEEDLV://攻速升级
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(true);
                    dropImage.overrideSprite = upgradeLvs[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    lvDescText.text = DataCtrl.Instance.localizationData.level + ":";
                    currLvText.text = DataCtrl.Instance.fireSpeedLv.ToString();
                    descText.text = DataCtrl.Instance.localizationData.speed + ":";
                    currValueText.text = (DataCtrl.Instance.fireSpeeds[DataCtrl.Instance.fireSpeedLv].speed + DataCtrl.Instance.commonData.initFireSpeed).ToString();
                    int nextLv = DataCtrl.Instance.fireSpeedLv + 1;
                    if (nextLv >= DataCtrl.Instance.fireSpeeds.Count)
                    {
                        nextLv = DataCtrl.Instance.fireSpeedLv;
                    }
 
                    // As in ShowDrop, this step is printed without a format string, unlike the
                    // three other upgrade types.
                    addValueText.text = "+" + (DataCtrl.Instance.fireSpeeds[nextLv].speed - DataCtrl.Instance.fireSpeeds[DataCtrl.Instance.fireSpeedLv].speed);
                    DataCtrl.Instance.SetUpgradeLv(dropData.id);
                }
                break;
            case DropType.POWERLV://攻击升级
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(true);
                    dropImage.overrideSprite = upgradeLvs[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    lvDescText.text = DataCtrl.Instance.localizationData.level + ":";
                    currLvText.text = DataCtrl.Instance.firePowerLv.ToString();
                    descText.text = DataCtrl.Instance.localizationData.power + ":";
                    currValueText.text = DataCtrl.Instance.firePowers[DataCtrl.Instance.firePowerLv].power.ToString();
                    int nextLv = DataCtrl.Instance.firePowerLv + 1;
                    if (nextLv >= DataCtrl.Instance.firePowers.Count)
                    {
                        nextLv = DataCtrl.Instance.firePowerLv;
                    }
                    addValueText.text = "+" + (DataCtrl.Instance.firePowers[nextLv].power - DataCtrl.Instance.firePowers[DataCtrl.Instance.firePowerLv].power).ToString("0.0");
                    DataCtrl.Instance.SetUpgradeLv(dropData.id);
                }
                break;
            case DropType.COINSLV://金币升级
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(true);
                    dropImage.overrideSprite = upgradeLvs[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    lvDescText.text = DataCtrl.Instance.localizationData.level + ":";
                    currLvText.text = DataCtrl.Instance.coinsUpgradeLv.ToString();
                    descText.text = DataCtrl.Instance.localizationData.coins + ":";
                    currValueText.text = DataCtrl.Instance.coinsUpgrades[DataCtrl.Instance.coinsUpgradeLv].bonus.ToString();
                    int nextLv = DataCtrl.Instance.coinsUpgradeLv + 1;
                    if (nextLv >= DataCtrl.Instance.coinsUpgrades.Count)
                    {
                        nextLv = DataCtrl.Instance.coinsUpgradeLv;
                    }
                    addValueText.text = "+" + (DataCtrl.Instance.coinsUpgrades[nextLv].bonus - DataCtrl.Instance.coinsUpgrades[DataCtrl.Instance.coinsUpgradeLv].bonus).ToString("0.0");
                    DataCtrl.Instance.SetUpgradeLv(dropData.id);
                }
                break;
            case DropType.OFFLINELV://离线奖励升级
                if (dropData.num > 0)
                {
                    doubleObj.SetActive(false);
                    upgradeProp.SetActive(true);
                    dropImage.overrideSprite = upgradeLvs[dropData.id];
                    dropCount.text = "X " + dropData.num;
                    lvDescText.text = DataCtrl.Instance.localizationData.level + ":";
                    currLvText.text = DataCtrl.Instance.offlineCoinsLv.ToString();
                    descText.text = DataCtrl.Instance.localizationData.offline + ":";
                    currValueText.text = DataCtrl.Instance.offlineCoins[DataCtrl.Instance.offlineCoinsLv].bonus.ToString();
                    int nextLv = DataCtrl.Instance.offlineCoinsLv + 1;
                    if (nextLv >= DataCtrl.Instance.offlineCoins.Count)
                    {
                        nextLv = DataCtrl.Instance.offlineCoinsLv;
                    }
                    addValueText.text = "+" + (DataCtrl.Instance.offlineCoins[nextLv].bonus - DataCtrl.Instance.offlineCoins[DataCtrl.Instance.offlineCoinsLv].bonus).ToString("0.0");
                    DataCtrl.Instance.SetUpgradeLv(dropData.id);
                }
                break;
            default:
                break;
        }
    }

    public void CloseDrop()
    {
        // A call is accepted only when Time.time is past nextTime, and nextTime then moves one
        // touchInterval ahead. Example: a close at 10.0 s blocks further closes until after 11.0
        // s.
        if (Time.time > nextTime) {
            nextTime = Time.time + touchInterval;
        }
        else
        {
            return;
        }
        // Removes the drop just shown. dropType still holds that drop's type for the effects
        // below.
        dropList.RemoveAt(dropList.Count - 1);
        switch (dropType)
        {
            case DropType.COIN:
            case DropType.NOADSCOIN:
                // For COIN and NOADSCOIN this only plays the pickup sound and glitter effect; the
                // coins were already added when the drop was shown.
                AudioCtrl.Instance.PlaySfx(AudioType.COINPICK);
                ParticlePool.Instance.SetCoinsExtra(false);
                GameObject glittering = ParticlePool.Instance.GetPooledObject(Vector3.zero, 2);
                glittering.SetActive(true);
                break;
            default:
                break;
        }
        // If the queue is empty, the popup closes, opening the game-over panel first for chest
        // drops. Otherwise the next entry is shown and granted immediately.
        if (dropList.Count == 0)
        {
            if (isChest)
            {
                GameObject.Find("Canvas/StartObject/OverPanel").GetComponent<OverPanel>().ShowGameOver();
            }
            this.gameObject.SetActive(false);
        }
        else
        {
            ShowDrops(dropList);
        }
    }

    public void BtnDoubleCoins()
    {
        // Only plain COIN drops can be doubled. Update picks up the ad's result.
        if(dropType == DropType.COIN)
        {
            SdkCtrl.Instance.ShowAds(SdkCtrl.ad_dropDouble);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Update runs only while the popup is active and reads the same static SdkCtrl flags that
        // ChestOpen polls. It acts only while a COIN drop is on screen.
        if (SdkCtrl.isRewardAdClosed && dropType == DropType.COIN)
        {
            if (SdkCtrl.isRewardAdGiven == 1)
            {
                SdkCtrl.Instance.ResetRewardState();
                // Pays dropData.num a second time, so a 200-coin drop yields 400 in total.
                GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoinsAndRefreshUpgrade(dropData.num);
                AudioCtrl.Instance.PlaySfx(AudioType.COINPICK);
                ParticlePool.Instance.SetCoinsExtra(true);
                GameObject glittering = ParticlePool.Instance.GetPooledObject(Vector3.zero, 2);
                glittering.SetActive(true);
                if (isChest)
                {
                    GameObject.Find("Canvas/StartObject/OverPanel").GetComponent<OverPanel>().ShowGameOver();
                }
                // CloseDrop still applies its debounce. If a close was accepted less than
                // touchInterval ago, this call returns without removing the drop.
                this.CloseDrop();
            }
        }
    }
}
