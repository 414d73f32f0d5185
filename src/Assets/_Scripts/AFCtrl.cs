/*
 * Sets up AppsFlyer tracking: Awake publishes a static instance, Start configures and initializes
 * the SDK, and LogAFPurchaseEvent reports one purchase.
 */
using System.Collections.Generic;
using UnityEngine;

public class AFCtrl : MonoBehaviour {

	void Awake() {
		sInstance = this;
	}

	public static AFCtrl Instance {
		get {
			return sInstance;
		}
	}

	static AFCtrl sInstance = null;

	// Use this for initialization
	void Start () {
		AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
		AppsFlyer.setAppID ("YOUR_APP_ID");
		AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
	}

	public void LogAFPurchaseEvent(float amount) {
		Dictionary<string, string> eventValues = new Dictionary<string, string>();
		eventValues.Add ("af_currency", "USD");
		// Revenue is sent as the float's text form, and each call reports a quantity of one in
		// USD.
		eventValues.Add ("af_revenue", amount.ToString());
		eventValues.Add ("af_quantity", "1");
		AppsFlyer.trackRichEvent ("af_purchase", eventValues);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
