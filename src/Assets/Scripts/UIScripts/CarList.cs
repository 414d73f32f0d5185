/*
 * Runs the car and weapon selection panel. Opening it saves the character and camera poses and
 * moves them to a fixed showroom view; closing it restores them. Car buttons show the model and
 * unlock text, save the choice only for cars whose state is not 0, and for three skill types offer
 * either a rewarded-ad tryout or a purchase. Update spins the model, by drag or automatically, and
 * polls the ad SDK flags to finish a car or weapon tryout once the ad closes. DataCtrl supplies
 * all lists and states, and the cars and weapons arrays must be at least as long as those lists.
 */
using UnityEngine;
using UnityEngine.UI;

using LitJson;

using System.Collections.Generic;

public class CarList : MonoBehaviour 
{
	public GameObject mainCamera;

	public GameObject character;
	public Text unlockDesc;
	public Text shapeText;
	public Text goldText;
	public Text shapeAttrText;
	public Text goldAttrText;
	public GameObject buy1;
	public GameObject buy2;
	public GameObject buy3;

	public Text carText;
	public Text weaponText;
	public Text tryoutText;
	public Text tryoutWeaponText;
	public GameObject tryoutObj;
	public GameObject tryoutWeaponObj;
	
	public Text price1;
	public Text price2;
	public Text price3;

	public GameObject[] carTryout;
	public GameObject[] weaponTryout;
	public Text[] weaponTryoutText;

	/// <summary>
	/// Saved by ShowCarModel and restored by BtnBack; until BtnCars has run, these hold zero
	/// vectors.
	/// </summary>
	private Vector3 characterPos;

	private Vector3 mainCameraPos;
	private Vector3 mainCameraAngles;

	public GameObject[] cars;
	public GameObject[] weapons;

	int currCar = 0;
	int currWeapon = 0;

	/// <summary>
	/// True while the model is being dragged on the car panel; it suppresses the automatic spin.
	/// </summary>
	private bool touched = false;

	/// <summary>
	/// Set when a rewarded ad is requested while one is ready; Update checks the SDK flags only
	/// while these are set.
	/// </summary>
	private bool tryingCar = false;
	private bool tryingWeapon = false;

	void Start()
	{
		carText.text = DataCtrl.Instance.localizationData.carSelect;
		weaponText.text = DataCtrl.Instance.localizationData.weaponSelect;
		shapeText.text = DataCtrl.Instance.localizationData.survivability;
		goldText.text = DataCtrl.Instance.localizationData.coinsability;
		tryoutText.text = DataCtrl.Instance.localizationData.tryoutCar;
		tryoutWeaponText.text = DataCtrl.Instance.localizationData.tryoutWeapon;
		// weaponTryout is indexed with the same i, so it must be at least as long as
		// weaponTryoutText; only the tryout weapon's badge is shown.
		for (int i = 0; i < weaponTryoutText.Length; i ++)
		{
			weaponTryoutText[i].text = DataCtrl.Instance.localizationData.max;
			weaponTryout[i].SetActive((DataCtrl.Instance.tryoutWeapon == i));
		}
	}

	private void HideLocked()
	{
		unlockDesc.text = string.Empty;
	}

	private void ShowCarModel()
	{
		// The current poses are captured before anything moves, which is what lets BtnBack put
		// them back.
		characterPos = character.transform.position;

		mainCameraPos = mainCamera.transform.position;
		mainCameraAngles = mainCamera.transform.eulerAngles;

		character.transform.position = new Vector3(0, 5.98f, 3.2f);

		mainCamera.transform.position = new Vector3(0, 6.6f, 4f);
		mainCamera.transform.eulerAngles = new Vector3(44.36f, -180, 0);
	}

	/// <summary>
	/// The selection is read from DataCtrl before ShowSelected and ShowSelectedWeapon run, so they
	/// mark the right entries. ShowCarModel must run before BtnBack so that the saved poses are
	/// valid.
	/// </summary>
	public void BtnCars()
	{
		AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);

		HideLocked();

		this.gameObject.SetActive(true);

		currCar = DataCtrl.Instance.selectedTank;
		currWeapon = DataCtrl.Instance.selectedWeapon;

		touched = false;
		
		tryingCar = false;
		tryingWeapon = false;

		ShowCarState();
		ShowSelected();
		ShowSelectedWeapon();

		ShowCarModel();

		ShowCarInfo (DataCtrl.Instance.selectedTank);
	}
	
	/// <summary>
	/// Negative numbers are ignored. The model and info always switch to the tapped car, but the
	/// selection is written to DataCtrl and saved only when GetCarState is not 0, the state that
	/// ShowCarState draws with a lock overlay.
	/// </summary>
	public void OnBtnCar(int carNum)
	{
		if (carNum < 0) return;

		AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);

		HideLocked();

		currCar = carNum; 
		
		ShowCarInfo(currCar);
		
		if(DataCtrl.Instance.GetCarState(carNum) != 0) 
		{
			DataCtrl.Instance.selectedTank = carNum;
			DataCtrl.Instance.WriteUserLocalIntData(DataObject.SELECTEDTANK, DataCtrl.Instance.selectedTank);
		}
		
		ShowSelected();
	}
	
	void ShowSelected()
	{
		for (int i = 0; i < DataCtrl.Instance.carLists.Count; i ++)
		{
			// Child 1 of each car button is its selection marker.
			cars[i].transform.GetChild(1).gameObject.SetActive(i == currCar);
		}
	}

	void ShowSelectedWeapon()
	{
		for (int i = 0; i < DataCtrl.Instance.commonData.weaponUnlockStages.Length; i ++)
		{
			weapons[i].transform.GetChild(1).gameObject.SetActive(i == currWeapon);
		}

		// The weapon tryout badge shows only while the tryout is not cleared and the chosen weapon
		// is the tryout weapon; a negative currWeapon hides it.
		tryoutWeaponObj.SetActive(!UtilsCtrl.Instance.isWeaponTryoutClear && currWeapon == DataCtrl.Instance.tryoutWeapon && currWeapon >= 0);
	}
	
	public void ShowCarState()
	{
		for (int i = 0; i < DataCtrl.Instance.carLists.Count; i ++)
		{
			// State 0 shows child 0 as an overlay whose fill is the unlock progress and whose text
			// reads current/total, e.g. 3/10.
			if(DataCtrl.Instance.GetCarState(i) == 0)
			{
				cars[i].transform.GetChild(0).gameObject.SetActive(true);

				ProgressData data = DataCtrl.Instance.GetCarUnLockProgress(i);

				cars[i].transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = data.progress;
				cars[i].transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = data.current + "/" + data.total;
			}
			else
			{
				cars[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}

		for (int i = 0; i < DataCtrl.Instance.commonData.weaponUnlockStages.Length; i ++)
		{
			weapons[i].transform.GetChild(0).gameObject.SetActive(DataCtrl.Instance.GetWeaponStatus(i) == (int)WeaponStatusType.locked);
		}
	}
	
	void ShowCarInfo(int currSelect)
	{
		character.GetComponent<Emitter>().ShowTankModel(currSelect, true);

		// All three buy offers and the tryout button are hidden first, so only the branch taken
		// below can turn one back on.
		tryoutObj.SetActive(false);
        buy1.SetActive(false);
		buy2.SetActive(false);
		buy3.SetActive(false);

        ShowCarTryout();

		// Skill types 30, 50 and 40 pair with buy1, buy2 and buy3. For a car in state 0, tryout
		// value 0 shows the tryout button. Value 1 marks the car as being tried and makes it the
		// selected tank without saving it. Any other value shows the buy button.
		if (DataCtrl.Instance.carLists[currSelect].skillType == 30 && DataCtrl.Instance.GetCarState(currSelect) == 0) {
			unlockDesc.text = DataCtrl.Instance.localizationData.carDesc10;
			int tryoutData = DataCtrl.Instance.GetCarTryout(DataCtrl.Instance.carLists[currSelect].id);
			if(tryoutData == 0)
			{
				tryoutObj.SetActive(true);
			}
			else if(tryoutData == 1)
			{
				unlockDesc.text = DataCtrl.Instance.localizationData.trying;
				DataCtrl.Instance.selectedTank = currCar;
			}
			else
			{
				buy1.SetActive(true);
			}
		} 
		else if (DataCtrl.Instance.carLists[currSelect].skillType == 50 && DataCtrl.Instance.GetCarState(currSelect) == 0)
		{
			unlockDesc.text = DataCtrl.Instance.localizationData.carDesc12;
			int tryoutData = DataCtrl.Instance.GetCarTryout(DataCtrl.Instance.carLists[currSelect].id);
			if(tryoutData == 0)
			{
				tryoutObj.SetActive(true);
			}
			else if(tryoutData == 1)
			{
				unlockDesc.text = DataCtrl.Instance.localizationData.trying;
				DataCtrl.Instance.selectedTank = currCar;
			}
			else
			{
				buy2.SetActive(true);
			}
		}
		else if (DataCtrl.Instance.carLists[currSelect].skillType == 40 && DataCtrl.Instance.GetCarState(currSelect) == 0)
		{
			unlockDesc.text = DataCtrl.Instance.localizationData.carDesc11;
			int tryoutData = DataCtrl.Instance.GetCarTryout(DataCtrl.Instance.carLists[currSelect].id);
			if(tryoutData == 0)
			{
				tryoutObj.SetActive(true);
			}
			else if(tryoutData == 1)
			{
				unlockDesc.text = DataCtrl.Instance.localizationData.trying;
				DataCtrl.Instance.selectedTank = currCar;
			}
			else
			{
				buy3.SetActive(true);
			}
		}
		else if (DataCtrl.Instance.carLists[currSelect].skillType == QuotaType.SENDPROP && DataCtrl.Instance.GetCarState(currSelect) == 0)
		{
			// State-0 cars with these two skill types get a bracketed suffix after their unlock
			// condition text.
			unlockDesc.text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.GetCarUnlockedTypeString(DataCtrl.Instance.carLists[currSelect].type),DataCtrl.Instance.carLists[currSelect].parm1)
				+ "[" + DataCtrl.Instance.localizationData.carDesc8 +"]";
		} 
		else if (DataCtrl.Instance.carLists[currSelect].skillType == QuotaType.SENDELEC && DataCtrl.Instance.GetCarState(currSelect) == 0)
		{
			unlockDesc.text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.GetCarUnlockedTypeString(DataCtrl.Instance.carLists[currSelect].type),DataCtrl.Instance.carLists[currSelect].parm1)
				+ "[" + DataCtrl.Instance.localizationData.carDesc9 + "]";
		}
		else
		{
			unlockDesc.text = UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.GetCarUnlockedTypeString(DataCtrl.Instance.carLists[currSelect].type),DataCtrl.Instance.carLists[currSelect].parm1);
		}
	}

    void ShowCarTryout()
    {
        // The loop runs over cars.Length while indexing carLists, so carLists must be at least
        // that long. When several cars share a skill type, the last one decides that type's badge
        // in carTryout.
        for(int i = 0; i < cars.Length; i ++)
        {
            if(DataCtrl.Instance.carLists[i].skillType == 30 && DataCtrl.Instance.GetCarState(i) == 0)
            {
                int tryoutData = DataCtrl.Instance.GetCarTryout(DataCtrl.Instance.carLists[i].id);
                carTryout[0].SetActive(tryoutData == 0);	
            }
            else if(DataCtrl.Instance.carLists[i].skillType == 50 && DataCtrl.Instance.GetCarState(i) == 0)
            {
                int tryoutData = DataCtrl.Instance.GetCarTryout(DataCtrl.Instance.carLists[i].id);
                carTryout[1].SetActive(tryoutData == 0);	
            }
            else if(DataCtrl.Instance.carLists[i].skillType == 40 && DataCtrl.Instance.GetCarState(i) == 0)
            {
                int tryoutData = DataCtrl.Instance.GetCarTryout(DataCtrl.Instance.carLists[i].id);
                carTryout[2].SetActive(tryoutData == 0);	
            }
        }
    }

	public void OnBtnTryoutCar()
	{
		AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);

		// The flag is set only when an ad is ready, but ShowAds is called either way; with the
		// flag false, Update grants no tryout.
		if(SdkCtrl.Instance.IsRewardAdsReady(SdkCtrl.ad_reward))
		{
			tryingCar = true;
		}
		SdkCtrl.Instance.ShowAds(SdkCtrl.ad_reward);
	}

	public void OnBtnTryoutWeapon()
	{
		AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
		
		if(SdkCtrl.Instance.IsRewardAdsReady(SdkCtrl.ad_reward))
		{
			tryingWeapon = true;
		}
	
        SdkCtrl.Instance.ShowAds(SdkCtrl.ad_reward);
    }

	/// <summary>
	/// iapType is cleared before purchase; on success, IapCallBack shows the car as a drop and
	/// closes the panel.
	/// </summary>
	public void Buy(string id)
	{
		DataCtrl.Instance.iapType = IAPType.NONE;

		IAPManager.Instance.Purchase(id, IapCallBack);
	}
	
	void IapCallBack(int pId)
	{
		List<DropData> dropItems = new List<DropData>();
		DropData dropdata;
		dropdata.dropType = DropType.CAR;
		dropdata.id = pId;
		dropdata.num = 1;
		dropItems.Add(dropdata);
		
		if (dropItems.Count > 0)
		{
			UtilsCtrl.Instance.ShowDrop(dropItems, false);
		}
		
		BtnBack();
	}

	public void BtnBack()
	{
		// Skips restoring poses when the panel is not open.
		if (!this.gameObject.activeInHierarchy) return;

		AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);
		character.transform.eulerAngles = Vector3.zero;
		character.transform.position = characterPos;

		mainCamera.transform.position = mainCameraPos;
		mainCamera.transform.eulerAngles = mainCameraAngles;

		// The saved selection is shown, not the last previewed car.
		character.GetComponent<Emitter> ().ShowTankModel (DataCtrl.Instance.selectedTank, false);

		this.gameObject.SetActive(false);
	}

	public void OnBtnWeapon(int weaponNum)
	{
		// A locked weapon only shows a message naming the stage that unlocks it, and the selection
		// is unchanged.
		if (DataCtrl.Instance.GetWeaponStatus (weaponNum) == (int)WeaponStatusType.locked)
		{
			Msg.Instance.ShowMsg(UtilsCtrl.Instance.GetLocalizeData(DataCtrl.Instance.localizationData.endlessOpen, DataCtrl.Instance.commonData.weaponUnlockStages[weaponNum]));
			return;
		}

	
		AudioCtrl.Instance.PlaySfx(AudioType.UISELECT);

		currWeapon = weaponNum;
	
        character.GetComponent<Weapon>().SelectWeapon(currWeapon);

		ShowSelectedWeapon();
	}

    void Update()
    {
        // Dragging rotates the model about Y by ten times the mouse delta per frame; for example,
        // a delta of 0.5 turns it 5 degrees.
        if (Input.GetMouseButton(0) && UtilsCtrl.Instance.IsPointerOverUIObject() == TouchedType.CARPANEL)
        {
            touched = true;
            float mouseX = Input.GetAxis("Mouse X");

            character.transform.eulerAngles -= new Vector3(0, mouseX * 10, 0);
        }

        if (Input.GetMouseButtonUp(0))
        {
            touched = false;
        }

        if (touched == false)
        {
            // The automatic spin is 2 degrees per frame, so its speed follows the frame rate.
            character.transform.eulerAngles -= new Vector3(0, 2f, 0);
        }

		// If the ad closes without a reward, only the SDK state is reset and tryingCar stays true,
		// so a later reward while the panel is open still grants the tryout.
		if (tryingCar) 
		{
			// The reward counts only when isRewardAdGiven is exactly 1. On success, the tryout for
			// currCar is stored as 1 and OnBtnCar re-renders the car, which through ShowCarInfo
			// makes it the selected tank.
			if(SdkCtrl.isRewardAdClosed && SdkCtrl.isRewardAdGiven == 1)
			{
				tryingCar = false;
				SdkCtrl.Instance.ResetRewardState();
				DataCtrl.Instance.SetCarTryout(currCar, 1);
				
				OnBtnCar(currCar);
			}
			else if(SdkCtrl.isRewardAdClosed && SdkCtrl.isRewardAdGiven != 1)
			{
				// no ads 
				SdkCtrl.Instance.ResetRewardState();
			}
		}

		if (tryingWeapon) 
		{
			if(SdkCtrl.isRewardAdClosed && SdkCtrl.isRewardAdGiven == 1)
			{
				tryingWeapon = false;
				
				SdkCtrl.Instance.ResetRewardState();
				// Clearing the tryout hides the badge now and, through ShowSelectedWeapon's check,
				// on later openings.
				UtilsCtrl.Instance.isWeaponTryoutClear = true;
				tryoutWeaponObj.SetActive(false);
			}
			else if(SdkCtrl.isRewardAdClosed && SdkCtrl.isRewardAdGiven != 1)
			{
				// no ads 
				SdkCtrl.Instance.ResetRewardState();
			}
		}
    }
}
