/*
 * Shows a no-connection popup on request; Update hides it on any frame the left mouse button is
 * held, so a click closes it.
 */
using UnityEngine;

public class NoInternetConnection : MonoBehaviour
{
    public GameObject popup;

    public static NoInternetConnection Instance;

    public NoInternetConnection()
    {
        Instance = this;
    }


    public void ShowNoInternetConnectionPopUp()
    {
        popup.SetActive(true);
    }
    void Update()
    {
        
            if (Input.GetMouseButton(0))
            {
                popup.SetActive(false);

            }
        
    }
}
