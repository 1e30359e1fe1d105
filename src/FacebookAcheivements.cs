/*
 * Controls the Facebook friends popup and builds a score row in the scroll list. Opening the popup
 * asks FBManager for the friend list only the first time. GetFBFriends fills a row once a friend
 * picture is ready, or at once when the friend list has come back empty; otherwise it polls every
 * frame and retries. The row's text and image components go into static fields, which always refer
 * to the row built last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FacebookAcheivements : MonoBehaviour
{
    public GameObject ScoreEntryPanel;
    public GameObject ScoreScrollList;
    public static FacebookAcheivements Instance;
    public GameObject popup;
    public static TextMeshProUGUI FriendLevelText, FriendGamePlayedText, FriendNameText, FriendTotalIQ, FriendTotalMemory, FriendCountOfOnePieceLeft;
    public static  RawImage FriendImage;
    public static GameObject ScorePanel;
    int count;
    public FacebookAcheivements()
    {
        Instance = this;
    }
    public void OpenFBAcheivement()
    {
        // Both open and close increment count: the first open gives 1 and fetches friends, a close
        // makes it 2, and every later open skips the fetch.
        count++;
        popup.SetActive(true);
        if (count <= 1)
        {
            FBManager.Instance.GetFriendsProfile();
        }
    }
    public void CloseFBAcheivement()
    {
        popup.SetActive(false);
        count++;
    }
    public void GetFBFriends()
    {
        // A row is built either when a friend picture exists or when the friend list has loaded
        // with no entries.
        if (FBManager.FriendProfilePic != null || (FBManager.Instance.friendList != null && FBManager.Instance.friendList.Count == 0))
        {
            GameObject aEntry = Instantiate(ScoreEntryPanel);
            // Assigning transform.parent keeps world scale, so localScale is reset to 1 to match
            // the list.
            aEntry.transform.parent = ScoreScrollList.transform;
            aEntry.transform.localScale = new Vector3(1f, 1f, 1f);

            Transform FriendNameTextTransform = aEntry.transform.Find("FriendNameText");
            Transform FriendLevelTransform = aEntry.transform.Find("FriendLevel");
            Transform FriendImageTransform = aEntry.transform.Find("CircularIcon").transform.Find("FriendPic");

            FriendLevelText = FriendLevelTransform.GetComponent<TextMeshProUGUI>();
            FriendImage = FriendImageTransform.GetComponent<RawImage>();
            FriendNameText = FriendNameTextTransform.GetComponent<TextMeshProUGUI>();

            // Every object tagged FBFriend gets the same text, the name of the friend FBManager
            // handled last.
            GameObject[] FriendsName = GameObject.FindGameObjectsWithTag("FBFriend");
            foreach (GameObject goText in FriendsName)
            {
                TextMeshProUGUI tmpText = goText.GetComponent<TextMeshProUGUI>();
                tmpText.text = FBManager.Instance.FriendsName;
            }
        }
        else
        {
            StartCoroutine(WaitForFriendsName());
        }

    }
    /// <summary>
    /// Checks once per frame and keeps waiting as long as no friend picture ever arrives.
    /// </summary>
    IEnumerator WaitForFriendsName()
    {
        while (FBManager.FriendProfilePic == null)
        {
            yield return null;
        }
        GetFBFriends();
    }
}
