/*
 * Toggles the assigned friends statistics popup on and off; the constructor publishes this object
 * as the static Instance.
 */
using UnityEngine;

public class FriendsStatistics : MonoBehaviour
{
    public static FriendsStatistics Instance;

    public GameObject popup;

    public FriendsStatistics()
    {
        Instance = this;
    }

    public void OpenFriendsStat()
    {
        popup.SetActive(true);
    }

    public void CloseFriendsStat()
    {
        popup.SetActive(false);
    }
}
