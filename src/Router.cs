/*
 * Supplies Firebase references for the database root, the players node and one player under it;
 * the root is taken once into a static field.
 */
using Firebase.Database;
using UnityEngine;

public class Router : MonoBehaviour {

    static DatabaseReference baseRef = FirebaseDatabase.DefaultInstance.RootReference;

    public static DatabaseReference Player()
    {
        return baseRef.Child("players");
    }
   
    public static DatabaseReference PlayerWithUID(string uid) {

        return baseRef.Child("players").Child(uid);
    }

    public static DatabaseReference GetBaseRef()
    {
        return baseRef;
    }
}
