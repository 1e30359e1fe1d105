namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Match delegate. This is a callback used when an incoming match is received.
    /// The method receives the match that was received, and a boolean indicating whether
    /// the user already clicked the notification and wants to launch it automatically
    /// (when this is true).
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
