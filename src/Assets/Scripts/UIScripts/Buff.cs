/*
 * Drives one buff icon: its first child's Image fill follows fillAmount every frame, and the icon
 * hides itself once progress reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buff : MonoBehaviour {
    private float fillAmount = 1f;
	public void Init()
	{
		fillAmount = 0.0f;
		transform.GetChild (0).GetComponent<Image> ().fillAmount = 0.0f;
		this.gameObject.SetActive (true);
	}

	void Start () {
	}

    public void UpdateBuff(float percent)
    {
        fillAmount = percent;

        if (fillAmount >= 1f)
        {
            this.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        transform.GetChild(0).GetComponent<Image>().fillAmount = fillAmount;
    }
}
