/*
 * Drives the settings panel. Start fills the localized labels and shows the sound and vibration
 * switches from the values held in DataCtrl, where 0 means on and 1 means off. Each toggle button
 * flips its value, saves it with WriteUserLocalIntData and redraws its switch. The sound refresh
 * also starts or stops the normal background music. Opening the panel decides whether the home
 * button, which calls UtilsCtrl.Restart, is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject vibrateOn;
    public GameObject vibrateOff;
    public GameObject home;

    public Text homeText;
    public Text titleText;
    public Text vibrateText;
    public Text soundText;
    public Text vibrateOnText;
    public Text vibrateOffText;
    public Text soundOnText;
    public Text soundOffText;

    void Start()
    {
        //translate
        homeText.text = DataCtrl.Instance.localizationData.home;
        titleText.text = DataCtrl.Instance.localizationData.settings;
        vibrateText.text = DataCtrl.Instance.localizationData.vibrate;
        soundText.text =  DataCtrl.Instance.localizationData.sound;
        vibrateOnText.text = DataCtrl.Instance.localizationData.on;
        vibrateOffText.text = DataCtrl.Instance.localizationData.off;
        soundOnText.text = DataCtrl.Instance.localizationData.on;
        soundOffText.text = DataCtrl.Instance.localizationData.off;


        SetSound();
        SetVibrate();
    }

    //设置音乐开关
    private void SetSound()
    {
        // This runs from Start as well as after each toggle, so opening the panel with sound on
        // also calls PlayBgm for the normal track.
        if (DataCtrl.Instance.soundOff == 0)
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);

            AudioCtrl.Instance.PlayBgm(AudioType.BGMNORMAL);
        }
        else
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
            AudioCtrl.Instance.StopSfx(AudioType.BGMNORMAL);
        }
    }

    //设置振动开关
    private void SetVibrate()
    {
        vibrateOn.SetActive(DataCtrl.Instance.vibrate == 0);
        // This reads the on switch's active state set just above, which matches the setting only
        // while the panel itself is active in the hierarchy.
        vibrateOff.SetActive(!vibrateOn.activeInHierarchy);
    }

    public void BtnSound()
    {

        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        if (DataCtrl.Instance.soundOff == 0)
        {
            DataCtrl.Instance.soundOff = 1;
        }
        else
        {
            DataCtrl.Instance.soundOff = 0;
        }

        DataCtrl.Instance.WriteUserLocalIntData(DataObject.SOUNDOFF, DataCtrl.Instance.soundOff);
        SetSound();
    }

    public void BtnVibrate()
    {

        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        if (DataCtrl.Instance.vibrate == 0)
        {
            DataCtrl.Instance.vibrate = 1;
        }
        else
        {
            DataCtrl.Instance.vibrate = 0;
        }

        DataCtrl.Instance.WriteUserLocalIntData(DataObject.VIBRATE, DataCtrl.Instance.vibrate);
        SetVibrate();
    }

    public void BtnHome()
    {
        UtilsCtrl.Instance.Restart();
    }

    public void OnBtnSettings()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        gameObject.SetActive(true);
        GameStatus gameStatus = GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetStatus();
        // Home is offered only during play or one of the boss phases; in any other status, such as
        // READY, it stays hidden.
        home.SetActive(gameStatus == GameStatus.GAMING || gameStatus == GameStatus.BOSSREADY
            || gameStatus == GameStatus.BOSSCOMMING || gameStatus == GameStatus.BOSSING);
    }

    public void OnBtnBack()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        gameObject.SetActive(false);
    }
}
