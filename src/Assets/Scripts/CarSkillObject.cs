/*
 * Shows one skill widget from skills for the selected car and forwards energy calls to that
 * widget's CarSkill. ShowCarSkills maps skillType 30, 40 and 50 to indexes 0, 1 and 2. Until it
 * has picked one, carSkillIdx stays -1 and AddEnergy and ResetEnergy do nothing.
 */
using UnityEngine;

public class CarSkillObject : MonoBehaviour
{
    public GameObject[] skills;
    /// <summary>
    /// -1 means no widget has been picked. Any skillType outside 30, 40 and 50 leaves the previous
    /// value in place.
    /// </summary>
    private int carSkillIdx = -1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void ShowCarSkills()
    {
        if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 30)
        {
            carSkillIdx = 0;
        }
        else if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 40)
        {
            carSkillIdx = 1;
        }
        else if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 50)
        {
            carSkillIdx = 2;
        }
        ShowSkills(carSkillIdx);
    }
    private void ShowSkills(int idx)
    {
        // A negative idx leaves every widget as it was. Otherwise all widgets are hidden first, so
        // exactly one ends up active.
        if(idx >= 0)
        {
            for (int i = 0; i < skills.Length; i++)
            {
                skills[i].SetActive(false);
            }
            skills[idx].SetActive(true);
        }
    }

    public void AddEnergy(float addEnergy)
    {
        if(carSkillIdx >= 0)
            skills[carSkillIdx].GetComponent<CarSkill>().AddEnergy(addEnergy);
    }
    public void ResetEnergy()
    {
        if (carSkillIdx >= 0)
            skills[carSkillIdx].GetComponent<CarSkill>().ResetEnergy();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
