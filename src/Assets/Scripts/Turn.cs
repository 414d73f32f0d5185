using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Wheel panel: a watched chest ad triggers one spin, then the reward for the chosen slot.
/// </summary>
public class Turn : MonoBehaviour
{
    public Text getText;
    public Text freeText;
    public Button btnGet;
    public Button btnFree;
    public Transform items;
    private bool turned;
    private bool turning;
    List<int> counts = new List<int>();
    // Start is called before the first frame update
    void Start()
    {
        getText.text = DataCtrl.Instance.localizationData.collect;
    }

    public void BtnOpen()
    {
        gameObject.SetActive(true);
        counts.Clear();
        // turnTableLists must have at least as many entries as items has children, in the same
        // order.
        for(int i = 0; i < items.childCount; i++)
        {
            Transform tr = items.GetChild(i);
            int count = 1;
            if (DataCtrl.Instance.turnTableLists[i].type == 1)
            {
                // For example, with dps 500, param 0.01 and loginDays 3 this is 1500 × 0.01 × 3 =
                // 45 coins. A loginDays of 0 gives 0.
                count = Mathf.CeilToInt((1000.0f + DataCtrl.Instance.GetDps(false)) * DataCtrl.Instance.turnTableLists[i].param * DataCtrl.Instance.loginDays);
            }
            tr.GetChild(1).GetComponent<Text>().text = "X " + count;
            counts.Add(count);
        }
    }

    private void TurnTable()
    {
        turning = true;
        int id = UtilsCtrl.Instance.GetTurn();
        // This is integer division: with 8 slots, id 3 gives 135; with 7 slots, id 1 gives 51.
        float angle = id * 360 / items.childCount;
        Sequence sequence = DOTween.Sequence();
        // Six quick half-turns of 0.1s each, then 1s to settle at the chosen slot's angle.
        sequence.Append(items.transform.DOLocalRotate(new Vector3(0, 0, 180), 0.1f, RotateMode.Fast));
        sequence.Append(items.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.1f, RotateMode.Fast));
        sequence.Append(items.transform.DOLocalRotate(new Vector3(0, 0, 540), 0.1f, RotateMode.Fast));
        sequence.Append(items.transform.DOLocalRotate(new Vector3(0, 0, 720), 0.1f, RotateMode.Fast));
        sequence.Append(items.transform.DOLocalRotate(new Vector3(0, 0, 900), 0.1f, RotateMode.Fast));
        sequence.Append(items.transform.DOLocalRotate(new Vector3(0, 0, 1080), 0.1f, RotateMode.Fast));
        sequence.Append(items.transform.DOLocalRotate(new Vector3(0, 0, angle), 1f, RotateMode.Fast));
        sequence.AppendCallback(() =>
        {
            ShowReward(id);
        });
        sequence.Play();
    }

    private void ShowReward(int id)
    {
        List<DropData> dropDatas = new List<DropData>();
        if (DataCtrl.Instance.turnTableLists[id].type == 1)
        {
            DropData dropData;
            dropData.dropType = DropType.COIN;
            dropData.id = 0;
            // counts is filled by BtnOpen, so ShowReward depends on BtnOpen having run first.
            dropData.num = counts[id];
            dropDatas.Add(dropData);
            UtilsCtrl.Instance.ShowDrop(dropDatas, false);
        }
        else if (DataCtrl.Instance.turnTableLists[id].type == 2)
        {
            DropData dropData;
            dropData.dropType = DropType.SPEEDLV;
            dropData.id = 0;
            dropData.num = 1;
            dropDatas.Add(dropData);
            UtilsCtrl.Instance.ShowDrop(dropDatas, false);
        }
        else if (DataCtrl.Instance.turnTableLists[id].type == 3)
        {
            DropData dropData;
            dropData.dropType = DropType.POWERLV;
            dropData.id = 1;
            dropData.num = 1;
            dropDatas.Add(dropData);
            UtilsCtrl.Instance.ShowDrop(dropDatas, false);
        }
        else if (DataCtrl.Instance.turnTableLists[id].type == 4)
        {
            DropData dropData;
            dropData.dropType = DropType.COINSLV;
            dropData.id = 2;
            dropData.num = 1;
            dropDatas.Add(dropData);
            UtilsCtrl.Instance.ShowDrop(dropDatas, false);
        }
        else if (DataCtrl.Instance.turnTableLists[id].type == 5)
        {
            DropData dropData;
            dropData.dropType = DropType.OFFLINELV;
            dropData.id = 3;
            dropData.num = 1;
            dropDatas.Add(dropData);
            UtilsCtrl.Instance.ShowDrop(dropDatas, false);
        }
        else if (DataCtrl.Instance.turnTableLists[id].type == 6)
        {
        }
        // Clears both flags so another ad can be watched, and snaps the wheel back to 0.
        turned = false;
        turning = false;
        items.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
    }

    public void BtnGet()
    {
        // Blocks repeat taps while an ad and its spin are pending.
        if (turned)
            return;

        // turned is set only when an ad is ready. Otherwise ShowAds reports a close without
        // reward, which Update ignores because turned is false.
        if (SdkCtrl.Instance.IsRewardAdsReady(SdkCtrl.ad_chest))
        {
            turned = true;
        }
        SdkCtrl.Instance.ShowAds(SdkCtrl.ad_chest);
    }
    public void BntBack()
    {
        // Closing is refused while the wheel is spinning.
        if (turning)
            return;
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (SdkCtrl.isRewardAdClosed && SdkCtrl.isRewardAdGiven == 1 && turned)
        {
            // The reward state is reset before spinning, so one watched ad gives exactly one spin.
            SdkCtrl.Instance.ResetRewardState();
            TurnTable();
        }
    }
}
