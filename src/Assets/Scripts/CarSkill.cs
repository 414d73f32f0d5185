/*
 * Charges a skill meter for the selected car and fires that car's skill once the meter is full.
 * AddEnergy adds to energy, caps it at the car's totalEnergy from DataCtrl, shows the ratio in
 * progress, and on a full bar calls the Emitter of the "Character" object. ResetEnergy empties
 * both the value and the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSkill : MonoBehaviour
{
    public Image progress;
    private float energy;
    // Start is called before the first frame update
    void Start()
    {
        ResetEnergy();
    }

    public void AddEnergy(float addEnergy)
    {
        energy += addEnergy;
        // The cap keeps the ratio at most 1. With totalEnergy 100, energy 90 plus 20 becomes 100
        // rather than 110, so fillAmount is exactly 1.
        if (energy >= DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].totalEnergy)
        {
            energy = DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].totalEnergy;
        }
        progress.fillAmount = energy/DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].totalEnergy;
        // This check runs on every call, so once the bar is full each further AddEnergy fires the
        // skill again until ResetEnergy runs. skillType values other than 30, 40 and 50 fire
        // nothing.
        if (progress.fillAmount >= 1)
        {
            if(DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 30)
            {
                GameObject.Find("Character").GetComponent<Emitter>().SetCarGravity();
            }
            else if(DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 40)
            {
                GameObject.Find("Character").GetComponent<Emitter>().SetCarLight();
            }
            else if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 50)
            {
                GameObject.Find("Character").GetComponent<Emitter>().SetCarMad();
            }
        }
    }
    public void ResetEnergy()
    {
        energy = 0;
        progress.fillAmount = 0;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
