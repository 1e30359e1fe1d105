/*
 * Holds one player record, used both to send partial updates and to parse records read from the
 * players node. Writers use a constructor that fills only the fields they change and send one of
 * the ToDictionary maps, while readers pass a snapshot's map to a constructor whose extra, unread
 * parameters choose which keys are read. Map keys match the field names, which are also the JSON
 * keys JsonUtility writes, so whole records and partial reads agree.
 */
using Firebase;
using Firebase.Database;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Public fields here are what JsonUtility.ToJson writes as a whole record in CreateNewPlayer.
/// </summary>
[Serializable]
public class Player
{
    public string fbId;
    public int sugars;
    public int score;
    public int mindLevel;
    public int gamePlayed;
    public double playerAbilities;
    public int playerLevel;
    public double averageIQ;
    public double averageMemory;

    public int countOfOnePieceLeft;
    
    public Player(string fbId, int sugars)
    {
        this.fbId = fbId;
        this.sugars = sugars;
    }

    public Player(int gamePlayed)
    {
        this.gamePlayed = gamePlayed;
    }
    /// <summary>
    /// s is not read; it separates this constructor from Player(int gamePlayed).
    /// </summary>
    public Player(int countOfOnePieceLeft, int s)
    {
        this.countOfOnePieceLeft = countOfOnePieceLeft;
    }

    public Player(double playerAbilities, int playerLevel)
    {
        this.playerAbilities = playerAbilities;
        this.playerLevel = playerLevel;
    } 
    public Player(double averageIQ, double averageMemory)
    {
        this.averageIQ = averageIQ;
        this.averageMemory = averageMemory;
    }

    public Player(string fbId, int score, int mindLevel)
    {
        this.fbId = fbId;
        this.score = score;
        this.mindLevel = mindLevel;
    }
    /// <summary>
    /// Reads a scores entry; like the other map constructors it throws if a key is missing.
    /// </summary>
    public Player(IDictionary<string, object> dict)
    {
        score = Convert.ToInt32(dict["score"]);
        mindLevel = Convert.ToInt32(dict["mindLevel"]);
    }
    /// <summary>
    /// s is not read; the string type picks this full reader. Convert accepts whatever numeric type
    /// the snapshot holds, and Convert.ToInt32 rounds a fractional value to the nearest even
    /// integer, so 2.5 becomes 2 and 3.5 becomes 4.
    /// </summary>
    public Player(IDictionary<string, object> dict, string s)
    {
        fbId = dict["fbId"].ToString();
        sugars = Convert.ToInt32(dict["sugars"]);
        playerAbilities = Convert.ToDouble(dict["playerAbilities"]);
        playerLevel = Convert.ToInt32(dict["playerLevel"]); 
        gamePlayed = Convert.ToInt32(dict["gamePlayed"]);
        averageIQ = Convert.ToDouble(dict["averageIQ"]);
        averageMemory = Convert.ToDouble(dict["averageMemory"]);
        countOfOnePieceLeft = Convert.ToInt32(dict["countOfOnePieceLeft"]);
    }
    /// <summary>
    /// s and t are not read; only playerLevel is filled.
    /// </summary>
    public Player(IDictionary<string, object> dict, int s, int t)
    {
        playerLevel = Convert.ToInt32(dict["playerLevel"]);
    }
    public Player(IDictionary<string, object> dict, int s)
    {
        fbId = dict["fbId"].ToString();
        countOfOnePieceLeft = Convert.ToInt32(dict["countOfOnePieceLeft"]);
    }
    public Player(IDictionary<string, object> dict, double s)
    {
        fbId = dict["fbId"].ToString();
        averageIQ = Convert.ToDouble(dict["averageIQ"]);
        averageMemory = Convert.ToDouble(dict["averageMemory"]);
    }
    /// <summary>
    /// fbId is not part of this map even when the constructor set it.
    /// </summary>
    public Dictionary<string, object> ToDictionary()
    {
        Dictionary<string, object> result = new Dictionary<string, object>
        {
            {"score", score },
            {"mindLevel",mindLevel }
        };

        return result;
    }
    /// <summary>
    /// Used by GameSugar; sending fbId with sugars rewrites the id child with the uid used for the
    /// path.
    /// </summary>
    public Dictionary<string, object> ToDictionarySugars()
    {
        Dictionary<string, object> result = new Dictionary<string, object>
        {
            {"fbId", fbId },
            {"sugars", sugars }
        };

        return result;
    }
    public Dictionary<string, object> ToDictionaryGamePlayed()
    {
        Dictionary<string, object> result = new Dictionary<string, object>
        {
            {"gamePlayed", gamePlayed }
        };

        return result;
    }
    public Dictionary<string, object> ToDictionaryPlayerLevel()
    {
        Dictionary<string, object> result = new Dictionary<string, object>
        {
            {"playerLevel",playerLevel},
            {"playerAbilities",playerAbilities}
        };

        return result;
    }
    public Dictionary<string, object> ToDictionaryPlayerAverageAbility()
    {
        Dictionary<string, object> result = new Dictionary<string, object>
        {
            {"averageIQ",averageIQ},
            {"averageMemory",averageMemory}
        }; 

        return result;
    }
    public Dictionary<string, object> ToDictionaryOnePiece()
    {
        Dictionary<string, object> result = new Dictionary<string, object>
        {
            {"countOfOnePieceLeft",countOfOnePieceLeft}
        };

        return result;
    }

}
