/*
 * Drives the level/endless mode selector. Start fills both button captions from the localization
 * data and paints the current choice. OnBtnMode first blocks endless mode until the stage
 * requirement is met. It then saves a changed mode and marks endless as opened on first entry.
 * Last, it repaints the buttons and asks the canvas UICtrl to switch modes. ShowMode reads
 * DataCtrl.Instance.currentMode, so it must run after that value has been updated.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mode : MonoBehaviour
{
    public Button btnLevel;
    public Button btnEndless;
    public Text modeLevelText;
    public Text modeEndlessText;
    public Sprite btnNormal;
    public Sprite btnSelectd;
    // Use this for initialization
    void Start()
    {
        modeLevelText.text = DataCtrl.Instance.localizationData.modeLevel;
        modeEndlessText.text = DataCtrl.Instance.localizationData.modeEndless;
        ShowMode();
    }

    public void OnBtnMode(int mode)
    {
        // Gate example with endlessModeOpenLV = 5: currentStage 3 gives 4 < 5, so a message is
        // shown and nothing changes; currentStage 4 gives 5, which passes.
        if (mode == (int)GameMode.endless && (DataCtrl.Instance.currentStage + 1) < DataCtrl.Instance.commonData.endlessModeOpenLV)
        {
            Msg.Instance.ShowMsg(UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.localizationData.endlessOpen, DataCtrl.Instance.commonData.endlessModeOpenLV));
            return;
        }
        // Tapping the mode that is already active does nothing: no sound, no save and no
        // ChangeMode.
        if (mode != DataCtrl.Instance.currentMode)
        {
            AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
            DataCtrl.Instance.currentMode = mode;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTMODE, DataCtrl.Instance.currentMode);
            // endlessOpend 0 means endless was never entered; setting it to 1 makes
            // RefreshEndlessTips hide that red dot.
            if (mode == (int)GameMode.endless && DataCtrl.Instance.endlessOpend == 0)
            {
                DataCtrl.Instance.endlessOpend = 1;
                DataCtrl.Instance.WriteUserLocalIntData(DataObject.ENDLESSOPEND, DataCtrl.Instance.endlessOpend);
                RedDotTips.Instance.RefreshEndlessTips();
            }
            ShowMode();
            GameObject.Find("Canvas").GetComponent<UICtrl>().ChangeMode();
        }
    }

    private void ShowMode()
    {
        // The selected button's label (its first child) turns cyan and the other turns white; a
        // currentMode matching neither leaves both buttons unchanged.
        if (DataCtrl.Instance.currentMode == (int)GameMode.level)
        {
            btnLevel.GetComponent<Image>().sprite = btnSelectd;
            btnLevel.transform.GetChild(0).GetComponent<Text>().color = new Color(0 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
            btnEndless.GetComponent<Image>().sprite = btnNormal;
            btnEndless.transform.GetChild(0).GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
        }
        else if (DataCtrl.Instance.currentMode == (int)GameMode.endless)
        {
            btnLevel.GetComponent<Image>().sprite = btnNormal;
            btnLevel.transform.GetChild(0).GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
            btnEndless.GetComponent<Image>().sprite = btnSelectd;
            btnEndless.transform.GetChild(0).GetComponent<Text>().color = new Color(0 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
        }
    }
}
