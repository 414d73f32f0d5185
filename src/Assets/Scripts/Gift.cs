using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the countdown label. This component runs no logic of its own.
/// </summary>
public class Gift : MonoBehaviour
{
    public Text countDownTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
