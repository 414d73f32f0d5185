/*
 * Loading bar with two steps. Each AddLoading adds half of the fill, so one call shows 0.5 and two
 * show 1.0, at which point LoadedFinished returns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataLoading : MonoBehaviour
{
    public Text loadingText;
    public Image loading;
    private int loaded = 0;
    private const float LOADINGAMOUNT = 2.0F;
	
	private void Start()
    {
		
    }

    public void AddLoading()
    {
        loaded++;
        loading.fillAmount = loaded / LOADINGAMOUNT;
    }

    public bool LoadedFinished()
    {
        return loaded >= LOADINGAMOUNT;
    }

    private void Update()
    {
		
    }
}
