/*
 * A value type grouping a name, a Texture and two integer counters; assignment copies all four
 * fields.
 */
using UnityEngine;

internal struct SortFriendList
{
    public string frdname;
    public Texture frdPic;
    public int frdPlayerLevel;
    public int frdGamePlayed;
}
