/*
 * Shows a single on-screen message. Awake registers the instance, and Start hides the message by
 * scaling it to zero. ShowMsg restores the scale, sets the text and fires the Animator trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Msg : MonoBehaviour
{
    private static Msg msgInstance = null;

    public static Msg Instance
    {
        get
        {
            return msgInstance;
        }
    }

    public Text msgText;
    void Awake()
    {
        // The last Awake to run becomes Instance; Instance is null until some Awake has run.
        msgInstance = this;
    }
    // Use this for initialization
    void Start()
    {
        HideMsg();
    }

    public void ShowMsg(string msg)
    {
        // Hiding uses scale instead of SetActive, so the object stays active and can be shown
        // again through Instance.
        transform.localScale = Vector3.one;
        msgText.text = msg;
        GetComponent<Animator>().enabled=true;
        GetComponent<Animator>().SetTrigger("AnimTrigger");
        GetComponent<Animator>().SetInteger("AnimState",0);
    }

    public void HideMsg()
    {
        transform.localScale = Vector3.zero;
    }
    void Update()
    {

    }
}
