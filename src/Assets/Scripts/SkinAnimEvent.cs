/*
 * Runs the skin (scene) selection panel. BtnSkins opens it from DataCtrl.currentScene, marks each
 * locked skin with its unlock progress and moves the selection marker. OnBtnSkin applies an
 * unlocked skin's background sprite and front object and saves it as the current scene, or shows
 * the unlock requirement for a locked one. ShowSkin applies a scene's visuals for a level without
 * saving it. currScene is the panel's local selection and can point at a locked skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinAnimEvent : MonoBehaviour
{
    public Text skinTitle;
    public GameObject background;
    public Text unlockDesc;
    public Transform selected;
    public GameObject[] frontObjs;
    public GameObject[] skins;
    public Sprite[] sprite;

    private int currScene;

    // Start is called before the first frame update
    void Start() { 
        skinTitle.text = DataCtrl.Instance.localizationData.skinSelect;
    }
    public void BtnSkins()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        HideLocked();
        gameObject.SetActive(true);
        currScene = DataCtrl.Instance.currentScene;
        ShowSkinState();
        ShowSelected();
    }

    private void HideLocked()
    {
        unlockDesc.text = string.Empty;
    }

    public void OnBtnSkin(int skinNum)
    {
        
        // Negative numbers and a tap on the skin already selected are ignored, so no sound plays
        // and nothing is refreshed.
        if (skinNum < 0 || currScene == skinNum)
        {
            return;
        }
        
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        HideLocked();
        // The marker moves even onto a locked skin, while DataCtrl.currentScene changes only in
        // the unlocked branch below.
        currScene = skinNum;
        if (DataCtrl.Instance.GetSceneState(skinNum) != 0)
        {
            if(sprite[skinNum] != null)
            {
                background.GetComponent<SpriteRenderer>().sprite = sprite[skinNum];
            }            
            ShowFront(skinNum);
            DataCtrl.Instance.currentScene = skinNum;
            DataCtrl.Instance.WriteUserLocalIntData(DataObject.CURRENTSCENE,DataCtrl.Instance.currentScene);
            DataCtrl.Instance.currLevelSceneId = DataCtrl.Instance.currentScene;

        }
        else
        {
            // The localized template is chosen by the skin's unlock type and filled with its parm1
            // value.
            unlockDesc.text =
                UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.GetSceneUnlockedTypeString(DataCtrl.Instance.sceneLists[skinNum].type),
                DataCtrl.Instance.sceneLists[skinNum].parm1);
            
        }
        ShowSelected();
    }

    public void ShowSkin(int sceneId)
    {
        if(sceneId == -1)
        {
            // -1 selects the last sprite: with five sprites it becomes index 4.
            sceneId = sprite.Length - 1;
        }
        if(sprite[sceneId] != null)
        {
            background.GetComponent<SpriteRenderer>().sprite = sprite[sceneId];
        }
        ShowFront(sceneId);
        DataCtrl.Instance.currLevelSceneId = sceneId;
    }

    private void ShowFront(int sceneId)
    {
        for(int i = 0; i < frontObjs.Length; i++)
        {
            frontObjs[i].SetActive(false);
        }
        frontObjs[sceneId].SetActive(true);
    }
    //显示皮肤状态
    private void ShowSkinState()
    {
        // Index 0 is skipped. For each locked skin, child 0 is a fill image and child 1 a
        // current/total label such as 3/10.
        for (int i = 1; i < DataCtrl.Instance.sceneLists.Count; i++)
        {
            if (DataCtrl.Instance.GetSceneState(i) == 0)
            {
                skins[i].transform.GetChild(0).gameObject.SetActive(true);
                ProgressData progressData = DataCtrl.Instance.GetSceneUnLockProgress(i);
                skins[i].transform.GetChild(0).GetComponent<Image>().fillAmount = progressData.progress;
                skins[i].transform.GetChild(1).GetComponent<Text>().text = progressData.current + "/" + progressData.total;

            }else
            {
                skins[i].transform.GetChild(0).gameObject.SetActive(false);
                skins[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    //显示选择标记
    private void ShowSelected()
    {
        selected.position = skins[currScene].transform.position;
    }

    public void BtnBack()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);  
        gameObject.SetActive(false);
    }
}
