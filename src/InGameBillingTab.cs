/*
 * A UI tab starts billing setup when it wakes and gives one button handler for each sugar pack,
 * and each handler passes the matching product id to the purchase call.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameBillingTab : FeatureTab
{

    /// <summary>
    /// This holds the most recently constructed tab, since the constructor assigns it.
    /// </summary>
    public static InGameBillingTab Instance = null;
    public InGameBillingTab(): base()
    {
        Instance = this;
    }

    private void Awake()
    {
        // init returns early once its handlers are added, so several tabs waking up still connect
        // only once.
        GameBillingManagerExample.init();
    }

    public void Buy400Sugars()
    {
        GameBillingManagerExample.purchase(GameBillingManagerExample.PRODUCT_400_SUGARS);
    }

    public void Buy1000Sugars()
    {
        GameBillingManagerExample.purchase(GameBillingManagerExample.PRODUCT_1000_SUGARS);
    }

    public void Buy5000Sugars()
    {
        GameBillingManagerExample.purchase(GameBillingManagerExample.PRODUCT_5000_SUGARS);
    }

    public void Buy10000Sugars()
    {
        GameBillingManagerExample.purchase(GameBillingManagerExample.PRODUCT_10000_SUGARS);
    }

    public void Buy100000Sugars()
    {
        GameBillingManagerExample.purchase(GameBillingManagerExample.PRODUCT_100000_SUGARS);
    }

    public void Buy1000000Sugars()
    {
        GameBillingManagerExample.purchase(GameBillingManagerExample.PRODUCT_1000000_SUGARS);
    }
}
