using UnityEngine;

public class LocalAds : MonoBehaviour
{
    public GameObject[] adList;
    private int adsId;
    // Start is called before the first frame update
    void Start()
    {
        if(!DataCtrl.Instance.localAdsVisable)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
            adsId = Random.Range(0, adList.Length);
            ShowLocalAds();
        }
    }

    private void ShowLocalAds()
    {
        for(int i=0;i< adList.Length; i++)
        {
            if(i == adsId)
            {
                adList[i].SetActive(true);
            }
            else
            {
                adList[i].SetActive(false);
            }
        }
    }

    public void OpenAds()
    {
        string url = DataCtrl.Instance.localAdsLists[adsId].appstore;
#if UNITY_EDITOR || UNITY_STANDALONE_WIN
        url = DataCtrl.Instance.localAdsLists[adsId].gp;
#elif UNITY_ANDROID
        url = DataCtrl.Instance.localAdsLists[adsId].gp;
#elif UNITY_IOS
        url = DataCtrl.Instance.localAdsLists[adsId].appstore;
#endif
        Application.OpenURL(url);
    }

    public void CloseAds()
    {
        DataCtrl.Instance.localAdsVisable = false;
        this.gameObject.SetActive(false);
    }

}
