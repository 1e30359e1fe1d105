/*
 * Each Awake points the static Instance at that component, so the last one to wake wins; the other
 * members are plain storage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerBoardManager : MonoBehaviour
{
    public static PlayerBoardManager Instance;
    public string id { get; set; }
    public int sugar { get; set; }

    private List<Player> playerList = new List<Player>();

    private void Awake()
    {
        Instance = this;
    }
}
