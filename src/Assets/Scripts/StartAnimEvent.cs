/*
 * Handles animation events of the start animation. State 0 sets the game to READY and moves the
 * Animator to state 1. State 1 starts play by setting GAMING and preparing mode-specific data and
 * UI. AnimOut moves the Animator to state 2 and calls ShowAddiction(false).
 */
using UnityEngine;

public class StartAnimEvent : MonoBehaviour
{
    private void AnimFunc(int state)
    {
        switch (state)
        {
            case 0:
                GameObject.Find("ScriptsMgr").GetComponent<MyGame>().setStatus(GameStatus.READY);
                GetComponent<Animator>().SetInteger("AnimState", 1);
                break;
            case 1:

                if (DataCtrl.Instance.currentMode == (int)GameMode.NORMAL)
                {


                }
                else if (DataCtrl.Instance.currentMode == (int)GameMode.ENDLESS)
                {
                    // Outside rank mode, an endless run picks a random special level and records
                    // its start time.
                    if(DataCtrl.Instance.ioMode != (int)RankMode.rank)
                    {
                        DynamicCtrl.Instance.EndlessRandSpecialLevel();
                        DataCtrl.Instance.endlessStartTime = Time.time;
                    }
                    
                }
                // Records a local wall-clock start time, separate from the Time.time values used
                // for endless runs.
                DataCtrl.Instance.startGameTimeLocal = System.DateTime.Now;
                GameObject.Find("ScriptsMgr").GetComponent<MyGame>().setStatus(GameStatus.GAMING);
                if (DataCtrl.Instance.currentMode == (int)GameMode.ENDLESS)
                {
                    UtilsCtrl.Instance.InitProps();
                }
                else if(DataCtrl.Instance.currentMode == (int)GameMode.NORMAL)
                {
                    // Only normal-mode starts increase and save the play count.
                    DataCtrl.Instance.playTimes++;
                    DataCtrl.Instance.WriteUserLocalIntData(DataObject.PLAYTIMES,DataCtrl.Instance.playTimes);
                    DataCtrl.Instance.CheckTryingMaxWeapon();
                    
                }
                GameObject.Find("Canvas").GetComponent<UICtrl>().SetLevelInfo(true);
                GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<CarSkillObject>().ShowCarSkills();
                break;
        }
    }

    public void AnimOut()
    {
        GetComponent<Animator>().SetInteger("AnimState", 2);
        GameObject.Find("Canvas").GetComponent<UICtrl>().ShowAddiction(false);
    }
}
