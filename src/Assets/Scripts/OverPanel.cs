/*
 * OverType names the three ways to leave play: success, pause and over. Show maps each to a game
 * status, which it passes to MyGame at the end. SUCCESS hides the panel and resumes in the boss
 * state or normal play. PAUSE pauses the music and offers a continue only when a reward ad is
 * ready; otherwise it falls through to OVER. OVER stops the music and offers a chest when one is
 * available and its ad is ready, or else shows the game-over view.
 */
using UnityEngine;

public enum OverType
{
    SUCCESS,
    PAUSE,
    OVER
}

public class OverPanel : MonoBehaviour
{
    public GameObject pauseObj;
    public GameObject overObj;
    public GameObject chestObj;

    public void Show(OverType overType)
    {
        // IDEL stays only if overType matches none of the branches below.
        GameStatus newStatus = GameStatus.IDEL;
        if (overType == OverType.SUCCESS)
        {
            gameObject.SetActive(false);
            if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetBossMode() == BossModeStatus.READY)
            {
                newStatus = GameStatus.BOSSREADY;
            }
            else if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetBossMode() == BossModeStatus.BOSSGAMGING)
            {
                newStatus = GameStatus.BOSSING;
            }
            else
            {
                newStatus = GameStatus.GAMING;
            }
        }
        else if (overType == OverType.PAUSE)
        {
            gameObject.SetActive(true);
            if (GameObject.Find("ScriptsMgr").GetComponent<MyGame>().GetBossMode() == BossModeStatus.BOSSGAMGING)
            {
                AudioCtrl.Instance.PauseBgm(AudioType.BGMBOSS);
            }
            else
            {
                AudioCtrl.Instance.PauseBgm(AudioType.BGMNORMAL);
            }
            newStatus = GameStatus.GAMEPAUSE;
            if (SdkCtrl.Instance.IsRewardAdsReady(SdkCtrl.ad_reward) == false)
            {
                // The return skips the GAMEPAUSE status here; the nested call has already set
                // GAMEOVER.
                Show(OverType.OVER);
                return;
            }
            else
            {
                pauseObj.SetActive(true);
                overObj.SetActive(false);
            }
        }
        else if (overType == OverType.OVER)
        {
            AudioCtrl.Instance.StopBgm();
            newStatus = GameStatus.GAMEOVER;
            
            // A negative id means no chest; Chest.Init then drives the view without this panel
            // being activated.
            int chestId = UtilsCtrl.Instance.GetChest();
            if (chestId >= 0 && SdkCtrl.Instance.IsRewardAdsReady(SdkCtrl.ad_chest))
            {
                pauseObj.SetActive(false);
                overObj.SetActive(false);
                chestObj.GetComponent<Chest>().Init(chestId);
            }
            else
            {
                gameObject.SetActive(true);
                pauseObj.SetActive(false);
                overObj.SetActive(true);
                chestObj.SetActive(false);
            }
        }
        GameObject.Find("ScriptsMgr").GetComponent<MyGame>().setStatus(newStatus);
    }

    /// <summary>
    /// Gives the same view as the OVER fallback, but changes no game status or music.
    /// </summary>
    public void ShowGameOver()
    {
        gameObject.SetActive(true);
        pauseObj.SetActive(false);
        overObj.SetActive(true);
        chestObj.SetActive(false);
    }
}
