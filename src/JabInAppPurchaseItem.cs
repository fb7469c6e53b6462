using UnityEngine;

/// <summary>
/// Holds the store item name for each platform; no behaviour of its own.
/// </summary>
public class JabInAppPurchaseItem : JabJect
{
    public string IOS_ITEM_NAME;
    public string ANDROID_ITEM_NAME;

    void Start()
    {
       
    }

	// Update is called once per frame
	void Update () 
    {
	
	}

   
}
