/*
 * Chest popup. Init calls EnemysPool's hideNum, passes the chest id to the ChestOpen on chestProp,
 * and shows the popup. BtnOpen hides the open button and sets the chest Animator's AnimState to 1.
 * BtnSkip opens the game-over panel and hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chest : MonoBehaviour
{
    public GameObject btnSkip;
    public GameObject btnOpen;
    public GameObject chestProp;
    public Text openText;
    // Start is called before the first frame update
    void Start()
    {
        openText.text = DataCtrl.Instance.localizationData.open;
    }

    public void Init(int chestId)
    {
        EnemysPool.Instance.hideNum();
        chestProp.GetComponent<ChestOpen>().Init(chestId);
        this.gameObject.SetActive(true);
    }

    public void BtnOpen()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        btnOpen.SetActive(false);
        chestProp.GetComponent<Animator>().SetInteger("AnimState", 1);
  
    }
    public void BtnSkip()
    {
        AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
        GameObject.Find("Canvas/StartObject/OverPanel").GetComponent<OverPanel>().ShowGameOver();
        this.gameObject.SetActive(false);
    }
}
