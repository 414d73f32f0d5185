/*
 * Holds the string keys for player settings and saved progress; UtilsCtrl passes STARSAMOUNT to
 * DataCtrl.WriteUserLocalIntData as the key for the star total.
 */
using UnityEngine;

/// <summary>
/// Members are static but neither readonly nor const, so any code can reassign a key at runtime,
/// and later reads and writes would then use the new string.
/// </summary>
public class DataObject {
    //Setting
    public static string VIBRATE = "vibrate";
    public static string SOUNDOFF = "soundOff";

    /// <summary>
    /// The string values, not the field names, are the stored keys: changing a string makes
    /// DataCtrl.WriteUserLocalIntData write under a new key, and values saved under the old one are
    /// no longer reached through this class.
    /// </summary>
    public static string BESTSCORE = "bestScore";
    public static string BESTENDLESSTIME = "bestEndlessTime";
    public static string COINSAMOUNT = "coinsAmount";
    public static string STARSAMOUNT = "starsAmount";
    public static string FIRESPEEDLV = "fireSpeedLv";
    public static string FIREPOWERLV = "firePowerLv";
    public static string COINSUPGRADELV = "coinsUpgradeLv";
    public static string OFFLINECOINSLV = "offlineCoinsLv";
    public static string WEAPON1LV = "weapon1Lv";
    public static string WEAPON2LV = "weapon2Lv";
    public static string WEAPON3LV = "weapon3Lv";
    public static string WEAPON4LV = "weapon4Lv";
    public static string CURRENTSCENE = "currentScene";
    /// <summary>
    /// The field name and the stored key differ here: REGISTERDATE maps to userRegisterTime.
    /// </summary>
    public static string REGISTERDATE = "userRegisterTime";
    public static string LOGINTIME = "loginTime";
    public static string LASTSIGNINTIME = "lastSignInTime";
    public static string DAILYREWARD = "dailyReward";
    public static string SELECTEDTANK = "selectedTank";
    public static string SELECTEDWEAPON = "selectedWeapon";
    public static string CARSTATE = "carState";
    public static string SCENESTATE = "sceneState";
    public static string WEAPONSTATE = "weaponState";
    public static string CURRENTSTAGE = "currentStage";
    public static string VIDEOADSAMOUNT = "videoAdsAmount";
    public static string DOUBLEADSAMOUNT = "doubleAdsAmount";
    public static string CONTINUOUSLOGINDAYS = "continuousLoginDays";
    public static string LOGINDAYS = "loginDays";
    public static string LASTLOGINTIME = "lastLoginTime";
    public static string BROKENBALLS = "brokenBalls";
    public static string CURRENTMODE = "currentMode"; 
    public static string BESTSCOREENDLESS = "bestScoreEndless";
    public static string NOADS = "noAds";
    public static string RESTORED = "restored";
    public static string ENDLESSOPEND = "endlessOpend";
    public static string CARTRYOUT = "carTryout";
    public static string PLAYTIMES = "playTimes";
}
