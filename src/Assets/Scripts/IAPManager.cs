/*
 * Wraps an Sdkbox IAP component that Start finds in the scene. getProducts asks for prices, and
 * onProductRequestSuccess fills the price labels and sets isInitialized, which Purchase and
 * Restore require. Purchase and Restore store a caller callback, set DataCtrl.iapType and then
 * start the store call. The SDK answers through the public on* methods, which map product names to
 * ids, invoke the stored callback and set iapType back to NONE. log keeps a short rolling buffer
 * shown in messageText.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to awaken wins.
    /// </summary>
    private static IAPManager sInstance = null;

    public Text priceGift;
    public Text priceCar1;
    public Text priceCar2;
    public Text priceCar3;

    /// <summary>
    /// Stays false until a product request succeeds.
    /// </summary>
    public bool isInitialized { get; set; }

    public static IAPManager Instance
    {
        get { return sInstance; }
    }

    // fr log
    public Text messageText;
    private Sdkbox.IAP _iap;
    /// <summary>
    /// Rolling text that log trims to about MAX_LOG_LINE recent lines.
    /// </summary>
    private string mLogBuffer;
    private const int MAX_LOG_LINE = 5;

    // callbacks
    private Action<int> callbackPurchase;
    private Action<List<int>> callbackRestore;
    private Action<bool> callbackLoading;

    // restored items
    private List<int> restoredItems;

    void Awake () {
        sInstance = this;

        isInitialized = false;

        restoredItems = new List<int>();

    }

    // Use this for initialization
    void Start()
    {
        _iap = GameObject.FindObjectOfType<Sdkbox.IAP>();
        if (_iap == null)
        {
            log("IAP====>Failed to find IAP instance");
        }
    }

    public void getProducts()
    {
        if (_iap != null)
        {
            log("IAP====>About to getProducts, will trigger onProductRequestSuccess event");
            _iap.getProducts();
        }
    }

    /// <summary>
    /// The callback is only stored here and is invoked later by onSuccess with the product id; a
    /// second call before the result arrives replaces it.
    /// </summary>
    public void Purchase(string item, Action<int> callback)
    {
        if (!isInitialized)
        {
            log("IAP====>Not Initialized");
            Msg.Instance.ShowMsg(DataCtrl.Instance.localizationData.yourRank);
            return;
        }

        if (_iap != null)
        {
            log("IAP====>About to purchase " + item);

            callbackPurchase = callback;

            DataCtrl.Instance.iapType = IAPType.PURCHASE;
            PurchaseStart();

            _iap.purchase(item);


        }
    }

    public void Refresh()
    {
        if (_iap != null)
        {
            log("IAP====>About to refresh");
            _iap.refresh();
        }
    }

    public void Restore(Action<List<int>> callback)
    {
        if (!isInitialized)
        {
            log("IAP====>Not Initialized");
            Msg.Instance.ShowMsg(DataCtrl.Instance.localizationData.yourRank);
            return;
        }

        if (_iap != null)
        {
            log("IAP====>About to restore");

            callbackRestore = callback;

            DataCtrl.Instance.iapType = IAPType.RESTORE;
            PurchaseStart();

            // Cleared before each restore so that onRestored collects only this run's items.
            restoredItems.Clear();
            _iap.restore();
        }
    }

    private void log(string msg)
    {
        mLogBuffer += msg;
        mLogBuffer += Environment.NewLine;

        // Counts newline-separated pieces, including the empty one after the trailing newline.
        // Once there are more than MAX_LOG_LINE, the oldest pieces are skipped.
        int lines = mLogBuffer.Split(new char[] { '\n' }).Length;
        if (lines > MAX_LOG_LINE)
        {
            string[] limitLines = mLogBuffer.Split(Environment.NewLine.ToCharArray()).Skip(lines - MAX_LOG_LINE).ToArray();
            mLogBuffer = String.Join(Environment.NewLine, limitLines);
        }

        if (messageText)
        {
            messageText.text = mLogBuffer;
        }

		Debug.Log(msg);
    }

    private void PurchaseStart()
    {

    }

    private void PurchaseReset()
    {
        DataCtrl.Instance.iapType = IAPType.NONE;
    }

    public void SetLoadingCallback(Action<bool> callback)
    {
        callbackLoading = callback;

    }

    /// <summary>
    /// Matches store names case-insensitively: Car1 maps to 7, Car2 to 8, Car3 to 9 and
    /// gift_package to 1. Any other name gives 0.
    /// </summary>
    private int GetProductId(string productName)
    {
        int productId = 0;
        if (String.Compare(productName, "Car1", StringComparison.OrdinalIgnoreCase) == 0)
        {
            productId = 7;
        }
        else if (String.Compare(productName, "Car2", StringComparison.OrdinalIgnoreCase) == 0)
        {
            productId = 8;
        }
        else if (String.Compare(productName, "Car3", StringComparison.OrdinalIgnoreCase) == 0)
        {
            productId = 9;
        }
		else if (String.Compare(productName, "gift_package", StringComparison.OrdinalIgnoreCase) == 0)
		{
			productId = 1;
		}

        return productId;
    }

    //////////////////////////////////////////////
    // IAP callbacks
    //////////////////////////////////////////////
    public void onInitialized(bool status)
    {
        log("IAP====>Init " + status);
    }

    public void onSuccess(Sdkbox.Product product)
    {
        log("IAP====>onSuccess: " + product.name);

        int productId = GetProductId(product.name);
        // Car ids always reach the callback. The gift package reaches it only while noAds is still
        // State.no; otherwise the callback is skipped.
        if (productId >= 7 || (productId == 1 && DataCtrl.Instance.noAds == (int)State.no))
        {
            callbackPurchase(productId);
        }

        int value = 0;
		string productType = string.Empty;
		string contentType = string.Empty;
        string action = string.Empty;

		// value is the price in cents; for example, id 8 gives 199, which is logged as 1.99.
		// Unknown ids keep 0.
		switch (productId) {
		case 1:
			value = 399;
            productType = "NoAdsPack";
			contentType = "NoAdsAndCar";
            action = "GiftPack";
			break;
		case 7:
			value = 99;
            productType = "Car";
            contentType = "Car7";
			action = "CarList";
			break;
		case 8:
			value = 199;
            productType = "Car";
            contentType = "Car8";
			action = "CarList";
			break;
		case 9:
			value = 499;
            productType = "Car";
            contentType = "Car9";
			action = "CarList";
			break;
		}

		AFCtrl.Instance.LogAFPurchaseEvent(value / 100.0f);

        // Returns iapType to NONE once the purchase has resolved, as onFailure and onCanceled also
        // do.
        PurchaseReset();
    }

    public void onFailure(Sdkbox.Product product, string message)
    {
        log("IAP====>onFailure " + message);

        PurchaseReset();
    }

    public void onCanceled(Sdkbox.Product product)
    {
        log("IAP====>onCanceled product: " + product.name);

        PurchaseReset();
    }

    /// <summary>
    /// Called once per restored product during a restore, and the ids accumulate until
    /// onRestoreComplete.
    /// </summary>
    public void onRestored(Sdkbox.Product product)
    {
        log("IAP====>onRestored: " + product.name);
        int productId = GetProductId(product.name);
        restoredItems.Add(productId);
    }

    public void onProductRequestSuccess(Sdkbox.Product[] products)
    {
        foreach (Sdkbox.Product p in products)
        {
            log("IAP====>Product: " + p.name + " price: " + p.price);
            // Matches names exactly and case-sensitively here, unlike GetProductId.
            if (p.name == "gift_package") {
                priceGift.text = p.price;
            }
            else if (p.name == "Car1") {
                priceCar1.text = p.price;
            }
            else if (p.name == "Car2") {
                priceCar2.text = p.price;
            }
            else if (p.name == "Car3") {
                priceCar3.text = p.price;
            }
        }

        // Set after the whole list is handled, however many names matched.
        isInitialized = true;
    }

    public void onProductRequestFailure(string message)
    {
        log("IAP====>onProductRequestFailure: " + message);
    }

    public void onRestoreComplete(string message)
    {
        log("IAP====>onRestoreComplete: " + message);
        // The restored flag and the restore callback fire only when at least one product came
        // back, but iapType is reset either way.
        if (restoredItems.Count > 0)
        {
            DataCtrl.Instance.SetRestored((int)State.yes);
            callbackRestore(restoredItems);
        }

        PurchaseReset();
    }
}
