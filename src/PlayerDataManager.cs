/*
 * Keeps a static sugar total and, every frame while the Facebook SDK reports a login, writes it
 * into the UI Text on the object tagged "Sugars".
 */
using UnityEngine;
using Firebase.Database;
using Firebase.Auth;
using TMPro;
using UnityEngine.UI;


public class PlayerDataManager : PersistentSingleton<PlayerDataManager>
{
    public static int TotalSugars { get; set; }
    GameObject sugarObject;
    private int firstRun;

    private void Update()
    {
        if (Facebook.Unity.FB.IsLoggedIn && TotalSugars >= 0)
        {
            sugarObject = GameObject.FindGameObjectWithTag("Sugars");
            sugarObject.GetComponent<Text>().text = TotalSugars + "";
        }
    }
}
