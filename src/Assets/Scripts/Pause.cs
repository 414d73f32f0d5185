/*
 * Runs the in-game pause menu. Start fills the labels and reads the best score for the current
 * mode and the current score when the panel is first enabled. OnBtnPause pauses the boss or normal
 * music, shows the panel and sets timeScale to 0. OnBtnResume reverses those steps. OnBtnRestart
 * may show an interstitial and then restarts through UtilsCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    public Text best;
    public Text score;
    public Text bestText;
    public Text scoreText;
    public Text resumeText;
    public Text homeText;

    // Use this for initialization
    void Start()
    {
        bestText.text = DataCtrl.Instance.localizationData.highestScore;
        scoreText.text = DataCtrl.Instance.localizationData.score;
        resumeText.text = DataCtrl.Instance.localizationData.continues;
        homeText.text = DataCtrl.Instance.localizationData.home;
        // Level mode shows bestScore and endless shows bestScoreEndless.
        best.text = (DataCtrl.Instance.currentMode==(int)GameMode.level?DataCtrl.Instance.bestScore:DataCtrl.Instance.bestScoreEndless) + "";
        score.text = GameObject.Find("Canvas").GetComponent<UICtrl>().GetScoreCount()+ "";
    }

    void Update()
    {

    }

    public void OnBtnPause()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetBossMode() == BossModeStatus.BOSSGAMGING)
        {
            AudioCtrl.Instance.PauseBgm(AudioType.BGMBOSS);
        }
        else
        {
            AudioCtrl.Instance.PauseBgm(AudioType.BGMNORMAL);
        }
        gameObject.SetActive(true);
        // A timeScale of 0 freezes deltaTime-driven updates, so gameplay and the online reward
        // count stop until resume.
        Time.timeScale = 0;
    }

    public void OnBtnResume()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        gameObject.SetActive(false);
        Time.timeScale = 1;
        // The boss state is checked again here, so resume picks up whichever music matches the
        // state now.
        if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetBossMode() == BossModeStatus.BOSSGAMGING)
        {
            AudioCtrl.Instance.ResumeBgm(AudioType.BGMBOSS);
        }
        else
        {
            AudioCtrl.Instance.ResumeBgm(AudioType.BGMNORMAL);
        }
    }

    public void OnBtnRestart()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        if (UtilsCtrl.Instance.CanShowInstAds(1))
        {
            SdkCtrl.Instance.ShowAds(SdkCtrl.ad_int);
        }
        UtilsCtrl.Instance.Restart();
    }
}
