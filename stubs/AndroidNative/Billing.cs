// Stand-in for the Android native plug-in's in-app billing: connecting succeeds at once, and a
// purchase answers unpaid, as for a player who does not pay, unless a test marked the product
// bought (MarkPurchased); bought products count as owned.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidBilling : SA_Singleton<AndroidBilling>
{
    private readonly HashSet<string> _owned = new HashSet<string>();

    public bool IsConnected { get; private set; }

    public void Connect(Action onConnected)
    {
        IsConnected = true;
        Debug.Log("Billing: connected");
        onConnected();
    }

    public void Purchase(string sku, Action<bool> onFinished)
    {
        bool isBought = IsConnected && _owned.Contains(sku);
        Debug.Log("Billing: purchase of " + sku + (isBought ? " bought" : " not paid"));
        onFinished(isBought);
    }

    public bool IsPurchased(string sku)
    {
        return _owned.Contains(sku);
    }

    // Test extra: the store answers this product bought from now on.
    public void MarkPurchased(string sku)
    {
        _owned.Add(sku);
    }
}
