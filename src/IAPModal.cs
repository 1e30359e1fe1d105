/*
 * Shows or hides its own game object, and each buy method forwards straight to the same-named
 * method on InGameBillingTab.Instance. The modal keeps no state, checks no result and does nothing
 * else for any pack.
 */
using UnityEngine;

public class IAPModal : MonoBehaviour
{
    public void OpenIAPModal()
    {
        gameObject.SetActive(true);
    }
    public void CloseIAPModal()
    {
        gameObject.SetActive(false);
    }
    public void Buy400Sugars()
    {
        InGameBillingTab.Instance.Buy400Sugars();
    }
    public void Buy5000Sugars()
    {
        InGameBillingTab.Instance.Buy5000Sugars();
    }
    public void Buy1000Sugars()
    {
        InGameBillingTab.Instance.Buy1000Sugars();
    }
    public void Buy10000Sugars()
    {
        InGameBillingTab.Instance.Buy10000Sugars();
    }
    public void Buy100000Sugars()
    {
        InGameBillingTab.Instance.Buy100000Sugars();
    }
    public void Buy1000000Sugars()
    {
        InGameBillingTab.Instance.Buy1000000Sugars();
    }
}
