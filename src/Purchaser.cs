using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys in-app products from the store. Product 0 (remove ads) is applied here; every other product is
/// applied by the screen that asked for it, on onPurchasedComplete.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance;
    public static event System.Action onPurchasedComplete;

    void Awake()
    {
        Instance = this;
    }

    public void BuyInapp(int product)
    {
        // Nothing is applied unless the store says paid.
        if (!Store.Buy(product))
            return;
        if (product == 0)
            Preferences.Instance.RemoveAds = 1;
        if (onPurchasedComplete != null)
            onPurchasedComplete();
    }

    public void RestorePurchases()
    {
        if (Store.Owns(0))
            Preferences.Instance.RemoveAds = 1;
    }
}
