/*
 * Holds the red-dot hint objects as a singleton that other screens refresh. Start sets the tryout
 * label and refreshes the weapon, car, ads, daily and endless dots. The online dot is set only by
 * Offline. The weapon dot depends on a random roll and is only ever turned on here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class RedDotTips : MonoBehaviour
{
    private static RedDotTips redDotInstance = null;

    public static RedDotTips Instance
    {
        get
        {
            return redDotInstance;
        }
    }

    public GameObject adsTips;
    public GameObject skinTips;
    public GameObject carTips;
    public GameObject dailyTips;
    public GameObject onlineTips;
    public GameObject endlessTips;
    public GameObject weaponTips;
    public Text freeText;

    void Awake()
    {
        redDotInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        freeText.text = DataCtrl.Instance.localizationData.tryout;
        // This must come before RefreshCarTips, which reads whether weaponTips is active.
        RefreshWeaponTryout();
        RefreshCarTips();
        RefreshAdsTips();
        RefreshDailyTips();
        RefreshEndlessTips();
    }

    public void RefreshWeaponTryout()
    {
        // Weapon levels, play count, an available weapon and a roll must all pass; example:
        // weaponTryoutRate "30" gives about a 30 % chance per call.
        if ((DataCtrl.Instance.fireSpeedLv + DataCtrl.Instance.firePowerLv) >= DataCtrl.Instance.commonData.weaponTryoutLevel && DataCtrl.Instance.playTimes >= DataCtrl.Instance.commonData.weaponTryoutPlayTimes && DataCtrl.Instance.HasWeaponAvailable() && Random.Range(0f, 100f) <= float.Parse(DataCtrl.Instance.commonData.weaponTryoutRate, CultureInfo.InvariantCulture))
        {
            DataCtrl.Instance.tryoutWeapon = UtilsCtrl.Instance.GetWeaponTryoutId();
            weaponTips.SetActive(true);
        }
    }

    public void RefreshCarTips()
    {
        // An offered weapon tryout lights the car dot too.
        if (weaponTips.activeInHierarchy)
        {
            carTips.SetActive(true);
        }
        else
        {
            bool isShowCarTips = false;
            // Cars 7 to 9 light the dot when locked and their tryout is not yet used (state 2).
            for (int i = 7; i < 10; i++)
            {
                if (DataCtrl.Instance.GetCarTryout(i) != 2 && DataCtrl.Instance.GetCarState(i) == 0)
                {
                    isShowCarTips = true;
                    break;
                }
            }
            carTips.SetActive(isShowCarTips);
        }
    }

    public void RefreshAdsTips()
    {
        adsTips.SetActive(DataCtrl.Instance.noAds == (int)State.no);
    }

    public void RefreshOnlineTips(bool isShow)
    {
        onlineTips.SetActive(isShow);
    }

    public void RefreshDailyTips()
    {
        dailyTips.SetActive(UtilsCtrl.Instance.CanSignIn());
    }

    public void RefreshEndlessTips()
    {
        // Lit only before endless is first entered and once the same stage gate as Mode.OnBtnMode
        // passes.
        endlessTips.SetActive( DataCtrl.Instance.endlessOpend == 0 && !((DataCtrl.Instance.currentStage + 1) < DataCtrl.Instance.commonData.endlessModeOpenLV));
    }

    void Update()
    {

    }
}
