/*
 * Defines the result record for a purchase and a singleton that forwards purchased product IDs to
 * OnPurchase subscribers.
 */
using UnityEngine;

public class ItemPurchased
{
    /// <summary>
    /// Quantity defaults to 1 when the caller omits it.
    /// </summary>
    public ItemPurchased(string _ID, bool _PurchaseSucceeded, int _Quantity = 1)
    {
        ItemID = _ID;
        Quantity = _Quantity;
        PurchaseSucceeded = _PurchaseSucceeded;
    }

    public string ItemID { get; set; }
    public int Quantity = 1;
    public bool PurchaseSucceeded { get; set; }
}

public class JabInAppPurchase : JabSingleton<JabInAppPurchase>
{
    public JabJect.EventOccured OnPurchase;

    // Use this for initialization
	void Start () 
    {
        SetupPurchaseCallBacks();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void RestoreTransactions()
    {
    }

    public void SetupPurchaseCallBacks()
    {
    }

    public void CheckItemPurchased(string _ID, JabJect.EventOccured _OnResponse)
    {
    }

    public void PurchaseProduct(string _ProductID)
    {
        print("PURCHASE " + _ProductID);

        print("ON PURCHASE " + _ProductID);
    }

    /// <summary>
    /// Failures are only printed; OnPurchase is not raised for them.
    /// </summary>
    void OnPurchaseFail(string _Error)
    {
        print("###################### " + _Error);
    }

    /// <summary>
    /// Wraps the ID as a successful purchase of quantity 1, with this singleton as the sender. With
    /// no subscribers, nothing happens.
    /// </summary>
    void OnPurchased(string productId)
    {
        if (OnPurchase != null)
        {
            OnPurchase.Invoke(this, new ItemPurchased(productId, true));
        }
    }
}
