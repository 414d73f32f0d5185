/*
 * Sets a text label once, at Start, to the distance for the current stage taken from
 * DataCtrl.spaceDistances, or to the end message when the stage index is past the list. The two
 * helpers turn an entry's place and unit codes into localized strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaceDist : MonoBehaviour
{
    public Text distText;

    void Start()
    {
        // currentStage indexes spaceDistances directly, so a stage equal to Count or higher falls
        // back to the end text.
        if (DataCtrl.Instance.currentStage >= DataCtrl.Instance.spaceDistances.Count)
        {
            distText.text = DataCtrl.Instance.localizationData.spaceEnd;
        }
        else
        {
            // The template is filled with the place name, the distance and the unit, in that
            // order.
            distText.text = UtilsCtrl.Instance.GetLocalizeData(
                DataCtrl.Instance.localizationData.spaceDist,
                GetSpaceName(DataCtrl.Instance.spaceDistances[DataCtrl.Instance.currentStage].place),
                DataCtrl.Instance.spaceDistances[DataCtrl.Instance.currentStage].distance.ToString(),
                GetSpaceDW(DataCtrl.Instance.spaceDistances[DataCtrl.Instance.currentStage].type));
        }
        
    }

    private string GetSpaceName(int type)
    {
        string spaceName = string.Empty;
        switch (type)
        {
            case (int)SpaceDistanceType.HONGXING: spaceName = DataCtrl.Instance.localizationData.spaceHX; break;
            case (int)SpaceDistanceType.MUXING: spaceName = DataCtrl.Instance.localizationData.spaceMX; break;
            case (int)SpaceDistanceType.TAIYANGXING: spaceName = DataCtrl.Instance.localizationData.spaceTX; break;
            case (int)SpaceDistanceType.TIANWANGXING: spaceName = DataCtrl.Instance.localizationData.spaceTWX; break;
            case (int)SpaceDistanceType.HAIWANGXING: spaceName = DataCtrl.Instance.localizationData.spaceHWX; break;
            case (int)SpaceDistanceType.MUWANGXING: spaceName = DataCtrl.Instance.localizationData.spaceMWX; break;
            case (int)SpaceDistanceType.SATURNXING: spaceName = DataCtrl.Instance.localizationData.spaceSTXX; break;
        }
        // A code that matches no case yields an empty name.
        return spaceName;
    }

    private string GetSpaceDW(int type)
    {
        string spaceDW = string.Empty;
        switch (type)
        {
            case (int)ValueType.KILOMETER: spaceDW = DataCtrl.Instance.localizationData.spaceDistkm; break;
            // Only kilometres and light-years have units; any other code gives an empty unit.
            case (int)ValueType.LIGHTYEAR: spaceDW = DataCtrl.Instance.localizationData.spaceDistGn; break;
        }
        return spaceDW;
    }

    private void Update()
    {

    }

}
