using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Text loadText;
    // Start is called before the first frame update
    void Start()
    {
        // The label is set once on Start from the localization data.
        loadText.text = DataCtrl.Instance.localizationData.connecting;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
