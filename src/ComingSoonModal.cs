/*
 * Shows and hides an assigned popup object by toggling its active state, and exposes a static
 * Instance field.
 */
using UnityEngine;

public class ComingSoonModal : MonoBehaviour
{
    public static ComingSoonModal Instance;

    public GameObject popup;

    public void OpenComingSoonModal()
    {
        popup.SetActive(true);
    }

    public void CloseComingSoonModal()
    {
        popup.SetActive(false);
    }
}
