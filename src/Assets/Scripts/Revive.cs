/*
 * Runs a revive countdown panel. Start reads the countdown length from common data, computes a
 * coin reward and fills the localized texts. Update then drains a radial progress bar in real
 * time. If the timer runs out or the player declines, NoThanks shows the game-over panel. If
 * Reveie is pressed, a rewarded ad is requested and Update instead polls the SDK's reward flags
 * each frame. A granted reward resumes the matching background music, clears the bullet, enemy,
 * particle and shake pools, applies mode-specific recovery and adds the coins; a closed ad without
 * a reward shows the game-over panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class Revive : MonoBehaviour
{
    public GameObject btnSkip;
    public Image progress;
    public Text noThanks;
    public Text reviveText;
    public Text reviveTime;
    public Text reviveCoinsText;

    private int reviveCoins;
    private float timeCount;
    /// <summary>
    /// Set once Reveie is pressed; it switches Update from counting down to polling the ad result.
    /// </summary>
    private bool isRevive;

    private float timeTotal;

    void Start()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UICOUNTDOWN);
        btnSkip.SetActive(false);
        // The setting is stored as a string, so it is parsed with the invariant culture to read a
        // dot as the decimal point whatever the device locale.
        timeTotal = float.Parse(DataCtrl.Instance.commonData.reviveTime, CultureInfo.InvariantCulture);
        timeCount = timeTotal;
        progress.fillAmount = 1.0f;
        // The reward grows with damage per second and stage: a DPS of 100 at stage 2 gives ceil(90
        // + 150) = 240 coins.
        reviveCoins = Mathf.CeilToInt(DataCtrl.Instance.GetDps(false) * 0.9f + (DataCtrl.Instance.currentStage  + 1 ) * 50);
        reviveCoinsText.text = "+" + reviveCoins;
        reviveTime.text = timeCount + string.Empty;

        reviveText.text = DataCtrl.Instance.localizationData.revive;
        noThanks.text = DataCtrl.Instance.localizationData.nothanks;
    }

    private void SetProgress(float fill)
    {
        progress.fillAmount = fill;
        reviveTime.text = Mathf.CeilToInt(timeCount) + string.Empty;
    }

    void Update()
    {        
        if (isRevive == false)
        {
            // Unscaled time keeps the countdown running even when Time.timeScale is zero.
            timeCount -= Time.unscaledDeltaTime;
            // Subtracting delta/timeTotal each frame empties the bar at the same moment timeCount
            // reaches zero.
            SetProgress(progress.fillAmount - Time.unscaledDeltaTime / timeTotal);
            if (timeCount <= 0.0f)
            {
                NoThanks();
            }
            else if(timeCount <= (timeTotal / 2.0f) && btnSkip.activeInHierarchy == false)
            {
                // The skip option appears once half the countdown has passed, for example after
                // 2.5 s of a 5 s timer.
                btnSkip.SetActive(true);
            }

            
        }
        else
        {
            if (SdkCtrl.isRewardAdClosed && SdkCtrl.isRewardAdGiven == 1)
            {
                
                // Clearing the flags first keeps later frames from running this branch again.
                SdkCtrl.Instance.ResetRewardState();
                if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetBossMode() == BossModeStatus.BOSSGAMGING){
                    AudioCtrl.Instance.ResumeBgm(AudioType.BGMBOSS);
                }
                else
                {
                    AudioCtrl.Instance.ResumeBgm(AudioType.BGMNORMAL);
                }
                GameObject.Find("Canvas/StartObject/OverPanel").GetComponent<OverPanel>().Show(OverType.SUCCESS);
                BulletsPool.Instance.clear();
                EnemysPool.Instance.clear();
                ParticlePool.Instance.clear();
                ShakeCtrl.Instance.clear();

                if (DataCtrl.Instance.currentMode == (int)GameMode.NORMAL)
                {
                    GameObject.Find("BossObject").GetComponent<BossCtrl>().ReleaseAllSkills();
                    if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetBossMode() != BossModeStatus.BOSSGAMGING)
                    {
                        GameObject.Find("Canvas").GetComponent<UICtrl>().AddEnemyKilledAmount(true);
                    }
                    
                }
                else if (DataCtrl.Instance.currentMode == (int)GameMode.ENDLESS)
                {
                    GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().HideBossBuff();
                    GameObject.Find("Canvas").GetComponent<UICtrl>().RefreshEndlessLife(2);
                    DataCtrl.Instance.endlessReviveTime = Time.time;
                }
                GameObject.Find("Canvas").GetComponent<UICtrl>().AddCoins(reviveCoins,true);
            }
            else if(SdkCtrl.isRewardAdClosed && SdkCtrl.isRewardAdGiven != 1)
            {              
                SdkCtrl.Instance.ResetRewardState();
                GameObject.Find("Canvas/StartObject/OverPanel").GetComponent<OverPanel>().Show(OverType.OVER);
            }
        }
    }

    //原地复活
    public void Reveie()
    {
        isRevive = true;      
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        AudioCtrl.Instance.StopSfx(AudioType.UICOUNTDOWN);
        SdkCtrl.Instance.ShowAds(SdkCtrl.ad_reward);
        
    }

    public void NoThanks()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        AudioCtrl.Instance.StopSfx(AudioType.UICOUNTDOWN);
        CoinsPool.Instance.clear();
        GameObject.Find("Canvas/StartObject/OverPanel").GetComponent<OverPanel>().Show(OverType.OVER);
    }
}
