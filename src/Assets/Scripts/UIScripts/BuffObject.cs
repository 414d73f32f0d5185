/*
 * Maps each BuffType to its on-screen icon and forwards calls to that icon's Buff component.
 * CreateBuff restarts the icon from empty and writes a localized label into its second child.
 * UpdateBuff passes progress along, and the icon hides itself at 1. A buff type with no case
 * leaves obj null, and nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffObject : MonoBehaviour {

	/// <summary>
	/// HideBossBuff deactivates every direct child of this object.
	/// </summary>
	public GameObject buff_obj;

	public GameObject buff_ice;
	public GameObject buff_mad;
	public GameObject buff_carmad;
	public GameObject buff_carlight;
	public GameObject buff_cargravity;
	public GameObject buff_double;
	public GameObject buff_playerProtect;
	public GameObject buff_speed;
	public GameObject buff_protect;
	public GameObject buff_move;
	public GameObject buff_gravity;
    public GameObject buff_limit;
    public GameObject buff_big;
    public GameObject buff_separate;
    public GameObject buff_slow;
	
	/// <summary>
	/// Init resets the fill to 0 and activates the icon before the label is written, so a buff
	/// created again while running starts over from empty.
	/// </summary>
	public void CreateBuff(BuffType buffType)
	{
		GameObject obj = null;

		string str = string.Empty;

		switch(buffType)
		{
		case BuffType.ICE:
			obj = buff_ice;
			str = DataCtrl.Instance.localizationData.buff_ice;
			break;
		case BuffType.MAD:
			obj = buff_mad;
			str = DataCtrl.Instance.localizationData.buff_mad;
			break;
		case BuffType.CARMAD:
			obj = buff_carmad;
			// CARMAD has its own icon but reuses the MAD label.
			str = DataCtrl.Instance.localizationData.buff_mad;
			break;
		case BuffType.CARLIGHT:
			obj = buff_carlight;
			str = DataCtrl.Instance.localizationData.buff_carLight;
			break;
		case BuffType.CARGRAVITY:
			obj = buff_cargravity;
			str = DataCtrl.Instance.localizationData.buff_carGravity;
			break;
		case BuffType.DOUBLE:
			obj = buff_double;
			str = DataCtrl.Instance.localizationData.buff_double;
			break;
		case BuffType.PLAYERSHIELD:
			obj = buff_playerProtect;
			str = DataCtrl.Instance.localizationData.buff_playerProtect;
			break;
		case BuffType.SPEED:
			obj = buff_speed;
			str = DataCtrl.Instance.localizationData.buff_speed;
			break;
		case BuffType.PROTECT:
			obj = buff_protect;
			str = DataCtrl.Instance.localizationData.buff_protect;
			break;
		case BuffType.MOVE:
			obj = buff_move;
			str = DataCtrl.Instance.localizationData.buff_move;
			break;
		case BuffType.GRAVITY:
			obj = buff_gravity;
			str = DataCtrl.Instance.localizationData.buff_gravity;
			break;
		case BuffType.LIMIT:
			obj = buff_limit;
            str = DataCtrl.Instance.localizationData.buff_limit;
			break;
		case BuffType.BIG:
			obj = buff_big;
            str = DataCtrl.Instance.localizationData.buff_big;
			break;
		case BuffType.SEPARATE:
			obj = buff_separate;
            str = DataCtrl.Instance.localizationData.buff_separate;
			break;
		case BuffType.SLOW:
			obj = buff_slow;
            str = DataCtrl.Instance.localizationData.buff_slow;
			break;
		}

		if(obj != null)
		{
			obj.GetComponent<Buff>().Init();

			// Child 1 holds the label; child 0 is the fill Image that Buff updates each frame.
			obj.transform.GetChild(1).GetComponent<Text>().text = str;
		}
	}

	/// <summary>
	/// Progress is expected in the range 0–1. A value of 1 or more hides the icon, so showing this
	/// buff again needs CreateBuff.
	/// </summary>
	public void UpdateBuff(BuffType buffType, float fillAmount)
	{
		GameObject obj = null;
		
		switch(buffType)
		{
		case BuffType.ICE:
			obj = buff_ice;
			break;
		case BuffType.MAD:
			obj = buff_mad;
			break;
		case BuffType.CARMAD:
			obj = buff_carmad;
			break;
		case BuffType.CARLIGHT:
			obj = buff_carlight;
			break;
		case BuffType.CARGRAVITY:
			obj = buff_cargravity;
			break;
		case BuffType.DOUBLE:
			obj = buff_double;
			break;
		case BuffType.PLAYERSHIELD:
			obj = buff_playerProtect;
			break;
		case BuffType.SPEED:
			obj = buff_speed;
			break;
		case BuffType.PROTECT:
			obj = buff_protect;
			break;
		case BuffType.MOVE:
			obj = buff_move;
			break;
		case BuffType.GRAVITY:
			obj = buff_gravity;
			break;
		case BuffType.LIMIT:
			obj = buff_limit;
			break;
		case BuffType.BIG:
			obj = buff_big;
			break;
		case BuffType.SEPARATE:
			obj = buff_separate;
			break;
		case BuffType.SLOW:
			obj = buff_slow;
			break;
		}
		
		if(obj != null)
		{
			obj.GetComponent<Buff>().UpdateBuff(fillAmount);
		}
	}

	public void HideBossBuff()
	{
		// Only direct children are hidden and their fill values stay as they were; Init clears
		// them on the next CreateBuff.
		for(int i = 0; i < buff_obj.transform.childCount; i ++)
		{
			buff_obj.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	void Start () {
	}
	
	void Update () {
	}
}
