using UnityEngine;
using UnityEngine.UI;

public class Feedback : MonoBehaviour
{
    public Text feedbackText;
    public Text feedbackMsg;
    // Start is called before the first frame update
    void Start()
    {
        feedbackText.text = DataCtrl.Instance.localizationData.feedback;
        feedbackMsg.text = DataCtrl.Instance.localizationData.feedbackTips;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// This only shows the panel. Its texts are set once in Start.
    /// </summary>
    public void OnBtnFeedback()
    {
        this.gameObject.SetActive(true);
    }

    public void BtnGotoFb()
    {
        // Opens the external feedback page in the system browser and then closes this panel.
        Application.OpenURL("https://m.facebook.com/samplestudio");
        Close();
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
