/*
 * Stand-in for the Android in-app billing plugin (AndroidInAppPurchaseManager, BillingResult,
 * GooglePurchaseTemplate, FeatureTab). No store is reached and nobody pays: a purchase is asked
 * (a printed line) and answered as not paid, unless a test sets Pays. Answers come on a later frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager
{
    public const int ResponseOk = 0;
    public const int ResponseUserCancelled = 1;
    public const int ResponseBillingUnavailable = 3;
    public const int ResponseItemNotOwned = 8;

    static AndroidInAppPurchaseManager client = new AndroidInAppPurchaseManager();

    /// <summary>Test-only switch: when on, purchases are paid.</summary>
    internal static bool Pays;

    readonly List<GooglePurchaseTemplate> products = new List<GooglePurchaseTemplate>();
    readonly HashSet<string> owned = new HashSet<string>();

    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    public static AndroidInAppPurchaseManager Client
    {
        get { return client; }
    }

    public void AddProduct(string sku)
    {
        if (!products.Exists(p => p.SKU == sku))
        {
            products.Add(new GooglePurchaseTemplate { SKU = sku });
        }
    }

    public void Connect()
    {
        // Setup only checks network reachability here, whereas the real plugin connects to the
        // Google Play billing service.
        BillingResult result = Application.internetReachability == NetworkReachability.NotReachable
            ? new BillingResult(ResponseBillingUnavailable, "Billing unavailable: no network", null)
            : new BillingResult(ResponseOk, "Billing connected", null);
        Engine.Post(() => ActionBillingSetupFinished?.Invoke(result));
    }

    public void RetrieveProducDetails()
    {
        BillingResult result = new BillingResult(ResponseOk, products.Count + " products retrieved", null);
        Engine.Post(() => ActionRetrieveProducsFinished?.Invoke(result));
    }

    public void Purchase(string sku)
    {
        Engine.Log("Billing: purchase of " + sku + " asked");
        BillingResult result;
        if (Pays)
        {
            owned.Add(sku);
            result = new BillingResult(ResponseOk, "Purchased", new GooglePurchaseTemplate { SKU = sku });
        }
        else
        {
            result = new BillingResult(ResponseUserCancelled, "Payment not made", null);
        }
        Engine.Post(() => ActionProductPurchased?.Invoke(result));
    }

    public void Consume(string sku)
    {
        // Ownership lives only in this object's set and is filled only by paid purchases, so an
        // item that was not bought through this client answers Item not owned.
        BillingResult result = owned.Remove(sku)
            ? new BillingResult(ResponseOk, "Consumed", new GooglePurchaseTemplate { SKU = sku })
            : new BillingResult(ResponseItemNotOwned, "Item not owned", null);
        Engine.Post(() => ActionProductConsumed?.Invoke(result));
    }

    internal static void ResetStub()
    {
        client = new AndroidInAppPurchaseManager();
        Pays = false;
        ActionProductPurchased = null;
        ActionProductConsumed = null;
        ActionBillingSetupFinished = null;
        ActionRetrieveProducsFinished = null;
    }
}

public class BillingResult
{
    public BillingResult(int response, string message, GooglePurchaseTemplate purchase)
    {
        Response = response;
        Message = message;
        Purchase = purchase;
    }

    public bool IsSuccess
    {
        get { return Response == AndroidInAppPurchaseManager.ResponseOk; }
    }

    public int Response { get; private set; }

    public string Message { get; private set; }

    public GooglePurchaseTemplate Purchase { get; private set; }
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

/// <summary>The plugin's base class for a store screen behaviour.</summary>
public class FeatureTab : MonoBehaviour
{
}
