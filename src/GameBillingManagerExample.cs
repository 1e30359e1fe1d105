/*
 * Sets up Android in-app billing for six sugar packs and credits the player's sugar total when a
 * purchase succeeds. init registers each product id with the billing client, attaches handlers for
 * purchase, consume and setup results, and then connects. A successful connection leads to a
 * product-details request, and a successful reply to that sets isInited. On each successful
 * purchase the pack size is added to DatabaseManager.sugar, the new total is written for the
 * logged-in account, and every text tagged "Sugars" is refreshed. All state is static, so any
 * caller shares one setup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameBillingManagerExample : MonoBehaviour
{

    /// <summary>
    /// These ids go to AddProduct and Purchase and are compared with purchase.SKU, and the number
    /// in each id is the sugar that pack adds: "1000sugars" adds 1000.
    /// </summary>
    public const string PRODUCT_400_SUGARS = "400sugars";
    public const string PRODUCT_1000_SUGARS = "1000sugars";
    public const string PRODUCT_5000_SUGARS = "5000sugars";
    public const string PRODUCT_10000_SUGARS = "10000sugars";
    public const string PRODUCT_100000_SUGARS = "100000sugars";
    public const string PRODUCT_1000000_SUGARS = "1000000sugars";


    /// <summary>
    /// This is set only at the end of init, so any later call returns at once and does not add
    /// products or handlers a second time.
    /// </summary>
    private static bool ListnersAdded;
    /// <summary>
    /// This becomes true only after both the connection and the product-details request succeed,
    /// and nothing here sets it back to false.
    /// </summary>
    private static bool _isInited = false;
    /// <summary>
    /// This holds the id used for the last sugar write. If neither login flag is set, it keeps its
    /// earlier value, which is null before any login.
    /// </summary>
    private static string logInId;
    public static void init()
    {
        if (ListnersAdded)
        {
            return;
        }
        //ADD products we want to Inetract width

        AndroidInAppPurchaseManager.Client.AddProduct(PRODUCT_400_SUGARS);
        AndroidInAppPurchaseManager.Client.AddProduct(PRODUCT_1000_SUGARS);
        AndroidInAppPurchaseManager.Client.AddProduct(PRODUCT_5000_SUGARS);
        AndroidInAppPurchaseManager.Client.AddProduct(PRODUCT_10000_SUGARS);
        AndroidInAppPurchaseManager.Client.AddProduct(PRODUCT_100000_SUGARS);
        AndroidInAppPurchaseManager.Client.AddProduct(PRODUCT_1000000_SUGARS);

        // The handlers are attached before Connect, so the setup-finished result already has a
        // listener when the connection reports back.
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

        AndroidInAppPurchaseManager.Client.Connect();
        ListnersAdded = true;
    }

    /// <summary>
    /// This only starts the purchase flow. The outcome arrives later through OnProductPurchased.
    /// </summary>
    public static void purchase(string SKU)
    {
        AndroidInAppPurchaseManager.Client.Purchase(SKU);
    }
    public static void consume(string SKU)
    {
        AndroidInAppPurchaseManager.Client.Consume(SKU);
    }
    public static bool isInited
    {
        get
        {
            return _isInited;
        }
    }


    //--------------------------------------
    //  EVENTS
    //--------------------------------------
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        // The Facebook login is checked first, so if both flags are set, the Facebook id is the
        // one used.
        if (DatabaseManager.sharedInstance.fbLoggedIn)
        {
            logInId = FBManager.Instance.FBId;
        }
        else if (DatabaseManager.sharedInstance.googleLoggedIn)
        {
            logInId = Social.localUser.id;
        }
        // Each branch differs only in the amount added. The assignment inside the constructor
        // argument updates the static total before the Player is built. For example, a total of
        // 250 plus "1000sugars" gives 1250, which is both stored and shown. An SKU that matches no
        // branch changes nothing.
        if (purchase.SKU == PRODUCT_400_SUGARS)
        {
            Player p = new Player(logInId, DatabaseManager.sugar = DatabaseManager.sugar + 400);
            Dictionary<string, System.Object> S = p.ToDictionarySugars();
            Dictionary<string, System.Object> S2 = new Dictionary<string, System.Object>();

            S2 = S;

            // The write for the player path built from logInId is not awaited, so the displays
            // below update without waiting for it to finish.
            Router.PlayerWithUID(logInId).UpdateChildrenAsync(S2);

            // FindGameObjectsWithTag returns only active objects, so only the sugar displays
            // active at this moment get the new total. Each of them needs a TextMeshProUGUI.
            GameObject[] sugar = GameObject.FindGameObjectsWithTag("Sugars");

            foreach (GameObject SugarDisplay in sugar)
            {
                SugarDisplay.GetComponent<TextMeshProUGUI>().text = DatabaseManager.sugar + "";
            }

        }
        else if (purchase.SKU == PRODUCT_1000_SUGARS)
        {
            Player p = new Player(logInId, DatabaseManager.sugar = DatabaseManager.sugar + 1000);
            Dictionary<string, System.Object> S = p.ToDictionarySugars();
            Dictionary<string, System.Object> S2 = new Dictionary<string, System.Object>();

            S2 = S;

            Router.PlayerWithUID(logInId).UpdateChildrenAsync(S2);
            GameObject[] sugar = GameObject.FindGameObjectsWithTag("Sugars");

            foreach (GameObject SugarDisplay in sugar)
            {
                SugarDisplay.GetComponent<TextMeshProUGUI>().text = DatabaseManager.sugar + "";
            }
        }
        else if (purchase.SKU == PRODUCT_5000_SUGARS)
        {
            Player p = new Player(logInId, DatabaseManager.sugar = DatabaseManager.sugar + 5000);
            Dictionary<string, System.Object> S = p.ToDictionarySugars();
            Dictionary<string, System.Object> S2 = new Dictionary<string, System.Object>();

            S2 = S;

            Router.PlayerWithUID(logInId).UpdateChildrenAsync(S2);

            GameObject[] sugar = GameObject.FindGameObjectsWithTag("Sugars");

            foreach (GameObject SugarDisplay in sugar)
            {
                SugarDisplay.GetComponent<TextMeshProUGUI>().text = DatabaseManager.sugar + "";
            }
        }
        else if (purchase.SKU == PRODUCT_10000_SUGARS)
        {
            Player p = new Player(logInId, DatabaseManager.sugar = DatabaseManager.sugar + 10000);
            Dictionary<string, System.Object> S = p.ToDictionarySugars();
            Dictionary<string, System.Object> S2 = new Dictionary<string, System.Object>();

            S2 = S;

            Router.PlayerWithUID(logInId).UpdateChildrenAsync(S2);

            GameObject[] sugar = GameObject.FindGameObjectsWithTag("Sugars");

            foreach (GameObject SugarDisplay in sugar)
            {
                SugarDisplay.GetComponent<TextMeshProUGUI>().text = DatabaseManager.sugar + "";
            }
        }
        else if (purchase.SKU == PRODUCT_100000_SUGARS)
        {
            Player p = new Player(logInId, DatabaseManager.sugar = DatabaseManager.sugar + 100000);
            Dictionary<string, System.Object> S = p.ToDictionarySugars();
            Dictionary<string, System.Object> S2 = new Dictionary<string, System.Object>();

            S2 = S;

            Router.PlayerWithUID(logInId).UpdateChildrenAsync(S2);

            GameObject[] sugar = GameObject.FindGameObjectsWithTag("Sugars");

            foreach (GameObject SugarDisplay in sugar)
            {
                SugarDisplay.GetComponent<TextMeshProUGUI>().text = DatabaseManager.sugar + "";
            }
        }
        else if (purchase.SKU == PRODUCT_1000000_SUGARS)
        {
            Player p = new Player(logInId, DatabaseManager.sugar = DatabaseManager.sugar + 1000000);
            Dictionary<string, System.Object> S = p.ToDictionarySugars();
            Dictionary<string, System.Object> S2 = new Dictionary<string, System.Object>();

            S2 = S;

            Router.PlayerWithUID(logInId).UpdateChildrenAsync(S2);

            GameObject[] sugar = GameObject.FindGameObjectsWithTag("Sugars");

            foreach (GameObject SugarDisplay in sugar)
            {
                SugarDisplay.GetComponent<TextMeshProUGUI>().text = DatabaseManager.sugar + "";
            }
        }
    }

    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {

    }

    /// <summary>
    /// Only a successful result credits sugar. Both successful and failed results are logged with
    /// their response and message.
    /// </summary>
    private static void OnProductPurchased(BillingResult result)
    {
        if (result.IsSuccess)
        {
            OnProcessingPurchasedProduct(result.Purchase);
        }
        else
        {
        }
        Debug.Log("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
    }

    /// <summary>
    /// A successful consume result goes to OnProcessingConsumeProduct, and every result is logged.
    /// </summary>
    private static void OnProductConsumed(BillingResult result)
    {
        if (result.IsSuccess)
        {
            OnProcessingConsumeProduct(result.Purchase);
        }
        else
        {

        }

        Debug.Log("Cousume Responce: " + result.Response.ToString() + " " + result.Message);
    }


    /// <summary>
    /// The handler removes itself first, so it runs once per subscription. Only on success does it
    /// chain to the product-details request.
    /// </summary>
    private static void OnBillingConnected(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

        if (result.IsSuccess)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }

        Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }

    /// <summary>
    /// This handler also removes itself. isInited is set only when retrieval succeeds, and only
    /// after UpdateStoreData has run.
    /// </summary>
    private static void OnRetrieveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;


        if (result.IsSuccess)
        {
            UpdateStoreData();
            _isInited = true;

        }
        else
        {
        }
    }

    private static void UpdateStoreData()
    {
       
    }


}
